/*
 * Inspector-edited record of one achievement; its key names a PlayerPrefs integer that is compared
 * with targetAmount.
 */
using UnityEngine;

[System.Serializable]
public class Achievement
{
    public string     key;
    public string     name;
    public string     description;
    public Sprite     icon;
    public int        targetAmount;

    [HideInInspector]
    public bool       succes = false;
}
