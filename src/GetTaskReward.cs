/*
 * Applies a task or achievement reward reply, and only when the result flag is true. The task list
 * for the constructor's type is rebuilt from "tasks", then the matching button sprite and finished
 * flag are refreshed. After that, each returned currency, hero soul, item, hero, VIP value and box
 * is merged into the game data. Items update the count of an existing entry with the same id, in
 * BBGoods for location 2 or CPGoods for location 3, or are added when new.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//任务
public class GetTaskReward : DataBase{
    
    /// <summary>
    /// Picks the task list and button: 1 means tasks and 2 means achievements. Any other value only
    /// rebuilds its list and sets no sprite or flag.
    /// </summary>
    private int type;

    public GetTaskReward(EEJson data,int type):base(data){
    	this.type = type;
    }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            // An existing list is emptied in place. A missing key gets a fresh list, so the Add
            // calls below always have a target.
            if (TaskManager.taskResults.ContainsKey(type))
            {
                TaskManager.taskResults[type].Clear();
            }
            else {
                TaskManager.taskResults[type] = new List<TaskResult>();
            }
            EEJson json = null;
            if (Json.getValue("tasks", out json))
            {
                TaskResult[] tasks = TaskResult.GetArray(json);
                for (int i = 0; i < tasks.Length; i++)
                {
                    TaskManager.taskResults[type].Add(tasks[i]);
                    Debug.Log(TaskManager.taskResults[type].Count);
                }
            }
            
            // Computed after the list is refilled, so the flag reflects the tasks just returned.
            bool tempResult = TaskManager.GetDicTaskResultFinished(type);
            if (type == 1)
            {
                ToolManager.SetBtnSprite(BtnType.task, tempResult);
                // TaskResultType slot 0 tracks tasks and slot 1 tracks achievements, each stored
                // as 1 or 0.
                TaskManager.TaskResultType[0] = tempResult ? 1 : 0;
            }
            else if (type == 2)
            {
                ToolManager.SetBtnSprite(BtnType.achievement, tempResult);
                TaskManager.TaskResultType[1] = tempResult  ? 1 : 0;
            }

            // The overall flag is recomputed across all task types after this type's flag changes.
            ShowNameUI2.IsShowMainEndSprite = TaskManager.GetTaskResultFinished();
            int gold;
            // Currency values are totals and are assigned, not added. For example, a gold of 500
            // sets gd to 500 whatever it held before.
            if (Json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }
            int point;
            if (Json.getValue("point", out point))
            {
                GameData.role.yb = point;
            }
            int stone;
            if (Json.getValue("stone", out stone))
            {
                GameData.role.qhs = stone;
            }
            int prestige;
            if (Json.getValue("prestige", out prestige))
            {
                GameData.role.xw = prestige;
            }
            EEJson json2 = null;
            if (Json.getValue("herosoul", out json2))
            {
                HeroSoulItem[] heroSouls = HeroSoulItem.GetArray(json2);
                for (int i = 0; i < heroSouls.Length; i++)
                {
                    GameData.role.AddHeroSoul(heroSouls[i]);
                }
            }
            //主界面更新状态
            GuanKaUIInfo.needUpdateUI = true;
            MainUI.needUpdateUI = true;
            MainUI.updateData = true;
            HeroWantedSystem.needUpdateUI = true;
            EEJson json3 = null;
            if (Json.getValue("items", out json3))
            {
                Goods[] tempGoodsList = Goods.GetArray(json3);
                for (int i = 0; i < tempGoodsList.Length; i++)
                {
                    // Location 2 merges into BBGoods and 3 into CPGoods; items at any other
                    // location are dropped. For example, a bag item with num 5 and a reply num of
                    // 8 ends at 8, not 13.
                    if (tempGoodsList[i].location == 2)
                    {
                        // Only the first match by id takes the new count.
                        List<Goods> tempList = GameData.BBGoods.FindAll(x => x.id.Equals(tempGoodsList[i].id));
                        if (tempList.Count > 0)
                        {
                            tempList[0].num = tempGoodsList[i].num;
                        }
                        else
                        {
                            // GetDate runs only on items that are new, before they are stored.
                            tempGoodsList[i].GetDate();
                            GameData.BBGoods.Add(tempGoodsList[i]);
                        }
                    }
                    else if (tempGoodsList[i].location == 3)
                    {
                        List<Goods> tempList = GameData.CPGoods.FindAll(x => x.id.Equals(tempGoodsList[i].id));
                        if (tempList.Count > 0)
                        {
                            tempList[0].num = tempGoodsList[i].num;
                        }
                        else
                        {
                            tempGoodsList[i].GetDate();
                            GameData.CPGoods.Add(tempGoodsList[i]);
                        }
                    }
                }
            }
            EEJson json4 = null;
            if (Json.getValue("heros", out json4))
            {
                HeroObject[] tempHeroList = HeroObject.GetArray(json4);
                foreach (HeroObject hero in tempHeroList)
                {
                    // Copy runs on each returned hero before it joins the roster.
                    hero.Copy();
                }
                // The returned heroes are appended to the end of GameData.heros by building a new
                // array.
                List<HeroObject> tempList = new List<HeroObject>(GameData.heros);
                tempList.AddRange(tempHeroList);
                GameData.heros = tempList.ToArray();
            }
            int vip;
            if (Json.getValue("vip", out vip))
            {
                GameData.role.vip = vip;
            }
            int vipPoint;
            if (Json.getValue("vipPoint", out vipPoint))
            {
                GameData.role.vipPoint = vipPoint;
            }
            EEJson json1 = null;
            if (Json.getValue("boxs", out json1))
            {
                BoxCO[] boxCO = BoxCO.GetArray(json1);
                foreach (BoxCO tempCO in boxCO)
                {
                    BoxCO.AddBoxCOContent(tempCO);
                }
                // A popup is shown only when exactly one box came back holding exactly one hero,
                // or else exactly one item. The hero is checked first.
                if (boxCO != null && boxCO.Length == 1)
                {
                    if (boxCO[0].heros != null && boxCO[0].heros.Length == 1)
                    {
                        HeroWantedSystem.getInstance().showHeroResult(boxCO[0].heros[0]);
                    }
                    else if (boxCO[0].goods != null && boxCO[0].goods.Length == 1)
                    {
                        HeroWantedSystem.getInstance().showHeroResult(boxCO[0].goods[0]);
                    }
                }
            }
        }
    }
}
