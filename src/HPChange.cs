using UnityEngine;

public class HPChange : MonoBehaviour
{

    public NumberTools showvalue;
    public float waitTime;

	// Use this for initialization
	void Start ()
	{
        // The number lives for waitTime seconds; XH is scheduled for the same moment.
        Destroy(gameObject, waitTime);
        Invoke("XH", waitTime);
	}

    public void setValue(int value)
    {
        showvalue.SetValue(value);
    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void XH()
    {
          InvokeRepeating("Ahp", 0.1f, 0.1f);
    }

    public void Ahp()
    {
    }
}
