/*
 * Drives one food prop through a scene. On Start it caches its child model pieces and hides them.
 * CreateFood shows the pieces again at an anchor and keeps copying that anchor's position every
 * 0.02 s. StartToDisapear starts a coroutine chosen by food name, which hides pieces on a
 * timetable from disappearOrMoveDuration while sound effects play. Start must run before
 * CreateFood, because modelPieces and originRotate are filled there, and the Pop and Lemon
 * coroutines use references that Start finds only when the object's name contains those words.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoodControllor : MonoBehaviour {

    /// <summary>
    /// Static, so every FoodControllor shares it, and the last instance to run Start sets the
    /// parent that all of them return to in ReSetFood.
    /// </summary>
    protected static Transform initialParent;
    protected List<GameObject> modelPieces;
    Vector3 originRotate;

    [HideInInspector]
    public Transform Horsepop01;
    [HideInInspector]
    public Transform Horsepop02;
    [HideInInspector]
    public Transform FoodPoint;
    [HideInInspector]
    public Vector3 TargetPos;
    [HideInInspector]
    public Rigidbody rig;
    [HideInInspector]
    public Transform horse;
    [HideInInspector]
    public Transform FoodParent;

    /// <summary>
    /// Seconds. Multi-piece dissolves read entry i as the elapsed time at which piece i hides and
    /// the last entry as the total length. Pop reads three consecutive waits, and Lemon reads two
    /// elapsed thresholds.
    /// </summary>
    public float[] disappearOrMoveDuration;

    public Vector3 EatPosOffset = Vector3.zero;//食物吃掉时的一个偏移位置

    void Start()
    {
        modelPieces = new List<GameObject>();
        originRotate = transform.eulerAngles;
        GameObject art = GameObject.Find("Art");
        if (name.Contains("Pop"))
        {
            Horsepop01 = WJUtils.FindGameObjectByNameInAllChildren(art, "HorsepopPos_1").transform;
            Horsepop02 = WJUtils.FindGameObjectByNameInAllChildren(art, "HorsepopPos_2").transform;
        }

        if (name.Contains("Lemon"))
        {
            // Gravity stays off until DisappearLemon turns it on to let the drink fall.
            rig = gameObject.AddComponent<Rigidbody>();
            rig.useGravity = false;
            horse = WJUtils.FindGameObjectByNameInAllChildren(art, "Horse").transform;
        }

        initialParent = transform.parent;
        // The pieces stay hidden until CreateFood, and their child order is the order in which the
        // dissolve coroutines hide them.
        for (int i = 0; i < transform.childCount; i++)
        {
            modelPieces.Add(transform.GetChild(i).gameObject);
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    //生成食物
    public void CreateFood(string foodKey, GameObject posParent)
    {
        FoodParent = posParent.transform;
        // Stops a dissolve that is still running, so its timetable cannot hide pieces of the food
        // being created.
        StopAllCoroutines();
        ReSetFood(posParent.transform.position);
        // Follows the anchor from now on. DisappearPop and DisappearLemon cancel this, and the
        // other dissolves leave it running.
        InvokeRepeating("UpdateLocation", 0.0f, 0.02f);
    }

    //食物消散
    public void StartToDisapear(string foodKey)
    {
        // Only the text before the first underscore picks the coroutine, so "Apple_2" starts
        // DisappearApple.
        foodKey = foodKey.Split(new char[] { '_' })[0];
        StartCoroutine("Disappear" + foodKey);
    }

    protected string GetSoundKey(string foodkey)
    {
        // Names other than the six listed return null.
        string result = null;
        switch (foodkey)
        {
            case "Grass":
                result = "004";
                break;
            case "Apple":
                result = "005";
                break;
            case "Grape":
                result = "006";
                break;
            case "Lemon":
                result = "007";
                break;
            case "Cake":
                result = "008";
                break;
            case "Pop":
                result = "009";
                break;
        }
        return result;
    }

    protected void UpdateLocation()
    {
        // The Unity object check skips the move when the anchor is unassigned or destroyed.
        if (FoodParent)
        {
            transform.position = FoodParent.position;
        }
    }

    protected void ReSetFood(Vector3 pos)
    {
        // Restores the shared parent and original rotation, undoing the reparenting done by
        // DisappearPop.
        transform.parent = initialParent;
        transform.position = pos;
        transform.eulerAngles = originRotate;
        for (int i = 0; i < modelPieces.Count; i++)
        {
            modelPieces[i].SetActive(true);
        }
    }

    //Pop消散
    protected IEnumerator DisappearPop()
    {
        // Waits entry 0, stops following, and snaps onto Horsepop01. It then waits entry 1, snaps
        // onto Horsepop02, waits entry 2 and hides only the first piece, so it needs at least
        // three entries.
        yield return new WaitForSeconds(disappearOrMoveDuration[0]);
        CancelInvoke("UpdateLocation");
        Common.PlaySoundEffect("P004:010");
        transform.parent = Horsepop01;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        yield return new WaitForSeconds(disappearOrMoveDuration[1]);
        transform.parent = Horsepop02;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        yield return new WaitForSeconds(disappearOrMoveDuration[2]);
        modelPieces[0].SetActive(false);
        Common.StopSoundEffect("P004:010");
    }

    protected IEnumerator DisappearCake()
    {
        float timer = 0;
        int index = 0;
        bool hasPlayed = false;
        // Each frame hides at most one piece, so thresholds skipped by a long frame catch up one
        // per frame. For {0.5, 1.0, 1.5}, pieces hide after 0.5 s, 1.0 s and 1.5 s. There must be
        // at least as many pieces as entries.
        while (timer < disappearOrMoveDuration[disappearOrMoveDuration.Length - 1])
        {
            yield return null;
            timer += Time.deltaTime;
            if (timer > disappearOrMoveDuration[index])
            {
                // The sound starts with the first hidden piece and stops when the loop ends.
                if (!hasPlayed)
                {
                    hasPlayed = true;
                    Common.PlaySoundEffect("P004:009");
                }

                modelPieces[index++].SetActive(false);
            }
        }
        Common.StopSoundEffect("P004:009");
    }

    //苹果消散
    protected IEnumerator DisappearApple()
    {
        float timer = 0;
        int index = 0;
        bool hasPlayed = false;
        // Same timetable scheme as DisappearCake, with its own sound.
        while (timer < disappearOrMoveDuration[disappearOrMoveDuration.Length - 1])
        {
            yield return null;
            timer += Time.deltaTime;
            if (timer > disappearOrMoveDuration[index])
            {
                if (!hasPlayed)
                {
                    hasPlayed = true;
                    Common.PlaySoundEffect("P004:006");
                }

                modelPieces[index++].SetActive(false);
            }
        }
        Common.StopSoundEffect("P004:006");
    }

    //柠檬水消散
    protected IEnumerator DisappearLemon()
    {
        float timer = 0;
        // Both waits share one timer, so entry 1 is an absolute time. For {1, 3}, the drink hides
        // at 1 s and returns 2 s later.
        while (timer < disappearOrMoveDuration[0])
        {
            yield return null;
            timer += Time.deltaTime;
        }
        CancelInvoke("UpdateLocation");
        modelPieces[0].SetActive(false);
        Common.PlaySoundEffect("P004:008");

        while (timer < disappearOrMoveDuration[1])
        {
            timer += Time.deltaTime;
            yield return null;
        }
        Common.PlaySoundEffect("P004:004");
        Common.StopSoundEffect("P004:008");
        // The first piece is shown again at the horse's "Bone022" bone.
        modelPieces[0].transform.position = WJUtils.FindGameObjectByNameInAllChildren(horse.gameObject, "Bone022").transform.position;
        modelPieces[0].SetActive(true);

        // Pushes the object horizontally away from the horse with gravity on, then stops the
        // physics once it drops below y = -0.5 and returns the piece to its local origin.
        Vector3 direction = transform.position - horse.position;
        rig.AddForce(new Vector3(direction.x, 0, direction.z) * 100);
        rig.useGravity = true;
        while (transform.position.y > -0.5f)
        {
            yield return null;
        }
        rig.velocity = Vector3.zero;
        rig.useGravity = false;
        modelPieces[0].transform.localPosition = Vector3.zero;
    }

    //葡萄消散
    protected IEnumerator DisappearGrape()
    {
        float timer = 0;
        int index = 0;
        bool hasPlayed = false;
        // Same timetable scheme as DisappearCake, with its own sound.
        while (timer < disappearOrMoveDuration[disappearOrMoveDuration.Length - 1])
        {
            yield return null;
            timer += Time.deltaTime;
            if (timer > disappearOrMoveDuration[index])
            {
                if (!hasPlayed)
                {
                    hasPlayed = true;
                    Common.PlaySoundEffect("P004:007");
                }

                modelPieces[index++].SetActive(false);
            }
        }
        Common.StopSoundEffect("P004:007");
    }

    //青草消散
    protected IEnumerator DisappearGrass()
    {
        float timer = 0;
        int index = 0;
        bool hasPlayed = false;
        // Same timetable scheme as DisappearCake, with its own sound.
        while (timer < disappearOrMoveDuration[disappearOrMoveDuration.Length - 1])
        {
            yield return null;
            timer += Time.deltaTime;
            if (timer > disappearOrMoveDuration[index])
            {
                if (!hasPlayed)
                {
                    hasPlayed = true;
                    Common.PlaySoundEffect("P004:005");
                }

                modelPieces[index++].SetActive(false);
            }
        }
        Common.StopSoundEffect("P004:005");
    }

}
