using UnityEngine;

namespace defined.RoleManage
{
    /// <summary>
    /// A make-up layer that can be painted. Its renderer gets the canvas material, which shows the
    /// target texture (_TargetTex) over the main texture (_MainTex) where the draw mask (_DrawTex)
    /// is painted, once _BeginDraw is 1. PrincessRole.SavePaint bakes the three into one texture.
    /// </summary>
    public class XMCanvas : MonoBehaviour
    {
        //画笔涂抹的遮罩
        protected Texture2D mDrawTexture;

        /// <summary>
        /// Puts the canvas material on this layer, keeping its texture as both the main and the
        /// target texture, with a blank mask of the same size.
        /// </summary>
        public void SetDefaultCanvasMaterial()
        {
            Renderer render = GetComponent<Renderer>();
            Texture mainTexture = render.material.GetTexture("_MainTex");
            Material canvasMaterial = new Material(Shader.Find("Custom/CanvasCleanEffect"));
            canvasMaterial.SetTexture("_MainTex", mainTexture);
            canvasMaterial.SetTexture("_TargetTex", mainTexture);
            mDrawTexture = new Texture2D(mainTexture.width, mainTexture.height);
            canvasMaterial.SetTexture("_DrawTex", mDrawTexture);
            render.material = canvasMaterial;
            Clear();
        }

        /// <summary>
        /// Wipes the painted mask, so only the main texture shows again.
        /// </summary>
        public void Clear()
        {
            for (int x = 0; x < mDrawTexture.width; x++)
            {
                for (int y = 0; y < mDrawTexture.height; y++)
                {
                    mDrawTexture.SetPixel(x, y, Color.clear);
                }
            }
            mDrawTexture.Apply();
            GetComponent<Renderer>().material.SetFloat("_BeginDraw", 0);
        }
    }
}
