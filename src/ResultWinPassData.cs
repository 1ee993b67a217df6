/*
 * Holds only the name of the passed stage, for display.
 */
using UnityEngine;

public class ResultWinPassData {
    public string passStageName;
}
