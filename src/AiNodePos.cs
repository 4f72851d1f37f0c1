/*
 * A position on the node graph: a polygon plus a 2D point in its local XZ plane. Move keeps the
 * point inside the current polygon, or hands it to a neighbour when it crosses an edge.
 */
using UnityEngine;

[System.Serializable]
public struct AiNodePos {
    public Vector2 pos;
    public AiNode node;

    public AiNodePos(Vector2 pos, AiNode node) {
        this.pos = pos;
        this.node = node;
    }

    /// <summary>
    /// Tries the current polygon, then each neighbour once. A step that would cross more than one
    /// polygon returns false and leaves the value unchanged. As a struct, only the variable Move is
    /// called on is updated.
    /// </summary>
    public bool Move(Vector2 offset) {
        Vector2 newPos = pos + offset;
        if (node.IsPosInsidePoly(newPos)) {
            pos = newPos;
            return true;
        } else {
            for (int i = 0; i < node.nodes.Length; i++) {
                AiNode nn = node.nodes[i];

                // Unity's bool conversion skips null or destroyed neighbours.
                if (nn) {
                    Vector2 newPosP = nn.TranslateNeighborPos(i, nn.GetNodeInd(node), newPos);
                    if (nn.IsPosInsidePoly(newPosP)) {
                        node = nn;
                        pos = newPosP;
                        return true;
                    }
                }
            }
            return false;
        }
    }

}
