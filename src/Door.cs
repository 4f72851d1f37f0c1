/*
 * Moves and turns doorObject away from its start pose in proportion to a ScalarOutput value, which
 * it reads every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Door : MonoBehaviour
{
	public Vector3 direction;
	public float maxDistance = 10f;
	public Quaternion rotation;
	public Transform doorObject;
	public ScalarOutput inputObject;
	
	/// <summary>
	/// Start pose is captured in Awake so that each frame offsets from it rather than from the
	/// previous frame.
	/// </summary>
	Vector3 doorStartPos;
	Quaternion doorStartRot;
	
	public virtual void Awake(){
		doorStartPos = doorObject.transform.position;
		doorStartRot = doorObject.transform.rotation;
	}
	public virtual void Update () {
		// With direction (0,1,0), maxDistance 10 and output 0.5, the door sits 5 units above its
		// start and its rotation is halfway to doorStartRot*rotation.
		doorObject.transform.position = doorStartPos + direction*maxDistance*inputObject.output;
		doorObject.transform.rotation = Quaternion.Slerp(doorStartRot,doorStartRot*rotation,inputObject.output);
	}
	
	public virtual void Main () {}
	
	
	
}
