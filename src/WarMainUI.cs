/*
 * Fills the battle header's two sides with a head icon, name, attack number and level. The monster
 * setters take values from a MonsterObject, SetLeft takes them from the player's role and
 * GameData.warJson, and SetRigth takes them entirely from warJson. SetMonster only routes to the
 * left or right setter. Each level is drawn as up to three digit sprites, laid out by how many
 * characters the number prints.
 */
using UnityEngine;

public class WarMainUI : MonoBehaviour {

	/// <summary>
	/// Cached from GameData.role in Start. The setters read GameData.role directly rather than this
	/// field.
	/// </summary>
	public Role role;

	public MonsterObject showMonster;

	public NumberController rightAttackValue;
	public NumberController leftAttackValue;

	public UILabel2 rightNameValue;
	public UITexture rightIcon;
	public UILabel rightLv;

	public UILabel2 leftNameValue;
	public UITexture leftIcon;
	public UILabel leftLv;

	/// <summary>
	/// Three digit sprites per side, ordered left to right. The setters index 0 to 2, so each array
	/// needs at least three entries.
	/// </summary>
	public UISprite[] liftLvImg;
	public UISprite[] rightLvImg;
	// Use this for initialization
	void Start () {

		role = GameData.role;

	}

	/// <summary>
	/// When isleft is true the left side is filled, otherwise the right. name is passed along to
	/// the chosen setter.
	/// </summary>
	public void SetMonster(MonsterObject show, string name, bool isleft) {
	
		if(isleft == true) {

			SetLeftMonster(show, name);
		}
		else {
		
			SetRigthMonster(show, name);
		}
	}

	public void SetRigthMonster(MonsterObject show, string name) {
	
		// The icon comes from the resource entry for show.modeId, and the displayed name is
		// show.name.
		this.rightIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(show.modeId).iconName);


		this.rightNameValue.text = show.name;
		
		// mNumberValue is assigned before init in every setter here.
		this.rightAttackValue.mNumberValue = show.attackValue;
		this.rightAttackValue.init();

		// All three digits are hidden first, and each branch then sets all three again. The
		// up-front hide therefore only matters when the level prints four or more characters, such
		// as 1000, which leaves all three hidden.
		this.rightLvImg[0].gameObject.SetActive(false);
		this.rightLvImg[1].gameObject.SetActive(false);
		this.rightLvImg[2].gameObject.SetActive(false);

