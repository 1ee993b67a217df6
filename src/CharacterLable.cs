using UnityEngine;

/// <summary>
/// Holds only the name, description and figure objects, assigned in the editor.
/// </summary>
public class CharacterLable : MonoBehaviour {

    public GameObject characterName;
    public GameObject characterReadme;
    public GameObject character;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
