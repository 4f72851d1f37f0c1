/*
 * Keeps a static list of every AiNode in the scene and answers queries on that graph: which
 * polygon holds a point, which node is nearest, and a route between two nodes. Awake fills the
 * static `nodes` array, and the static lookups read it, so an Awake must run before any of them is
 * called. FindPath writes path costs into each reached node's own `gVal`, and ParentWisePath then
 * reads those costs to walk back from the goal. UpdateMeta collects every AiBeacon, and the beacon
 * queries use line-of-sight tests against `layerMask`.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;

[System.Serializable]
public class AiController : MonoBehaviour {
    [NonSerialized]
    public static AiNode[] nodes;
    public AiBeacon[] beacons;
    /// <summary>
    /// 0x300 sets bits 8 and 9, so the linecasts below only hit colliders on layers 8 and 9.
    /// </summary>
    private int layerMask = 0x300;

    public virtual void Awake() {
        nodes = UnityEngine.Object.FindObjectsOfType(typeof(AiNode)) as AiNode[];
        UpdateMeta();
    }

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    /// <summary>
    /// Projects `vec` into each node's local XZ plane and returns the first node, in array order,
    /// whose polygon holds it. If polygons overlap, the earlier node wins. If none holds the point,
    /// the result is a default AiNodePos with a null node.
    /// </summary>
    public static AiNodePos GetNodePosFromVec(Vector3 vec) {
        for (int i = 0; i < nodes.Length; i++) {
            Vector2 res = nodes[i].VecToPos(vec);
            if (nodes[i].IsPosInsidePoly(res)) {
                return new AiNodePos(res, nodes[i]);
            }
        }
        return new AiNodePos();
    }

    /// <summary>
    /// Best-first search. `frontier` is the open list and `output` holds expanded nodes, which are
    /// never reopened. Returns null when `goal` is null or the frontier runs out. The route comes
    /// back goal first.
    /// </summary>
    public static UnityScript.Lang.Array FindPath(AiNode start, AiNode goal) {
        if (goal == null) {
            return null;
        }
        UnityScript.Lang.Array output = new UnityScript.Lang.Array();
        UnityScript.Lang.Array frontier = new UnityScript.Lang.Array();
        frontier.Push(start);
        start.gVal = 0;
        while (frontier.length != 0) {
            // Picks the frontier node with the lowest cost so far plus straight-line distance to
            // the goal. For example, gVal 3 and 4 units from the goal gives 7. Because the test is
            // strict, the earlier node wins a tie.
            AiNode current = null;
            float currentF = Mathf.Infinity;
            for (int i = 0; i < frontier.length; i++) {
                AiNode node = frontier[i] as AiNode;
                float val = node.gVal + Vector3.Distance(node.transform.position, goal.transform.position);
                if (val < currentF) {
                    currentF = val;
                    current = node;
                }
            }
            frontier.Remove(current);
            output.Add(current);
            if (current == goal) {
                return ParentWisePath(output, current, start);
            }
            // Null neighbour slots are edges with no neighbour and are skipped.
            for (int i = 0; i < current.nodes.Length; i++) {
                AiNode node = current.nodes[i];
                if (node != null && !IsNodeInArray(node, output)) {
                    // Edge cost is the straight-line distance between node positions.
                    float g = Vector3.Distance(current.transform.position, node.transform.position);
                    // A node already in the frontier keeps its gVal unless this route is shorter.
                    if (!IsNodeInArray(node, frontier) || current.gVal + g < node.gVal)
                        node.gVal = current.gVal + g;
                    // Scene-view debug only: the red bar is gVal × 0.1 tall, and the cyan line
                    // marks the node.
                    Debug.DrawLine(node.transform.position, (node.transform.position + (Vector3.up * node.gVal * 0.1f)), Color.red, 1);
                    Debug.DrawLine(node.transform.position, (node.transform.position + (Vector3.down * 7)), Color.cyan, 1);
                    // The goal is accepted as soon as it is seen as a neighbour (it is expanded
                    // only as the start), so the returned route need not be the shortest.
                    if (node == goal) {
                        output.Add(node);
                        return ParentWisePath(output, node, start);
                    }
                    if(!IsNodeInArray(node, frontier) && !IsNodeInArray(node, output))
                        frontier.Add(node);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan by reference, so each call costs O(n) in the array length.
    /// </summary>
    public static bool IsNodeInArray(AiNode node, UnityScript.Lang.Array arr) {
        for (int i = 0; i < arr.length; i++)
            if (node == arr[i] as AiNode)
                return true;
        return false;
    }

    /// <summary>
    /// Rebuilds a route from `currentNode` to `root`. At each step it moves to the neighbour in
    /// `maskList` with the lowest gVal, which leads back toward the start because gVal grew outward
    /// from it. The result is ordered from `currentNode` to `root`.
    /// </summary>
    public static UnityScript.Lang.Array ParentWisePath(UnityScript.Lang.Array maskList, AiNode currentNode, System.Object root) {
        UnityScript.Lang.Array outList = new UnityScript.Lang.Array();
        AiNode current = currentNode;
        // At most 100 nodes are walked. A longer route returns null.
        for (int ctr = 0; ctr < 100; ctr++) {
            outList.Add(current);
            if (outList.length > 1) {
                AiNode fromNode = outList[outList.length - 2] as AiNode;
                AiNode toNode = outList[outList.length - 1] as AiNode;

                Debug.DrawLine(fromNode.transform.position + (Vector3.up*2), toNode.transform.position + (Vector3.up*2), Color.magenta, 2);
            }
            // `root` is typed as object, so it is compared through the Boo runtime's equality.
            if (RuntimeServices.EqualityOperator(current, root)) {
                return outList;
            } else {
                float val = Mathf.Infinity;
                AiNode newNode = null;
                for (int i = 0; i < current.nodes.Length; i++)
                    if (current.nodes[i] != null)
                        if (IsNodeInArray(current.nodes[i], maskList))
                            if (current.nodes[i].gVal < val) {
                                val = current.nodes[i].gVal;
                                newNode = current.nodes[i];
                            }
                current = newNode;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the node whose transform is nearest in straight-line distance, or null when `nodes`
    /// is empty.
    /// </summary>
    public static AiNode FindClosestNode(Vector3 pos) {
        AiNode output = null;
        float dist = Mathf.Infinity;
        for (int i = 0; i < nodes.Length; i++) {
            float newDist = Vector3.Distance(nodes[i].transform.position, pos);
            if (newDist < dist) {
                dist = newDist;
                output = nodes[i];
            }
        }
        return output;
    }

    public virtual void TrackObject (Transform obj) {
        for (int i = 0; i < beacons.Length; i++ )
            beacons[i].TrackObject(obj);
    }

    public virtual void UntrackObject (Transform obj) {
        for (int i = 0; i < beacons.Length; i++)
            beacons[i].UntrackObject(obj);
    }

    /// <summary>
    /// Replaces `beacons` with a fresh scene scan, so beacons added since the last call are
    /// included.
    /// </summary>
    public virtual void UpdateMeta () {
        beacons = UnityEngine.Object.FindObjectsOfType(typeof(AiBeacon)) as AiBeacon[];
        for (int i = 0; i < beacons.Length; i++)
            beacons[i].UpdateMeta();
    }

    /// <summary>
    /// Thanks to short-circuiting, the linecast only runs for beacons nearer than the best found so
    /// far. Returns null when no beacon is in sight.
    /// </summary>
    public virtual AiBeacon FindClosestBeaconInSight (Vector3 position) {
        float currentDist = Mathf.Infinity;
        AiBeacon seenBeacon = null;
        for (int i = 0; i < beacons.Length; i++) {
            float dist = Vector3.Distance(position, beacons[i].transform.position);
            if (dist < currentDist && !Physics.Linecast(position, beacons[i].transform.position, layerMask)) {
                currentDist = dist;
                seenBeacon = beacons[i];
            }
        }
        return seenBeacon;
    }

    /// <summary>
    /// Returns the first visible beacon in array order, not the nearest one.
    /// </summary>
    public virtual AiBeacon FindBeaconInSight(Vector3 position) {
        for (int i = 0; i < beacons.Length; i++)
            if (!Physics.Linecast(position, beacons[i].transform.position, layerMask))
                return beacons[i];
        return null;
    }

}
