using UnityEngine;

public class UIState
{
    /// <summary>
    /// Static UI state shared across scenes; it is never reset here.
    /// </summary>
    public static int bigScens = 0;     //标记逻辑相机状态  0 HD  1 LD
    
    private static int _nowBuildID;     //当前建筑的ID
    public static int opUI;             //打开UI的状态 标识
	
    //二级UI
    public static int sublayer1;        //第一个子UI
    public static int sublayer2;        //第二个子UI

    public static bool buildSelete;      //表示点击了建筑
    public static int nowBuildID       //当前建筑的ID
    {
        set { _nowBuildID = value; }
        get { return _nowBuildID; }
    } 

    public static int lastBuild;

    /// <summary>
    /// Screen ids that StatS compares with opUI, numbered 0 to 3; the code that sets opUI uses
    /// plain numbers (0, 5 and 7).
    /// </summary>
    public enum OPENID { KCLB, ZZIUI, PAIHUangL, XIULIANT }
}
