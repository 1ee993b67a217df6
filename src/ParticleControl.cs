/*
 * Multiplies start size, lifetime and speed of each ParticleSystem from GetComponentsInChildren
 * once in Start, and sets looping.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    public float PicScale=1f;
    public float Lifetime=1f;
    public bool isloop=true;
    public float speedScale = 1f;
    void Start()
    {
        ParticleSystem[] ps=GetComponentsInChildren<ParticleSystem>();
        for(int i=0;i<ps.Length;i++)
        {
            // Factors multiply the existing values, so a startSize of 2 with a PicScale of 0.5
            // gives 1.
            ps[i].startSize*=PicScale;
            ps[i].startLifetime*=Lifetime;
            ps[i].startSpeed *= speedScale;
            ps[i].loop=isloop;
        }
    }
}
