/*
 * Moves an NPC along a Way with a NavMeshAgent. Walk and Run set the agent's speed and start a
 * coroutine. It sends the agent to the next waypoint, then polls every 0.25 seconds until the NPC
 * is within one unit, then starts a fresh copy of itself for the following waypoint. StartMoving
 * stops any routine it still holds, so calling Walk or Run again replaces the chain. If no Way is
 * assigned, Start takes one found in the scene.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

[RequireComponent (typeof(NavMeshAgent))]
public class EntityMotor : MonoBehaviour 
{
	[SerializeField]
	private Way way;


	[Header("Speed")]
	[SerializeField]
	private float walkSpeed = 2;
	private float runSpeed = 1;

	private NavMeshAgent agent;
	private Coroutine checkingDistanceRoutine;

	private float checkingDistanceTime = 0.25f;
	private float offsetToChangeDestiantion = 1;

	public NavMeshAgent Agent
	{
		get 
		{
			if ( !agent )
				agent = GetComponent<NavMeshAgent>();

			return agent; 
		}
	}

	private void Start()
	{
		Agent.angularSpeed = 900f;

		if (way == null)
			way = FindObjectOfType<Way>();
	}

	public void StartMoving()
	{
		if (checkingDistanceRoutine != null)
			StopCoroutine(checkingDistanceRoutine);

		checkingDistanceRoutine = StartCoroutine(CheckingDistance());
	}

	public void SetDestination(Vector3 destination)
	{
		Agent.SetDestination(destination);
	}

	private IEnumerator CheckingDistance()
	{
		Vector3 destination = way.GetNextWaypoint();
		SetDestination(destination);

		Vector3 offset = Vector3.zero;
		float distSqr = Mathf.Infinity;

		// The threshold is compared with a squared distance, so 1 means one unit: at 0.8 units
		// away, 0.64 ends the loop.
		while ( distSqr > offsetToChangeDestiantion )
		{
			offset = destination - transform.position;
			distSqr = offset.sqrMagnitude;

			yield return new WaitForSeconds(checkingDistanceTime);
		}

		// The handle of each new link is stored so that Stop and StartMoving halt whichever link
		// is current.
		checkingDistanceRoutine = StartCoroutine(CheckingDistance());
	}

	public void Walk()
	{
		Agent.speed = walkSpeed;
		StartMoving();
	}
	public void Run()
	{
		Agent.speed = runSpeed;
		StartMoving();
	}
	/// <summary>
	/// Stops the routine; Walk and Run each replace the one running before them.
	/// </summary>
	public void Stop()
	{
		Agent.speed = 0;

		if (checkingDistanceRoutine != null)
			StopCoroutine(checkingDistanceRoutine);
		
		Agent.isStopped = true;
	}
}
