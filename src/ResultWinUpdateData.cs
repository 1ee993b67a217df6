/*
 * Holds a head icon and the upgrade values shown on level-up.
 */
using UnityEngine;
public class ResultWinUpdateData {
    public string headIcon;
    public RoleUpgradeVO upGradeVO;
}
