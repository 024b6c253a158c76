/*
 * A pickup whose Disappear plays its sound, unless soundKey is empty, then destroys the object.
 */
using UnityEngine;

public class RaceProp : MonoBehaviour
{
    public string soundKey = string.Empty;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider collider)
    {
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    public void Disappear()
    {
        if(soundKey != string.Empty)
        {
            Common.PlaySoundEffect(soundKey);
        }
        
        Destroy(gameObject);
    }

}
