/*
 * Draws the player's cable as a LineRenderer on its own "Line" object, created in Start. In
 * tutorial mode it traces the hand transform every frame while no alien panel, alien chooser or
 * life popup is open. Otherwise it adds a point on each frame that touch 0 moves while canDraw is
 * set. CablePlugGame and PlugsPad switch drawing on and off through canDraw and removeLines, and
 * lifting the finger clears the line.
 */
using UnityEngine;

public class LineMaker : MonoBehaviour
{
    public Color c1 = Color.yellow;

    public Color c2 = Color.red;

    private GameObject lineGO;
    public LineRenderer lineRenderer;
    public Material lineMaterial;
    public bool canDraw;
    protected int vertexIndex;

    public bool Istutorial;

    public RectTransform hand;
    public GameObject alienIvite;
    public GameObject alienInvitePlayer;
    public GameObject alienWildCard;
    public GameObject alienForcePanel;

    /// <summary>
    /// lineRenderer is replaced here with the new Line object's renderer, so removeLines and
    /// drawPoints act on that one.
    /// </summary>
    void Start()
    {
        lineGO = new GameObject("Line");
        lineGO.AddComponent<LineRenderer>();
        lineRenderer = lineGO.GetComponent<LineRenderer>();

        lineRenderer.material = lineMaterial;
        lineRenderer.SetColors(c1, c2);
        lineRenderer.SetWidth(0.09f, 0.09f);
        lineRenderer.SetVertexCount(0);
    }

    public void removeLines()
    {
        canDraw = false;
        lineRenderer.SetVertexCount(0);
        vertexIndex = 0;
    }

    void Update()
    {
        if (Istutorial && canDraw && !alienIvite.activeSelf && !alienInvitePlayer.activeSelf && !alienWildCard.activeSelf && !alienForcePanel.activeSelf)
        {
            GameObject findAlienScreen = GameObject.Find("ChooseAlien(Clone)");
            if (findAlienScreen != null)
            {
                return;
            }
            if (Game.instance.lifeManager.popupContainer.childCount > 0)
            {
                return;
            }
            // The vertex count grows by one per frame, so every sampled hand position stays on the
            // line until removeLines.
            lineRenderer.SetVertexCount(vertexIndex + 1);
            Vector3 p1 = new Vector3(hand.transform.position.x, hand.transform.position.y, 0);
            lineRenderer.SetPosition(vertexIndex, p1);
            vertexIndex++;
        }
        else if (Input.touchCount > 0 && canDraw)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved)
            {
                lineRenderer.SetVertexCount(vertexIndex + 1);
                // The touch position is read through Input.mousePosition and placed 15 units in
                // front of the main camera.
                Vector3 p1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15f);
                lineRenderer.SetPosition(vertexIndex, Camera.main.ScreenToWorldPoint(p1));
                vertexIndex++;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                // Lifting the finger stops drawing until PlugsPad sets canDraw again on the next
                // correct pad.
                canDraw = false;
                lineRenderer.SetVertexCount(0);
                vertexIndex = 0;
            }
        }
    }
    /// <summary>
    /// Draws a single segment, p1 to p2, at indices 0 and 1; the vertex count follows vertexIndex,
    /// so calling it again adds vertices past those two.
    /// </summary>
    public void drawPoints(Vector3 p1, Vector3 p2)
    {
        lineRenderer.SetVertexCount(vertexIndex + 1);
        lineRenderer.SetPosition(0, p1);
        lineRenderer.SetVertexCount(vertexIndex + 2);
        lineRenderer.SetPosition(1, p2);
        vertexIndex++;
    }

}
