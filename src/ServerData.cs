/*
 * Builds the server list from a JSON reply. fromJson reads each entry of data, its server field is
 * Base64-decoded twice and wrapped into the game's HTTP endpoint, and the list is then sorted by
 * sort. Static fields hold the list, an init flag, and the last and current servers for other code
 * to read.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;


//服务器列表项数据结构
public class ServerData : EEJsonObjectInterface
{
    public string icon;          // Logo
    public int sort;             //排序值
    public string name;          //允许展示的名字
    public int state;            //服务器运行状态(0:新服; 1:维护; 2:良好; 3拥挤; 4满员)
    public bool show;            //是否展示
    public int number;           //参考人数
    public string server;        //Http地址
    public int type;             //服务器标签(0:无标签; 1:新服; 2:荐服; 3:精华区; 火服)
    public string group;         //服务器分组
    public int gameareaId;       //游戏服ID

    //人物最近登录信息
    public static ServerData sLastServerData;
    public static ServerData sCurServerData;

    public static List<ServerData> sServerList = new List<ServerData>();  
    public static bool sInitFlag = false;

    //服务器列表排序
    public static int SortBySort(ServerData a, ServerData b)
    {
        // Sorts in ascending order, so sort values 3, 1, 2 come out as 1, 2, 3; List.Sort is
        // unstable, so ties keep no set order.
        return a.sort.CompareTo(b.sort);
    }

    public static void intServerList(EEJson json)
    {
        //所有服务器
        EEJson serverList;
        if (json.getValue("data", out serverList) && serverList != null)
        {
            if (serverList.Count() > 0)
            {
                int count = serverList.Count();

                if (count > 0) 
                {
                    for (int i = 0; i < count; i++)
                    {
                        ServerData sd = new ServerData();
                        EEJson eSvrData = serverList.getAt(i);
                        Debug.Log(eSvrData.ToJson());
                        sd.fromJson(serverList.getAt(i));
                        //将 Base64加密的字符串数组，再进行解析，获取到 URL

                        byte[] outputBase = Convert.FromBase64String(sd.server);
                        // The field is Base64 twice over: the first decode yields Base64 text,
                        // which is decoded again to the host text; malformed input throws
                        // FormatException.
                        outputBase = Convert.FromBase64String(Encoding.UTF8.GetString(outputBase));
                        sd.server = Encoding.UTF8.GetString(outputBase);

                        sd.server = "http://" + sd.server + "/Swordsman/doGame";
                        Debug.Log(sd.server);
                        // Entries are appended and the list is not cleared, so a second call adds
                        // to the earlier entries.
                        sServerList.Add(sd);
                    }
                }
            }
        }

        //按排序值排序
        sServerList.Sort(SortBySort);

        // This flag is set even when data is missing or empty, so it marks that parsing ran, not
        // that any servers exist.
        sInitFlag = true;
    }

    public bool fromJson(EEJson json)
    {

        json.getValue("icon", out icon);
        json.getValue("sort", out sort);          //sort
        json.getValue("name", out this.name);
        json.getValue("state", out state);
        json.getValue("show", out show);
        json.getValue("number", out number);
        json.getValue("server", out server);
        json.getValue("type", out type);
        json.getValue("group", out group);
        json.getValue("gameareaId", out gameareaId);

        return true;
    }

}
