/*
 * Plain data for one ball: its number, shape type, color index, sprite paths and sizes, scale and
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball
{
    public int number;
    public int type;
    public int name;
    public Vector2 position;
    public Vector3 scale;
    public string picName;
    public string bgName;
    public string lineName;
    public Vector2 picNameSize;
    public Vector2 bgNameSize;
    public Vector2 lineNameSize;
}
