/*
 * Holds an array of slot objects that other code uses as mount points: callers read a slot's local
 * position, or parent an object onto a slot with its transform reset. Ticking updateView makes the
 * next Update fill every empty slot with a preview instance, once, and then clear the flag again.
 */
using UnityEngine;

public class Formation : MonoBehaviour
{
    public GameObject[] mObjePos;
    public GameObject mTestObj;
    public int mWidth;
    public int mHeight;
    public bool updateView = false;
    public float mHalfDisZ;

    void Start()
    {
    }

    public Vector3 getPosition(int index)
    {
        // Throws if index falls outside mObjePos, and fails if that slot entry is null.
        return mObjePos[index].transform.localPosition;
    }

    public void mountObject(GameObject obj, int index)
    {
        // The object is re-parented first, so the zero position, identity rotation and unit scale
        // that follow are relative to the slot.
        obj.transform.parent = mObjePos[index].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
    }

    public float getHalfDisZ()
    {
        return mHalfDisZ;
    }

    void Update()
    {
        if (updateView)
        {
            UpdateView();
            updateView = false;
        }
    }

    public void UpdateView()
    {
        for (int i = 0; i < mObjePos.Length; ++i)
        {
            GameObject posObj = mObjePos[i];
            // Null entries are skipped, and only slots with no children get a preview, so
            // refreshing again does not stack duplicates.
            if (posObj != null && posObj.transform.GetChildCount() == 0)
            {
                GameObject heroObj = null;
                if (mTestObj != null)
                {
                    heroObj = Instantiate(mTestObj) as GameObject;
                }
                else
                {
                    // Without mTestObj assigned, the prefab is loaded from Resources by path
                    // instead.
                    heroObj = Instantiate(Resources.Load("HeroObject/JMSW")) as GameObject;
                }

                if (heroObj != null)
                {
                    heroObj.transform.parent = posObj.transform;
                    heroObj.transform.localPosition = Vector3.zero;
                    heroObj.transform.localRotation = Quaternion.identity;
                    // Slots with index above 10 are mirrored on X: slot 11 gets scale (-1, 1, 1),
                    // while slot 10 keeps (1, 1, 1).
                    if (i > 10)
                    {
                        heroObj.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        heroObj.transform.localScale = new Vector3(1, 1, 1);
                    }
                }
            }
        }
    }
}
