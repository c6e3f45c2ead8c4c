/*
 * Example ITestable scene. It registers itself with the graph so TestController can resolve it,
 * lists its test case titles as level names and shows the chosen case's JSON text.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using System.Collections.Generic;
using UnityEngine.UI;
using Foundation.Tasks;

namespace Fenremex.TDD.UX {
    [SingletonModule]
    public class ux_ExampleMultiTestsScene : MonoBehaviourV2, ITestable {

        public TestableItemList testCases;

        /// <summary>
        /// Builds a new list of titles on each access, in testCases order, so an index from this
        /// list matches ApplyTestCase.
        /// </summary>
        List<string> ITestable.levelNames {
            get {
                var list = new List<string>();
                for (int i = 0; i < testCases.testCases.Length; i++) {
                    list.Add(testCases.testCases[i].title);
                }
                return list;
            }
        }

        [InjectComponent("ShowingText")]
        Text _text = null;

        void ITestable.ApplyTestCase(int testCaseNumber) {
            _text.text = testCases.testCases[testCaseNumber].jsonData;
        }

        [Singleton]
        [Provides]
        public ITestable provideTestable() {
            return this;
        }

        protected override void AfterAwake() {
            // Registering this module lets provideTestable answer graph requests for ITestable.
            graph.RegisterModule(this);
            _text.text = "defau;t";
        }
    }
}
