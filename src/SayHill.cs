/*
 * Speech-bubble label that destroys its own GameObject dieTime seconds after Start, unless
 * SetDestoyTime takes over. One SetText overload sets chat text with a colour code, and the other
 * sets the name with a battle marker. It can also colour the name and flip the background.
 */
using UnityEngine;

public class SayHill : MonoBehaviour {
	public UILabel sayText;
	public UILabel nameText;
	public GameObject attack;
	public Transform background;

    public float dieTime = 1.5f;
    public bool isDeatry = true;
    // Use this for initialization
	void Start () {
		// Invokes OnDestroy by name after dieTime; Unity also calls a method with that name when
		// the object is destroyed.
		Invoke("OnDestroy",dieTime);
	}
	
	/// <summary>
    /// 设置内容
	/// </summary>
	/// <param name="say">聊天内容</param>
	/// <param name="type">0白色，1 蓝色</param>
	public void SetText(string say, int type)
	{
		sayText.text = say;
		// Type codes other than 0 and 1 keep the previous colour.
		switch(type)
		{
		case 0:
			sayText.color = new Color(1,1,1);
			break;
		case 1:
            sayText.color = new Color(0f, 222f / 255f, 255f/ 255f, 1);			
            break;
		}	
	}

	/// <summary>
	/// 设置角色的名字和战斗标记
	/// </summary>
	/// <param name="name">设置角色的名字</param>
	/// <param name="isWar">是否显示战斗标记</param>
	public void SetText(string name, bool isWar)
	{
		nameText.text = name;
		attack.SetActive(isWar);
	}

    public void SetNameColor(float red ,float buel ,float green)
    {
        // Takes 0 to 255 channel values and divides each by 255. The arguments fill the red, green
        // and blue channels in the order given, so (255, 0, 128) gives full red, no green and
        // about half blue.
        nameText.color = new Color(red/255, buel/255, green/255, 1);
    }
    
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Clears isDeatry so the timed OnDestroy no longer destroys the object, and schedules
    /// destruction after timer seconds instead.
    /// </summary>
    public void SetDestoyTime(float timer)
    {
        isDeatry = false;
        GameObject.Destroy(this.gameObject, timer);
    }

	/// <summary>
	/// Each call turns the background 180 degrees about the y axis, so two calls restore it.
	/// </summary>
	public void SetArng()
	{
		background.Rotate(Vector3.up * 180);
	}

	public void OnDestroy()
	{
		if (isDeatry)
		{
            GameObject.Destroy(this.gameObject);
		}
	}
}
