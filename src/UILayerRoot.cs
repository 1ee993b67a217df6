using UnityEngine;

/// <summary>
/// One screen layer under EEUIRoot, 0 to 9; a higher layer shows above a lower one. Systems open
/// their windows as children of a layer: 0 the main screen's bars, 8 message boxes and waiting
/// marks, 9 the topmost (login mask, top-up panel).
/// </summary>
public class UILayerRoot : MonoBehaviour
{
	public int layerIndex;
}
