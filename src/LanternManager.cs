/*
 * Shows a scrolling marquee of queued texts. ShowLanternManager creates one panel from Resources
 * under GameData.IdtParent on demand and queues the text. Move takes the oldest text and tweens
 * the label from right to left, and MoveEnd removes "txt" children and calls Move again. When the
 * queue is empty, Del runs after three seconds, destroying the panel and clearing the static
 * reference.
 */
using UnityEngine;

public class LanternManager : MonoBehaviour
{

    /// <summary>
    /// Null means no panel exists and the next ShowLanternManager call instantiates one.
    /// </summary>
    public static LanternManager lanternManager;
    public TweenPosition tp;
    public UILabel2 labText;
    private System.Collections.Generic.List<string> lanTxtList = new System.Collections.Generic.List<string>();
    /// <summary>
    /// True while a text is scrolling, so Show only queues new text.
    /// </summary>
    private bool isRun = false;
	// Use this for initialization
	void Start () 
    {
        lanternManager = this;
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(string txt)
    {
        lanTxtList.Add(txt);
        if (!isRun)
        {
            Move();
        }
    }

    public void Move()
    {
        isRun = true;
        // Cancels a pending Del, so text that arrives during the three-second wait keeps the panel
        // alive.
        CancelInvoke();
        if (lanTxtList.Count > 0)
        {
            labText.text = lanTxtList[0];
            tp.from = new Vector3(550, 0);
            // The end point sits past the left edge by the label width, so the whole text leaves
            // the screen. A width of 300 gives -850.
            tp.to = new Vector3(-550 - labText.relativeSize.x, 0);
            Debug.Log(tp.to.x);
            tp.duration = 10;
            tp.animationCurve = AnimationCurve.Linear(0.1f, 0.1f, 1f, 1f);
            tp.Reset();
            tp.enabled = true;
            tp.onFinished = MoveEnd;
            lanTxtList.RemoveAt(0);
        }
        else
        {
            isRun = false;
            Invoke("Del", 3);
        }
    }

    public void MoveEnd(UITweener tw)
    {
        Transform[] childTransform = tp.gameObject.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childTransform.Length; i++)
        {
            if (!childTransform[i].Equals(tp.gameObject.transform))
            {
                if (childTransform[i].gameObject.name.StartsWith("txt"))
                {
                    Destroy(childTransform[i].gameObject);
                }
            }
        }
        
        Move();
    }

    public void Del()
    {
        CloseLantern();
    }
    public static void CloseLantern()
    {
        if (lanternManager != null)
        {
            GameObject tmpObj = lanternManager.gameObject;
            // Cleared before destruction, so a later ShowLanternManager builds a fresh panel.
            lanternManager = null;
            GameObject.Destroy(tmpObj);
        }
    }
    public static void ShowLanternManager(string txt)
    {
        if (lanternManager == null)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("GUI/MainUI/LanternPanel")) as GameObject;
            obj.transform.parent = GameData.IdtParent.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0, 160, 0);
            lanternManager = obj.GetComponent<LanternManager>();
        }
        lanternManager.Show(txt);
    }
}
