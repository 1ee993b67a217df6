/*
 * Holds one pending load callback: the asset name, the Resources fallback path, the callback and
 * its arguments.
 */
using UnityEngine;

/// <summary>
/// 加载完成回调函数和参数
/// </summary>
public class CreateOKData
{
    public string localPath;
    public string resName;
    public onCreateOK call;
    public object[] parm;
}
