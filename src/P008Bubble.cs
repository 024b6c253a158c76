/*
 * Bubbles vanish on hitting the object named WaterCollider: they raise OnCollision, then shrink
 * away or are destroyed at once, depending on the shared static NeedTween flag.
 */
using UnityEngine;
using DG.Tweening;

public class P008Bubble : MonoBehaviour
{
    public static bool NeedTween = true;
    public delegate void EventOnCollision();
    public EventOnCollision OnCollision;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "WaterCollider")
        {
            // Disabled first so that later contacts during the half-second shrink cannot raise
            // OnCollision again.
            GetComponent<Collider>().enabled = false;
            if (OnCollision != null) OnCollision();
            if (NeedTween)
            {
                var t = transform.DOScale(Vector3.zero, 0.5f);
                t.OnComplete(() => { Destroy(gameObject); });
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
