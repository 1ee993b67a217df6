/*
 * Picks a grid cell: a left click raycasts from myCamera, stores the hit object's local x and z as
 * one-based width and height and snaps here; setting isMove moves back to that cell under
 * formation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Local : MonoBehaviour
{
    public FormationObject formation;
    public int width;
    public int height;
    public bool isMove;
    public Camera myCamera;
    // Use this for initialization
    void Start()
    {

    }

    public void MoveLcoal()
    {
        this.transform.parent = formation.transform;
        Vector3 v3 = new Vector3();
        v3 = Vector3.zero;
        v3.x = width - 1;
        v3.z = height - 1;
        this.transform.localPosition = v3;
        this.transform.parent = null;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                this.transform.parent = hit.transform;
                // The int cast truncates, so a hit at local x 3.0, z 2.0 gives width 4 and height
                // 3, which MoveLcoal turns back into local (3, 0, 2).
                this.width = (int)hit.transform.localPosition.x + 1;
                this.height = (int)hit.transform.localPosition.z + 1;
                this.transform.localPosition = Vector3.zero;
                this.transform.parent = null;
            }
        }
        if (isMove)
        {
            MoveLcoal();
            isMove = false;
        }
    }
}
