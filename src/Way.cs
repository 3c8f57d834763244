/*
 * Hands out its child transforms' positions in hierarchy order, looping back after the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class Way : MonoBehaviour
{
	private Transform targetWaypoint;
	private int targetWaypointIndex;
	private List<Transform> waypoints = new List<Transform>();

	public Transform TargetWaypoint { get { return targetWaypoint; } }

	private void Awake()
	{
		foreach (Transform t in transform)
		{
			waypoints.Add(t);
		}
	}

	public Vector3 GetNextWaypoint()
	{
		// The index wraps before use: with three children it gives 0, 1, 2, 0.
		if (targetWaypointIndex + 1 > waypoints.Count)
		{
			targetWaypointIndex = 0;
		}

		targetWaypoint = waypoints[targetWaypointIndex];
		targetWaypointIndex++;

		return targetWaypoint.position;
	}
}
