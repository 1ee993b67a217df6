using UnityEngine;

/// <summary>
/// 场景管理类
/// </summary>
public class MiscMange :MonoBehaviour{
    /// <summary>
    /// Start and Update are empty, so attaching this component changes no scene behaviour.
    /// </summary>
    void Start() {  
    
    }
    void Update(){  
    
    }

}
