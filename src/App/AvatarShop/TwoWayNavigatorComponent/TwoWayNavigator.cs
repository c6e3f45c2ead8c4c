/*
 * Pages through a list for a grid by index alone. It owns the current page, shows "page / pages",
 * hides the arrows at the ends, and publishes a GridResetModel to the model's update command on
 * each page change. Buttons and swipes both go to the same next and previous handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;

namespace Fenremex.App.AvatarShop.TwoWayNavigatorComponent
{
    public class TwoWayNavigator : MonoBehaviourV2
    {
        [InjectComponent("txtTitle")]
        Text txtTitle;

        [InjectComponent("btnPrev")]
        ImageButton btnPrev;


        [InjectComponent("btnNext")]
        ImageButton btnNext;


        TwoWayNavigatorModel model;
        int currentPageIndex;
        public SwipeDetector swipeDetector;

        protected override void AfterAwake()
        {
            this.txtTitle.alignment = TextAnchor.MiddleCenter;
        }

        public void ApplyModel(TwoWayNavigatorModel model)
        {
            this.model = model;

            this.btnNext.ApplyModel(new ButtonModel() { command = "cmd://two-way-nav/nav/next" });
            this.btnPrev.ApplyModel(new ButtonModel() { command = "cmd://two-way-nav/nav/prev" });

            // Assigning the handlers, rather than adding them, keeps one binding per swipe across
            // repeated ApplyModel calls. A right swipe goes back and a left swipe goes forward.
            swipeDetector.OnSwipeRight = OnNavPrevClick;
            swipeDetector.OnSwipeLeft = OnNavNextClick;

            currentPageIndex = 0;
            SetPage(currentPageIndex, 0);
        }

        public void SetPage(int index, int change)
        {
            // Pages out of range are ignored. With 0 items, PagesCount is 0, so even page 0
            // returns here and no grid update is published.
            if (index < 0)
                return;

            if (index >= model.PagesCount)
                return;

            SetTitle(index + 1, model.PagesCount);
            SetButtonsState(index, model.PagesCount);                        
            // UpdateGridContent reads currentPageIndex rather than index, so callers must set that
            // field first, as the navigation handlers do.
            UpdateGridContent(change);
        }

        void SetTitle(int pageCurrent, int pagesCount)
        {
            this.txtTitle.text = string.Format("{0} / {1}", pageCurrent, pagesCount);
        }

        void SetButtonsState(int pageCurrent, int pagesCount)
        {
            this.btnPrev.gameObject.SetActive(pageCurrent > 0);
            this.btnNext.gameObject.SetActive(pageCurrent < (pagesCount-1));
        }       
        
        [ZeroQ.Subscribe("cmd://two-way-nav/nav/next")]
        public void OnNavNextClick()
        {
            if (currentPageIndex + 1 >= model.PagesCount)
                return;

            SetPage(++currentPageIndex, 1); 
        }

        [ZeroQ.Subscribe("cmd://two-way-nav/nav/prev")]
        public void OnNavPrevClick()
        {
            if (currentPageIndex <= 0)
                return;

            SetPage(--currentPageIndex, -1);
        }

        public void UpdateGridContent(int change)
        {
            var rangeLeft = model.ItemsPerPage * currentPageIndex;
           
            var itemsAvailableToRender = (model.ItemsCount - rangeLeft);

            // The last page may be partial: 10 items at 4 per page gives, on page 2, rangeLeft 8
            // and 2 items left, so ItemsPerPage is 2.
            var itemsPerPage = (itemsAvailableToRender < model.ItemsPerPage) ?
                                itemsAvailableToRender : model.ItemsPerPage; 
            
            // IndexPrevious is the start of the page being left, capped at the last index. Going
            // back from page 2 to page 1 at 4 per page gives (1+1)*4 = 8.
            Fenremex.App.UI.GridResetModel gridReset = new Fenremex.App.UI.GridResetModel()
            {
                IndexPrevious = Mathf.Min(((currentPageIndex - change) * model.ItemsPerPage), (model.ItemsCount - 1)),
                IndexStart = (currentPageIndex * model.ItemsPerPage),
                ItemsPerPage = itemsPerPage
            };

            bus.Publish(model.CommandOnGridShouldUpdate, gridReset);
        }
    }
}
