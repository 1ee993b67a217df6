/*
 * Routes a left button's index to onTitleButton, which derived pages override.
 */
using UnityEngine;

public class SwitchPage : ManagerBase {
	public ShopPageManager mManager;

	public void onButton(SwitchButton bt) {
		onTitleButton(bt.mIndex);
	}

	public virtual void onTitleButton(int index) {		
	}
}
