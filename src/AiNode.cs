/*
 * A walkable polygon on the navigation graph. Its corners are the transforms in `points`, taken in
 * order. `nodes[i]` is the neighbour linked to corner i, which makes it the polygon across edge i
 * → i+1. 2D positions are the node's local X and Z. `gVal` is scratch space written by
 * pathfinding.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AiNode : MonoBehaviour {
    public AiPolyPoint[] points;
    public AiNode[] nodes;
    public float gVal;

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    /// <summary>
    /// A point is inside only if it lies on the inner side of every edge, and points on an edge
    /// count as inside. A node with no points reports every position as inside.
    /// </summary>
    public virtual bool IsPosInsidePoly(Vector2 pos) {
        for (int i = 0; i < points.Length; i++)
            if (!IsPosInsideEdge(pos, i))
                return false;
        return true;
    }

    public virtual bool IsPosInsideEdge(Vector2 pos, int edge) {
        Vector2 p1 = PointToPos(edge);
        Vector2 p2 = PointToPos(edge + 1);
        // The cross product must be ≤ 0. For example, edge (0,0)→(0,1) and pos (1,0.5) give 0·0.5
        // − 1·1 = −1, so the point is inside. Corners must wind so that the interior lies on this
        // side.
        return (((p2.x - p1.x) * (pos.y - p1.y)) - ((p2.y - p1.y) * (pos.x - p1.x))) <= 0;
    }

    public virtual Vector2 PointToPos(int ind) {
        // Wraps the index so the last edge closes back to point 0.
        ind %= points.Length;
        return VecToPos((points[ind].GetComponent(typeof(Transform)) as Transform).position);
    }

    public virtual Vector2 VecToPos (Vector3 vec) {
        Vector3 lpos = transform.InverseTransformPoint(vec);
        return new Vector2(lpos.x, lpos.z);
    }

    public virtual Vector3 PosToWorld(Vector2 pos) {
        return transform.TransformPoint(new Vector3(pos.x, 0, pos.y));
    }

    public virtual Vector3 PosToWorldDir(Vector2 pos) {
        return transform.TransformDirection(new Vector3(pos.x, 0, pos.y));
    }

    public virtual int GetNodeInd (AiNode node) {
        for(int i = 0; i < nodes.Length; i++)
            if (nodes[i] == node)
                return i;
        return -1;
    }
    
    /// <summary>
    /// Moves `pos` from neighbour `nodes[localInd]`'s frame into this node's frame. Its offset from
    /// the neighbour's corner `nborInd` is rotated through world space and added to this node's
    /// corner `localInd + 1`. So the two polygons list their shared edge in opposite directions.
    /// </summary>
    public virtual Vector2 TranslateNeighborPos(int nborInd, int localInd, Vector2 pos) {
        AiNode node = nodes[localInd];
        Vector2 relPos = pos - node.PointToPos(nborInd);
        Vector3 worldDir = node.transform.TransformDirection(new Vector3(relPos.x, 0, relPos.y));
        Vector3 localDir = transform.InverseTransformDirection(worldDir);
        return PointToPos(localInd + 1) + new Vector2(localDir.x, localDir.z);
    }

    /// <summary>
    /// Editor gizmos: a white outline, then green (centre to corner i), blue (corner i to neighbour
    /// i) and yellow (centre to neighbour i).
    /// </summary>
    public virtual void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "ainode.tif",false);
        for (int i = 0; i < points.Length; i++) {
            Gizmos.color = Color.white;
            Gizmos.DrawLine((points[i].GetComponent(typeof(Transform)) as Transform).position,
                            (points[(i + 1) % points.Length].GetComponent(typeof(Transform)) as Transform).position);
        }
        for (int i = 0; i < nodes.Length; i++) {
            if (nodes[i] != null) {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(transform.position,
                                (points[i].GetComponent(typeof(Transform)) as Transform).position);
                Gizmos.color = Color.blue;
                Gizmos.DrawLine((points[i].GetComponent(typeof(Transform)) as Transform).position,
                                (nodes[i].GetComponent(typeof(Transform)) as Transform).position);
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(transform.position,
                                (nodes[i].GetComponent(typeof(Transform)) as Transform).position);

            }
        }
    }
}
