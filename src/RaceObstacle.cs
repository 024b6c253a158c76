/*
 * An obstacle whose Disappear destroys it only when isCollisionDisappearing is set; otherwise it
 * remains.
 */
using UnityEngine;

public class RaceObstacle : MonoBehaviour
{
    public int randomTypeCount;

    public string disappearParticlePath = string.Empty;

    public string disappearSound = string.Empty;

    public bool isCollisionDisappearing = true;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Disappear()
    {
        if(isCollisionDisappearing)
        {
            Destroy(gameObject);
        }
    }

}
