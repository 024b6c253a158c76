/*
 * Drives a single key that trails a follow point, either snapping to it or tweening there over one
 * second, and turns it one degree about the up axis per Rotate call. Fly moves the follow point
 * between its starting local position and a tenth of it, and the key remembers its first parent so
 * GoBackOriginParent can restore it.
 */
using DG.Tweening;
using UnityEngine;

public class P008Key : MonoBehaviour
{
    protected Transform OriginParent;

    public Transform FollowTransform;
    protected Vector3 FollowTransformInPos;
    protected Vector3 FollowTransformOutPos;

    void Start()
    {
        GetComponent<BoxCollider>().size *= 1.2f;
        OriginParent = transform.parent;

        FollowTransformOutPos = FollowTransform.localPosition;
        // A tenth of the outer offset, so an outer local position of (5,0,0) gives an inner one of
        // (0.5,0,0).
        FollowTransformInPos = FollowTransformOutPos / 10;
    }

    public void GoBackOriginParent()
    {
        transform.parent = OriginParent;
    }

    public GameObject CloneKey(GameObject parent)
    {
        return WJUtils.InstantiatePrefab("Entities/Items/Prefab/" + @gameObject.name, parent);
    }

    public void Fly(bool flyIn)
    {
        FollowTransform.localPosition = flyIn ? FollowTransformInPos : FollowTransformOutPos;
    }

    public void Follow(bool needTween = false)
    {
        if (needTween)
        {
            // Follow can be called every frame, so the previous move tween is killed before a new
            // one-second move starts.
            transform.DOKill();
            transform.DOMove(FollowTransform.position, 1);
        }
        else
        {
            transform.position = FollowTransform.position;
        }
    }

    public void Rotate()
    {
        transform.Rotate(Vector3.up);
    }
}
