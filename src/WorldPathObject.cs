/*
 * Path data read from JSON. Each WorldPathData holds a key and an ordered array of points that
 * carry index, x, z and parm, and WorldPathObject labels a scene object with one point's index.
 */
using UnityEngine;

public class WorldPathData : EEJsonObjectInterface{
    public int key;
    /// <summary>
    /// pathPointData 数组
    /// </summary>
    public pathPointData[] mPoints;

    /// <summary>
    /// mPoints stays null when the mPoints field is missing or empty; the method returns true
    /// regardless.
    /// </summary>
    public bool fromJson(EEJson json) {
        json.getValue("key", out key);
        EEJson temp;
        if (json.getValue("mPoints", out temp)) {
            int num = temp.Count();
            if (num > 0) {
                mPoints = new pathPointData[num];
                for (int i = 0; i < num; ++i) {
                    mPoints[i] = new pathPointData();
                    mPoints[i].fromJson(temp.getAt(i));
                }
            }
        }
        return true;
    }

    public static WorldPathData[] GetArray(EEJson json, string key) {
        EEJson info = null;
        json.getValue(key, out info);
        return GetArray(info);
    }

    public static WorldPathData[] GetArray(EEJson json) {
        // A null json gives null rather than an empty array.
        if (json == null) {
            return null;
        }
        int num = json.Count();
        WorldPathData[] ac = new WorldPathData[num];
        for (int i = 0; i < ac.Length; i++) {
            ac[i] = new WorldPathData();
            ac[i].fromJson(json.getAt(i));
        }
        return ac;
    }
}

public class pathPointData : EEJsonObjectInterface {
    public int index;
    /// <summary>
    /// X地图的位置
    /// </summary>
    public float x;
    /// <summary>
    /// Y地图的位置
    /// </summary>
    public float z;
    public int parm;

    public bool fromJson(EEJson json) {
        json.getValue("index", out index);
        json.getValue("x", out x);
        json.getValue("z", out z);
        json.getValue("parm", out parm);
        return true;
    }
}
public class WorldPathObject : MonoBehaviour {
    private pathPointData mData;
    public int mParm;
    public void OnMouseDrag() {

    }

    /// <summary>
    /// parm is copied to mParm, and the point's index becomes the visible label.
    /// </summary>
    public void setData(pathPointData data) {
        mData = data;
        mParm = mData.parm;
        setNumberShow(true, mData.index.ToString());
    }

    public void setNumberShow(bool show, string tex) {
        // Uses the first UILabel found among the children; without one, nothing changes.
        UILabel label = this.GetComponentInChildren<UILabel>();
        if (label) {
            label.text = tex;
            label.enabled = show;
        }
    }
}
