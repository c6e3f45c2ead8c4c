namespace Fenremex.App.UI {
    using UnityEngine;
    using UnityEngine.UI;
    public static class ScrollSnapper {
        public static void SnapToVertical(ScrollRect scrollRect, RectTransform contentPanel, RectTransform target, Canvas canvas, float offset) {
            // Rasterization forcing immediately.
            Canvas.ForceUpdateCanvases();

            // Only a positive offset moves the content. Zero or negative leaves it unmoved.
            var contentOffsetPosition = GetYOffsetOfContent(scrollRect, contentPanel, target, canvas, offset);

            if (contentOffsetPosition > 0) {
                contentPanel.anchoredPosition = new Vector2(0, contentOffsetPosition);
            }
        }

        public static float GetYOffsetOfContent(ScrollRect scrollRect, RectTransform contentPanel, RectTransform target, Canvas canvas, float offset) {
            // Target current scroll rect offset inside the visible window's height (where we see the scroll region)
            var viewPortHeight = scrollRect.GetComponent<RectTransform>().rect.height;

            // The height of the entire scroll region.
            var containerHeight = contentPanel.rect.height;

            // Distance from the pivot of the target to its top edge.
            var topAnchorOffsetInTargetPixels = target.rect.height * (1 - target.pivot.y);

            // The offset of the element relative to the content panel.
            var relativeToViewportYOffset = contentPanel.transform.InverseTransformPoint(target.position).y;

            var finalTargetYOffset = 0.0f;
            // Branch where the target's top edge plus offset still fits in the viewport height.
            if (Mathf.Abs(relativeToViewportYOffset) + topAnchorOffsetInTargetPixels + offset < viewPortHeight) {
                // If the element isn't off-screen anymore, then we just need to push the scrollable element up by the offset.
                finalTargetYOffset = relativeToViewportYOffset * -1 - topAnchorOffsetInTargetPixels;
                // Never scrolls past the top. An offset bigger than the distance gives 0.
                finalTargetYOffset = Mathf.Max(0, finalTargetYOffset - offset);

            } else {
                // The element is off-screen on the bottom.
                finalTargetYOffset = ((viewPortHeight + contentPanel.transform.InverseTransformPoint(target.position).y) - topAnchorOffsetInTargetPixels) * -1;

                // Ensure we never overflow screen border.
                finalTargetYOffset = Mathf.Min(containerHeight - viewPortHeight, finalTargetYOffset + offset);
            }

            return finalTargetYOffset;

        }

        public static float GetXOffsetOfContent(ScrollRect scrollRect, RectTransform contentPanel, RectTransform target, Canvas canvas, float offset) {
            // Target current scroll rect offset inside the visible window's width (where we see the scroll region)
            var viewPortWidth = scrollRect.GetComponent<RectTransform>().rect.width;

            // The width of the entire scroll region.
            var containerWidth = contentPanel.rect.width;

            // Distance from the pivot of the target to its edge.
            var topAnchorOffsetInTargetPixels = target.rect.width * (1 - target.pivot.x /* pivot is 0..1 */);

            // The offset of the element relative to the content panel.
            var relativeToViewportXOffset = contentPanel.transform.InverseTransformPoint(target.position).x;

            var finalTargetXOffset = 0.0f;
            // The horizontal test omits the edge and the offset that the vertical test includes.
            if (Mathf.Abs(relativeToViewportXOffset) < viewPortWidth) {
                finalTargetXOffset = relativeToViewportXOffset * -1 - topAnchorOffsetInTargetPixels;
                // Takes off the offset only when the result stays above it, so it never goes
                // negative.
                if (finalTargetXOffset > offset) {
                    finalTargetXOffset -= offset;
                }

            } else {
                finalTargetXOffset = ((viewPortWidth + contentPanel.transform.InverseTransformPoint(target.position).x) - topAnchorOffsetInTargetPixels) * -1;
                if (containerWidth - viewPortWidth > finalTargetXOffset + offset) {
                    finalTargetXOffset += offset;
                }
            }

            return finalTargetXOffset;

        }

        public static void SnapToHorizontal(ScrollRect scrollRect, RectTransform contentPanel, RectTransform target, Canvas canvas, float offset) {
            // Rasterization forcing immediately.
            Canvas.ForceUpdateCanvases();

            var contentOffsetPosition = GetXOffsetOfContent(scrollRect, contentPanel, target, canvas, offset);

            if (contentOffsetPosition > 0) {
                contentPanel.anchoredPosition = new Vector2(contentOffsetPosition, 0);
            }
        }

        public static void SnapToHorizontalVertical(ScrollRect scrollRect, RectTransform contentPanel, RectTransform target, Canvas canvas, float xoffset, float yoffset) {
            // Rasterization forcing immediately.
            Canvas.ForceUpdateCanvases();

            var contentXOffsetPosition = GetXOffsetOfContent(scrollRect, contentPanel, target, canvas, xoffset);
            var contentYOffsetPosition = GetYOffsetOfContent(scrollRect, contentPanel, target, canvas, yoffset);

            // Moves only when both axes are positive. One axis at zero leaves the panel unmoved.
            if ((contentXOffsetPosition > 0) && (contentYOffsetPosition > 0)) {
                contentPanel.anchoredPosition = new Vector2(contentXOffsetPosition, contentYOffsetPosition);
            }

        }

    }
}
