/*
 * Lets a user build an ordered path of marker objects in a scene and export it as JSON. Update
 * turns WASD and the two configurable keys into flags that pan camer03_2, and LeftShift doubles
 * speed while it is held. A left press raycasts camer03_1 for two buttons that arm create or
 * delete mode, and raycasts camer03_2 for a marker to select. On release the armed action runs at
 * the hit point: StartMake adds a marker to list, DeleteObj removes one, and a select either opens
 * the info panel or moves the selected marker. Draw links consecutive markers with line prefabs,
 * and MakeCompileMap stamps idAll and numAll onto every marker and writes the paths to
 * gatePathData.txt.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class CompileMange : MonoBehaviour
{
    public string moveName = string.Empty;
    public bool isMake;

    public string modePath;

    public Camera camer03_1;
    public Camera camer03_2;

    public bool isDelete;

    public string cjName;

    public float speed;
    public string jsonPath;
    public bool isMove;
    public CompileObjc moveObj;

    /// <summary>
    /// Markers in path order; Draw, StartMake, DeleteObj and MakeCompileMap all depend on this
    /// order.
    /// </summary>
    private List<CompileObjc> list = new List<CompileObjc>();

    public float normalDistance = 0;

    public bool isLeft = false;
    public bool isRigth = false;
    public bool isUp = false;
    public bool isDown = false;
    public bool isRise = false;

    public float MouseWheelSensitivity;
    public bool isDrop = false;

    public UIInput index;
    public UIInput num;
    public UIInput sort;
    public GameObject info;

    /// <summary>
    /// MakeCompileMap copies these onto every marker as its id and num.
    /// </summary>
    public int idAll;
    public int numAll;

    public KeyCode moveUP;
    public KeyCode moveDown;

    public GameObject lineObj;
    /// <summary>
    /// Line objects spawned by the last Draw call, which destroys them all before rebuilding.
    /// </summary>
    private List<GameObject> lines = new List<GameObject>();
    // Use this for initialization

    

    private void Start()
    {
        FileInfo t = new FileInfo(jsonPath + "//gatePathData.txt");
        
        if (t.Exists)
        {
        }
    }


    void Update()
    {
        if(Input.GetKeyUp(moveUP))
        {
            isRise = false;
        }
        if (Input.GetKeyUp(moveDown))
        {
            isDrop = false;
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            isUp = false;
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            isRigth = false;
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            isDown = false;
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            isLeft = false;
        }
        // The release check runs before the press check in the same frame. Speed is halved on
        // release and doubled on press, so 10 becomes 20 while Shift is held and returns to 10 on
        // release.
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            speed = speed / 2;
        }
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            speed = speed * 2;
        }


        if (Input.GetKeyDown(KeyCode.W))
        {
            isUp = true;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            isDown = true;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            isLeft = true;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            isRigth = true;
        }
        if (Input.GetKeyDown(moveUP))
        {
            isRise = true;
        }

        if (Input.GetKeyDown(moveDown))
        {
            isDrop = true;
        }

        // Press phase. The first ray checks camer03_1 for the two buttons by object name, and the
        // second checks camer03_2 for a marker. Both rays are cast, so one click can arm a mode
        // and select a marker together.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camer03_1.ScreenPointToRay(Input.mousePosition);

            RaycastHit p;
            if (Physics.Raycast(ray, out p))
            {
                if (p.transform.name.Equals("Sprite (NewUI_v001_Gk_SC1)"))
                {
                    isMake = true;
                }
                else if (p.transform.name.Equals("Sprite (NewUI_v001_TG_QianSan)"))
                {
                    isDelete = true;
                }

            }
            Ray ray2 = camer03_2.ScreenPointToRay(Input.mousePosition);

            RaycastHit p2;
            if (Physics.Raycast(ray2, out p2))
            {
                CompileObjc temp = p2.transform.GetComponent<CompileObjc>();
                if (temp != null)
                {
                    isMove = true;
                    moveObj = temp;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Ray p2 = camer03_2.ScreenPointToRay(Input.mousePosition);

            RaycastHit p;
            if (Physics.Raycast(p2, out p))
            {
                if (isMake)
                {
                    isMake = false;
                    StartMake(p.point);

                }
                else if (isDelete)
                {
                    isDelete = false;
                    CompileObjc temp = p.transform.GetComponent<CompileObjc>();
                    if (temp != null)
                    {
                        StartCoroutine("DeleteObj", p.transform);
                    }
                }
                else if (isMove)
                {
                    isMove = false;
                    CompileObjc temp = p.transform.GetComponent<CompileObjc>();
                    if (temp != null)
                    {
                        OnSetInfo(temp);
                    }
                    else
                    {
                        MoveObj(p.point);
                    }
                }
            }
        }
        else
        {

            if (isLeft)
            {
                Vector3 ve3 = camer03_2.transform.position;
                ve3.z += speed * Time.deltaTime;
                camer03_2.transform.position = ve3;
            }
            if (isRigth)
            {
                Vector3 ve3 = camer03_2.transform.position;
                ve3.z -= speed * Time.deltaTime;
                camer03_2.transform.position = ve3;
            }
            if (isUp)
            {
                Vector3 ve3 = camer03_2.transform.position;
                ve3.x += speed * Time.deltaTime;
                camer03_2.transform.position = ve3;
            }
            if (isDown)
            {
                Vector3 ve3 = camer03_2.transform.position;
                ve3.x -= speed * Time.deltaTime;
                camer03_2.transform.position = ve3;
            }

            if (isRise)
            {
                Vector3 ve3 = camer03_2.transform.position;
                ve3.y += speed * Time.deltaTime;
                camer03_2.transform.position = ve3;
            }
            if (isDrop)
            {
                Vector3 ve3 = camer03_2.transform.position;
                ve3.y -= speed * Time.deltaTime;
                camer03_2.transform.position = ve3;
            }

        }
    }

    /// <summary>
    /// Rebuilds from scratch: n markers give n-1 lines, each running from list[i-1] to list[i].
    /// Zero or one marker gives no lines.
    /// </summary>
    public void Draw()
    {
        for (int i = 0; i < lines.Count; i++)
        {
            Destroy(lines[i]);
        }
        lines.Clear();
        for (int i = 1; i < list.Count; i++)
        {
            GameObject temp = Instantiate(lineObj) as GameObject;
            LineCall call = temp.GetComponent<LineCall>();
            lines.Add(temp);
            call.SetLines(list[i - 1].transform.position, list[i].transform);
        }
    }

    /// <summary>
    /// Also makes this marker the target of ChangeInfo and MoveObj.
    /// </summary>
    public void OnSetInfo(CompileObjc tempObj)
    {
        info.SetActive(true);
        index.text = tempObj.index.ToString();
        num.text = tempObj.num.ToString();
        sort.text = tempObj.sort.ToString();
        moveObj = tempObj;
    }

    /// <summary>
    /// int.Parse throws on non-integer text, and the panel then stays open. Only index and sort are
    /// written back, and SetData also refreshes the marker's label.
    /// </summary>
    public void ChangeInfo()
    {
        moveObj.index = int.Parse(index.text);
        moveObj.SetData(int.Parse(sort.text));
        info.SetActive(false);
    }

    public void MoveObj(Vector3 po)
    {
        moveObj.transform.position = po;
    }

    /// <summary>
    /// Started by name as a coroutine from Update. A linear search finds the matching list entry,
    /// and the object is destroyed even when no entry matches.
    /// </summary>
    public IEnumerator DeleteObj(Transform trans)
    {
        CompileObjc data = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (trans.Equals(list[i].transform))
            {
                data = list[i];
            }
        }
        if (data != null)
        {
            list.Remove(data);
        }

        Destroy(trans.gameObject);
        yield return 1;
    }

    /// <summary>
    /// With the info panel open, the new marker is inserted right after moveObj; IndexOf returns -1
    /// when moveObj is not in list, which inserts at 0. Otherwise the marker is appended. The last
    /// entry's index is then set to Count - 1, and that entry is the new marker only when it was
    /// appended.
    /// </summary>
    public void StartMake(Vector3 po)
    {
        GameObject temp = Instantiate(Resources.Load(modePath)) as GameObject;
        
        if (info.activeSelf)
        {
            list.Insert(list.IndexOf(moveObj)+1, temp.AddComponent<CompileObjc>());
        }
        else
        {
            list.Add(temp.AddComponent<CompileObjc>());
        }
        temp.transform.position = po;
        moveName = temp.transform.name;
        list[list.Count - 1].index = list.Count - 1;
    }

    List<CompilePath1> tempList = new List<CompilePath1>();

    /// <summary>
    /// Every point gets the same scene name, id and num; tempList keeps the paths of other ids
    /// exported earlier, and this id's earlier points are dropped at the start of each export.
    /// </summary>
    public void MakeCompileMap()
    {
        tempList.RemoveAll(x => x.id == idAll);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].cj = cjName;
            list[i].id = idAll;
            list[i].num = numAll;
            // CompilePath1 does not override Equals, so Contains compares references against a
            // freshly built object and each marker gets added.
            if (!tempList.Contains(list[i].ToCompilePath()))
            {
                tempList.Add(list[i].ToCompilePath());
            }
        }

        // Serialises all of tempList, so the file holds every id exported in this session, with
        // this id's points in list order.
        string tempStr = LitJson.JsonMapper.ToJson(tempList.ToArray());
        // Because the old file is deleted first, CreateFile finds no file and creates a new one
        // instead of appending.
        File.Delete(jsonPath + "/" + "gatePathData.txt");
        CreateFile(jsonPath, "gatePathData.txt", tempStr);
    }

    /// <summary>
    /// 写入文件
    /// </summary>
    /// <param name="path">目录</param>
    /// <param name="name">文件名</param>
    /// <param name="info">内容</param>
    private void CreateFile(string path, string name, string info)
    {
        // Creates the file when it is missing and otherwise appends; the text is written followed
        // by a line terminator.
        StreamWriter sw;

        #region cs
        // Round-trips the text through the platform default encoding, so characters that encoding
        // cannot represent are replaced before writing.
        byte[] bytes = Encoding.Default.GetBytes(info);
        info = Encoding.Default.GetString(bytes);
        #endregion

        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();


    }
    /// <summary>
    /// 按行读取文件
    /// </summary>
    /// <returns>文件的各行，打不开时为 null</returns>
    /// <param name="path">Path.</param>
    /// <param name="name">Name.</param>
    private List<string> LoadFile(string path, string name)
    {
        // Any exception while opening returns null, so a caller has to tell null (could not open)
        // apart from an empty list (empty file).
        StreamReader sr = null;
        try
        {
            Debug.Log(path + "/" + name);
            sr = File.OpenText(path + "/" + name);
        }
        catch (Exception e)
        {
            return null;
        }
        string line;
        List<string> arrlist = new List<string>();
        while ((line = sr.ReadLine()) != null)
        {
            arrlist.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return arrlist;
    }
}
