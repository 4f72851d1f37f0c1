// Stand-in for UnityScript's Array (UnityScript.Lang), the dynamic list the scripts use.
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public int length => Count;
		public void Push (object o) { Add(o); }
		/// <summary>Removes and returns the last element.</summary>
		public object Pop ()
		{
			object o = this[Count - 1];
			RemoveAt(Count - 1);
			return o;
		}
	}
}
