/*
 * Holds the SpaceTowy on its own GameObject, taken in Start. On each enable, when GameData.user
 * exists, it sets the user's c to 100001 and passes the LitJson-serialized user to send.
 */
using UnityEngine;

public class Nano : MonoBehaviour
{
    public SpaceTowy space;
    public string IP = "192.168.1.104";
    public int Port = 10001;
    // Use this for initialization
    void Start()
    {
        // Unity calls OnEnable before Start, so space is still unset during the first OnEnable.
        space = gameObject.GetComponent<SpaceTowy>();
    }

    void OnEnable()
    {
        //连接服务器成功后给服务器发送玩家信息
        if (GameData.user != null)
        {
            GameData.user.c = 100001;
            send(LitJson.JsonMapper.ToJson(GameData.user));
        }
    }


    /// <summary>
    /// 发送方法
    /// </summary>
    /// <param name="json"></param>
    public void send(string json)
    {
    }

    public void close()
    {
    }


    public void Process(object processObj)
    {
        System.Type type = processObj.GetType();
    }





    public void OnDisable()
    {
    }



    public void OnBecameVisible()
    {
    }




}
