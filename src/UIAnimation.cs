/*
 * Every interval seconds, replaces the Image's sprite with a random entry from imgs and resizes
 * the Image to that sprite's native size, looping for as long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Image))]
public class UIAnimation : MonoBehaviour {
    Image _img;
    public Sprite[] imgs;
    public float interval = 0.2f;
    // Use this for initialization
    void Start () {
       _img = GetComponent<Image>();
       StartCoroutine(ChangeIcon());
	}
	
	IEnumerator ChangeIcon () {
		while(true){
           yield return new WaitForSeconds(interval);
           // The integer Range excludes its maximum, so index runs from 0 to imgs.Length-1; imgs
           // must not be empty.
           var index = UnityEngine.Random.Range(0, imgs.Length);
           _img.sprite = imgs[index];
           _img.SetNativeSize();
       }
	}
}
