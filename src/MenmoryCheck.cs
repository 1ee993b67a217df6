/*
 * Each frame, writes UnityDevice.getSystemFreeMenmory's value into mText, if mText is set.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class MenmoryCheck : MonoBehaviour {

    public UILabel mText;

    void Update()
    {
        if(mText)
        {
            long val = UnityDevice.getSystemFreeMenmory();
            // Shifting by 20 divides by 1048576, so 3145728 shows as 3.
            mText.text = "当前缓存:" + (val >> 20).ToString() + "MB";
        }
    }
}
