/*
 * Builds a number popup from a MsgItem. SetSprite fills the prefix sprites from two-part image
 * specs, and the digit sprites come from GameData.GetNumber. showCount counts the visible pieces
 * and sets where sprite[0] goes after them. Move nudges the popup up six units, and Dissolve
 * destroys it.
 */
using UnityEngine;

public class MsgNumberInfo : MonoBehaviour {

    public UISprite[] number;
    public UISprite[] sprite;
    public UIGrid grid;
    private int showCount = 0;
    private int moveCount = 0;
	// Use this for initialization
	void Start () {
	
	}
    public void Show(MsgItem item, int num)
    {
        showCount = 0;
        SetSprite(item.leftTopImg, sprite[2]);
        SetSprite(string.Empty, number[0]);
        SetSprite(item.leftEndImg, number[1]);
        string[] ns = GameData.GetNumber(num);
        // number[0] and number[1] are reserved, so digits start at index 2 and any slots left over
        // are hidden.
        for (int i = 0; i < number.Length - 2; i++)
        {
            if (i < ns.Length)
            {
                number[i + 2].spriteName = ns[i];
                showCount ++;
            }
            number[i + 2].gameObject.SetActive(i < ns.Length);
        }
        // Uses 24 units per counted piece plus one more. With three digits and two prefix sprites
        // showing, x = 5*24+24 = 144.
        int x = showCount * 24 + 24;
        Vector3 position = sprite[0].gameObject.transform.localPosition;
        position.x = x;
        sprite[0].gameObject.transform.localPosition = position;
        SetSprite(item.rightTopImg, sprite[0]);
        grid.repositionNow = true;
        // A four-part tempImg "name|x|y|path" shows the overlay at (x, y). Any other shape hides
        // it.
        string[] img = item.tempImg.Split('|');
        sprite[1].gameObject.SetActive(img.Length == 4);
        if (img.Length == 4)
        {
            sprite[1].spriteName = img[0];
            sprite[1].transform.localPosition = new Vector3(int.Parse(img[1]), int.Parse(img[2]));
            sprite[1].MakePixelPerfect();
        }
        
    }
    public void Move()
    {
        Vector3 vec3 = gameObject.transform.localPosition;
        vec3.y += 6;
        gameObject.transform.localPosition = vec3;
    }
    public void Dissolve()
    {
        // The zero-delay Invoke defers destruction instead of destroying immediately.
        Invoke("DeleteObject", 0f);
    }
    void DeleteObject()
    {
        Destroy(gameObject);
    }
    public void SetSprite(string sp, UISprite img)
    {
        // A null spec leaves the sprite's active state as it is. Any spec that does not split into
        // exactly two parts, such as an empty string, hides the sprite.
        if(sp == null)return;
        string[] strs = sp.Split('|');
        img.gameObject.SetActive(strs.Length == 2);
        if (strs.Length == 2)
        {
            img.spriteName = strs[0];
            showCount++;
        }
    }
}
