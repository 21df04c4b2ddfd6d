/*
 * Base type for table rows, giving each parsed entity an integer ID.
 */
using UnityEngine;

public abstract class AbstractEntity{
    public int ID { get; set; }
}
