/*
 * Path marker that carries what one point contributes to an export: id, num, sort, index and a
 * label showing sort. SetData updates sort and the label, finding the label among the children on
 * first use. ToCompilePath copies the fields and the world position into a new CompilePath1.
 */
using UnityEngine;

public class CompileObjc : MonoBehaviour
{
    public int id = 0;
    /// <summary>
    /// 场景的名字
    /// </summary>
    public string cj;
    public int num = 0;
    public int sort = 0;
    public int index;
    public UILabel po;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 设置数据.
    /// </summary>
    /// <param name="sort">Sort.</param>
    public void SetData(int sort)
    {
        if(po==null)
        {
            po = GetComponentInChildren<UILabel>();
        }
        this.sort = sort;
        po.text = sort.ToString();
    }

    public CompilePath1 ToCompilePath()
    {
        return new CompilePath1() {
            id=this.id,
            cj=this.cj,
            num=this.num,
            sort=this.sort,
            x=System.Math.Round(this.transform.position.x,2),
            y = System.Math.Round(this.transform.position.y,2),
            z=System.Math.Round(this.transform.position.z,2)
        };
    }
}
