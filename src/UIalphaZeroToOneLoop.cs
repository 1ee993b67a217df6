/*
 * Pulses the sprite's alpha from 1 to 0 and back, one second each way with easeInOutQuad, without
 * end. Each iTween.ValueTo's onComplete names the method that starts the other, and onupdate feeds
 * every value to onAlphaChangeUpdata, so these methods must keep their names.
 */
using UnityEngine;

public class UIalphaZeroToOneLoop : MonoBehaviour
{
    public UISlicedSprite uiSprite;
	void Start()
    {
        uiSprite = gameObject.GetComponent("UISlicedSprite") as UISlicedSprite;
        startAnimotion();    
	}
	
	// Update is called once per frame
	void Update () {

    }
    void startAnimotion()
    {
        iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, "onupdate", "onAlphaChangeUpdata", "time", 1.0f, "easeType", iTween.EaseType.easeInOutQuad,"onComplete","animotionCom"));
    }
    void animotionCom()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "onAlphaChangeUpdata", "time", 1.0f, "easeType", iTween.EaseType.easeInOutQuad, "onComplete", "startAnimotion"));
    }
    void onAlphaChangeUpdata(float i)
    {
        uiSprite.alpha = i;
    }
}
