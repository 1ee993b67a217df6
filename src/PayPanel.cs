/*
 * Shows the payment-channel picker as one instance. ShowPayPanel loads the prefab from Resources
 * under GameData.IdtParent and calls Show. Show writes the price line from MsgRoot.currPayInfo and
 * creates one PayBtn per entry in MsgRoot.payTypes. The static payPanel reference stops a second
 * copy from opening, and HidePayPanel clears it and destroys the object.
 */
using UnityEngine;

public class PayPanel : MonoBehaviour
{
    /// <summary>
    /// Tested with Unity's == null, which is also true once the object has been destroyed by Close.
    /// </summary>
    public static GameObject payPanel;

    public UILabel labText;
    public UIGrid grid;
    public GameObject payItem;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        // Example: rmb 6 and point 60 display "6元=60元宝".
        labText.text = string.Format("{0}元={1}元宝", MsgRoot.currPayInfo.rmb, MsgRoot.currPayInfo.point);
        for (int i = 0; i < grid.gameObject.transform.childCount; i++)
        {
            // The child's gameObject is passed here so that Destroy removes the whole child
            // object.
            Destroy(grid.gameObject.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < MsgRoot.payTypes.Count; i++)
        {
            // Each pay type is cast to int and used as the key into GameData.ChanelItems.
            ChanelItemInfo channel = GameData.ChanelItems[(int)MsgRoot.payTypes[i]];
            GameObject go = Instantiate(payItem) as GameObject;
            go.transform.parent = grid.gameObject.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3();
            go.SetActive(true);
            PayBtn pb = go.GetComponent<PayBtn>();
            pb.Show(channel);
        }
        grid.RepositionByAll();
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }



    public static void ShowPayPanel()
    {
        if (payPanel == null)
        {
            // The prefab is only instantiated when no live instance exists.
            payPanel = Instantiate(Resources.Load("Tools/DefrayalPanel(支付中心)") as GameObject) as GameObject;
            payPanel.transform.parent = GameData.IdtParent.transform;
            payPanel.transform.localScale = Vector3.one;
            payPanel.transform.localPosition = new Vector3();
            payPanel.SetActive(true);
            payPanel.GetComponent<PayPanel>().Show();
        }
    }

    public static void HidePayPanel()
    {
        GameObject temp = PayPanel.payPanel;
        // The reference is cleared before Destroy so that a call made in the same frame opens a
        // fresh panel.
        PayPanel.payPanel = null;
        Destroy(temp);
    }
}
