using UnityEngine;

/// <summary>
/// Also runs in the editor so the render queue can be previewed without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class RenderQueueAdjust : MonoBehaviour
{
    public bool IsMultiMat = false;
    public int RenderQueue = 3000;

    void Start()
    {
        // Applies the queue once at start, even if Update would not otherwise run on this frame.
        Invoke("Update", 0);
    }

    void Update()
    {
        SetRenderQueue(this.gameObject);
        if (Application.isPlaying)
        {
            // In play mode the queue is set only once; in the editor it is reapplied every frame.
            this.enabled = false;
        }
    }

    /// <summary>
    /// This writes shared materials, so every object using the same material gets this queue.
    /// </summary>
    protected void SetRenderQueue(GameObject go)
    {
        if (IsMultiMat)
        {
            if (this.GetComponent<Renderer>() != null &&
            this.GetComponent<Renderer>().sharedMaterials != null)
            {
                for (int i = 0; i < this.GetComponent<Renderer>().sharedMaterials.Length; i++)
                    if (this.GetComponent<Renderer>().sharedMaterials[i] != null)
                    {
                        this.GetComponent<Renderer>().sharedMaterials[i].renderQueue = RenderQueue;
                    }
            }
        }
        else
        {
            if (this.GetComponent<Renderer>() != null &&
            this.GetComponent<Renderer>().sharedMaterial != null)
            {
                this.GetComponent<Renderer>().sharedMaterial.renderQueue = RenderQueue;
            }
        }

        // Recurses over children, but each call reads this object's renderer, not the child's.
        for (int i = 0; i < go.transform.childCount; i++)
            SetRenderQueue(go.transform.GetChild(i).gameObject);
    }
}
