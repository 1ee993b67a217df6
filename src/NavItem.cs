using UnityEngine;

public class NavItem : MonoBehaviour
{
    public Navigation nav;
    public TiGuanType type;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Does nothing if no Navigation is assigned.
    /// </summary>
    public void NavToPage()
    {
        if (nav != null)
        {
            nav.NavToPage(type);
        }
    }
}
