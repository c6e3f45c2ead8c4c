namespace Fenremex.App.QuestionType_ColoringPicture {
    using UnityEngine;

    public static class TextureUtilities {

        public static Texture2D GetTransparentTexture(int width, int height, TextureFormat format = TextureFormat.ARGB32) {
            return GetTexture(width, height, Color.clear, format);
        }

        public static Texture2D GetWhiteTexture(int width, int height, TextureFormat format = TextureFormat.ARGB32) {
            return GetTexture(width, height, Color.white, format);
        }

        /// <summary>
        /// Mipmaps are enabled. Apply(true, false) rebuilds them and leaves the texture readable
        /// for later pixel edits.
        /// </summary>
        public static Texture2D GetTexture(int width, int height, Color32 color, TextureFormat format = TextureFormat.ARGB32) {
            var totalPixels = width * height;
            var clearTex = new Texture2D(width, height, format, true);
            var allColors = new Color32[totalPixels];
            for (var i = 0; i < totalPixels; i++) {
                allColors[i] = color;
            }
            clearTex.SetPixels32(allColors);
            clearTex.Apply(true, false);
            return clearTex;
        }

        public static void StampImageOntoTexture(Sprite srcImg, Texture2D targetTex) {
            var tex0W = targetTex.width;
            var tex0H = targetTex.height;

            var tex1W = srcImg.texture.width;
            var tex1H = srcImg.texture.height;

            // Since Textures represent coordinate spaces from the origin (eg. (0,0) is the start of the GL context to
            // represent pixels
            var xPos = (int) ((tex0W - tex1W) * .5f);
            // Centres the image. A 512 image on a 1024 target starts at 256. A larger image gives
            // a negative start.
            var yPos = (int) ((tex0H - tex1H) * .5f);
            Debug.Log(string.Format("tex: (wxh): {0}x{1}, img: (wxh): {2}x{3}, start (x,y): ({4},{5})", tex0W, tex0H, tex1W, tex1H, xPos, yPos));

            var pixels = srcImg.texture.GetPixels32();

            // Texture2D.SetPixels32(x, y, nWidth, nHeight, Color[])
            // x, y - lower left pixel that block fill should contain.
            // nWidth, nHeight - width and height of block that should be filled with pixels.
            targetTex.SetPixels32(xPos, yPos, tex1W, tex1H, pixels);
            targetTex.Apply(true, false);
        }

        /// <summary>
        /// The two textures must be the same size. ReadPixels reads from whichever render texture
        /// is active.
        /// </summary>
        public static void ConvertRenderTextureToTexture2D(RenderTexture renderTex, Texture2D targetTex, bool clearRenderTex = true) {
            // Assume renderTex is the same size as targetTex as we use read the entire area.
            RenderTexture.active = renderTex;
            targetTex.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            targetTex.Apply();

            // Clear the overlay canvas for drawing in e new different colored paint
            if (clearRenderTex) {
                // Clears the overlay while it is still active, before active is reset.
                GL.Clear(false, true, Color.clear);
            }

            // Restores the default target so later reads do not pull from this render texture.
            RenderTexture.active = null;
        }

        public static void ClearRenderTexture(RenderTexture renderTex) {
            RenderTexture.active = renderTex;
            GL.Clear(false, true, Color.clear);
            RenderTexture.active = null;
        }
    }
}
