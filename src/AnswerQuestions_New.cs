/*
 * Drives a three-step hero questionnaire in which each step changes which preview objects are
 * visible. Step 0 shows the boy and girl models, step 1 shows zhaoshi and neigong, and step 2
 * shows zhizun and xiaoao, with the question sprite changed to match. selecteA and selecteB store
 * 2 or 1 in sel for the current step and play the matching animations or tweens. OnSelect moves
 * forward and lastStep moves back. After the third step, OnSelect writes sel to PlayerPrefs and
 * swaps mAnswerObj for mChooseObj. steps is the shared index into sel and stays between 0 and 2.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 玩家选择武功（顺序：东方/西方/北方；刚猛/柔快/机巧；短兵/枪戟/弓箭）
/// </summary>
public class AnswerQuestions_New : MonoBehaviour
{
    public GameObject boy;
    public GameObject girl;
    public GameObject zhaoshi;
    public GameObject neigong;
    public GameObject zhizun;             //加载中终字
    public GameObject xiaoao;             //加载中傲字
    public GameObject lastButton;         //上一题按钮游戏
    public UISprite question;             //上面问题背景图片，根据steps改变sprite
    private int steps;                      //当前步骤（Key)
    private string[] message;               //收集信息（问题选择结果记录）
    /// <summary>
    /// Holds the choice for each step: 2 for A and 1 for B. Starting at 2 makes A the default, and
    /// lastStep does not reset it, so earlier answers survive going back.
    /// </summary>
    private int[] sel = new int[] { 2, 2, 2 };
    public int i = 2;
    public GameObject mAnswerObj;
    public GameObject mChooseObj;

    void Start()
    {
        QuickLoadSystem quick = QuickLoadSystem.getInstance();
        // Ends the loading screen only when a QuickLoadSystem instance is returned.
        if (quick)
            quick.endLoad();
        message = new string[3];
        boy.SetActive(true);
        girl.SetActive(true);
        zhaoshi.SetActive(false);
        neigong.SetActive(false);
        zhizun.SetActive(false);
        xiaoao.SetActive(false);
        question.spriteName = "NewUI_v001_XR_Zi_8";       //改变选题人物性别
        this.OnBreak();
    }

    void Update()
    {
    }
    private void lastStep()
    {
        // steps can only drop to 0 or 1 here, since OnSelect never lets it pass 2, so the two
        // branches below cover every case.
        if (steps <= 0) 
        {  }
        else
        {
            //判断是第几问
            steps--;
            if (steps < 1)
            {
                lastButton.SetActive(false);
            }
            if (steps == 0)
            {
                boy.SetActive(true);
                girl.SetActive(true);
                zhaoshi.SetActive(false);
                neigong.SetActive(false);
                zhizun.SetActive(false);
                xiaoao.SetActive(false);
                question.spriteName = "NewUI_v001_XR_Zi_8"; 
            }
            else if(steps == 1)
            {
                boy.SetActive(false);
                girl.SetActive(false);
                zhaoshi.SetActive(true);
                neigong.SetActive(true);
                zhizun.SetActive(false);
                xiaoao.SetActive(false);
                question.spriteName = "NewUI_v001_XR_Zi_9";
            }
                
        }
    }

    //下一题按钮点击事件
    private void OnSelect()
    {
        lastButton.SetActive(true);
        if (steps >= 2)//键值走完，Key走到了3就说明下一题问题没有了（从0开始计算）
        {
            //保存信息，并结束问答模式
            PlayerPrefs.SetString("selectHeroMessage", string.Format("{0},{1},{2},", sel[0], sel[1], sel[2]));
            UnityEngine.Debug.Log("selectHeroMessage:" + PlayerPrefs.GetString("selectHeroMessage"));
            // The value saved above is "2,2,2," when no choice was changed. The answer panel then
            // gives way to the chooser.
            mChooseObj.SetActive(true);
            mAnswerObj.SetActive(false);
        }
        else
        {
            //下一步                                                    
            steps++;
            
            // steps advances even when the key is missing, and the visible objects then stay as
            // they were.
            if (GameData.LoadingQuestions.ContainsKey(steps))
            {
                boy.SetActive(false);
                girl.SetActive(false);
                zhaoshi.SetActive(true);
                neigong.SetActive(true);
                zhizun.SetActive(false);
                xiaoao.SetActive(false);
                question.spriteName = "NewUI_v001_XR_Zi_9"; 
                
                // The step 1 setup above is applied first and then overridden here for the last
                // step.
                if (steps == 2)
                {
                    boy.SetActive(false);
                    girl.SetActive(false);
                    zhaoshi.SetActive(false);
                    neigong.SetActive(false);
                    zhizun.SetActive(true);
                    xiaoao.SetActive(true);
                    question.spriteName = "NewUI_v001_XR_Zi_10";
                }
            }
            else
            { 
            }
        }
    }

    //重新开始
    private void OnBreak()
    {
        steps = 0;
    }
    void selecteA()
    {
        // Choosing the current answer again returns early, so animations only replay on a real
        // change.
        if (sel[steps] == 2) return;
        sel[steps] = 2;
        //人物动作
        
        if (girl.active)
        {
            // Starting at the clip's end with speed -1 plays it backward, returning the object to
            // its start pose. This is the reverse of what selecteB plays.
            girl.animation["chooseBackToFront"].normalizedTime = 1;
            girl.animation["chooseBackToFront"].speed = -1;
            girl.animation.Play();
        }
           
        if (boy.active)
        {
            boy.animation["ChooseAnimate1"].normalizedTime = 1;
            boy.animation["ChooseAnimate1"].speed = -1;
            boy.animation.Play();
        }
        //题目说明文字动作 
        if (neigong.active)
        {
            neigong.animation["chooseNeiGong"].normalizedTime = 1;
            neigong.animation["chooseNeiGong"].speed = -1;
            neigong.animation.Play();
        }
        
        if (zhaoshi.active)
        {
            zhaoshi.animation["chooseZhaoShi"].normalizedTime = 1;
            zhaoshi.animation["chooseZhaoShi"].speed = -1;
            zhaoshi.animation.Play();
        }
        //选中文字动作
        if (xiaoao.active)
        {
            // Scaling by (1,1,1) leaves the target unchanged. So xiaoao shrinks to 0.7, fades to
            // half alpha and sits at z 0, while zhizun below grows to 1, turns opaque and moves to
            // z -5.
            TweenScale.Begin(xiaoao, 0.3f, Vector3.Scale(new Vector3(0.7f, 0.7f, 1), new Vector3(1, 1, 1)));
            xiaoao.transform.localPosition = new Vector3(0, 0, 0);
            xiaoao.GetComponent<UIPanel>().alpha = 0.5f;
        }
        
        if (zhizun.active)
        {
         
            TweenScale.Begin(zhizun, 0.3f, Vector3.Scale(new Vector3(1f, 1f, 1), new Vector3(1, 1, 1)));
            zhizun.transform.localPosition = new Vector3(0, 0, -5);
            zhizun.GetComponent<UIPanel>().alpha = 1f;
           
        }
    }
    void selecteB()
    {
        if (sel[steps] == 1) return;
        sel[steps] = 1;
        //人物动作
        if (girl.active)
        {
            // Rewinding and setting time 0 with speed 1 plays the clip forward from its start,
            // even if a backward play left it midway.
            girl.animation.Rewind("chooseBackToFront");
            girl.animation["chooseBackToFront"].normalizedTime = 0;
            girl.animation["chooseBackToFront"].speed = 1;
            girl.animation.Play("chooseBackToFront");
        }
        if (boy.active)
        {
            boy.animation.Rewind("ChooseAnimate1");
            boy.animation["ChooseAnimate1"].speed = 1;
            boy.animation["ChooseAnimate1"].normalizedTime = 0;
            boy.animation.Play("ChooseAnimate1");
        }
        //题目说明文字动作
        if (neigong.active)
        {
            neigong.animation.Rewind("chooseNeiGong");
            neigong.animation["chooseNeiGong"].normalizedTime = 0;
            neigong.animation["chooseNeiGong"].speed = 1;
            neigong.animation.Play("chooseNeiGong");
        }
        if (zhaoshi.active)
        {
            zhaoshi.animation.Rewind("chooseZhaoShi");
            zhaoshi.animation["chooseZhaoShi"].speed = 1;
            zhaoshi.animation["chooseZhaoShi"].normalizedTime = 0;
            zhaoshi.animation.Play("chooseZhaoShi");
        }
        //选中文字动作
        if (xiaoao.active)
        {
            
            // This mirrors selecteA: here xiaoao is enlarged and made opaque at z -5, while zhizun
            // is reduced and faded at z 0.
            TweenScale.Begin(xiaoao, 0.3f, Vector3.Scale(new Vector3(1, 1, 1), new Vector3(1, 1, 1)));
            xiaoao.GetComponent<UIPanel>().alpha = 1;
            xiaoao.transform.localPosition = new Vector3(0, 0, -5);
        }
        if (zhizun.active)
        {
            TweenScale.Begin(zhizun, 0.3f, Vector3.Scale(new Vector3(0.7f, 0.7f, 1), new Vector3(1, 1, 1)));
          
            zhizun.transform.localPosition = new Vector3(0, 0, 0);
            zhizun.GetComponent<UIPanel>().alpha = 0.5f;
           
        }
    }
}
