/*
 * Drop target that moves a hero out of a battlefield slot into the panel list. Only a HeroIconItem
 * that carries a hero and has inBattlefield set is accepted. A new icon is cloned from
 * heroData.HeroTemp under HerosPanle and shows the dropped hero, the dragged slot is emptied, and
 * the hero is posted through SendPosition with position 0. The grid is then repositioned.
 */
using UnityEngine;

public class HeroBackgroundTouch : MonoBehaviour
{
    public ShowHeroData heroData;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrop(GameObject obje)
    {
        HeroIconItem item = obje.GetComponent<HeroIconItem>();
        if (item == null || item.heroObj == null)
        {
            return;
        }
        if (item == null || !item.inBattlefield)
        {
            return;
        }
        GameObject go = Instantiate(heroData.HeroTemp) as GameObject;
        go.transform.parent = heroData.HerosPanle.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        HeroIconItem icon = go.GetComponent<HeroIconItem>();
        icon.inPanel = true;
        icon.dragPanel = heroData.DragPanel;
        icon.heroObj = new HeroObject();
        icon.heroData = heroData;
        //清空拖拽物的component
        UIPanel pan = item.GetComponent<UIPanel>();
        if (pan != null)
        {
            Destroy(pan);
        }
        icon.Show(item.heroObj);
        item.Show(null);
        // This is set after Show, so it applies to whatever heroObj Show leaves on the new icon,
        // and that object is what SendPosition receives.
        icon.heroObj.position = 0;
        heroData.SendPosition(icon.heroObj);

        heroData.HerosPanle.GetComponent<UIGrid>().repositionNow = true;
    }
}