		// One digit sits centred at x 0. For example, level 7 shows sprite "7".
		if(show.level.ToString().Length == 1) {
			
			this.rightLvImg[0].gameObject.SetActive(true);
			this.rightLvImg[1].gameObject.SetActive(false);
			this.rightLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(0, 0, 0);
			this.rightLvImg[0].transform.localPosition = pos;
			this.rightLvImg[0].spriteName = string.Format("{0}", show.level);
			
		}
		else if(show.level.ToString().Length == 2) {
			
			
			// Two digits sit at x -7 and 7. For example, level 57 shows "5" then "7".
			this.rightLvImg[0].gameObject.SetActive(true);
			this.rightLvImg[1].gameObject.SetActive(true);
			this.rightLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(-7, 0, 0);
			Vector3 pos1 = new Vector3(7, 0, 0);
			this.rightLvImg[0].transform.localPosition = pos;
			this.rightLvImg[1].transform.localPosition = pos1;
			
			
			this.rightLvImg[0].spriteName = string.Format("{0}", show.level / 10);
			this.rightLvImg[1].spriteName = string.Format("{0}", show.level % 10);
		}
		else if(show.level.ToString().Length == 3) {
			
			
			// Three digits sit at -14, 0 and 14. For example, level 123 gives 123/100 = 1,
			// (123%100)/10 = 2 and (123%100)%10 = 3.
			this.rightLvImg[0].gameObject.SetActive(true);
			this.rightLvImg[1].gameObject.SetActive(true);
			this.rightLvImg[2].gameObject.SetActive(true);
			Vector3 pos = new Vector3(-14, 0, 0);
			Vector3 pos1 = new Vector3(0, 0, 0);
			Vector3 pos2 = new Vector3(14, 0, 0);
			this.rightLvImg[0].transform.localPosition = pos;
			this.rightLvImg[1].transform.localPosition = pos1;
			this.rightLvImg[2].transform.localPosition = pos2;
			
			this.rightLvImg[0].spriteName = string.Format("{0}", show.level / 100);
			this.rightLvImg[1].spriteName = string.Format("{0}", (show.level % 100) / 10);
			this.rightLvImg[2].spriteName = string.Format("{0}", (show.level % 100) % 10);
		}

		
	}

	public void SetLeftMonster(MonsterObject show, string name) {
		
		// Mirrors SetRigthMonster but writes to the left widgets and the liftLvImg digits.
		this.leftIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(show.modeId).iconName);
	
	
		this.leftNameValue.text = show.name;
		
		this.leftAttackValue.mNumberValue = show.attackValue;
		this.leftAttackValue.init();
		
		this.liftLvImg[0].gameObject.SetActive(false);
		this.liftLvImg[1].gameObject.SetActive(false);
		this.liftLvImg[2].gameObject.SetActive(false);
		
		if(show.level.ToString().Length == 1) {
			
			this.liftLvImg[0].gameObject.SetActive(true);
			this.liftLvImg[1].gameObject.SetActive(false);
			this.liftLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(0, 0, 0);
			this.liftLvImg[0].transform.localPosition = pos;
			this.liftLvImg[0].spriteName = string.Format("{0}", show.level);
			
		}
		else if(show.level.ToString().Length == 2) {
			
			
			this.liftLvImg[0].gameObject.SetActive(true);
			this.liftLvImg[1].gameObject.SetActive(true);
			this.liftLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(-7, 0, 0);
			Vector3 pos1 = new Vector3(7, 0, 0);
			this.liftLvImg[0].transform.localPosition = pos;
			this.liftLvImg[1].transform.localPosition = pos1;
			
			
			this.liftLvImg[0].spriteName = string.Format("{0}", show.level / 10);
			this.liftLvImg[1].spriteName = string.Format("{0}", show.level % 10);
		}
		else if(show.level.ToString().Length == 3) {
			
			
			this.liftLvImg[0].gameObject.SetActive(true);
			this.liftLvImg[1].gameObject.SetActive(true);
			this.liftLvImg[2].gameObject.SetActive(true);
			Vector3 pos = new Vector3(-14, 0, 0);
			Vector3 pos1 = new Vector3(0, 0, 0);
			Vector3 pos2 = new Vector3(14, 0, 0);
			this.liftLvImg[0].transform.localPosition = pos;
			this.liftLvImg[1].transform.localPosition = pos1;
			this.liftLvImg[2].transform.localPosition = pos2;
			
			// For example, level 305 gives 3, then (305%100)/10 = 0, then 5.
			this.liftLvImg[0].spriteName = string.Format("{0}", show.level / 100);
			this.liftLvImg[1].spriteName = string.Format("{0}", (show.level % 100) / 10);
			this.liftLvImg[2].spriteName = string.Format("{0}", (show.level % 100) % 10);
		}
		
		
	}

	public void SetLeft() {
	
		// The left side shows the player: icon from the role's resource entry, name from the role,
		// and attack from warJson "zdl1".
		this.leftIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(GameData.role.resName).iconName);

		this.leftAttackValue.mNumberValue = GameData.warJson.getString("zdl1");
		this.leftAttackValue.init();

		this.leftNameValue.text = GameData.role.name;

		this.liftLvImg[0].gameObject.SetActive(false);
		this.liftLvImg[1].gameObject.SetActive(false);
		this.liftLvImg[2].gameObject.SetActive(false);
		
		// Uses the same digit layout as the monster setters, driven by GameData.role.lv.
		if(GameData.role.lv.ToString().Length == 1) {

			this.liftLvImg[0].gameObject.SetActive(true);
			this.liftLvImg[1].gameObject.SetActive(false);
			this.liftLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(0, 0, 0);
			this.liftLvImg[0].transform.localPosition = pos;
			this.liftLvImg[0].spriteName = string.Format("{0}", GameData.role.lv);
			
		}
		else if(GameData.role.lv.ToString().Length == 2) {
		
		
			this.liftLvImg[0].gameObject.SetActive(true);
			this.liftLvImg[1].gameObject.SetActive(true);
			this.liftLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(-7, 0, 0);
			Vector3 pos1 = new Vector3(7, 0, 0);
			this.liftLvImg[0].transform.localPosition = pos;
			this.liftLvImg[1].transform.localPosition = pos1;
		
	
			// For example, player level 30 gives "3" at -7 and "0" at 7.
			this.liftLvImg[0].spriteName = string.Format("{0}", GameData.role.lv / 10);
			this.liftLvImg[1].spriteName = string.Format("{0}", GameData.role.lv % 10);
		}
		else if(GameData.role.lv.ToString().Length == 3) {
				
			
			this.liftLvImg[0].gameObject.SetActive(true);
			this.liftLvImg[1].gameObject.SetActive(true);
			this.liftLvImg[2].gameObject.SetActive(true);
			Vector3 pos = new Vector3(-14, 0, 0);
			Vector3 pos1 = new Vector3(0, 0, 0);
			Vector3 pos2 = new Vector3(14, 0, 0);
			this.liftLvImg[0].transform.localPosition = pos;
			this.liftLvImg[1].transform.localPosition = pos1;
			this.liftLvImg[2].transform.localPosition = pos2;

			this.liftLvImg[0].spriteName = string.Format("{0}", GameData.role.lv / 100);
			this.liftLvImg[1].spriteName = string.Format("{0}", (GameData.role.lv % 100) / 10);
			this.liftLvImg[2].spriteName = string.Format("{0}", (GameData.role.lv % 100) % 10);
		}



	
	}

	public void SetRigth() {
	
	
		// If warJson "resName" is non-empty, its resource icon is used. Otherwise the icon is
		// "man" when "xb" is 1 and "woman" for any other value.
		this.rightIcon.aynascMainTexture = IconManager.getHeadIcon(GameData.warJson.getString("resName") != string.Empty && GameData.warJson.getString("resName").Length > 0 ? ClientResData.getClientRes(GameData.warJson.getString("resName")).iconName : GameData.warJson.getInt("xb") == 1 ? "man" : "woman");
		
		// Attack comes from "zdl2" and the name from "mc", while the left side reads its attack
		// from "zdl1".
		this.rightAttackValue.mNumberValue = GameData.warJson.getString("zdl2");
		this.rightAttackValue.init();
		
		this.rightNameValue.text = GameData.warJson.getString("mc");
		
		
		// The level is read once into lvValue and drives the same one-to-three digit layout on
		// rightLvImg.
		int lvValue = GameData.warJson.getInt("lv");
		
		this.rightLvImg[0].gameObject.SetActive(false);
		this.rightLvImg[1].gameObject.SetActive(false);
		this.rightLvImg[2].gameObject.SetActive(false);
		
		if(lvValue.ToString().Length == 1) {
			
			this.rightLvImg[0].gameObject.SetActive(true);
			this.rightLvImg[1].gameObject.SetActive(false);
			this.rightLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(0, 0, 0);
			this.rightLvImg[0].transform.localPosition = pos;
			this.rightLvImg[0].spriteName = string.Format("{0}", lvValue);
			
		}
		else if(lvValue.ToString().Length == 2) {
			
			
			this.rightLvImg[0].gameObject.SetActive(true);
			this.rightLvImg[1].gameObject.SetActive(true);
			this.rightLvImg[2].gameObject.SetActive(false);
			Vector3 pos = new Vector3(-7, 0, 0);
			Vector3 pos1 = new Vector3(7, 0, 0);
			this.rightLvImg[0].transform.localPosition = pos;
			this.rightLvImg[1].transform.localPosition = pos1;
			
			
			// For example, lvValue 42 gives 42/10 = 4 at x -7 and 42%10 = 2 at x 7.
			this.rightLvImg[0].spriteName = string.Format("{0}", lvValue / 10);
			this.rightLvImg[1].spriteName = string.Format("{0}", lvValue % 10);
		}
		else if(lvValue.ToString().Length == 3) {
			
			
			this.rightLvImg[0].gameObject.SetActive(true);
			this.rightLvImg[1].gameObject.SetActive(true);
			this.rightLvImg[2].gameObject.SetActive(true);
			Vector3 pos = new Vector3(-14, 0, 0);
			Vector3 pos1 = new Vector3(0, 0, 0);
			Vector3 pos2 = new Vector3(14, 0, 0);
			this.rightLvImg[0].transform.localPosition = pos;
			this.rightLvImg[1].transform.localPosition = pos1;
			this.rightLvImg[2].transform.localPosition = pos2;
			
			// For example, level 100 gives sprites "1", "0", "0".
			this.rightLvImg[0].spriteName = string.Format("{0}", lvValue / 100);
			this.rightLvImg[1].spriteName = string.Format("{0}", (lvValue % 100) / 10);
			this.rightLvImg[2].spriteName = string.Format("{0}", (lvValue % 100) % 10);
		}
		
		
	}
}
