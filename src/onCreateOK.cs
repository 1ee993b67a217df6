/// <summary>
/// Callback taking a UnityEngine.Object and a variable list of extra arguments.
/// </summary>
public delegate void onCreateOK(UnityEngine.Object resObj,params object[] parm);
