using UnityEngine;
using Xunit;

public class UILayerTests
{
	// The UI root with its layers 0..9, as the start builds it. Prefabs come from Resources (blank objects).
	static void BuildUIRoot()
	{
		EngineLoop.Reset();
		ResManager.sIsUseDiskResources = false;
		GameObject root = new GameObject("EEUIRoot");
		root.AddComponent<EEUIRoot>();
		for (int i = 0; i <= 9; i++)
		{
			GameObject layer = new GameObject("layer" + i);
			layer.transform.parent = root.transform;
			layer.AddComponent<UILayerRoot>().layerIndex = i;
		}
	}

	[Fact]
	public void SettingsOpenIntoThePanelLayerAndClose()
	{
		BuildUIRoot();
		try
		{
			GameSettingSystem settings = GameSettingSystem.getInstance();
			settings.open();
			Assert.True(settings.getIsOpen());
			UILayerRoot panelLayer = EEUIRoot.getLayer(UILayerType.PANEL);
			Assert.Equal(1, panelLayer.transform.childCount);
			Assert.Same(panelLayer, EEUIRoot.getUILayer(panelLayer.transform.GetChild(0).gameObject));

			settings.close(true);
			Assert.False(settings.getIsOpen());
		}
		finally
		{
			ResManager.sIsUseDiskResources = true;
		}
	}

	// setLayer holds for one load only: the next result screen goes back to layer 0.
	[Fact]
	public void ABattleResultUsesTheLayerSetForItOnce()
	{
		BuildUIRoot();
		try
		{
			BattleResultSystem result = BattleResultSystem.getInstance();
			result.setLayer(5);
			result.open(null);
			Assert.True(result.getIsOpen());
			Assert.Equal(1, EEUIRoot.getLayer(5).transform.childCount);

			result.open(null);
			Assert.Equal(1, EEUIRoot.getLayer(0).transform.childCount);
			result.close(true);
			Assert.False(result.getIsOpen());
		}
		finally
		{
			ResManager.sIsUseDiskResources = true;
		}
	}

	// A message box opens one layer above its caller's, never above 9; a caller outside the layers gets layer 8.
	[Fact]
	public void AMessageBoxOpensOneLayerAboveItsCaller()
	{
		BuildUIRoot();
		try
		{
			GameObject inLayer3 = new GameObject("caller3");
			inLayer3.transform.parent = EEUIRoot.getLayer(3).transform;
			GameObject inLayer9 = new GameObject("caller9");
			inLayer9.transform.parent = EEUIRoot.getLayer(9).transform;

			sysMessageBox.MessageBox(inLayer3, "a", 0);
			sysMessageBox.MessageBox(inLayer9, "b", 0);
			sysMessageBox.MessageBox(new GameObject("outside"), "c", 0);

			Assert.Equal(1, EEUIRoot.getLayer(4).transform.childCount);
			Assert.Equal(2, EEUIRoot.getLayer(9).transform.childCount);
			Assert.Equal(1, EEUIRoot.getLayer(8).transform.childCount);
		}
		finally
		{
			ResManager.sIsUseDiskResources = true;
		}
	}
}
