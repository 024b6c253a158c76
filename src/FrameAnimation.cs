/*
 * Plays a sprite-sheet animation by stepping curMaterial's main-texture offset and scale through a
 * grid of rowCount by colCount frames. It advances one frame each time more than interval seconds
 * have built up while isRun is set, and Play, Pause and Stop toggle that flag.
 */
using UnityEngine;

public class FrameAnimation : MonoBehaviour
{
    public int rowCount = 1;
    public int colCount = 1;
    public float interval = 0.1f;
    public bool isRun = false;
    public Material curMaterial;    

    protected float mPassTime = 0;
    protected int mFrameIndex = 0;
    protected void Awake()
    {
    }

    void Update()
    {
        if (isRun)
        {
            // On the frame that advances, deltaTime is not added, and mPassTime restarts from 0.
            if (mPassTime > interval)
            {
                mPassTime = 0;
                mFrameIndex ++;
                mFrameIndex = mFrameIndex % (rowCount * colCount);
                float width = 1f / colCount;
                float height = 1f / rowCount;
                Vector2 curSize = new Vector2(width, height);
                
                // Frames run left to right, then top to bottom: with 2 rows and 4 columns, index 5
                // is column 1, row 1, giving an offset of (0.25, 0).
                int heng = mFrameIndex % colCount;
                int shu = mFrameIndex / colCount;
                float xx = heng * curSize.x;
                float yy = 1 - curSize.y - shu * curSize.y;
                Vector2 curOffset = new Vector2(xx, yy);

                curMaterial.SetTextureOffset("_MainTex", curOffset);
                curMaterial.SetTextureScale("_MainTex", curSize);
            }
            else
            {
                mPassTime += Time.deltaTime;
            }
        }
    }

    public void Play()
    {
        isRun = true;
        mPassTime = 0;
    }

    public void Stop()
    {
        isRun = false;
        mPassTime = 0;
        // Rewinds the index, but the material keeps showing the current frame until the next
        // advance.
        mFrameIndex = 0;
    }

    public void Pause()
    {
        isRun = false;
        mPassTime = 0;
    }
}
