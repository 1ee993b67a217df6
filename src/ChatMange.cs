using UnityEngine;


/// <summary>
/// The references and player fields are set from the inspector; both send methods have empty
/// bodies.
/// </summary>
public class ChatMange : MonoBehaviour
{
    public HTTPNano nano;
    public UIInput input;

    public string id;

    public string name;

    public string guild;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Send()
    {

    }
    public void Send1()
    {



    }


}
