using UnityEngine;

namespace Fenremex.App.UI
{
    /// <summary>
    /// Runs in edit mode as well, so the slider previews the transition in the editor.
    /// </summary>
    [ExecuteInEditMode]
    public class ShaderToCameraBlit : MonoBehaviour {

        public Material TransitionMaterial;
        public Shader m_Shader;
        public UnityEngine.Texture materialImage;

        [Range(0, 1f)]
        public float mySliderFloat = 0f;

        public bool invert;


        void Start ()
        {
            // Assigned once at start; if materialImage changes later, the material is not updated.
            TransitionMaterial.SetTexture("_MaskTex", materialImage); //sets the MaskTex material texture to the texture set above 
        }

        void Update ()
        {
            TransitionMaterial.SetFloat("_AmountSlider", mySliderFloat); // updates the material float value to the updated mySliderFloat variable value, so the slider can be used to update it in realtime

            // The shader receives invert as the float 0 or 1.
            int invertInt = 0;
            if (invert)
            {
                invertInt = 1;
            }

            TransitionMaterial.SetFloat("_Invert", invertInt); //Updates the material invert slider.
        }

        /// <summary>
        /// With no material, nothing is drawn here.
        /// </summary>
        void OnRenderImage (RenderTexture src, RenderTexture dst)
        {
            if (TransitionMaterial != null)
            {
                UnityEngine.RenderTexture temp = UnityEngine.RenderTexture.GetTemporary(src.width, src.height); //creates a temporary renderTexture for to blit on to 
                // The material produces the output from the blank temporary texture, not from src.
                Graphics.Blit(temp, dst, TransitionMaterial); //peforms the blit with the source image (currently temp is with alpha), the destination (camera view) and finally the material to use
                // Temporary textures must be released each frame, or the pool keeps growing.
                UnityEngine.RenderTexture.ReleaseTemporary(temp);
            }
        }
    }
}
