/*
 * Sets the render queue on this object's renderer and on all its descendants, using the shared
 * material or, when IsMultiMat is set, every shared material. In play mode it applies the queue
 * once and then disables itself. In edit mode, where ExecuteInEditMode lets Update run, it
 * reapplies the queue on each update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderQueueAdjust : MonoBehaviour
{
    public bool IsMultiMat = false;
    public int RenderQueue = 3000;

    void Start()
    {
        Invoke("Update", 0);
    }

    void Update()
    {
        SetRenderQueue(this.gameObject);
        if (Application.isPlaying)
        {
            this.enabled = false;
        }
    }

    protected void SetRenderQueue(GameObject go)
    {
        if (IsMultiMat)
        {
            if (go.GetComponent<Renderer>() != null &&
            go.GetComponent<Renderer>().sharedMaterials != null)
            {
                for (int i = 0; i < go.GetComponent<Renderer>().sharedMaterials.Length; i++)
                    if (go.GetComponent<Renderer>().sharedMaterials[i] != null)
                    {
                        // Writing through sharedMaterials changes the material assets themselves,
                        // so every renderer that uses them gets the same queue.
                        go.GetComponent<Renderer>().sharedMaterials[i].renderQueue = RenderQueue;
                    }
            }
        }
        else
        {
            if (go.GetComponent<Renderer>() != null &&
            go.GetComponent<Renderer>().sharedMaterial != null)
            {
                go.GetComponent<Renderer>().sharedMaterial.renderQueue = RenderQueue;
            }
        }

        // Recurses over children; each call reads the renderer of the object it is given.
        for (int i = 0; i < go.transform.childCount; i++)
            SetRenderQueue(go.transform.GetChild(i).gameObject);
    }
}
