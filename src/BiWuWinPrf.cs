/*
 * Win popup: shows the stone gained and, when a reward box is present, the reward item or hero,
 * writing that reward into GameData's bag or hero array. The first callback continues and hides
 * the popup. A second callback, when given, enables the recruit button that GetMenKe uses before
 * destroying the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BiWuWinPrf : MonoBehaviour
{
    public UITexture sprite;
    public UILabel[] labTxt;
    public GameObject goods;
    public GameObject btnZhaolan;

    private EventHandler[] handlers;

    public static GameObject biWuWinPrf;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Show(GateResultVO vo, params EventHandler[] handlers)
    {
        this.handlers = handlers;
        labTxt[0].text = vo.stone.ToString();
        // The recruit button is shown only when exactly two callbacks were passed.
        btnZhaolan.SetActive(handlers.Length == 2);
        goods.SetActive(vo.box != null && vo.box.type > 0);

        if (vo.box != null && vo.box.type > 0)
        {
            // SetData is called before the box's goods or heros arrays are read below.
            vo.box.SetData();
            if (vo.box.type == 1)
            {
                Goods goods = vo.box.goods[0];
                float[] color = HeroObject.GetZBFontColor(goods.qual);
                // The colour table is in 0–255 channels and Color takes 0–1, so 255, 128, 0
                // becomes (1, 0.5, 0).
                labTxt[1].color = new Color(color[0] / 255, color[1] / 255, color[2] / 255);
                labTxt[1].effectStyle = UILabel.Effect.Outline;
                
                labTxt[1].text = goods.name;
                sprite.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);

                // Any bag entry with the same id is replaced by the new goods object; the Contains
                // check then adds it only if no entry matched.
                for (int i = 0; i < GameData.BBGoods.Count; i++)
                {
                    if (goods.id == GameData.BBGoods[i].id)
                    {
                        GameData.BBGoods[i] = goods;
                    }
                }
                if (!GameData.BBGoods.Contains(goods))
                {
                    GameData.BBGoods.Add(goods);
                }
            }
            else if (vo.box.type == 2)
            {
                float[] color = HeroObject.GetXKFontColor(vo.box.heros[0].qual);
                labTxt[1].color = new Color(color[0] / 255, color[1] / 255, color[2] / 255);
                labTxt[1].effectStyle = UILabel.Effect.Outline;

                labTxt[1].text = vo.box.heros[0].name;
                sprite.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(vo.box.heros[0].modeId).iconName);
                // The hero array is copied into a list to append the new hero, then replaced with
                // a new array.
                List<HeroObject> heroList = new List<HeroObject>(GameData.heros);
                heroList.Add(vo.box.heros[0]);
                GameData.heros = heroList.ToArray();
            }
            GameData.SetHeroSoul(GameData.warJson);
        }
    }

    public void Compare()
    {
        if (handlers != null && handlers.Length > 0)
        {
            handlers[0](gameObject, null);
            gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("比较失败，没有回调对象");
        }
    }

    public void GetMenKe()
    {
        if (handlers != null && handlers.Length > 1)
        {
            // Unlike Compare, this path destroys the popup after the callback.
            handlers[1](gameObject, null);
            Close();
        }
        else
        {
            Debug.Log("比较失败，没有回调对象");
        }
    }

    public void Close()
    {
        CloseBiWuWinPrf();
    }

    public static void CreateBiWuWinPrf(GateResultVO vo, params EventHandler[] handlers)
    {
    }

    public static void CloseBiWuWinPrf()
    {
        if (biWuWinPrf != null)
        {
            GameObject go = biWuWinPrf;
            biWuWinPrf = null;
            Destroy(go);
        }
    }
}
