/*
 * The popup's view. It builds the prompt from the item name and coin cost, and shows the "never
 * note" mark while the pay-note setting is off. Its confirm and cancel handlers hand control back
 * to GamePayNoteSystem.
 */
using UnityEngine;

public class GamePayNoteUI : MonoBehaviour 
{
    public UILabel mShowString;
    public UISprite mNeverNote;

    private string str1 = "       你购买 ";
    private string str2 = " 将消耗 ";
    private string str3 = " 个元宝\n是否继续？";

    public void setData(string name, string money)
    {
        // The name and cost are spliced between three fixed text fragments; for cost "50", the
        // number appears between the second and third fragment.
        mShowString.text = str1 + name + str2 + money + str3;
        mNeverNote.gameObject.SetActive(!GameSettingSystem.getInstance().mConfigData.isNeedPayNote);
    }
    private void onClickNeverNote()
    {
        GameSettingSystem setting = GameSettingSystem.getInstance();
        // Flips the shared setting and saves it to PlayerPrefs at once, so the choice lasts across
        // sessions.
        setting.mConfigData.isNeedPayNote = !setting.mConfigData.isNeedPayNote;
        mNeverNote.gameObject.SetActive(!setting.mConfigData.isNeedPayNote);
        setting.mConfigData.save();
    }
    private void onSure()
    {
        GamePayNoteSystem.getInstance().send();
    }
    private void onCanel()
    {
        GamePayNoteSystem.getInstance().close(true);
    }
}
