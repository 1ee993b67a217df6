/*
 * Holds login response fields; rs stays -1 until something assigns it.
 */
using UnityEngine;

public class LoginRs {
    public int rs = -1;
    public string user_id { get; set; }
    public int c { get; set; }
    public int addLevel { get; set; }
    public LoginRs()
    {

    }
}
