/*
 * Draws a trail along the first touch while both canDraw and ShouldUseNewDraw are set. Start
 * builds a separate line object. Update adds one vertex on each frame the touch moves and moves a
 * circle marker to it. When the touch ends, or removeLines is called, the line is cleared, the
 * circle is hidden and canDraw is dropped. Drawing then stays stopped until canDraw is set again.
 */
using UnityEngine;

public class SwipeEffect : MonoBehaviour
{
    public bool canDraw;
    protected int vertexIndex;
    GameObject lineGO;
    LineRenderer lineRenderer;

    public bool ShouldUseNewDraw;
    public Material lineMaterial;
    public GameObject circle;

    public Color c1 = Color.yellow;
    public Color c2 = Color.red;

    // Use this for initialization
    void Start () {
        // The line lives on its own new object, not on this one.
        lineGO = new GameObject("Line");
        lineGO.AddComponent<LineRenderer>();
        lineRenderer = lineGO.GetComponent<LineRenderer>();
        lineRenderer.material = lineMaterial;
        lineRenderer.SetColors(c1, c2);
        lineRenderer.SetWidth(0.09f, 0.09f);
        lineRenderer.SetVertexCount(0);

    }



    /// <summary>
    /// Does nothing unless ShouldUseNewDraw is set.
    /// </summary>
    public void removeLines(){
        if (ShouldUseNewDraw){
            canDraw = false;
            circle.SetActive(false);
            lineRenderer.SetVertexCount(0);
            vertexIndex =0;
        }
    }

    // Update is called once per frame
    void Update () {
        if (ShouldUseNewDraw){
            if (Input.touchCount > 0 && canDraw)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Moved)
                {
                    circle.SetActive(true);

                    // vertexIndex is the next vertex index, so after n moved frames the line holds n
                    // points.
                    lineRenderer.SetVertexCount(vertexIndex + 1);
                    // The point is placed 15 units in front of the main camera, while the circle
                    // uses 10, so the circle sits nearer the camera than the line.
                    Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15);
                    lineRenderer.SetPosition(vertexIndex, Camera.main.ScreenToWorldPoint(pos));
                    vertexIndex++;
                    circle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    canDraw = false;
                    circle.SetActive(false);
                    lineRenderer.SetVertexCount(0);

                    vertexIndex = 0;
                }
            }
        }


    }
}
