using UnityEngine;

/// <summary>
/// Base of the singleton UI systems (mail, settings, workshop...). open() and close() call the
/// system's onOpen and onClose; mIsOpen tells whether the system's window is open, and
/// mDestUILayer is the EEUIRoot layer its next window is loaded into (0 unless setLayer chose
/// one; each system resets it after use). Systems registered with EEUIRoot.addTicksCall get
/// onUpdate every frame.
/// </summary>
public class UIInterface : UnityEngine.Object
{
	protected bool mIsOpen;

	protected int mDestUILayer;

	public bool open()
	{
		return onOpen();
	}

	/// <summary>
	/// isRelease destroys the window and frees its resources; otherwise the system may only hide it.
	/// </summary>
	public void close(bool isRelease)
	{
		mIsOpen = false;
		onClose(isRelease);
	}

	public bool getIsOpen()
	{
		return mIsOpen;
	}

	public void setLayer(int layer)
	{
		mDestUILayer = layer;
	}

	public virtual bool onOpen()
	{
		mIsOpen = true;
		return true;
	}

	public virtual void onClose(bool isRelease)
	{
	}

	public virtual void onUpdate(float dtTime)
	{
	}
}
