/// <summary>
/// The draggable panel of UIScaleGrid's selection lists; UIScaleGrid scrolls it to the selected
/// cell and UISelectDragPanelContents passes presses, drags and scrolls to it.
/// </summary>
public class UISelectDraggablePanel : UIDraggablePanel
{
}
