/*
 * On Start, requests prefabName from the bundle at prefabResPath, with localPath as the Resources
 * fallback. It instantiates the result under this object with zero local position and unit scale,
 * then plays aniName on the first Animation found in its children, but only if that clip exists.
 */
using UnityEngine;using System;using System.Collections.Generic;

/// <summary>
/// 实例化模型，并运行默认动画，prefab必须存在于资源包chapters.data中
/// </summary>
public class ModelLoad : MonoBehaviour {
  public string prefabResPath;
  public string prefabName;
  public string localPath;
  public string aniName;
  void Start() {
    ResManager.createRes(prefabResPath, prefabName, localPath, onLoadOK);
  }

  void onLoadOK(UnityEngine.Object resObj,params object[] parm) {
    if(resObj) {
      GameObject item = Instantiate(resObj) as GameObject;
      if(item) {
        item.transform.parent = transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        Animation anim = item.GetComponentInChildren<Animation>();
        if(anim) {
          AnimationState state = anim[aniName];
          if(state != null) {
            anim.Play(aniName);

          }
        }
      }
    }
  }
}
