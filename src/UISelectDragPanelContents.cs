using UnityEngine;

/// <summary>
/// Forwards press, drag and scroll events from this object to a UISelectDraggablePanel.
/// </summary>
[AddComponentMenu("NGUI/Interaction/UISelectDragPanelContents")]
[ExecuteInEditMode]
public class UISelectDragPanelContents : MonoBehaviour {
	/// <summary>
	/// Reference to the drag scroll view script that controls the panel.
	/// This variable is set automatically if the script is attached to the gameObject
	/// that has a UIPanel or a UIDraggablePanel.
	/// </summary>

	public UISelectDraggablePanel draggablePanel;
	/// <summary>
	/// This panel should only be assigned if the panel is not on the same object.
	/// If it's on the same game object, as is often the case, there is no point in assigning it.
	/// </summary>

	[SerializeField][HideInInspector]
	private UIPanel panel;

	void Awake ()
	{
		// A serialized panel reference is resolved once into draggablePanel, adding the component
		// if it is absent, and then cleared so it is not reused.
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UISelectDraggablePanel>();
				if (draggablePanel == null) draggablePanel = panel.gameObject.AddComponent<UISelectDraggablePanel>();
			}
			panel = null;
		}
	}

	void Start ()
	{
		// Start runs after Awake, so a panel found or assigned there takes precedence over the
		// parent search.
		if (draggablePanel == null)
		draggablePanel = NGUITools.FindInParents<UISelectDraggablePanel>(gameObject);
	}

	/// <summary>
	/// Forward the press event to the panel.
	/// </summary>
	private void OnPress (bool pressed)
	{
		// Events are dropped while this component is disabled, its object is inactive, or no panel
		// is found.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Press(pressed);
	}

	/// <summary>
	/// Forward the drag event to the panel.
	/// </summary>

	private void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Drag(delta);
	}

	/// <summary>
	/// Forward the scroll event to the panel.
	/// </summary>

	private void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Scroll(delta);
	}
}
