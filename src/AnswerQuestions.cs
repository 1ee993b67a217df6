/*
 * Runs a three-question picker. Start shows the first entry of GameData.LoadingQuestions, and
 * OnSelectA and OnSelectB record 1 or 2 for the current step. After the third answer, the answers
 * are saved to PlayerPrefs and GameData.mainMange is asked to run LoadLevel for xuanren.
 * InfoQusetions is the JSON record for each question's text and button sprites.
 */
using UnityEngine;

/// <summary>
/// 玩家选择武功（顺序：东方/西方/北方；刚猛/柔快/机巧；短兵/枪戟/弓箭）
/// </summary>
public class AnswerQuestions : MonoBehaviour 
{
    public UILabel lbText;                  //显示文字
    public UISprite BtnA;
    public UISprite BtnB;
    /// <summary>
    /// Indexes both message and GameData.LoadingQuestions and stays between 0 and 2.
    /// </summary>
    private int steps;                      //当前步骤（Key)
    private string[] message;//收集信息（A为左侧按钮，B为右侧按钮）
    
    void Start()
    {
        message = new string[3];
        InfoQusetions info = GameData.LoadingQuestions[steps];
        BtnA.spriteName = "AnNiuZI";
        BtnB.spriteName = "AnNiuZI_1";
        lbText.text = info.Text;
        this.OnBreak();
    }

    void Update()
    {
    }

    //下一题按钮点击事件
    private void OnSelect(int i)
    {
        message[steps] = i.ToString();

        // Answers A, B, A are saved as "1,2,1," under selectHeroMessage, with a trailing comma.
        if (steps >= 2)//键值走完，Key走到了3就说明下一题问题没有了（从0开始计算）
        {
            //保存信息，并结束问答模式
            PlayerPrefs.SetString("selectHeroMessage", string.Format("{0},{1},{2},", message[0], message[1], message[2]));
            GameData.mainMange.loadName = "xuanren";
            GameData.mainMange.useMothd("LoadLevel");
        }
        else
        {
            //下一步                                                    
            steps++;
            // steps has already advanced at this point. A missing key therefore leaves the
            // previous question on screen while the next answer goes into the new slot.
            if (GameData.LoadingQuestions.ContainsKey(steps))
            {
                InfoQusetions info = GameData.LoadingQuestions[steps];
                lbText.text = info.Text;
                BtnB.spriteName = info.Btn_B_Path;
                BtnA.spriteName = info.Btn_A_Path;
                if (steps == 2)
                {
                    BtnB.gameObject.transform.localScale = new Vector3(131, 72, 1);
                    BtnA.gameObject.transform.localScale = new Vector3(131, 72, 1);
                }
            }
        }
    }

    //重新开始
    private void OnBreak()
    {
        steps = 0;
    }

    void OnSelectB()
    {
        this.OnSelect(2);
    }
    void OnSelectA()
    {
        this.OnSelect(1);
    }
}

public class InfoQusetions : EEJsonObjectInterface
{
    public int Id;
    public string Text;
    public string Btn_A_Path;
    public string Btn_B_Path;

    #region JSON解析

    public bool fromJson(EEJson json)
    {
        json.getValue("Id", out this.Id);
        json.getValue("Text", out this.Text);
        json.getValue("Btn_A_Path", out this.Btn_A_Path);
        json.getValue("Btn_B_Path", out this.Btn_B_Path);
        // Returns true whichever keys were present.
        return true;
    }
    #endregion
}
