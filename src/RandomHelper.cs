/*
 * Weighted random choice. An item's chance to be picked is its Weight over the total weight of the
 * items still in play; GetRandomList picks up to count different items.
 */
using System.Collections.Generic;

public class RandomObject
{
    public int Weight { get; set; }
}

public static class RandomHelper
{
    public static List<T> GetRandomList<T>(List<T> list, int count) where T : RandomObject
    {
        List<T> pool = new List<T>(list);
        List<T> result = new List<T>();
        while (result.Count < count && pool.Count > 0)
        {
            int total = 0;
            foreach (T item in pool)
            {
                total += item.Weight;
            }
            int value = UnityEngine.Random.Range(0, total);
            int index = 0;
            while (index < pool.Count - 1 && value >= pool[index].Weight)
            {
                value -= pool[index].Weight;
                index++;
            }
            result.Add(pool[index]);
            pool.RemoveAt(index);
        }
        return result;
    }
}
