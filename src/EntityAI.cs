/*
 * Drives an NPC through idle, patrolling, panic and death behaviour by pairing each state with
 * calls on the required motor and animator components. Start enters the starting state chosen in
 * the inspector; only Idle and Patrolling trigger any action there. It then subscribes to the
 * damage controller, so a hit the NPC survives switches it to panic running and a fatal hit
 * switches it to death. The lazy properties fetch sibling components on first use, so they work
 * even before Start.
 */
using UnityEngine;

[RequireComponent(typeof(EntityMotor))]
[RequireComponent(typeof(EntityAnimatorController))]
[RequireComponent(typeof(EntityDamageController))]
public class EntityAI : MonoBehaviour
{
	private enum State { Idle, Patrolling, Panic, Death }

	[SerializeField]
	private State state;
	private State prevState;

	private EntityMotor motor;
	private EntityAnimatorController anim;
	private EntityDamageController damageController;

	public EntityMotor Motor
	{
		get 
		{
			if (!motor)
				motor = GetComponent<EntityMotor>();
			
			return motor; 
		}
	}
	public EntityAnimatorController Anim
	{
		get 
		{
			if (!anim)
				anim = GetComponent<EntityAnimatorController>();
			
			return anim; 
		}
	}
	public EntityDamageController DamageController
	{
		get 
		{
			if (!damageController)
				damageController = GetComponent<EntityDamageController>();

			return damageController; 
		}
	}

	private void Start()
	{
		// Panic and Death are reached only through damage events, so as starting states they do
		// nothing here.
		switch (state)
		{
			case State.Idle:
				StateIdle();
				break;
			case State.Patrolling:
				StatePatrolling();
				break;
			case State.Panic:
				break;
			case State.Death:
				break;
			default:
				break;
		}

		// Each surviving hit calls StatePanic again, and Motor.Run restarts the waypoint routine
		// each time.
		DamageController.OnHit += StatePanic;
		DamageController.OnDie += StateDeath;
	}

	private void StateIdle()
	{
		SetState(State.Idle);
		Anim.ToIdle();
	}
	private void StatePatrolling()
	{
		SetState(State.Patrolling);
		Anim.ToWalk();
		Motor.Walk();
	}
	private void StatePanic()
	{
		SetState(State.Panic);
		Anim.ToPanic();
		Motor.Run();
	}
	private void StateDeath()
	{
		SetState(State.Death);
		// The motor halts before the animator is disabled, so the body stops where it fell.
		Motor.Stop();
		Anim.ToDeathForward();
	}

	private void SetState(State value)
	{
		switch (state)
		{
			case State.Idle:
				break;
			case State.Patrolling:
				break;
			case State.Panic:
				break;
			case State.Death:
				break;
			default:
				break;
		}
	}
}
