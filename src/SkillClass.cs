/*
 * Serializable record of one skill's id, name and level, together with its level label and icon
 * transforms.
 */
using UnityEngine;

[System.Serializable]
public class SkillClass {
public int SkillID;
public string SkillName;
public int SkillLevel;
public SpriteText itemLevel;
public Transform EZicon1;
public Transform EZicon2;
public Transform pos;
}
