/*
 * Holds one farmer task: an item name, a target location, a time value and a callback to run.
 */
using System;
using UnityEngine;

public class FarmerJob
{
    public Vector2 location;
    public float time;
    public Action action;
    public string item;

    public FarmerJob(string item, Vector2 location, float time, Action action)
    {
        this.item = item;
        this.location = location;
        this.time = time;
        this.action = action;
    }
}
