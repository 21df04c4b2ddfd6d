/*
 * Holds the location list read from PlaceDBModel in Start and the Resources path prefixes for
 * logos and backgrounds, exposed through Instance, which is set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaceManager : MonoBehaviour
{
    public static PlaceManager Instance { get; set; }
    public List<PlaceEntity> placeInfoList;

    public string logoPath = "Image/Logo/Scene/";
    public string scenePath = "Image/Scene/";
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        placeInfoList = PlaceDBModel.Instance.GetList();
    }
}
