/*
 * Drives the login screen: Start registers this instance as LoginMange.login and plays the opening
 * music after a second, Update runs queued method names and swaps the login and register panels,
 * and Login passes the trimmed userId to the static mange at most once per two seconds.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LoginUI :MonoBehaviour
{
    public static LoginMange mange;
    public enum ShowUI {
        Login,
        Register
    }
    public UIInput userName;
    public GameObject login;
    public GameObject register;
    public TextAsset a;
    public ShowUI showUI;
    public ShowUI cureentUI;
    /// <summary>
    /// Queue of method names that useMothd fills and the next Update empties.
    /// </summary>
    public ArrayList mothd = new ArrayList();

    public string userId = "demo01";
    public void useMothd(string mothdName)
    {
        mothd.Add(mothdName);
    }
	private void Start ()
    {
        LoginMange.login = this;
        base.Invoke("playMusic",1f);

    }

    void Awake() {
    }

    private void playMusic()
    {
        GameSound.sPlaySound("Music/kaichang",0);
    }
	private void Update ()
	{
	    // The index never advances; each pass removes the first entry, so the loop ends when the
	    // queue is empty, and each name, duplicates included, is invoked 0.1 seconds later.
	    for (int i = 0; i < mothd.Count; )
	    {
	        string mothdName = (string)mothd[i];
	        mothd.Remove(mothdName);
	        base.Invoke(mothdName, 0.1f);
	    }

	    // Panels change only when showUI differs from cureentUI, so showRegister and showLogin
	    // take effect on the next frame.
	    if (showUI != cureentUI)
	    {
            cureentUI = showUI;
	        switch (cureentUI)
	        {
                case ShowUI.Login:
	                login.SetActive(true);
	                register.SetActive(false);
	                break;
                case ShowUI.Register:
	                login.SetActive(false);
	                register.SetActive(true);
	                break;
                default:
	                break;
	        }
        }
    }

    public void showRegister()
    {
        showUI = ShowUI.Register;
    }

    public void showLogin()
    {

        showUI = ShowUI.Login;
    }

    public void ChangeID() {
        SDKInterface.getInstance().showUserCenter();
    }

    public void LoginWin(int cmd, String info) {
    }

    public void Login()
    {
        if (isSend)
        {
            isSend = false;
            mange.Login(userId.Trim());
            Invoke("Rest",2f);
        }
    }

    public void Rest() {
        isSend = true;
    }
    public void showToast() {
        
        register.transform.FindChild("EstablishClose").gameObject.SetActive(true);
    }

    public void visibleToast() {
        register.transform.FindChild("EstablishClose").gameObject.SetActive(false);
    }

    private bool isSend = true;
}
