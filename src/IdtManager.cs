/*
 * Shows one step of the beginner guide. Show places the hint window and arrow, darkens the screen
 * with backPanel sprites that may leave a rectangular hole over the target, and picks either the
 * moving arrow or the PicOrbit marker. It then advances GameData.currIdtItem to the next step.
 * Hide lowers the raised objects, clears GameData.IdtPanel and destroys this object. NextStep does
 * the same and then loads the step's scene, but only for a button step. The static isNext flag
 * lets other code close the panel on a later frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class IdtManager : MonoBehaviour
{
    public UILabel[] labText;
    public UITexture[] sprite;
    public GameObject[] obj;
    public UISprite[] backPanel;
    public PicOrbit picOrbit;              //按钮指示箭头
    public ArrowsItem arrowsPic;           //屏幕指示箭头
    public InductionItem idtItem;          //新手引导数据
    /// <summary>
    /// Width and height of the darkened area. The hole layout below halves them with integer
    /// division.
    /// </summary>
    private int x = 2000;                  //背景X （不变动)
    private int y = 1000;                  //背景Y （不变动)

    public static bool isNext = false;         //是否自动显示下个步骤

    void Start()
    {
    }

    void Update()
    {
        // isNext is static, so the first instance whose Update sees it clears it and hides only
        // itself.
        if (isNext)
        {
            isNext = false;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示新手引导
    /// </summary>
    /// <param name="idt"></param>
    public void Show(InductionItem idt)
    {
        this.idtItem = idt;
        obj[2].SetActive(true);
        labText[0].text = idt.heroTxt;
        // SetData fills winVec, arrowsVec, the hole fields and isBtn, and raises the target
        // objects, so it must run before the positions below are read.
        idt.SetData();

        obj[0].transform.localPosition = idtItem.winVec;
        obj[1].transform.localPosition = idtItem.arrowsVec;

        //镂空效果，提层
        if (idt.isThrough)
        {
            backPanel[1].gameObject.SetActive(true);
            backPanel[2].gameObject.SetActive(true);
            backPanel[3].gameObject.SetActive(true);

            // Example with the hole at (-200,-50) sized 400 by 100: panel 0 is 801 by 1000 at
            // (-1000,500), panel 1 is 1199 by 549 at (-199,500), panel 2 is 799 by 451 at
            // (201,-49), and panel 3 is 400 by 351 at (-199,-149). Read as top-left corners, these
            // leave exactly a 400 by 100 gap at (-199,-49), which is where backPanel[4] is placed.
            backPanel[0].gameObject.transform.localScale = new Vector3((x / 2) + idtItem.throughVec.x + 1, y);
            backPanel[1].gameObject.transform.localScale = new Vector3(x - backPanel[0].gameObject.transform.localScale.x, y / 2 - idtItem.throughVec.y - 1);
            backPanel[2].gameObject.transform.localScale = new Vector3(x - idtItem.throughWidth - backPanel[0].gameObject.transform.localScale.x, y - backPanel[1].gameObject.transform.localScale.y);

            backPanel[3].gameObject.transform.localScale = new Vector3(idtItem.throughWidth, y - backPanel[1].gameObject.transform.localScale.y - idtItem.throughHeight);

            backPanel[0].gameObject.transform.localPosition = new Vector3(-x / 2, y / 2);
            backPanel[1].gameObject.transform.localPosition = new Vector3(backPanel[0].gameObject.transform.localScale.x - x / 2, y / 2);
            backPanel[2].gameObject.transform.localPosition = new Vector3(backPanel[0].gameObject.transform.localScale.x - x / 2 + idtItem.throughWidth, y / 2 - backPanel[1].gameObject.transform.localScale.y);
            backPanel[3].gameObject.transform.localPosition = new Vector3(backPanel[0].gameObject.transform.localScale.x - x / 2, y / 2 - backPanel[1].gameObject.transform.localScale.y - idtItem.throughHeight);

            if (backPanel.Length >= 5 && backPanel[4] != null)
            {
                backPanel[4].gameObject.SetActive(true);

                backPanel[4].gameObject.transform.localScale = new Vector3(idtItem.throughWidth, idtItem.throughHeight);
                backPanel[4].gameObject.transform.localPosition = new Vector3(backPanel[1].gameObject.transform.localPosition.x, backPanel[2].gameObject.transform.localPosition.y);
            }
        }
        else
        {
            //不需要镂空效果关闭
            backPanel[0].gameObject.transform.localScale = new Vector3(x, y);
            backPanel[0].gameObject.transform.localPosition = new Vector3(-x / 2, y / 2);
        }

        this.gameObject.SetActive(true);

        //显示特效
        if (idtItem.isBtn && GameData.currIdtItem.stepId != GameData.currIdtItem.maxStepId)
        {
            // This branch is reached for a button step that is not the guide's last step, and it
            // shows no arrow. GameData.currIdtItem is read here before Show advances it below.
            obj[0].SetActive(false);
            obj[1].SetActive(false);
        }
        else
        {
            print(string.Format("新手引导箭头类型:{0}", idtItem.type));
            if (idtItem.type == arrowsType.move)
            {
                obj[0].SetActive(false);
                obj[1].SetActive(true);

                arrowsPic.Show(idtItem);
                arrowsPic.transform.localRotation = Quaternion.identity;
                arrowsPic.transform.Rotate(Vector3.forward * idtItem.rotation);
            }
            else if (idtItem.type == arrowsType.flash)
            {
                obj[0].SetActive(true);
                obj[1].SetActive(false);

                picOrbit.Show(idtItem);
                picOrbit.transform.localRotation = Quaternion.identity;
                picOrbit.transform.Rotate(Vector3.forward * idtItem.rotation);
            }
        }
        // The window at obj[2] is offset 350 to the right of winVec and 173 below it.
        obj[2].transform.localPosition = new Vector3(350 + idtItem.winVec.x, idtItem.winVec.y - 173);

        // Advancing happens in Show, so GameData.currIdtItem already names the following step
        // while this one is displayed. It becomes null after the last step.
        if (GameData.currIdtItem.stepId < GameData.currIdtItem.maxStepId)
        {
            GameData.currIdtItem = GameData.IdtItems[GameData.currIdtItem.id][GameData.currIdtItem.stepId + 1];
            // On reaching the last step, its scene name is handed to both RenWuJMMang and
            // StoreMang.
            if (GameData.currIdtItem.stepId == GameData.currIdtItem.maxStepId)
            {
                //转换场景
                RenWuJMMang.ToScen = GameData.currIdtItem.secenName;
                StoreMang.toScen = GameData.currIdtItem.secenName;
            }
        }
        else
        {
            print("引导变空");
            GameData.currIdtItem = null;
        }
    }

    /// <summary>
    /// 关闭新手引导
    /// </summary>
    public void Hide()
    {
        if (this.gameObject != null)
        {
            print(string.Format("关闭 引导{0},第{1}步", idtItem.id, idtItem.stepId));
            // Lowering goes through the same InductionItem that raised the objects, because that
            // instance holds the saved layers and the added panels.
            idtItem.SetBtnAndPanel(false);
            this.gameObject.SetActive(false);

            GameData.IdtPanel = null;
            Destroy(this.gameObject);
        }
        GameData.IdtPanel = null;
    }

    void OnDisable()
    {
        
    }

    public void NextStep()
    {
        print(idtItem.secenName);
        if (idtItem.isBtn)
        {
            this.Hide();
            print(idtItem.secenName);
            // Guide 1, step 5 sets RenWuJMMang.ToScen to the current scene before navigating away.
            if (idtItem.id == 1 && idtItem.stepId == 5)
            {
                RenWuJMMang.ToScen = SceneManager.curScene.sceneName;
            }
            NavLoading.NavToScene(idtItem.secenName, false);
        }
    }

    #region 调试代码
    
    public void Test()
    {
        InductionItem item = new InductionItem();
        item.isThrough = true;
        item.throughVec = new Vector3(-200, -50);
        item.throughWidth = 400;
        item.throughHeight = 100;
        item.modelName = string.Empty;

        this.Show(item);
    }

    public void Test1()
    {
        InductionItem item = new InductionItem();
        item.isThrough = false;
        item.throughVec = new Vector3(-200, -50);
        item.throughWidth = 400;
        item.throughHeight = 100;
        item.modelName = "GuaiKa;0";

        this.Show(item);
    }

    public void Test2()
    {
        InductionItem item = new InductionItem();
        arrowsPic.Show(item);
    }

    public void Test3()
    {
        arrowsPic.Hide();
    }
    #endregion
}
