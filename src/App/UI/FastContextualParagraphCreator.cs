/*
 * Lays out a list of paragraph objects as wrapped lines. Each line is a GameObject with a
 * HorizontalLayoutGroup, parented under this object, and this object's VerticalLayoutGroup stacks
 * the lines. An AddRange call stores the objects with their PartOfWordId already set by
 * ParagraphStrategyManager and starts RunAddRange. RunAddRange detaches the old lines, optionally
 * waits for the end of the frame, measures the available width, then packs groups of equal
 * PartOfWordId into lines until the next group would reach that width. Old lines are destroyed
 * only after every group has been moved into a new line, and later width changes of the container
 * rerun the same layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenremex.App.UI.Paragraph;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [DisallowMultipleComponent]
    public class FastContextualParagraphCreator : MonoBehaviourV2
    {
        /// <summary>
        /// Width source for the layout, copied from container in AfterAwake; after that, container
        /// is read only for the debug log.
        /// </summary>
        private RectTransform assignedContainer;
        public RectTransform container;
        /// <summary>
        /// Lines from the previous layout, kept until the new layout has moved all paragraph
        /// objects out of them, then destroyed in DeleteOldHolders.
        /// </summary>
        protected List<GameObject> holdersToBeDeleted = new List<GameObject>();
        /// <summary>
        /// Current lines in top-to-bottom order; GetElementAt, RefreshColor and SetAlignment index
        /// into this list.
        /// </summary>
        public List<GameObject> holders = new List<GameObject>();
        private List<ParagraphObject> paraObjs;
        private float lineHeight = -1;
        public float horizontalHolderSpacing;

        private float parentWidth;
        /// <summary>
        /// Width used by the last finished layout; OnRectTransformDimensionsChange compares against
        /// it to decide whether to rebuild.
        /// </summary>
        private float lastParentWidth;
        /// <summary>
        /// False while a layout is pending or running, so the holder changes made by the rebuild do
        /// not start another rebuild.
        /// </summary>
        private bool _shouldCheckForDimensionsChange = false;
        private bool isWaitForEndOfFrame = true;

        [Inject]
        private ParagraphStrategyManager helper;

        protected override void AfterAwake()
        {
            assignedContainer = container;
        }

        /// <summary>
        /// The injected helper converts the items and gives them word ids before layout. The layout
        /// itself runs in a coroutine, so lines appear only after this call returns, and only at
        /// the end of the frame when isWaitForEndOfFrame is true.
        /// </summary>
        public void AddRangeParagraphObjectConvertable<T>(List<T> items, bool isWaitForEndOfFrame = true) where T : IParagraphObjectConvertable
        {
            this.isWaitForEndOfFrame = isWaitForEndOfFrame;
            paraObjs = helper.ConvertToParagraphObjects(items);
            StartCoroutine(RunAddRange());
        }

        public void AddRangeParagraphObject<T>(List<T> items, bool isWaitForEndOfFrame = true) where T : ParagraphObject
        {
            this.isWaitForEndOfFrame = isWaitForEndOfFrame;
            paraObjs = items.Select(i => (ParagraphObject)i).ToList();
            // Ids are assigned here because these objects arrive already built but without word
            // ids; GroupifyParagraphObjects forms groups from them.
            helper.SetPartOfWordIds(paraObjs);
            StartCoroutine(RunAddRange());
        }

        IEnumerator RunAddRange()
        {
            _shouldCheckForDimensionsChange = false;

            PrepareParagraphForRecreation();

            // With isWaitForEndOfFrame the width is read at the end of the frame rather than right
            // after the old lines were detached.
            if (isWaitForEndOfFrame)
            {
                yield return new WaitForEndOfFrame();
            }

            parentWidth = GetNonZeroParentWidth(assignedContainer);

            RunAddRangeOnContainerReady();

            _shouldCheckForDimensionsChange = true;
        }

        void RunAddRangeOnContainerReady()
        {
            logger.Debug("_______parentWidth=" + parentWidth);

            // Groups come in order of first appearance, and a group is never split across lines.
            var groups = GroupifyParagraphObjects(paraObjs);

            var accumWidth = 0f;

            var li = PopulateNewHolder();
            foreach (var group in groups)
            {
                // A newline marker starts a fresh line and is not itself placed in any holder.
                var isNewLine = IsNewLine(group);
                if (isNewLine)
                {
                    li = PopulateNewHolder();
                    accumWidth = 0;
                    continue;
                }

                var groupWidth = GetGroupWidth(group);
                // Example with spacing 10 and width 300: a group of two objects 60 and 40 wide
                // spans 60+40+10 = 110. A following single object 120 wide brings accumWidth to
                // 110+10+120 = 240. A next object 70 wide gives 320, which reaches 300, so it
                // opens a new line with accumWidth 70.
                var groupSpan = groupWidth + horizontalHolderSpacing * (group.Count - 1);
                accumWidth += (accumWidth > 0 ? horizontalHolderSpacing : 0) + groupSpan;

                var isCurrentLineOverflowing = IsCurrentLineOverflowing(accumWidth, parentWidth);
                if (isCurrentLineOverflowing)
                {
                    // If the first group on a line already reaches the width, it still moves to a
                    // new holder and the holder just made stays empty.
                    accumWidth = groupSpan;
                    li = PopulateNewHolder();
                }

                AddGroupToHolder(group, groupWidth, li);
            }

            // This must come after the loop. Destroying an old holder also destroys whatever is
            // still parented under it, and paragraph objects stay under their old holders until
            // AddGroupToHolder reparents them.
            DeleteOldHolders();

            float a = assignedContainer.sizeDelta.x;
            float b = container.sizeDelta.x;
            logger.Debug(string.Format("_______Finished Running, currentAssignedWidth={0}, currentContainerWidth={1}, lastParentWidth={2}, parentWidth={3}", a, b, lastParentWidth, parentWidth));

            lastParentWidth = parentWidth;
        }

        /// <summary>
        /// Unity calls this when this RectTransform changes size. It reruns the whole layout when
        /// the measured width differs from the width of the last layout, and does nothing before
        /// the first layout has finished.
        /// </summary>
        protected void OnRectTransformDimensionsChange()
        {
            if (!_shouldCheckForDimensionsChange)
                return;

            float currentAssignedContainerWidth = GetNonZeroParentWidth(assignedContainer);
            if (currentAssignedContainerWidth != lastParentWidth)
            {
                StartCoroutine(RunAddRange());
            }
        }

        /// <summary>
        /// When sizeDelta.x is 0, as with anchors stretched to the parent, this walks up the
        /// parents and uses the first parent whose width minus its layout padding is non-zero. For
        /// example, a parent 500 wide with padding 20 left and 20 right gives 460.
        /// </summary>
        float GetNonZeroParentWidth(RectTransform container)
        {
            var width = container.sizeDelta.x;
            while (width == 0)
            {   //assignedContainer is not yet initialized
                var parentContainer = container.parent;
                container = parentContainer.GetComponent<RectTransform>();
                var padding = GetPaddingOfRectTransform(container);
                width = container.sizeDelta.x - padding.left - padding.right;
            }
            return width;
        }

        RectOffset GetPaddingOfRectTransform(RectTransform container)
        {
            // A HorizontalLayoutGroup takes precedence; with neither group present, the padding is
            // zero.
            HorizontalLayoutGroup horizontalLayoutGroup = container.GetComponent<HorizontalLayoutGroup>();
            VerticalLayoutGroup verticalLayoutGroup = container.GetComponent<VerticalLayoutGroup>();
            if (horizontalLayoutGroup != null)
            {
                return horizontalLayoutGroup.padding;
            }
            else if (verticalLayoutGroup != null)
            {
                return verticalLayoutGroup.padding;
            }
            return new RectOffset();
        }

        void UpdateMaxLineHeight(List<ParagraphObject> group)
        {
            // lineHeight only grows, keeping the tallest PreferredDimension.y seen.
            var newMaxLineHeight = group.Max(p => p.PreferredDimension.y);
            lineHeight = Math.Max(lineHeight, newMaxLineHeight);
        }

        bool IsAllHoldersOfSameLineHeight(List<GameObject> holders)
        {
            List<RectTransform> rectSizes = holders.Select(h => h.GetComponent<RectTransform>()).ToList();

            // Holders of height zero are skipped; the rest are compared with the first non-zero
            // height.
            var heightFirst = rectSizes.Find(h => h.sizeDelta.y != 0).sizeDelta.y;
            if (helper != null) {
                var isAllSame = rectSizes.TrueForAll(h => h.sizeDelta.y == 0 || h.sizeDelta.y == heightFirst);
                return isAllSame;
            }
            return true;
        }


        protected void DeleteOldHolders()
        {
            // DestroyImmediate removes the old lines and any children still in them within this
            // call, rather than later in the frame.
            holdersToBeDeleted.ForEach(h => DestroyImmediate(h));
        }

        protected bool IsCurrentLineOverflowing(float accumWidth, float MaxWidth)
        {
            // Because the test is >=, a line that exactly fills the width also counts as
            // overflowing.
            return accumWidth >= MaxWidth;
        }

        /// <summary>
        /// Returns a new Line in the Text Field.
        /// </summary>
        protected GameObject PopulateNewHolder()
        {
            var li = CreateHorizontalHolder();
            // Parenting with worldPositionStays false keeps the holder's local values, and the
            // VerticalLayoutGroup required on this object stacks it below the previous lines.
            li.transform.SetParent(this.gameObject.transform, false);
            holders.Add(li);
            return li;
        }

        protected void AddGroupToHolder(List<ParagraphObject> group, float width, GameObject holder)
        {
            group.ForEach(p =>
            {
                var r = p.GameObject.GetComponent<RectTransform>();
                // Reparenting moves the object out of its old holder, so DeleteOldHolders no
                // longer destroys it.
                p.GameObject.transform.SetParent(holder.transform, false);
                r.sizeDelta.Set(width, r.sizeDelta.y);
            });
        }

        protected float GetGroupWidth(List<ParagraphObject> group)
        {
            var groupWidth = group.Sum(p => p.PreferredDimension.x);
            return groupWidth;
        }
        protected void PrepareParagraphForRecreation()
        {
            // Only the holders are detached from this object; paragraph objects stay inside them
            // until the layout reparents them.
            this.transform.DetachChildren();
            this.holdersToBeDeleted.AddRange(this.holders);
            this.holders.Clear();
        }

        protected List<List<ParagraphObject>> GroupifyParagraphObjects(List<ParagraphObject> paraGos)
        {
            var groups = new List<List<ParagraphObject>>();
            // Works on a copy so the caller's list is left untouched.
            var remaining = new List<ParagraphObject>(paraGos);
            while (remaining.Count > 0)
            {
                var groupId = remaining[0].PartOfWordId;
                // Objects sharing an id are grouped even when they are not adjacent; for ids
                // 0,0,1,2,2 the groups are [0,0], [1] and [2,2].
                var words = remaining.FindAll(w => w.PartOfWordId == groupId).ToList();
                groups.Add(words);
                // Except uses default equality and removes every member of the group from the
                // remaining list, so each pass shrinks the list and the loop ends.
                remaining = remaining.Except(words).ToList();
            }
            return groups;
        }

        protected bool IsNewLine(List<ParagraphObject> group)
        {
            // Only a group of exactly one text object can be a newline marker.
            if (group.Count != 1)
                return false;

            var item = group[0] as ParagraphObjectText;
            if (item == null) return false;

            // Matches after trimming, and hides the marker's GameObject since it is not placed in
            // any line.
            if (item.Text != null && item.Text.text.Trim() == "%NEWLINE")
            {
                item.GameObject.SetActive(false);
                return true;
            }
            return false;
        }

        protected GameObject CreateHorizontalHolder()
        {
            var result = new GameObject();
            result.name = "HorizontalHolder";

            HorizontalLayoutGroup hLayout = result.AddComponent<HorizontalLayoutGroup>();
            // Spacing equals horizontalHolderSpacing, so the widths summed in
            // RunAddRangeOnContainerReady use the same gap the layout group applies. With
            // force-expand off, children are not stretched to fill the line.
            hLayout.childAlignment = TextAnchor.UpperLeft;
            hLayout.spacing = this.horizontalHolderSpacing;

            hLayout.padding.top = 0;
            hLayout.padding.bottom = 0;
            hLayout.padding.left = 0;
            hLayout.padding.right = 0;
            hLayout.childForceExpandHeight = false;
            hLayout.childForceExpandWidth = false;
            return result;
        }

        public void Clean()
        {
            // Detaching first removes the lines from this object at once, since Destroy only takes
            // effect later in the frame. Paragraph objects still inside the lines are destroyed
            // with them.
            transform.DetachChildren();
            for (int i = holders.Count - 1; i > -1; i--)
            {
                Destroy(holders[i]);
            }
            holders.Clear();
        }

        public void RefreshColor(Color color)
        {
            for (int i = 0; i < holders.Count; i++)
            {
                Transform row = holders[i].transform;
                if (row.childCount > 0)
                {
                    for (int a = 0; a < row.childCount; a++)
                    {
                        // A child without its own Text is treated as a container. Its first Text
                        // in children gets the color, and so does its first Image unless that
                        // image is exactly Color.clear, which keeps transparent images invisible.
                        Text word = row.GetChild(a).GetComponent<Text>();
                        if (word == null)
                        {
                            word = row.GetChild(a).GetComponentInChildren<Text>();
                            Image image = row.GetChild(a).GetComponentInChildren<Image>();
                            if ((image != null) && (image.color != Color.clear))
                            {
                                image.color = color;
                            }
                        }
                        if (word != null)
                        {
                            word.color = color;
                        }
                    }
                }
            }
        }

        public Transform GetElementAt(int horizontalHolderIndex, int placeIndex)
        {
            // horizontalHolderIndex is the line and placeIndex the position within that line; both
            // must be in range.
            return holders[horizontalHolderIndex].transform.GetChild(placeIndex);
        }

        public void SetAlignment(TextAnchor alignment)
        {

            //Text
            for (int i = 0; i < this.holders.Count; i++)
            {
                GameObject holder = holders[i];
                HorizontalLayoutGroup hLayout = holder.GetComponent<HorizontalLayoutGroup>();
                // Affects existing lines only; lines built by a later layout start again with
                // UpperLeft.
                hLayout.childAlignment = alignment;
            }

        }
    }
}
