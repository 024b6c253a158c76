/*
 * Deletes its own game object whenever DestroyEffect is called.
 */
using UnityEngine;

public class TouchGradeEffect : MonoBehaviour
{
    public void DestroyEffect()
    {
        GameObject.Destroy(gameObject);
    }
}
