/*
 * Opens and closes the duel content prefab under this object, keeping one instance in the static
 * duel field. The instance is reused by reactivation and destroyed only when close is called with
 * isRelease true.
 */
using UnityEngine;

public class DuelSystem : MonoBehaviour {

	public static DuelSystem system;
	public static GameObject duel;
	public static bool isSelect = true;

	// Use this for initialization
	void Start () {
        system = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
    /// 打开决斗
    /// </summary>
    public bool open() {
		// The duel is refused with message 190302 until building "9" is open for the role.
		if (!GameData.role.isOpenBuild("9"))
		{
			GameData.ShowMsgPanel(GameData.MsgData["190302"],string.Empty);
			return false;
		}
        // The prefab is loaded only the first time. Later opens just reactivate the same instance.
        if (duel == null)
        {
            duel = (GameObject)Instantiate((GameObject)Resources.Load("GUI/tempPrefab/content(试剑)"));
            if (!duel)
            {
                Debug.Log("GUI/tempPrefab/content(试剑).prefab 丢失 !!!!");
                return false;
            }
            duel.transform.parent = gameObject.transform;
            duel.transform.localScale = Vector3.one;
            duel.transform.localPosition = new Vector3(0,0,0);
            duel.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        else {
            duel.SetActive(true);
        }
        return true;
    }

	/// <summary>
    /// 关闭决斗
    /// </summary>
    /// <param name="isRelease">是否完全释放</param>
	public void close(bool isRelease)
	{
		// A release destroys the instance and clears the field, so the next open loads the prefab
		// again. Otherwise the instance is only hidden. isSelect is reset to true in both cases.
		if (isRelease) {
            if (duel != null) {
                GameObject go = duel;
                duel = null;
                GameObject.Destroy(go);
            }
		  
		}else {
            if (duel != null) {
                duel.SetActive(false);
            }
		}
		isSelect = true;
	}
}
