/*
 * Component holding only a public GameObject array, objs, with no behaviour.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class staticGameObject : MonoBehaviour {
    public GameObject[] objs;
}
