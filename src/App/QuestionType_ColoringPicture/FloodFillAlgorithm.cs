namespace Fenremex.App.QuestionType_ColoringPicture {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Fenremex.Core.IOC;
    using Fenremex.Core.Logging;
    using Fenremex.Core.ZeroQ;

    // Non-recursive scanline floodfill over a flattened pixel array.
    // Black pixels act as the border, so clicking on a border does not fill anything.
    [Singleton]
    public class FloodFillAlgorithm {

        /// <summary>
        /// One shared instance holds the pixel array and the callback. Two fills must never
        /// overlap.
        /// </summary>
        [Inject]
        public FloodFillAlgorithm() {
        }

        /// <summary>
        /// x and y must be inside the texture, or the first index read throws. The texture must be
        /// readable.
        /// </summary>
        public void FloodFillAtPoint(int x, int y, Texture2D tex, Color color, Action OnCompleted = null) {
            this.tex = tex;
            this.OnCompleted = OnCompleted;
            // Works on a copy of the pixels that is written back once at the end. Each call reads
            // the full texture.
            flattenedPixelArray = tex.GetPixels32();
            nodeCount = 0;

            // Row-major index with y as the row. On a 512 wide texture, (3,2) is index 1027.
            Color32 pixelColor = flattenedPixelArray[(x + (y * tex.width))];
            FloodFill(tex.width, tex.height, x, y, color, pixelColor);
        }

        // Arguments tex and color are implied out of simplicity
        /// <param name="x">x position to start filling from</param>
        /// <param name="y">y position to start filling from</param>
        /// <param name="targetColor">The color we want to fill this area.</param>
        void FloodFill(int w, int h, int x, int y, Color targetColor, Color startColor) {
            logger.Debug("Begin FloodFill: Img (w x h): ({0} x {1}), Click Pos (x, y): ({2},{3}), targetCol: {4}, pixelCol: {5}, arraySize: {6}",
                w, h, x, y, targetColor, startColor, flattenedPixelArray.Length);
            Color32 origColor = startColor;
            Color32 newColor = targetColor;

            // Will be our stack
            Stack<Point> points = new Stack<Point>();

            // Spawn stack point for flood fill at initial position
            points.Push(new Point(x, y));
            nodeCount += 1;

            // Black is the outline. Clicking on it changes nothing, but the callback still runs.
            if (ColorMatch(origColor, (Color32)Color.black)) {
                FloodfillComplete();
                return;
            }

            // Filling with the colour already there would loop forever, since filled pixels would
            // still match.
            if (ColorMatch(newColor, origColor)) {
                FloodfillComplete();
                return;
            }

            // While stack isn't empty
            while (points.Count > 0) {

                // Set point
                int tempX, tempY;
                Point checkPos = points.Pop();
                tempX = checkPos.x;
                tempY = checkPos.y;

                // Uses w, the width passed in, not the width field.
                int index = (tempY * w) + tempX;

                // 1) Try going left to find left bound
                while(tempX-- >= 0 && ColorMatch(flattenedPixelArray[index], origColor)) {
                    index--;
                }

                // 2) Now that we're at or past the left bound, absolute increment
                tempX++;
                // The left scan overshoots by one, so this steps back onto the first matching
                // pixel.
                index++;

                // a1 and a2 record whether the run above or below is already on the stack. Only
                // one seed is pushed per contiguous span.
                bool a1 = false;
                bool a2 = false;

                // Parse neighbor pixels, fill, and find untouched pixels and push them to the stack
                while(tempX++ < w-1 && ColorMatch(flattenedPixelArray[index], origColor)) {
                    flattenedPixelArray[index] = newColor;

                    // 3) Try filling pixels above and below current pixel and spawn
                    // new stacks at each unfilled pixel.
                    if (tempY > 0) {
                        if (ColorMatch(flattenedPixelArray[index - w], origColor)) {
                            if (!a1) {
                                // Push to stack for further parsing
                                points.Push(new Point(tempX, tempY - 1));
                                nodeCount++;
                                a1 = true;
                            }
                        } else if (a1) {
                            a1 = false;
                        }
                    }

                    if (tempY < h-1) {
                        if (ColorMatch(flattenedPixelArray[index + w], origColor)) {
                            if (!a2) {
                                // Push to stack for further parsing
                                points.Push(new Point(tempX, tempY + 1));
                                nodeCount++;
                                a2 = true;
                            }
                        } else if (a2) {
                            a2 = false;
                        }
                    }

                    // Always increment index since we're traveling right
                    index++;

                } // End while (tempX++ < w-1 && ColorMatch(flattenedPixelArray[index], origColor))

            }
            // One write-back and upload for the whole fill, not one per pixel.
            tex.SetPixels32(flattenedPixelArray);
            tex.Apply();

            logger.Debug("End FloodFill: Total stack size: {0}", nodeCount);
            FloodfillComplete();
        }

        public static bool ColorMatch (Color color, Color targetColor) {
            return ColorMatch((Color32) color, (Color32) targetColor);
        }

        /// <summary>
        /// Exact RGBA match with no tolerance, so anti-aliased edges stop the fill.
        /// </summary>
        public static bool ColorMatch(Color32 color, Color32 targetColor) {
            return color.Equals(targetColor);
        }

        void FloodfillComplete() {
            logger.Debug("Flood fill complete");
            if (OnCompleted != null) OnCompleted();
        }

        // Local private members
        struct Point {
            public int x;
            public int y;

            public Point(int x, int y) {
                this.x = x;
                this.y = y;
            }
        }

        Texture2D tex;
        Color32[] flattenedPixelArray;
        int width;
        int height;
        Action OnCompleted;
        SmartLogger logger = SmartLogger.GetLogger<FloodFillAlgorithm>();
        int nodeCount = 0;
    }
}
