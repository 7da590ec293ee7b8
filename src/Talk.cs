/*
 * Value-type record for one talk entry, with Unity Vector2 arrow and frame fields.
 */
using UnityEngine;

public struct Talk{
    public int talkID;
    public string UIimg;
    public int isButton;
    public string direction;
    public Vector2 arrows;
    public Vector2 frame;
    public string npcToward;
    public string npcAni;
    public string info;
}
