/*
 * Runtime state of one building plus the upgrade conditions parsed from its level data.
 * initLocaData copies the descriptions and feeds the level's name string to StringSet, which
 * splits it into key:value tokens and appends building-level requirements, role-level requirements
 * and a cost; getTerm then turns the stored requirements into display lines.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Building
{
    public float crearTime { get; set; }
    public int cdEnd { get; set; }
    public int level { get;  set; }
    public int state { get; set; }
    public int type { get; set; }
    public int needCd { get; set; }
    public string bigChar { get; set; }
    public string minChar { get; set; }
    public int nextMengy { get; set; }
  
    public ArrayList buildTerm = new ArrayList();
    public ArrayList roleLevel = new ArrayList(); 

    string termStr1 = string.Empty;

    static Dictionary<string, int> jf;

    /// <summary>
    /// Building requirements come first, each as the building name and level with suffixes,
    /// followed by one line per role level.
    /// </summary>
    public ArrayList getTerm() {
        ArrayList returnArray = new ArrayList();
      
        for (int i = 0; i < buildTerm.Count; i++)
        {
            string string_ = string.Empty;
            BuildTerm build = (BuildTerm)buildTerm[i];
            string_ += build.buildName + "等级";
            string_ += build.buildLevel + "级";

            returnArray.Add(string_);
        }

        for (int i = 0; i < roleLevel.Count; i++)
        {
            string string_ = "庄主等级";
            string_ += (int)roleLevel[i];

            returnArray.Add(string_);
        }

        
        return returnArray;
    }
    ArrayList term = new ArrayList();
    ArrayList term1 = new ArrayList();
   public void initLocaData( BuildLocaData build) {
        
       bigChar = build.bigChar;
       minChar = build.minChar;
       Debug.Log(bigChar + "建筑名称");
       StringSet(build.name);
   }
   /// <summary>
   /// Tokens are separated by '|': "buildLevel:3,2|roleLevel:10|gold:500" yields three tokens; the
   /// final character joins the last token unless it is itself a separator. Results append to
   /// buildTerm and roleLevel without clearing them, so repeated calls add duplicates.
   /// </summary>
   public void StringSet(string value)
   {
       Debug.Log(value);
       ArrayList array = new ArrayList();//开始逐个拆字符串
       string str = string.Empty;
       for (int i = 0; i < value.Length; i++)
       {
           string str2 = value.Substring(i, 1);
           if (str2.Equals("|") | i == value.Length - 1)
           {
               if (i == value.Length - 1 && !str2.Equals("|"))
               {
                   str += str2;
               }

               array.Add(str);//拆出来的单个字符串放进array

               str = string.Empty;

               continue;
           }
           str += str2;
       }

       for (int i = 0; i < array.Count; i++)//逐个读取获得key value 
       {
           string Termstr = (string)array[i];
           Debug.Log(Termstr);

           string value1 = Termstr.Substring(Termstr.IndexOf(":") + 1);//value值

           // Every token needs a colon, since IndexOf returns -1 otherwise and Substring(0, -1)
           // throws.
           switch (Termstr.Substring(0, Termstr.IndexOf(":")))//匹配key 特别注意 这里有非特殊判断 非特殊的话 跳转到default:
           {


               case "buildLevel":
                   BuildTerm buil = new BuildTerm();
                   // The value has the form type,level; "3,2" makes a requirement of type 3 at
                   // level 2, named after the first buildData entry of type 3, or left unnamed
                   // when none matches.
                   buil.type = int.Parse(value1.Substring(0,value1.IndexOf(',')));
                   buil.buildLevel = int.Parse(value1.Substring(value1.IndexOf(",") + 1));
                 
                   for (int k = 0; k < GameData.buildData.Length;k++ )
                   {
                       if (buil.type==GameData.buildData[k].type)
                       {
                           buil.buildName = GameData.buildData[k].name;
                           break;
                       }
                   }
                   
                   Debug.Log(Termstr.Substring(0, Termstr.IndexOf(":")) + "成功" + value1.Substring(value1.IndexOf(",") + 1));
                   buildTerm.Add(buil);
                   Debug.Log(buil.buildName);
                   break;

               case "roleLevel":       
                   roleLevel.Add(int.Parse(value1));//增加酒馆条件
                   break;
               // Any other key, such as gold in the example, is taken as the upgrade cost and
               // overwrites nextMengy, so only the last such token counts.
               default:
                   nextMengy = (int.Parse(value1));
                   break;


           }
           Debug.Log(Termstr.Substring(0, Termstr.IndexOf(":")));
           Debug.Log(Termstr.Substring(Termstr.IndexOf(":") + 1));
       }

   }
}
