using UnityEngine;
using System.Collections.Generic;

public class PolyLine : MonoBehaviour
{
    public List<Vector3> linePoints;

    public void OnDrawGizmos()
    {
        if (linePoints.Count < 2)
        {
            return;
        }
        for (int i = 1; i < linePoints.Count; i++)
        {
            Gizmos.DrawLine(linePoints[i], linePoints[i - 1]);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
