/*
 * Fills one formation slot card with a hero's icon, level, name, quality background, type icons
 * and position badge, or shows the empty-slot look when given null. TGShowHero.CreateHero resets
 * every slot with Show(null), sets heroData to itself, then shows each hero in its slot. Pressing
 * a filled card sends its hero back to that TGShowHero to fill the detail view.
 */
using UnityEngine;

public class TGHeroItem : MonoBehaviour
{

    public UITexture heroIcon;
    public UISprite heroTypeBg;
    public UISprite[] type;
    public UISprite heroState;
    public UILabel heroLevel;
    public UILabel heroName;
    public LevelImgManager levelImg;
    public bool inPanel = false;
    //判断当前Item是否在Panel范围之内
    public UIDraggablePanel dragPanel;
    private bool isMove = false;
    public HeroObject heroObj;
    public TGShowHero heroData;
    public bool inBattlefield = false;
    public int wz = 0;
    public bool isShow = false;
    public GameObject seleteGame;
    public GameObject[] panel;//panel==0则为空（上阵） ==1则已上阵（下阵）

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void cloes()
    {
        if (seleteGame != null) seleteGame.SetActive(false);
    }
    public void Show(HeroObject hero)
    {
        // The level text and level image are cleared first, so a card reused for an empty slot
        // does not keep the previous hero's level.
        if (heroLevel != null) heroLevel.text = string.Empty;
        if (levelImg != null) levelImg.active = false;
        heroObj = hero;
        // panel[0] is the empty-slot look and panel[1] the filled one, and exactly one of the two
        // is active.
        panel[0].SetActive(hero == null);
        panel[1].SetActive(hero != null);
        if (heroTypeBg != null && hero != null)
        {
            heroTypeBg.spriteName = ToolManager.GetHeroBackground(hero.qual);
        }
        if (type[0] != null && type[1] != null && hero != null)
        {
            // Two sprite names come back, one per type icon. Both icons are set only when both
            // sprite slots are assigned and a hero is given.
            string[] strArr = HeroObject.GetAttTypeAndType(hero);
            type[0].gameObject.SetActive(true);
            type[0].spriteName = strArr[0];
            type[1].gameObject.SetActive(true);
            type[1].spriteName = strArr[1];
        }
        if (heroState != null && hero != null)
        {
            // Position 0 hides the badge. Positions 1 to 6 pick a front, middle or back row
            // sprite, and any other value shows the badge with whatever sprite it already had.
            if (hero.position == 0)
            {
                heroState.gameObject.SetActive(false);
            }
            else
            {
                heroState.gameObject.SetActive(true);
                switch (hero.position)
                {
                    case 1:
                        heroState.spriteName = "NewUI_v001_ShowHero_QianShang1";
                        break;
                    case 2:
                        heroState.spriteName = "NewUI_v001_ShowHero_QianXia1";
                        break;
                    case 3:
                        heroState.spriteName = "NewUI_v001_ShowHero_ZhongShang1";
                        break;
                    case 4:
                        heroState.spriteName = "NewUI_v001_ShowHero_ZhongXia1";
                        break;
                    case 5:
                        heroState.spriteName = "NewUI_v001_ShowHero_HouShang1";
                        break;
                    case 6:
                        heroState.spriteName = "NewUI_v001_ShowHero_HouZhong1";
                        break;
                    default:
                        break;
                }
            }
        }
        if (hero != null)
        {
            if (heroIcon != null)
            {
                heroIcon.gameObject.SetActive(true);
                heroIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
            }
            if (heroLevel != null)
            {
                heroLevel.gameObject.SetActive(true);
                heroLevel.text = string.Format("{0}级", hero.level);
            }
            if (levelImg != null)
            {
                levelImg.active = true;
                // The level image shows base level plus bonus level, so level 30 with specialLv 2
                // shows 32, while the heroLevel text shows only 30.
                levelImg.show(hero.level + hero.specialLv);
            }
            if (heroName != null)
            {
                heroName.gameObject.SetActive(true);
                heroName.text = hero.name;
            }
        }
        else
        {
            if (heroIcon != null) heroIcon.gameObject.SetActive(false);
            if (heroLevel != null) heroLevel.gameObject.SetActive(false);
            if (heroName != null) heroName.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    private void OnPress(bool press)
    {
        // Acts on press-down only. heroData must already be set, which CreateHero does before it
        // shows any hero.
        if (press)
        {
            if (heroObj != null)
            {
                heroData.SetHeroData(heroObj);
            }
        }
    }
}
