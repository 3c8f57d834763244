/*
 * Plays NPC animations through hashed trigger parameters and can swap a clip while the Animator
 * runs. Start loads the NPC controller through ResourceLoader and, if an idle clip is set, puts it
 * in place. Each To method clears the movement triggers before setting its own, so an unconsumed
 * earlier trigger cannot fire after a later one. ChangeClip wraps the current controller in an
 * override controller and then restores each layer's state and time, so the swap does not restart
 * playback.
 */
using UnityEngine;

public class EntityAnimatorController : MonoBehaviour 
{
	[SerializeField]
	private AnimationClip idleClip;
	[SerializeField]
	private string currentClipName = "HumanoidIdle";

	private Animator anim;

	private int idleTrigger;
	private int walkTrigger;
	private int runTrigger;
	private int panicTrigger;
	private int deathForwardTrigger;

	private Animator Anim
	{
		get
		{
			if (!anim)
				anim = GetComponent<Animator>();

			return anim;
		}
	}

	private void Start()
	{
		Anim.runtimeAnimatorController = ResourceLoader.GetAnimator("Animations/NPC");

		if (idleClip)
		{
			ChangeClip(idleClip);
		}
	}

	public void ToIdle()
	{
		ResetTriggers();
		Anim.SetTrigger(idleTrigger);
	}
	public void ToWalk()
	{
		ResetTriggers();
		Anim.SetTrigger(walkTrigger);
	}
	public void ToRun()
	{
		ResetTriggers();
		Anim.SetTrigger(runTrigger);
	}
	public void ToPanic()
	{
		ResetTriggers();
		Anim.SetTrigger(panicTrigger);
	}
	public void ToDeathForward()
	{
		ResetTriggers();
		// Death sets no trigger: the Animator is switched off, which stops it posing the bones.
		Anim.enabled = false;
	}

	private void ResetTriggers()
	{
		Anim.ResetTrigger(idleTrigger);
		Anim.ResetTrigger(walkTrigger);
		Anim.ResetTrigger(runTrigger);
		Anim.ResetTrigger(panicTrigger);
	}

	public void ChangeClip(AnimationClip clip) 
	{        
		AnimatorOverrideController animOverrideController = new AnimatorOverrideController();
		// Layer states are saved first because assigning a new runtimeAnimatorController resets
		// the Animator.
		AnimatorStateInfo[] animStates = new AnimatorStateInfo[Anim.layerCount];

		for(int i = 0; i < anim.layerCount; i++) 
		{
			animStates [i] = anim.GetCurrentAnimatorStateInfo (i);
		}

		animOverrideController.runtimeAnimatorController = Anim.runtimeAnimatorController;
		animOverrideController[currentClipName] = clip;
		Anim.runtimeAnimatorController = animOverrideController;

		// A zero-time update applies the new controller so that Play can target its states.
		Anim.Update(0);

		for(int i = 0; i < Anim.layerCount; i++) 
		{
			Anim.Play(animStates [i].fullPathHash, i, animStates [i].normalizedTime);
		}

		// The next call looks up the override slot by this clip's name.
		currentClipName = clip.name;
	}

	/// <summary>
	/// Hashes are computed once here, so each trigger call passes an int instead of hashing a
	/// string.
	/// </summary>
	public EntityAnimatorController()
	{
		idleTrigger = Animator.StringToHash("Idle");
		walkTrigger = Animator.StringToHash("Walk");
		runTrigger = Animator.StringToHash("Run");
		panicTrigger = Animator.StringToHash("Panic");
		deathForwardTrigger = Animator.StringToHash("Death Forward");
	}
}
