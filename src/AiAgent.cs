/*
 * Steers an AiEntity along a node path. CalculatePath asks AiController.FindPath for a path from
 * the entity's current node, with the next node kept at the end of the array. Each UpdateAi call
 * drops that end node once the entity stands on it and picks a crossing point toward the new end
 * node. GetTraversalDir turns that point into a unit direction.
 */
using UnityEngine;
using UnityScript.Lang;

[RequireComponent(typeof(AiEntity))]
public class AiAgent : MonoBehaviour {
	
	private AiEntity ent;
	
	public AiNode targetNode;
	public AiEntity targetEnt;
	public AiNodePos targetNodePos;
	
	public Array path;
	
	public int targetInd;
	public float targetSub;
	
	public float moveSpeed = 0.1f;
	
	public float stunTime = 10;
	
	public virtual void Awake() {
		ent = GetComponent(typeof(AiEntity)) as AiEntity;
	}
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	//------------------------
	
	public virtual void CalculatePath(AiNode targetNode) {
		this.targetNode = targetNode;
		path = AiController.FindPath(ent.npos.node, targetNode);
	}
	
	//------------------------
	
	public virtual void UpdateAi() {
		// Popping only when the entity's node equals the last entry means the path is consumed
		// from the end; an empty or null path leaves the targets unchanged.
		if(path != null && path.length > 0 && ent.npos.node == (path[path.length-1] as AiNode)) {
			path.Pop();
			if(path.length > 0) {
				targetInd = ent.npos.node.GetNodeInd(path[path.length-1] as AiNode);
				// A random fraction in 0.3 to 0.7 avoids crossing at either end point.
				targetSub = Random.Range(0.3f, 0.7f);
			}
		}
	}
	
	//------------------------
	
	public virtual Vector2 GetTraversalDir() {
		if(path != null && path.length > 0) {
			// Blends the two points by targetSub: at 0.3 the result is 70% of the first point plus
			// 30% of the second.
			var targetPos = (ent.npos.node.PointToPos(targetInd)*(1.0f-targetSub))+(ent.npos.node.PointToPos(targetInd+1)*targetSub);
			return (targetPos-ent.npos.pos).normalized;
		} else {
			return Vector2.zero;
		}
	}
}
