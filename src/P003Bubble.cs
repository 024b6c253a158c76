/*
 * When it hits the collider named WaterCollider, the bubble disables its own collider so the hit
 * is handled once, raises OnCollision, detaches from its parent, shrinks to zero over 0.5 s and
 * destroys itself.
 */
using DG.Tweening;
using UnityEngine;

public class P003Bubble : MonoBehaviour
{
    public delegate void EventOnCollision();
    public EventOnCollision OnCollision;

    public bool IsLeft;

    public Vector3 BubbleScale;

    public static bool NeedTween = true;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "WaterCollider")
        {
            GetComponent<Collider>().enabled = false;
            if (OnCollision != null)
                OnCollision();
            transform.parent = null;
            Tween tween = transform.DOScale(Vector3.zero, 0.5f);
            tween.OnComplete(() => Destroy(gameObject));
        }
    }
}
