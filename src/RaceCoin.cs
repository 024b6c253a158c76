/*
 * A collectible coin that stays put until FlyTo gives it a target. It then homes in each frame
 * while a tween raises its speed to 35 over 4 s. Disappear plays its sound, if one is set, and
 * destroys the coin.
 */
using UnityEngine;
using DG.Tweening;

public class RaceCoin : MonoBehaviour
{
    [HideInInspector]
    public Transform targetTransform = null;

    public string soundKey = string.Empty;
    public float coinValue = 10.0f;
    public float speedAdvance = 6;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        if (targetTransform!=null)
        {
            // Each frame closes a fraction deltaTime*speedAdvance of the remaining gap. At speed 6
            // and 60 fps that is 10%. Once the fraction reaches 1, Lerp clamps and the coin lands
            // on the target.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,targetTransform.position,Time.deltaTime * speedAdvance);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
    }

    void OnCollisionEnter(Collision collision)
    {
    }


    public void FlyTo(Transform transform)
    {
        targetTransform = transform;

        // Kills the earlier speed tween tagged with this object, so repeated FlyTo calls do not
        // stack.
        DOTween.Kill(gameObject,false); 
        Tween _tween = DOTween.To(
            () => speedAdvance,
            (_speed) => { speedAdvance = _speed; },
            35,
            4.0f);
        _tween.SetId(gameObject);
    }


    public void Disappear()
    {
        if(soundKey!=string.Empty)
        {
            Common.PlaySoundEffectByInterval(soundKey, 0.2f);
        }
        Destroy(gameObject);   
    }

}
