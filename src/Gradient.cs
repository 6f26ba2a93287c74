/*
 * UI mesh effect that colors each vertex of a Graphic between bottomColor and topColor, according
 * to its height within the element's vertical extent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;
 
    public override void ModifyMesh(VertexHelper helper)
    {
        if (!IsActive() || helper.currentVertCount == 0)
        {
            return;
        }
 
        List<UIVertex> stream = new List<UIVertex>();
        helper.GetUIVertexStream(stream);
 
        // Both bounds start at the first vertex and only widen, so a vertex can never be both
        // above topY and below bottomY, and the else-if is enough.
        float bottomY = stream[0].position.y;
        float topY = stream[0].position.y;
 
        for (int i = 1; i < stream.Count; i++)
        {
            float y = stream[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }
 
        var uiVertex = new UIVertex();
        float uiElementHeight = topY - bottomY;
        for (int i = 0; i < helper.currentVertCount; i++)
        {
            helper.PopulateUIVertex(ref uiVertex, i);
            // t is 0 at the lowest vertex and 1 at the highest. E.g. with bottomY -10 and topY 30,
            // a vertex at y 10 gets t = 20/40 = 0.5, the midpoint color.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight); 
            helper.SetUIVertex(uiVertex, i);
        }
    }
}
