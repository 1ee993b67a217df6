/*
 * Switches between exercise, challenger and detail views: Update first runs the base queue of
 * invoked methods, then, when need differs from now, hides all three views and shows the one need
 * names.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Monastery : BuildInUI {

    public enum ShowUI
    {
        Exercise,
        Thechallenger,
        BuildConten,

    }
 
    public GameObject exercise;
    public GameObject thechallenger;
 
    ShowUI now;
    public ShowUI need;

	// Update is called once per frame
	void Update () {

        base.Update();

        // Both fields start at Exercise, so a change of need is what triggers a switch.
        if (now != need) {
        now = need;
        buildConten.gameObject.SetActive(false);
        exercise.SetActive(false);
        thechallenger.SetActive(false);

        switch (now) {
            case ShowUI.BuildConten:
                buildConten.gameObject.SetActive(true);
                break;
            case ShowUI.Exercise:
                exercise.SetActive(true);
                break;
            case ShowUI.Thechallenger:
                thechallenger.SetActive(true);
                break;
        }

    }

	}
}
