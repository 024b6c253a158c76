/*
 * Gift bubbles float up the screen and burst when touched, running an optional callback.
 * CreatGigtBubble takes a bubble from the static BubbleQueue or instantiates the prefab, then
 * resets its look and start position. DriftBubble then starts a 14 s rise to local y 1400 with two
 * full turns, plus scale and sideways wobbles that repeat themselves. Touching BubbleBack calls
 * Explode, which stops the tweens, hides the shell, plays the burst and, if a callback was given,
 * flies the icon to the "Goback" object. Both the rise and the burst end by pushing the bubble
 * back onto BubbleQueue.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class P003GigtBubble : MonoBehaviour
{
    public delegate void OnBubbleExplode();

    protected OnBubbleExplode onBubbleExplode;

    protected ParticleSystem Boom;

    protected UISprite BubbleBack;

    protected UILabel GiftCountLab;

    protected UISprite GiftIcon;

    protected bool TurnLeft;

    protected float OriginX;

    /// <summary>
    /// Pool shared by all bubbles; CreatGigtBubble dequeues from it before it instantiates a new
    /// one.
    /// </summary>
    public static Queue<P003GigtBubble> BubbleQueue = new Queue<P003GigtBubble>();

    protected Tween ScaleTween;

    protected Tween RotateTween;

    protected Tween MoveYTween;

    protected Tween MoveXTween;

    /// <summary>
    /// Guards Explode so a second touch on the same bubble does nothing until the bubble is reused.
    /// </summary>
    protected bool HasExploded;

    protected bool IsCoins;

    private void Awake()
    {
        BubbleBack = transform.Find("BubbleBack").GetComponent<UISprite>();
        GiftCountLab = GetComponentInChildren<UILabel>();
        DragObject dragObject = BubbleBack.gameObject.AddComponent<DragObject>();
        dragObject.CanDragMove = false;
        dragObject.NoTouchEffect = true;
        dragObject.OnTouchBegin += Explode;

        GiftIcon = transform.Find("GiftIcon").GetComponent<UISprite>();
        Boom = transform.Find("Bubble_02").GetComponent<ParticleSystem>();
    }

    public static P003GigtBubble CreatGigtBubble(string spriteName, int number, bool isCoins,  OnBubbleExplode callBack = null,GameObject parent = null)
    {
        P003GigtBubble gigtBubble;

        if (BubbleQueue.Count == 0)
        {
            // The prefab goes under parent, or under "Screen_Bottom" when no parent is given; a
            // dequeued bubble keeps the parent it already has.
            GameObject go = WJUtils.InstantiatePrefab("Entities/Items/Prefab/GiftBubble", parent ?? GameObject.Find("Screen_Bottom"));
            gigtBubble = go.AddComponent<P003GigtBubble>();
        }
        else
        {
            gigtBubble = BubbleQueue.Dequeue();
        }

        gigtBubble.IsCoins = isCoins;
        gigtBubble.BubbleBack.alpha = 1;
        gigtBubble.GiftIcon.alpha = 1;
        gigtBubble.GiftIcon.spriteName = spriteName;
        // A count of 0 shows no number.
        gigtBubble.GiftCountLab.text = number == 0 ? string.Empty : number.ToString();
        gigtBubble.onBubbleExplode = callBack;
        // Random.Range with ints gives -500 to 499; the bubble starts at that x, 50 units below
        // the local origin, and TurnDirection wobbles around it.
        gigtBubble.OriginX = UnityEngine.Random.Range(-500, 500);
        gigtBubble.transform.localPosition = new Vector3(gigtBubble.OriginX, -50, 0);
        gigtBubble.HasExploded = false; ;
        if (gigtBubble.Boom)
        {
            // Explode detaches Boom so it plays where the bubble burst, so it is re-attached and
            // centred here for reuse.
            gigtBubble.Boom.transform.parent = gigtBubble.transform;
            gigtBubble.Boom.transform.localPosition = Vector3.zero;
        }

        gigtBubble.DriftBubble();
        return gigtBubble;
    }

    protected bool Explode(DragObject sender)
    {
        if (HasExploded)
        {
            return false;
        }

        HasExploded = true;

        KillAllTween();
        BubbleBack.alpha = 0;
        if (Boom)
        {
            Boom.transform.parent = null;
            Boom.Play();
            Common.PlaySoundEffect("P003:008");
            if (onBubbleExplode != null)
            {
                onBubbleExplode();
            }
            // The flight to the back button happens only when a callback was set; otherwise the
            // bubble goes straight back to the pool.
            FlyToGobackButton(onBubbleExplode != null);
        }
        else
        {
            if (onBubbleExplode != null)
            {
                onBubbleExplode();
            }
            FlyToGobackButton(onBubbleExplode != null);
        }
        return false;
    }

    protected void KillAllTween()
    {
        // Kill(false) stops a tween without completing it, so the rise tween's OnComplete does not
        // also enqueue the bubble.
        if (ScaleTween != null)
            ScaleTween.Kill(false);

        if (MoveYTween != null)
            MoveYTween.Kill(false);

        if (MoveXTween != null)
            MoveXTween.Kill(false);

        if (RotateTween != null)
            RotateTween.Kill(false);
    }

    protected void DriftBubble()
    {
        // A bubble that reaches the top without bursting goes back to the pool.
        MoveYTween = transform.DOLocalMoveY(1400, 14).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                KillAllTween();
                BubbleQueue.Enqueue(this);

            });
        RotateTween = BubbleBack.transform.DOLocalRotate(Vector3.forward * 720, 14, RotateMode.LocalAxisAdd);

        TurnScale();
        TurnDirection();
    }

    protected void TurnScale()
    {
        float targetScale = UnityEngine.Random.Range(0.8f, 1.4f);
        // Duration is the scale gap at 0.5 per second, measured from the root's world x scale:
        // going from 1.0 to 1.4 takes 0.8 s. OnComplete picks a new target, so the wobble runs
        // until the tween is killed.
        ScaleTween = BubbleBack.transform.DOScale(targetScale, Mathf.Abs(transform.lossyScale.x - targetScale) / 0.5f);
        ScaleTween.SetEase(Ease.Linear);
        ScaleTween.OnComplete(TurnScale);
    }

    protected void TurnDirection()
    {
        float targetX = OriginX + UnityEngine.Random.Range(-80, 80);
        // Moves at 50 units per second toward a point within 80 of OriginX (for example, 60 units
        // takes 1.2 s), then picks another point.
        MoveXTween = transform.DOLocalMoveX(targetX, Mathf.Abs(transform.localPosition.x - targetX) / 50f);
        MoveXTween.SetEase(Ease.Linear);
        MoveXTween.OnComplete(TurnDirection);
    }

    protected void FlyToGobackButton(bool needFly)
    {
        if (needFly)
        {
            Vector3 targetPos = GameObject.Find("Goback").transform.position;

            // A one-second flight to the Goback object's world position; the icon then fades over
            // 0.2 s before the bubble is pooled, and coin bubbles also play a sound on arrival.
            Tween tween = DOTween.To(() => { return transform.position; }, (Vector3 pos) => { transform.position = pos; }, targetPos, 1);
            tween.OnComplete(() => {
                if (IsCoins)
                {
                    Common.PlaySoundEffect("Common:017");
                }
                DOTween.To(() => { return GiftIcon.alpha; }, (float pos) => { GiftIcon.alpha = pos; }, 0, 0.2f).OnComplete(() =>
                {
                    KillAllTween();
                    BubbleQueue.Enqueue(this);
                });
            });
        }
        else
        {
            KillAllTween();
            BubbleQueue.Enqueue(this);
        }
    }
}
