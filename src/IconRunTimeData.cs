/*
 * Holds one nullable color and one sprite for each of four corners as static fields that all start
 * null. Each field carries an attribute with a label and, for sprites, a 300 by 300 size and an
 * asset path, and the class itself is tagged with a name.
 */
using reskinScripts;
using System;
using UnityEngine;

/// <summary>
/// AllowMultiple is false, so a class can carry at most one of these names.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
class IconRunTimeDataClassAtt : System.Attribute
{
    public string name = "default";
    public IconRunTimeDataClassAtt(string _name)
    {
        name = _name;
    }
}

[IconRunTimeDataClassAtt("icon generator")]
public static class IconRunTimeData
{
    [FieldColor("Top left: color", "TopLeftColor")]
    public static Color? TopLeftColor = null;

    [FieldSprite("Top right sprite:", 300, 300, "Assets/GameIcon/Pics/TopRightSprite.png")]
    public static Sprite TopRightSprite = null;

    [FieldColor("Top right color:", "RightLeftColor")]
    public static Color? TopRightColor = null;

    [FieldSprite("Bottom right sprite:", 300, 300, "Assets/GameIcon/Pics/BottomRightSprite.png")]
    public static Sprite BottomRightSprite = null;

    [FieldColor("Bottom right color:", "BottomRightColor")]
    public static Color? BottomRightColor = null;

    [FieldSprite("Bottom left sprite:", 300, 300, "Assets/GameIcon/Pics/BottomLeftSprite.png")]
    public static Sprite BottomLeftSprite = null;

    [FieldColor("Bottom left color:", "BottomLeftColor")]
    public static Color? BottomLeftColor = null;

    [FieldSprite("Top left sprite:", 300, 300, "Assets/GameIcon/Pics/TopLeftdSprite.png")]
    public static Sprite TopLeftdSprite = null;
}
