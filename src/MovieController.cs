/*
 * Component whose empty Start gives it no state or behaviour.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

class MovieController : MonoBehaviour
{
    void Start()
    {
    }
}
