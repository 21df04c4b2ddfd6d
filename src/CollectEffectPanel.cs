/*
 * Plays reward effects from pooled objects. One effect is a burst of icons that scatter from a
 * start point and fly to a target; the other is a firework shown for a set time. Both use the
 * PoolManager SpawnPool, and the icon burst chains two DOTween moves per icon before returning it
 * to the pool.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class CollectEffectPanel : MonoBehaviour
{
    public static CollectEffectPanel Instance { get; set; }

    public GameObject item;

    public enum IconType
    {
        Health,
        Money,
        Diamond,
        Fans
    }


    public Sprite healthSprite;
    public Sprite moneySprite;
    public Sprite diamondSprite;
    public Sprite human1;
    public Sprite human2;


    public SpawnPool pool;
    public GameObject liHuaEffect;

    void Awake()
    {
        Instance = this;
    }

    public void ShowCollectEffect(Transform startPos, Transform endPos, IconType iconType = IconType.Money, bool nativeSize = true)
    {
        int num = 30;
        Sprite tempSprite = null;
        switch (iconType)
        {
            case IconType.Health:
                tempSprite = healthSprite;
                break;
            case IconType.Money:
                tempSprite = moneySprite;
                break;
            case IconType.Diamond:
                tempSprite = diamondSprite;
                break;
            case IconType.Fans:
                // Fans leaves tempSprite null because each icon picks human1 or human2 at random
                // below.
                break;
        }
        for (int i = 0; i < num; i++)
        {
            Transform item = pool.Spawn(this.item, this.transform.position, this.transform.rotation);
            if (iconType == IconType.Fans)
            {
                item.GetComponent<Image>().sprite = UnityEngine.Random.value > 0.5f ? human1 : human2;
            }
            else
            {
                item.GetComponent<Image>().sprite = tempSprite;
            }
            if (nativeSize)
            {
                item.GetComponent<Image>().SetNativeSize();
            }
            item.gameObject.SetActive(true);
            //初始化位置
            item.transform.position = startPos.position;
            Vector2 v1 = item.transform.localPosition;
            v1.x += UnityEngine.Random.Range(-400f, 400f);
            v1.y += UnityEngine.Random.Range(-400f, 400f);
            // First a 0.4 s scatter to a random point up to 400 units away on each axis, then a
            // linear 0.5 s flight to endPos after a 0 to 0.3 s delay. Each icon therefore takes
            // 0.9 to 1.2 s before it is despawned.
            item.transform.DOLocalMove(v1, 0.4f).OnComplete(() =>
            {
                item.transform.DOMove(endPos.position, 0.5f).SetEase(Ease.Linear).SetDelay(UnityEngine.Random.Range(0f, 0.3f)).OnComplete(() =>
                {
                    // item is declared inside the loop, so each callback despawns its own icon.
                    pool.Despawn(item);
                });
            });
        }
    }

    public void ShowLiHuaEffect(Transform point, float time = 1f)
    {
        Transform tempGO = pool.Spawn(liHuaEffect, point.position, point.rotation);
        tempGO.transform.position = point.position;
        tempGO.gameObject.SetActive(true);
        // The effect goes back to the pool once time seconds have passed, 1 s by default.
        GlobalTimer.Instance.AddTimer(time, () =>
        {
            pool.Despawn(tempGO);
        });
    }


}
