/*
 * On start, tells any existing QuickLoadSystem instance to finish its loading transition.
 */
using UnityEngine;

public class QuickLoadEnd : MonoBehaviour {
	
	void Start () {
        QuickLoadSystem loadSys = QuickLoadSystem.getInstance();
        if (loadSys) {
            loadSys.endLoad();
        }
	}
}
