/*
 * Switches a building panel between its detail content and an exchange view: Update compares the
 * requested needUI with the shown nowUI and, on a change, hides both views and shows the chosen
 * one, enabling this object's collider only for the content view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Exchange : BuildInUI {

    public enum ShowUI {
        Content,
        Exchange,
    }
    ShowUI needUI;

    public ShowUI nowUI;
    public GameObject exchange;

    #region Button

    public void ShowContent() {
        collider.enabled = true;
    }

    public void ShowExchange()
    {
    }
    #endregion
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        // Both fields start at Content, so nothing switches until one of them changes.
        if (this.needUI != nowUI)
        {
            nowUI = needUI;

            buildConten.gameObject.SetActive(false);
            exchange.SetActive(false);
           
            switch (nowUI)
            {
                case ShowUI.Content:
                    buildConten.gameObject.SetActive(true);
                    collider.enabled = true;
                    break;
                case ShowUI.Exchange:
                    collider.enabled = false;
                    exchange.SetActive(true);
                    break;
            }

        }
        
	}

    
}
