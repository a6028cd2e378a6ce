/*
 * Static string fields, each holding its own field name as text.
 */
using UnityEngine;


public class Other
{
    public static string BGM = "BGM";
    public static string buttonClick = "buttonClick";
    public static string FollowMe = "FollowMe";
    public static string HeadShoot = "HeadShoot";
    public static string pain_small = "pain_small";
}
