/*
 * A MonoBehaviour whose Start and Update hooks are empty, so it adds no runtime behaviour.
 */
using UnityEngine;

public class LoadUI : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
