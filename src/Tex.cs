/*
 * Replaces the textures of child renderers with textures of the same name under Resources whenever
 * isChange is ticked. ExecuteInEditMode makes this work in the editor as well.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Tex : MonoBehaviour {
    public Texture test;
    public Texture old;
    public bool isChange;
    public string path;
    public Renderer[] script;
    public Hashtable now=new Hashtable();
	// Use this for initialization
	void Start () {

    }
    void Example()
    {
        script = this.gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < script.Length; i++)
        {
            Texture old = script[i].material.mainTexture;
            // Loaded textures are cached by the old texture's name, so renderers sharing a name
            // trigger one load. A failed Resources.Load caches null as well.
            if (now.ContainsKey(old.name))
            {

                script[i].material.mainTexture = now[old.name] as Texture;
            }
            else
            {
                Texture test = Resources.Load((path + old.name)) as Texture;
                now.Add(old.name, test);
                script[i].material.mainTexture = now[old.name] as Texture;
            }
        }
    }

	// Update is called once per frame
	void Update () {
        if (isChange)
        {
            Example();
            isChange = false;
        }
	}
}
