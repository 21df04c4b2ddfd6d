/*
 * Pressing P spawns a copy of the skeleton graphic that grows to double size and fades out over
 * half a second, then destroys it. The same press also calls VirtualSpineConfig's FadeAllTween.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class TestScale : MonoBehaviour
{
    public SkeletonGraphic anima;
    string zuobi= "zuobi1";
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            var item = Instantiate(anima.gameObject);
            // Passing false keeps the clone's local position and scale under this transform.
            item.transform.SetParent(transform, false);
            item.transform.DOScale(2, 0.5f).OnComplete(()=> {
                Destroy(item);
            });
            item.GetComponent<SkeletonGraphic>().CrossFadeAlpha(0, 0.5f,true);
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            VirtualSpineConfig.Instance.FadeAllTween();
        }
    }
    public void Find()
    {
        // FindBone returns null when no bone has that name, and the lines after it then throw.
        var l1 = anima.Skeleton.FindBone(zuobi);
        l1.ScaleY = l1.ScaleY + 0.1f;
        l1.X = l1.X+100;
        print(l1.ToString());
        print(l1.ScaleY);
    }
}
