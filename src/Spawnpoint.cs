/*
 * Exposes a spawnpoint type set in the inspector for spawning code to read.
 */
using UnityEngine;

public class Spawnpoint : MonoBehaviour
{
	[SerializeField]
	private SpawnpointType spawnpointType;

	public SpawnpointType SpawnpointType { get { return spawnpointType; } }
}
