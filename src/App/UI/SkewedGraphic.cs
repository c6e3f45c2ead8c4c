/*
 * Draws a UI image as four triangles fanned around its rect's centre, where each corner can be
 * pulled toward that centre by its own 0–1 factor. OnPopulateMesh takes its rect from
 * GetPixelAdjustedRect, which snaps to pixels only on a pixel-perfect canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    [Serializable]
    public class SkewedGraphic : Image
    {
        [Range(0, 1)]
        public float scaleV0;
        [Range(0, 1)]
        public float scaleV1;
        [Range(0, 1)]
        public float scaleV2;
        [Range(0, 1)]
        public float scaleV3;



        protected override void OnPopulateMesh(VertexHelper vh)
        {
            var rect = GetPixelAdjustedRect();
            var v = new Vector4(rect.x, rect.y, rect.x + rect.width, rect.y + rect.height);

            Vector3 c = new Vector3(v.x + rect.width*0.5f, v.y + rect.height* 0.5f);
            Vector3 a0 = new Vector3(v.x, v.y);
            Vector3 a1 = new Vector3(v.x, v.w);
            Vector3 a2 = new Vector3(v.z, v.w);
            Vector3 a3 = new Vector3(v.z, v.y);
            var color32 = (Color32)color;
            vh.Clear();
            // Factor 0 keeps the corner and 1 collapses it onto the centre. For example, scaleV0 =
            // 0.5 on a 100x100 rect at the origin moves (0,0) to (25,25). UVs stay at the texture
            // corners, so the texture stretches with the moved vertex.
            vh.AddVert(Vector3.Lerp(a0, c, scaleV0), color32, new Vector2(0f, 0f));
            vh.AddVert(Vector3.Lerp(a1, c, scaleV1), color32, new Vector2(0f, 1f));
            vh.AddVert(Vector3.Lerp(a2, c, scaleV2), color32, new Vector2(1f, 1f));
            vh.AddVert(Vector3.Lerp(a3, c, scaleV3), color32, new Vector2(1f, 0f));
            // Index 4 is the centre vertex, which all four triangles share.
            vh.AddVert(c, color32, new Vector2(0.5f, 0.5f));

            // Corners are indexed bottom-left, top-left, top-right, bottom-right.
            vh.AddTriangle(0, 1, 4);
            vh.AddTriangle(1, 2, 4);
            vh.AddTriangle(2, 3, 4);
            vh.AddTriangle(3, 0, 4);
        }

        public Rect GetPixelAdjustedRect()
        {
            if (!canvas || !canvas.pixelPerfect)
            {
                return rectTransform.rect;
            }
            else
            {
                return RectTransformUtility.PixelAdjustRect(rectTransform, canvas);
            }
        }
    }
}
