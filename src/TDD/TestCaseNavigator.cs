/*
 * Shows one test case at a time with previous and next buttons and passes the shown case's model
 * to a callback. ApplyModel loads the list and shows the first case. UpdateStatus hides each
 * button at its end of the list, which is what keeps currentIndex in range.
 */
using UnityEngine;
using UnityEngine.UI;

using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

using System.Collections.Generic;
using System;

namespace Fenremex.TDD{
    public class TestCaseNavigator : MonoBehaviourV2
    {
        [InjectComponent("title")]
        Text title;

        public GameObject nextButton, previousButton;

        int currentIndex;

        List<TestNode> testCases = new List<TestNode>();

        Action<object> callbackOnTest;

        protected override void AfterAwake(){

            title.text = String.Empty;

            UpdateStatus();
        }

        public void ApplyModel(List<TestNode> testCases, Action<object> callbackOnTest){
            this.testCases = testCases;
            this.callbackOnTest = callbackOnTest;
            this.currentIndex = 0;

            ShowCurrent();
        }

        public void WhenPreviousClicked(){
            currentIndex --;
            ShowCurrent();
        }

        public void WhenNextClicked(){
            currentIndex ++;
            ShowCurrent();
        }

        void ShowCurrent(){
            // An empty list leaves the title unchanged and calls no callback.
            if (testCases.Count > 0){
                var node = testCases[currentIndex];
                title.text = node.title;
                callbackOnTest(node.model);
            }

            UpdateStatus();
        }

        void UpdateStatus(){

            previousButton.SetActive(currentIndex > 0);
            // Example: with three cases at index 2, previous is shown and next is hidden; with no
            // cases, both are hidden.
            nextButton.SetActive(currentIndex < (testCases.Count - 1));
        }
    }
}
