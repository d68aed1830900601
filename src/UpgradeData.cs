/*
 * Unity component holding an upgrade's sprite, name, description and summary text.
 */
using UnityEngine;

public class UpgradeData : MonoBehaviour
{
    public Sprite image;
    public string upgradeName;
    public string description;
    public string summary;
}
