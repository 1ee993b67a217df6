/*
 * Drives one entry in a stage list UI. show picks one of four panels by type and fills its labels.
 * Types 1 and 2 also mark the entry open and show an item's name and quality color, a weapon-type
 * icon, progress text and a five-star rating. showSelectEffect toggles the selection frame and
 * does nothing when none is assigned.
 */
using UnityEngine;
public class GuanKaCllrenderInfo : MonoBehaviour
{
    public GameObject[] panel;
    public UILabel[] label;
    public UISprite[] xinxin;
    public UISprite[] sprite;
    /// <summary>
    /// Gate Id
    /// </summary>
    public string actId;//当前关卡id

    public CensorshipMange mange;
    public ActVO act;
    public int index;//当前索引
    public string actName;
    public bool isOpen;
    public bool hasBox;
    /// <summary>
    /// 显示文字
    /// </summary>
    public UILabel scheduleText;
    /// <summary>
    /// 选中框
    /// </summary>
    public GameObject mSelectEffect;

    public void showSelectEffect(bool b)
    {
        if (mSelectEffect != null)
        {
            mSelectEffect.SetActive(b);
        }
    }
    public void onOff()
    {
    }
    public void ResetData()
    {
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs at least four panels, four labels, three sprites and five star sprites; item is read
    /// only for types 1 and 2.
    /// </summary>
    public void show(string actId,int type,string name,int num, string iconPh,Goods item,string schedule)
    {
        // Type 0 uses panel 0, types 1 and 2 use panel 1, type 3 uses panel 2 and type 4 uses
        // panel 3; other values hide them all. sprite 0 is shown only for type 2.
        panel[0].SetActive(type == 0);
        panel[1].SetActive(type == 1 || type == 2);
        panel[2].SetActive(type == 3);
        panel[3].SetActive(type ==4);
        sprite[0].gameObject.SetActive(type == 2);
        if (type == 0)
        {
            label[0].text = name;
        }else if(type==4)
        {
            label[3].text = name;
        }
        else
        {
            // actId is stored only for types other than 0 and 4.
            this.actId = actId;
        }
        if (type==1||type==2)
        {
            this.isOpen = true;
                this.label[1].text = name;
            this.sprite[2].spriteName = iconPh;
            // A subType outside 1 to 4 leaves the previous icon in place.
            switch(item.subType)
            {//武器类型//1剑 2枪 3锤 4刀
                case 1:
                    this.sprite[1].spriteName = "NewUI_v001_Ck_TB2";
                    break;
                case 2:
                    this.sprite[1].spriteName = "NewUI_v001_Ck_TB";
                    break;
                case 3:
                    this.sprite[1].spriteName = "NewUI_v001_Ck_TB5";
                    break;
                case 4:
                    this.sprite[1].spriteName = "NewUI_v001_Ck_TB3";
                    break;
                default:
                    break;
            }
            this.scheduleText.text = schedule;
            this.label[2].text = item.name;
            this.label[2].color = TipsBase.GetTipsColor(item.qual);
            // The first num stars are lit and the rest dimmed. Example: num 3 lights stars 0 to 2
            // and dims 3 and 4. A num above 5 lights all five stars.
            if (num==0)
            {
                for (int i = 0; i < 5; i++)
                {
                    this.xinxin[i].spriteName = "NewUI_v001_rw_xxd";
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    if (i < num)
                    {
                        this.xinxin[i].spriteName = "NewUI_v001_rw_xx";
                    }
                    else
                    {
                        this.xinxin[i].spriteName = "NewUI_v001_rw_xxd";
                    }
                }
            }
        }
        else
        {
            isOpen = false;
        }
    }
}
