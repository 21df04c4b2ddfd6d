/*
 * Shows a target by scaling it from 0.3 to full size; hiding deactivates it at once, then starts a
 * shrink tween to 0.3.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;

public class UITool : MonoBehaviour {
    public static void SetVisiable(GameObject target, bool isActive){
        target.gameObject.SetActive(isActive);
        float endValue = isActive?1:0.3f;
        target.transform.localScale =isActive?Vector3.one*0.3f: Vector3.one;         
        target.transform.DOScale(endValue, 0.35f);
    }
}
