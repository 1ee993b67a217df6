/*
 * Builds a scrolling grid of heroes that have equipment, lets the player pick one goods item, and
 * shows that item's quality, growth number, growth coefficient and stat value on the left side of
 * the panel. WashGoods sends a wash request for the picked item. UpDataPanel takes the reply and
 * shows the new values on the right, with arrow sprites that mark each change. The textUI and
 * sprite slots are shared by every method: textUI 0–3 hold the left values, 4–6 the right values,
 * 7 the item's baptizeStone text and 8 an owned count. OnEnable clears the slots and starts the
 * grid rebuild 0.05 s later through ReloadData.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// ManagerBase subclass; ClickItem and UpDataPanel override its hooks.
/// </summary>
public class WashManager : ManagerBase {

    public GameObject obj;
    public GoodsItem item;
    public UISprite[] sprite;
    public UILabel[] textUI;
    public GameObject[] panel;
    /// <summary>
    /// Tile currently highlighted; ClickItem and UpDataPanel read and replace it.
    /// </summary>
    public GoodsItem SelectItem;


    void Start(){
        
    }

    void Update(){
    }

    void OnEnable(){
        // Registers this panel with LoadDataBase on every enable.
        LoadDataBase.profilerPanel = this;
        // Deferred so the rebuild coroutine starts just after the panel is switched on, not inside
        // the enable call.
        Invoke("ReloadData",0.05f);
        textUI[8].text = ToolManager.GetGoodsCount("4101301").ToString();
        // Hides the detail area until ClickItem picks an item.
        obj.SetActive(false);
        sprite[0].gameObject.SetActive(false);
        sprite[1].gameObject.SetActive(false);
        sprite[2].gameObject.SetActive(false);
        sprite[3].gameObject.SetActive(false);
        sprite[4].gameObject.SetActive(false);
        sprite[5].gameObject.SetActive(false);
        textUI[0].text = string.Empty;
        textUI[1].text = string.Empty;
        textUI[2].text = string.Empty;
        textUI[3].text = string.Empty;
        textUI[4].text = string.Empty;
        textUI[5].text = string.Empty;
        textUI[6].text = string.Empty;
    }

    public void ReloadData(){
        StartCoroutine(ReloadHero(true));
    }

    //左边
    public override void ClickItem(object obj){
        base.ClickItem(obj);
        GoodsItem tempHero = obj as GoodsItem;
        if (tempHero != null && tempHero.goods != null && tempHero.goods.subType != 4)
        {
            if(SelectItem != null)
            {
                this.SelectItem.isSelect = false;
            }
            this.SelectItem = tempHero;
            if (this.SelectItem != null)
            {
                this.SelectItem.isSelect = true;
            }
            //显示左边
            SetRight(tempHero.goods, null);
            this.obj.SetActive(true);
            Debug.Log(tempHero.goods.baseId);
            Debug.Log(tempHero.goods.baptizeStone);
        }
    }

    //显示右边
    public void SetRight(Goods leftGoods,Goods rightGoods)
    {
        //刷新左边
        if (leftGoods != null)
        {
            sprite[0].gameObject.SetActive(true);
            textUI[0].text = leftGoods.name;
            //白绿蓝橙红
            sprite[0].spriteName = ToolManager.GetQualName(leftGoods.growType);
            
            if(leftGoods.hp > 0)
            {
                // The first positive stat wins: hp is tried first, then att, then def. If all
                // three are 0, slots 1–3 keep their earlier text.
                textUI[1].text = ToolManager.GetGrowthNum(leftGoods.growProp, GameData.allGoods[leftGoods.baseId].hp);
                // Coefficient comes from the strength table indexed by subType, then qual.
                textUI[2].text = ToolManager.GetGrowthCoefficient(leftGoods.growProp, GameData.strengthData[leftGoods.subType][leftGoods.qual].hp);
                textUI[3].text = leftGoods.hp.ToString();
            }else if(leftGoods.att > 0)
            {
                textUI[1].text = ToolManager.GetGrowthNum(leftGoods.growProp, GameData.allGoods[leftGoods.baseId].att);
                textUI[2].text = ToolManager.GetGrowthCoefficient(leftGoods.growProp, GameData.strengthData[leftGoods.subType][leftGoods.qual].att);
                textUI[3].text = leftGoods.att.ToString();
            }else if(leftGoods.def > 0)
            {
                textUI[1].text = ToolManager.GetGrowthNum(leftGoods.growProp, GameData.allGoods[leftGoods.baseId].def);
                textUI[2].text = ToolManager.GetGrowthCoefficient(leftGoods.growProp, GameData.strengthData[leftGoods.subType][leftGoods.qual].def);
                textUI[3].text = leftGoods.def.ToString();
            }
            this.item.Show(leftGoods);

            textUI[7].text = leftGoods.baptizeStone;
        }

        //刷新右边
        if(rightGoods != null)
        {
            // Right side uses the same hp, att, def priority as the left, filling slots 4–6.
            sprite[1].spriteName = ToolManager.GetQualName(rightGoods.growType);
            if (rightGoods.hp > 0)
            {
                textUI[4].text = ToolManager.GetGrowthNum(rightGoods.growProp, GameData.allGoods[rightGoods.baseId].hp);
                textUI[5].text = ToolManager.GetGrowthCoefficient(rightGoods.growProp, GameData.strengthData[rightGoods.subType][rightGoods.qual].hp);
                textUI[6].text = rightGoods.hp.ToString();
            }
            else if (rightGoods.att > 0)
            {
                textUI[4].text = ToolManager.GetGrowthNum(rightGoods.growProp, GameData.allGoods[rightGoods.baseId].att);
                textUI[5].text = ToolManager.GetGrowthCoefficient(rightGoods.growProp, GameData.strengthData[rightGoods.subType][rightGoods.qual].att);
                textUI[6].text = rightGoods.att.ToString();
            }
            else if (rightGoods.def > 0)
            {
                textUI[4].text = ToolManager.GetGrowthNum(rightGoods.growProp, GameData.allGoods[rightGoods.baseId].def);
                textUI[5].text = ToolManager.GetGrowthCoefficient(rightGoods.growProp, GameData.strengthData[rightGoods.subType][rightGoods.qual].def);
                textUI[6].text = rightGoods.def.ToString();
            }

            sprite[1].gameObject.SetActive(true);
            // The comparisons read the numbers back from the label text. Slots 1 and 4 must hold
            // integer text and slots 2 and 5 decimal text, or the parse throws. SetSprite gets
            // true when the new right value is lower than the old left one, and null when they are
            // equal, which hides the arrow.
            if (int.Parse(textUI[4].text) == int.Parse(textUI[1].text))
            {
                SetSprite(null, sprite[3].gameObject);
            }
            else
            {
                SetSprite(int.Parse(textUI[4].text) < int.Parse(textUI[1].text), sprite[3].gameObject);
            }

            // Coefficients are compared to one decimal place: 1.23 and 1.29 both give 12, so no
            // arrow shows; 1.23 against 1.31 gives 12 < 13, so isUp is false.
            if (Mathf.FloorToInt(float.Parse(textUI[5].text) * 10) == Mathf.FloorToInt(float.Parse(textUI[2].text) * 10))
            {
                SetSprite(null, sprite[4].gameObject);
            }
            else
            {
                SetSprite((int)(float.Parse(textUI[5].text) * 10) < (int)(float.Parse(textUI[2].text) * 10), sprite[4].gameObject);
            }

            if (int.Parse(textUI[6].text) == int.Parse(textUI[3].text))
            {
                SetSprite(null, sprite[5].gameObject);
            }
            else
            {
                SetSprite(int.Parse(textUI[6].text) < int.Parse(textUI[3].text), sprite[5].gameObject);
            }

            //图片插入
            if (leftGoods.growType == rightGoods.growType)
            {
                SetSprite(null, sprite[2].gameObject);
            }
            else
            {
                SetSprite(leftGoods.growType > rightGoods.growType, sprite[2].gameObject);
            }

        }
        else
        {
            // With no right-side goods, all comparison sprites and right labels are reset.
            sprite[1].gameObject.SetActive(false);
            sprite[2].gameObject.SetActive(false);
            sprite[3].gameObject.SetActive(false);
            sprite[4].gameObject.SetActive(false);
            sprite[5].gameObject.SetActive(false);
            textUI[4].text = string.Empty;
            textUI[5].text = string.Empty;
            textUI[6].text = string.Empty;
        }
    }

    //设置图片
    public void SetSprite(bool? isUp, GameObject sp)
    {
        // null hides the sprite. Otherwise it is shown, and each of the two sprite names is tied
        // to one boolean value.
        if (isUp != null)
        {
            sp.SetActive(true);
            if (isUp == false)
            {
                sp.GetComponent<UISprite>().spriteName = "NewUI_v001_rw_jtx";
            }
            else
            {
                sp.GetComponent<UISprite>().spriteName = "NewUI_v001_rw_jts";
            }
        }
        else
        {
            sp.SetActive(false);
        }
    }

    public override void UpDataPanel(DataBase data){
        // rs == 1 is the success case. The data is cast to WashInfo, whose goods holds the item
        // before the wash and goods1 the item after it.
        int rs = data.Json.getInt("rs");
        if (rs == 1)
        {
            // Only when the reply is for the selected item is the tile redrawn and the
            // before/after comparison shown. Any other reply rebuilds the grid without re-sorting.
            if(this.SelectItem != null && this.SelectItem.goods != null && this.SelectItem.goods.id.Equals((data as WashInfo).goods1.id))
            {
                Debug.Log("重设属性");
                //右边
                this.SelectItem.Show((data as WashInfo).goods1);
                this.SelectItem.isSelect = true;
                SetRight((data as WashInfo).goods, (data as WashInfo).goods1);
                
            }
            else
            {
                Debug.Log("刷新左边");
                StartCoroutine(ReloadHero(false));
            }
        }
        // Runs whatever rs was, so the count is refreshed after failed replies too.
        textUI[8].text = ToolManager.GetGoodsCount("4101301").ToString();
    }


    /// <summary>
    /// Does nothing without a selected item. The request holds the command code under "c" and the
    /// goods id.
    /// </summary>
    public void WashGoods()
    {
        if(SelectItem!=null && SelectItem.goods != null)
        {
            EEJson json = EEJsonCreator.createJson();
            json.setValue("c", 400021);
            json.setValue("id", SelectItem.goods.id);
            LoadDataBase.loadDataBase.SendData(new WashInfo(json));
        }
    }




    //初始化装备界面
    public IEnumerator ReloadHero(bool isSortHero)
    {
        // Cutting is switched off while rows are rebuilt; SortHero switches it back on.
        this.panel[0].GetComponent<UIGrid>().isCutObjects = false;
        List<HeroObject> heros = new List<HeroObject>();
        for (int i = 0; i < GameData.heros.Length; i++)
        {
            // A hero is listed only if at least one SSGoods entry has a heroId equal to that
            // hero's id.
            if (GameData.SSGoods.FindAll(x => (x.heroId != null && x.heroId.Equals(GameData.heros[i].id))).Count > 0)
            {
                heros.Add(GameData.heros[i]);
            }
        }
        // Ordering comes from HeroObject's own comparison.
        heros.Sort();
        int tfCount = panel[0].transform.GetChildCount();
        List<GameObject> hei = new List<GameObject>();
        for (int i = 0; i < tfCount; i++)
        {
            hei.Add(panel[0].transform.GetChild(i).gameObject);
        }

        // At least four rows are kept, so short lists still fill the grid with empty rows.
        int gridCount = heros.Count < 4 ? 4 : heros.Count;
        for (int i = 0; i < gridCount; i++)
        {
            GameObject heroItem = null;
            // Existing children are reused by index; new rows are cloned from the panel[1]
            // template.
            if (i < hei.Count)
            {
                heroItem = hei[i].gameObject;
            }
            else
            {
                heroItem = Instantiate(panel[1]) as GameObject;
                heroItem.transform.parent = panel[0].transform;
                heroItem.transform.localScale = Vector3.one;
                if (i == 0)
                {
                    heroItem.GetComponent<HeroEquiItem>().goodsItem[0].name = "Wash000";
                }
            }
            // Pads the index to three digits, e.g. 7 becomes "007" and 12 becomes "012", so names
            // sort in index order.
            heroItem.name = i.ToString().Length < 3 ? (i.ToString().Length < 2 ? "00" + i.ToString() : "0" + i.ToString()) : i.ToString();
            HeroEquiItem hii = heroItem.GetComponent<HeroEquiItem>();
            // Rows past the hero count get a null hero and show as empty.
            if (i < heros.Count)
            {
                hii.hero = heros[i];
            }
            else
            {
                hii.hero = null;
            }
            // Only rows 0–4 are switched on here; rows from index 5 on are switched off.
            if (i < 5 && NGUITools.GetActive(heroItem) == false)
            {
                if (i < heros.Count && heroItem.activeInHierarchy)
                {
                    hii.Show(heros[i]);
                }
                heroItem.SetActive(true);
            }
            if (i >= 5 && NGUITools.GetActive(heroItem) == true)
            {
                heroItem.SetActive(false);
            }
            // Builds one row per 0.05 s instead of all in one frame.
            yield return new WaitForSeconds(0.05f);
        }
        // Removes leftover children when the list has shrunk, e.g. 9 old rows and 6 heroes leave
        // rows 6–8 destroyed.
        if (hei.Count > gridCount && gridCount >= 4)
        {
            for (int i = gridCount; i < hei.Count; i++)
            {
                Destroy(hei[i].gameObject);
            }
        }
        if (isSortHero)
        {
            SortHero();
        }
    }
    /// <summary>
    /// Puts the grid panel and its clip range back at fixed positions, repositions every child,
    /// then turns cutting back on.
    /// </summary>
    public void SortHero()
    {
        Vector3 vec = panel[0].transform.localPosition;
        vec.y = 58;
        panel[0].transform.localPosition = vec;
        Vector4 vecPanel = panel[0].GetComponent<UIPanel>().clipRange;
        vecPanel.y = -240;
        panel[0].GetComponent<UIPanel>().clipRange = vecPanel;
        panel[0].GetComponent<UIGrid>().RepositionByAll();
        panel[0].GetComponent<UIGrid>().isCutObjects = true;
    }
}
