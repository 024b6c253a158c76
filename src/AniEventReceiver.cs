/*
 * Attached beside an Animation component, this component runs in edit mode as well as play mode.
 * Its AER_ methods take no argument or a single string or float, acting on BehaviourTarget:
 * playing clips, spawning or fading particle effects, sounds, and raising static events that
 * listeners elsewhere subscribe to. The follow-target pair must run in order:
 * AER_ChangeFollowTargetParent stores the original parent that AER_RestoreFollowTargetParent needs
 * and then clears. Query and Replay are static helpers that act on every receiver or Animation
 * under a named root.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Animation))]
public class AniEventReceiver : MonoBehaviour
{
	/// <summary>
	/// These events are static, so a receiver on any object raises the same event and every
	/// subscriber hears all of them.
	/// </summary>
	public static event ED_Void OnFinish;
	public static event ED_Void_S OnAction;
	public static event ED_Void_Go OnEffectStop;

	public static AniEventReceiver[] Query(string rootName)
	{
		// GameObject.Find returns null when no active object has this name, and the chained call
		// then throws.
		return GameObject.Find(rootName).GetComponentsInChildren<AniEventReceiver>();
	}

	public static void Replay(string rootName)
	{
		var tAniList = GameObject.Find(rootName).GetComponentsInChildren<Animation>();
		for (int i = 0; i < tAniList.Length; i++)
		{
			// Stop before Play restarts each Animation's default clip from its beginning, even if
			// it was already playing.
			tAniList[i].Stop();
			tAniList[i].Play();
		}
	}

	public GameObject BehaviourTarget;
	public GameObject FollowTarget;
	protected Transform FollowTargetOriginParent;

	private void Awake()
	{
		// With no target assigned in the inspector, every AER_ method acts on this object itself.
		if (BehaviourTarget == null)
		{
			BehaviourTarget = gameObject;
		}
	}

	public void AER_PlayAnimation(string animationName)
	{
		var tAnimation = BehaviourTarget.GetComponent<Animation>();
		if (BehaviourTarget != null && tAnimation != null)
		{
			tAnimation.CrossFade(animationName, 0.1f);
			tAnimation.wrapMode = WrapMode.Loop;
		}
	}

	public void AER_StopAnimation()
	{
		var tAnimation = BehaviourTarget.GetComponent<Animation>();
		if (BehaviourTarget != null && tAnimation != null)
		{
			tAnimation.Stop();
		}
	}

	public void AER_PlayEffect(string name)
	{
		if (BehaviourTarget != null)
		{
			var theEffectPre = WJUtils.InstantiatePrefab("Particles/AnimationEffects/" + name, BehaviourTarget);
			if (theEffectPre == null)
			{
				Debug.LogError("AnimationEffects目录里面没[" + name + "]粒子效果，请找阿明!");
				return;
			}
			else
			{
				// This loop plays every particle system under the target, including older ones,
				// and resets startColor to opaque white, undoing the zero alpha that
				// AER_StopEffect sets.
				var theParticlesArr = BehaviourTarget.GetComponentsInChildren<ParticleSystem>();
				for (int i = 0; i < theParticlesArr.Length; i++)
				{
					theParticlesArr[i].startColor = Color.white;
					theParticlesArr[i].Play(true);
				}
				if (theParticlesArr == null)
				{
					Debug.LogError("粒子效果必须是一个ParticlesSystem，请找阿明!");
				}
			}
		}
	}

	public void AER_ChangeFollowTargetParent(string parentName)
	{
		var tTargetNew = WJUtils.FindGameObjectByNameInAllChildren(BehaviourTarget, parentName);
		if (tTargetNew != null && FollowTarget != null)
		{
			var tAnimationComponent = FollowTarget.GetComponent<Animation>();
			// Disabling the follow target's default clip state keeps it from driving the transform
			// while the object sits under the new parent.
			tAnimationComponent[tAnimationComponent.clip.name].enabled = false;
			FollowTargetOriginParent = FollowTarget.transform.parent;
			FollowTarget.transform.parent = tTargetNew.transform;
		}
		else
		{
			if (tTargetNew == null)
			{
				Debug.LogError("BehaviourTarget 下没有找到 " + parentName + "结点");
			}
			if (FollowTarget == null)
			{
				Debug.LogError("FollowTarget 为空");
			}
		}
	}

	public void AER_RestoreFollowTargetParent(float timeInfo)
	{
		if (FollowTarget != null && FollowTargetOriginParent != null)
		{
			FollowTarget.transform.parent = FollowTargetOriginParent;
			FollowTargetOriginParent = null;
			var tAnimationComponent = FollowTarget.GetComponent<Animation>();
			// The whole part is kept and the fractional part is scaled by 1/0.6; for example, 2.3
			// gives 2 + 0.3/0.6 = 2.5 as the clip time.
			float theFrameInt = Mathf.FloorToInt(timeInfo);
			float theFrameBlend = timeInfo - theFrameInt;
			theFrameBlend *= 1 / 0.6f;
			tAnimationComponent[tAnimationComponent.clip.name].time = theFrameInt + theFrameBlend;
			tAnimationComponent[tAnimationComponent.clip.name].enabled = true;
		}
		else
		{
			Debug.LogError("FollowTarget 或者 FollowTargetOriginParent 为空");
		}
	}

	public void AER_StopEffect()
	{
		var theParticlesArr = BehaviourTarget.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < theParticlesArr.Length; i++)
		{
			// Zero alpha makes new particles invisible while those already emitted live on; each
			// particle object also gets a WJAutoDestroy with Delay 5.
			theParticlesArr[i].startColor = new Color(1, 1, 1, 0);
			theParticlesArr[i].gameObject.AddComponent<WJAutoDestroy>().Delay = 5f;
		}
		if (OnEffectStop != null)
		{
			OnEffectStop(BehaviourTarget);
		}
	}

	public void AER_PlaySound(string soundKey)
	{
		Common.PlaySoundEffect(soundKey);
	}

	public void AER_StopSound(string soundKey)
	{
		Common.StopSoundEffect(soundKey);
	}

	public void AER_Finish()
	{
		if (OnFinish != null)
		{
			OnFinish();
		}
	}

	public void AER_Action(string param)
	{
		if (OnAction != null)
		{
			OnAction(param);
		}
	}
}
