using UnityEngine;

/// <summary>
/// Tab handlers with empty bodies; the click events bind to them by name.
/// </summary>
public class Defense : MonoBehaviour {
    public int item;
    public GameObject panl;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickWeapon()
    {
    
    }

    public void ClickDress()
    {
    
    }

    public void ClickAccessories()
    {

    }

    public void ClickCheats()
    {

    }
}
