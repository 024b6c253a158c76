/*
 * Tweens this transform over 3 seconds to a point nearlyDistance from a focus, on the line from
 * the focus back toward the object, while turning it to face the focus. Setting isRun starts one
 * move toward target on the next Update. While target is set, debug lines are drawn from the Awake
 * position.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class MoveCameraToFocus : MonoBehaviour
{
	public Transform target;

	public bool isRun;

	public float nearlyDistance = 5f;

	protected Vector3 SavedPos;

	private void Awake()
	{
		SavedPos = base.transform.position;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (isRun)
		{
			MoveToFocus();
			isRun = false;
		}
		if (target != null)
		{
			Debug.DrawLine(SavedPos, target.transform.position, Color.red);
			Debug.DrawRay(SavedPos, (target.transform.position - SavedPos).normalized, Color.green);
		}
	}

	public void MoveToFocus(Transform _focus)
	{
		if (_focus != null)
		{
			Vector3 a = Vector3.zero;
			Vector3 vector = base.transform.position - _focus.position;
			Vector3 normalized = vector.normalized;
			// For example, an object 20 units from the focus with nearlyDistance 5 stops 5 units
			// short of it, on the same side.
			a = normalized * nearlyDistance + _focus.position;
			base.transform.DOMove(a, 3f);
			// The facing is computed from the position at call time, before the move tween has
			// run.
			Quaternion b = Quaternion.LookRotation(_focus.position - base.transform.position);
			base.transform.DOLocalRotateQuaternion(b, 3f);
		}
	}

	public void MoveToFocus()
	{
		MoveToFocus(target);
	}
}
