/*
 * A node of the boy's patrol graph. At Start it replaces Links with every other point whose
 * PatrolPoint-layer collider overlaps a circle of its own Radius, and BoyPatrol picks its next
 * target from these links.
 */
using System.Collections.Generic;
using UnityEngine;

public class Patrol_Points : MonoBehaviour
{
    public Patrol_Points[] Links;
    public int ID;
    public float Radius;
    private int _layerMask;

    void Start()
    {
        _layerMask = 1 << LayerMask.NameToLayer("PatrolPoint");
        // Links need not be mutual, since each point searches with its own Radius.
        Links = GetAllNearbyPoints();
    }

    private Patrol_Points[] GetAllNearbyPoints()
    {
        Collider2D[] nearbyPoints = Physics2D.OverlapCircleAll(transform.position, Radius, _layerMask);

        List<Patrol_Points> points = new List<Patrol_Points>();

        for (int i = 0; i < nearbyPoints.Length; i++)
        {
            var item = nearbyPoints[i].GetComponent<Patrol_Points>();
            if (item != null && item != this)
            {
                points.Add(item);
            }
        }

        return points.ToArray();
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, Radius);
    }
}
