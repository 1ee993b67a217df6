/*
 * Plays a scripted scene animation by moving the controlled character and the main camera under
 * anchor nodes inside the chosen animation object, then putting them back. startAnimate saves
 * their parents and local rotations, hides the UI, closes the role item window and plays the
 * animation. endAnimate must follow it: it restores the saved parents and rotations, reopens the
 * UI and notifies mSender. findChild locates the anchors by name at any depth.
 */
using UnityEngine;

public class SceneAnimationController : MonoBehaviour
{
    public GameObject[] mAnimateObject;
    public GameObject mCtrlObject;
    public GameObject mMainCamera;
    public GameObject mEnableUIObj;
    public GameObject mDisableUIObj;
	
    public Transform mCameraNode;
    public Transform mPersonNode;

    public GameObject mUI;

    public CensorshipSet mSender;
    public Vector3[] mCameraRotate;
    
    int mActionIndex;

    Vector3 mCameraSaveRotation = new Vector3();
    Vector3 mPersonSaveRotation = new Vector3();

    void Start()
    {
		disableButtons();
    }

    //hide the enable UI object and show the disable UI object.
    public void disableButtons()
    {
        if (mEnableUIObj)
        {
            mEnableUIObj.SetActive(false);
        }
        if (mDisableUIObj)
        {
            mDisableUIObj.SetActive(true);
        }
    }

    void Awake()
    {

    }

    public void startAnimate(int index)
    {
        GameObject obj = mAnimateObject[index];
        if (obj == null)
            return;
        TargetAnimater targetA = obj.GetComponent<TargetAnimater>();
        if (targetA != null)
        {
            // The TargetAnimater is pointed at the character's Skin child, found at any depth
            // below it.
            Transform skin = findChild(mCtrlObject.transform, "Skin");
            targetA.mCtrlObject = skin.gameObject;
        }
        Transform targetP = findChild(obj.transform, "person");
        if (targetP != null)
        {
            // The old parent is saved only when a person anchor exists; otherwise endAnimate
            // reuses whatever mPersonNode already holds.
            mPersonNode = mCtrlObject.transform.parent;
            mPersonSaveRotation = mCtrlObject.transform.localRotation.eulerAngles;
            // Setting parent keeps the world pose, so the next two lines snap the character onto
            // the anchor.
            mCtrlObject.transform.parent = targetP;
            mCtrlObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mCtrlObject.transform.localPosition = Vector3.zero;
        }
        Transform targetCa = findChild(obj.transform, "camera");
        if (targetCa != null)
        {
            mCameraNode = mMainCamera.transform.parent;
            mCameraSaveRotation = mMainCamera.transform.localRotation.eulerAngles;
            mMainCamera.transform.parent = targetCa;
            mMainCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mMainCamera.transform.localPosition = Vector3.zero;
        }
        mActionIndex = index;

        mUI.SetActive(false);
        RoleItemSystem.getInstance().close(false);
		
        obj.animation.Play();
    }

    public void endAnimate()
    {
        mCtrlObject.transform.parent = mPersonNode;
        mMainCamera.transform.parent = mCameraNode;
        mCtrlObject.transform.localRotation = Quaternion.Euler(mPersonSaveRotation);
        mMainCamera.transform.localRotation = Quaternion.Euler(mCameraSaveRotation);
        // Only the camera's local position is reset; the character keeps the world position it
        // reached during the animation.
        mMainCamera.transform.localPosition = new Vector3(0, 0, 0);

        mUI.SetActive(true);
		RoleItemSystem.getInstance().open();

        mSender.endAnimate();
    }

    /// <summary>
    /// Checks direct children first, then recurses into each child in order, returning the first
    /// match or null, so a shallow match wins over a deeper one.
    /// </summary>
    public Transform findChild(Transform node, string name)
    {
        int n = node.GetChildCount();
        for (int i = 0; i < n; i++)
        {
            Transform child = node.GetChild(i);
            if (child.name == name)
                return child;
        }
        for (int i = 0; i < n; i++)
        {
            Transform child = node.GetChild(i);
            child = findChild(child, name);
            if (child != null)
                return child;
        }
        return null;
    }
}
