/*
 * Plain data node holding a position, a link to the next point and counters.
 */
using UnityEngine;

public class WayPoint
{
    public int number;
    public WayPoint nextPoint;
    public Vector3 place;
    public int steps;
    public int colorId;
    public WayPoint(Vector3 _pos)
    {
        place = _pos;
    }
    void Start()
    {
    }

    void Update()
    {
    }
};
