/*
 * Drives a plot dialogue panel whose state lives in GameData. Show displays one PlotItem on the
 * speaker slot chosen by its loc and advances GameData.currPlotItem to the next step or to the
 * next plot. NextTalk either shows that advanced item or, once the chain is over, destroys the
 * panel and decides where play goes next. isEnd is set by Show when no next item exists, so the
 * NextTalk after the last line closes the panel.
 */
using UnityEngine;

public class GKGCManager : MonoBehaviour
{
    public GameObject[] obj;
    public string toScene = string.Empty;

    public UILabel labText;

    /// <summary>
    /// Stays false until Show reaches a step with no following step and no nextId.
    /// </summary>
    bool isEnd;

    // Use this for initialization
    void Start()
    {
        isEnd = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NextTalk()
    {
        // A jump to another plot lands on its step 1, which fails the stepId > 1 test, so NextTalk
        // then takes the closing branch.
        if (GameData.currPlotItem.stepId > 1 && !isEnd)
        {
            Show(GameData.currPlotItem);
        }
        else
        {
            GameData.PlotPanel = null;
            Destroy(gameObject);
            // toScene is set on the component. When it is non-empty the method returns here, so
            // GKEndHandler is not called on this path.
            if (toScene.Length > 0)
            {
                GameData.CallMsgAnchor(1);
                GameData.CallMsgAnchor(2);
                GameData.CallMsgAnchor(3);
                GameData.CallMsgAnchor(4);
                if (toScene.Equals("shijie"))
                {
                    SceneManager.getInstance().changeToScene("shijie", -1);
                }
                else
                {
                    StageChooseSystem.getInstance().open(false);
                }
                return;
            }
            else if (GameData.currPlotItem.toSecenName.Length > 0)
            {
                NavLoading.NavToScene(GameData.currPlotItem.toSecenName, false);
            }
            else if (GameData.currIdtItem != null && GameData.currIdtItem.id != 5)
            {
                if (GameData.currIdtItem.id == 1 && GameData.currIdtItem.stepId == 1)
                {

                }
                else if (GameData.currIdtItem.id == 2 && GameData.currIdtItem.stepId == 1)
                {

                }
                else if (GameData.currIdtItem.id == 6 && GameData.currIdtItem.stepId == 1)
                {

                }
                else if (GameData.currIdtItem.id == 7 && GameData.currIdtItem.stepId == 1)
                {

                }
                else if (GameData.currIdtItem.id == 8 && GameData.currIdtItem.stepId == 1)
                {

                }
                else
                {
                    GameData.ShowIdtPanel(GameData.currIdtItem.id, GameData.currIdtItem.stepId);
                }
            }
            // Runs after the scene-name and intro branches, including when neither one matched.
            if (GameData.GKEndHandler != null)
            {
                GameData.GKEndHandler(null, null);
            }
        }
    }

    /// <summary>
    /// Hides every speaker slot, then shows only obj[item.loc], so loc must be a valid index into
    /// obj.
    /// </summary>
    public void Show(PlotItem item)
    {
        if (item == null) return;
        foreach (GameObject go in obj)
        {
            go.SetActive(false);
        }
        Debug.Log(item.loc);
        obj[item.loc].SetActive(true);
        // Example: name "A" with content "Hi {0}" produces A:"Hi <role name>". Content without
        // "{0}" is shown unchanged, which avoids a Format call on text that may hold other braces.
        labText.text = item.name + ":\"" + (item.content.IndexOf("{0}") >= 0 ? string.Format(item.content, GameData.role.name) : item.content) + "\"";

        // Example: step 2 of 3 moves to step 3 of the same id. Step 3 of 3 with nextId 4 moves to
        // PlotItems[4][1]. Step 3 of 3 with nextId 0 sets isEnd instead.
        if (item.stepId < item.maxStepId)
        {
            GameData.currPlotItem = GameData.PlotItems[item.id][item.stepId + 1];
        }
        else if (item.nextId > 0)
        {

            GameData.currPlotItem = GameData.PlotItems[item.nextId][1];
        }
        else
        {
            isEnd = true;
        }
    }
}
