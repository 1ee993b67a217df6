/*
 * Builds message text from a format string and 'text|colour' pairs, as one coloured label in Show
 * or as one cloned label per character under a UIGrid panel in SetText. In SetText, literal text
 * before each filled placeholder is white and text after the last filled placeholder is black.
 * ClearTxt removes the 'txt' clones and schedules a regrid.
 */
using UnityEngine;

public class GlobalPopWinManager : MonoBehaviour
{
    public UILabel2 labText;
    public GameObject panel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Show(MsgItem msg, string mv)
    {
        try
        {
            string[] mvs = mv.Split(';');
            for (int i = 0; i < mvs.Length; i++)
            {
                if (mvs[i].Length > 0)
                {
                    string[] dx = mvs[i].Split('|');
                    // Colour number 0 uses msg.ColorTempString; other numbers go through
                    // MsgPanelManager.GetColorString.
                    mvs[i] = string.Format("[{0}]{1}", (int.Parse(dx[1]) == 0 ? msg.ColorTempString : MsgPanelManager.GetColorString(int.Parse(dx[1]))), dx[0]);
                    Debug.Log(mvs[i]);
                }

            }
            labText.text = "    " + string.Format(msg.value, mvs);
        }
        catch (System.Exception) { }
    }
    public void GetUILabel(string txt, Color color, int count)
    {
        UILabel label = Instantiate(labText) as UILabel;
        label.gameObject.transform.parent = panel.transform;
        // The 'txt' prefix is what ClearTxt matches when removing clones.
        label.name = "txt" + MsgPanelManager.GetCount(count, 3);
        label.gameObject.transform.localScale = Vector3.one;
        label.color = color;
        // Clones are not activated here, so they keep the active state of labText.
        label.text = txt;
    }
    public void SetText(MsgItem msg, string mv)
    {
        string txt = msg.value;
        // Numbering starts at 0 because no blank leading labels are added.
        int count = 0;
        if (mv.Length > 0)
        {
            int i = 0;
            string[] missJsons = mv.Split(';');
            foreach (string msgStr in missJsons)
            {
                string[] mvs = msgStr.Split('|');
                // If there are more pairs than placeholders, IndexOf returns -1 and the
                // remaining pairs are skipped.
                int indexTo = txt.IndexOf("{" + i + "}");
                if (indexTo < 0) break;
                string temp = txt.Substring(0, indexTo);
                // Removes the prefix and placeholder together, so txt then begins right after {i}.
                txt = txt.Replace(temp + "{" + i + "}", string.Empty);
                i++;
                for (int j = 0; j < temp.Length; j++)
                {
                    GetUILabel(temp.Substring(j, 1), new Color(1, 1, 1, 1), count);
                    count++;
                }
                for (int j = 0; j < mvs[0].Length; j++)
                {
                    // A pair with no '|' part is treated as colour 0, the message's ColorTemp.
                    if (mvs.Length == 1 || int.Parse(mvs[1]) == 0)
                    {
                        GetUILabel(mvs[0].Substring(j, 1), msg.ColorTemp, count);
                    }
                    else
                    {
                        GetUILabel(mvs[0].Substring(j, 1), MsgPanelManager.GetColor(int.Parse(mvs[1])), count);
                    }
                    count++;
                }
            }
        }
        for (int j = 0; j < txt.Length; j++)
        {
            GetUILabel(txt.Substring(j, 1), new Color(0, 0, 0, 1), count);
            count++;
        }
        // RepositionNow is called by name after 0.1 s, so renaming it breaks the layout step.
        Invoke("RepositionNow", 0.1f);
    }
    public void RepositionNow()
    {
        panel.GetComponent<UIGrid>().repositionNow = true;
    }
    public void ClearTxt()
    {
        labText.text = string.Empty;
        // The results include the panel itself, which the self check skips.
        Transform[] all = panel.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < all.Length; i++)
        {
            if (!all[i].Equals(panel.transform) && all[i].gameObject.name.StartsWith("txt"))
            {
                Destroy(all[i].gameObject);
            }
        }
        Invoke("RepositionNow", 0.1f);
    }
}
