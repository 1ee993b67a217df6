/*
 * Keeps a width-by-height grid of GameObjects in formationAll, reachable through the static
 * formation field set by whichever instance started last. Start fills the grid by matching each
 * cell (i, j) to a child transform named by i followed by j, e.g. "12" for cell (1, 2), leaving a
 * cell null when no child matches. Because the component runs in edit mode, ticking isUpg makes
 * the next Update call UpgFormation once. That call clones parent under this object, fills it with
 * masterplate clones named and placed per cell, and replaces formationAll.
 */
using UnityEngine;
[ExecuteInEditMode()]
public class FormationObject : MonoBehaviour {
    public GameObject[][] formationAll;
    public GameObject masterplate;
    public int width;
    public int height;
    public bool isUpg;
    public GameObject parent;
    public static FormationObject formation;
    public float distance;
	// Use this for initialization
	void Start () {
        formation = this;
        Transform[] _formation = GetComponentsInChildren<Transform>();
        formationAll = new GameObject[width][];
        for (int i = 0; i < formationAll.Length; i++)
        {
            formationAll[i] = new GameObject[height];
            for (int j = 0; j < formationAll[i].Length; j++)
            {
                // When several children share a name, the last one found wins.
                for (int l = 0; l < _formation.Length; l++)
                {
                    if (_formation[l].name.Equals(i + string.Empty + j))
                    {
                        formationAll[i][j] = _formation[l].gameObject;

                    }
                }
            }
        }
	}

    public void UpgFormation() {

        GameObject _parent = Instantiate(parent) as GameObject;
        _parent.transform.parent = transform;
        _parent.transform.localPosition = Vector3.zero;

        formationAll = new GameObject[width][];
        for (int i = 0; i < formationAll.Length; i++)
        {
            formationAll[i] = new GameObject[height];
            for (int j = 0; j < formationAll[i].Length; j++)
            {
                GameObject _go = Instantiate(masterplate) as GameObject;
                _go.transform.parent = _parent.transform;

                Vector3 _p = _go.transform.localPosition;
                _p = Vector3.zero;
                _go.name = i + string.Empty + j;
                _p.x = i * _go.transform.localScale.x;
                // Spacing uses the clone's x scale on both axes plus distance on z only: with
                // scale 2 and distance 0.5, cell (1, 2) sits at x 2, z 5.
                _p.z = j * _go.transform.localScale.x+distance*j;
                _go.transform.localPosition = _p;
                formationAll[i][j] = _go;
         
            }
        }
    
    }

    void Update() {
        if (isUpg) {
            UpgFormation();
            // Reset so the grid is rebuilt only once per tick of isUpg.
            isUpg = false;
        }
    }
    void OnEnable()
    {
        
    }

    public void OnDisable() {
   
    }
}
