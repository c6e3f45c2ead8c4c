/*
 * On-device diagnostic screen. One frame after awake it fills a header and a text block with
 * screen size, the prefab's and main canvas's rect sizes and scales, DPI, user agent, the drag
 * threshold and every entry of the generated changelog. The read-only string properties each
 * sample their value when read and format width and height as "[WxH]". The screen reads the drag
 * threshold from the SensitivityAdjuster found on the current EventSystem's GameObject.
 */
using System.Text;
using Fenremex.App.Arcade;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fenremex.App.DeviceDebugger {
    public class DebuggerDeviceScreen : MonoBehaviourV2 {
        /// <summary>
        /// Fetched in AfterAwake; ApplyModel reads its dragTH, so the current EventSystem must
        /// carry a SensitivityAdjuster.
        /// </summary>
        private SensitivityAdjuster sensitivityAdjuster;

        [Inject("mainCanvas")]
        Canvas _mainCanvas;

        [InjectComponent("DebuggerHeader")]
        Text _debuggerHeader;

        [InjectComponent("DebuggerContent")]
        Text _debuggerContent;

        [InjectComponent("BackButton")]
        Fenremex.App.UI.CommandButton _backButton;

        public string PhysicalScreenDpi {
            get { return Screen.dpi.ToString(); }
        }

        public string RectTransWHPrefab {
            get
            {
                var rtrans = GetComponent<RectTransform>().rect;
                var w = rtrans.width;
                var h = GetComponent<RectTransform>().rect.height;
                // For a 1080 by 1920 rect this yields "[1080x1920]".
                return string.Format("[{0}x{1}]", w, h);
            }
        }

        public string RectTransWHMainCanvas {
            get {
                var rtrans = _mainCanvas.GetComponent<RectTransform>().rect;
                var w = rtrans.width;
                var h = _mainCanvas.GetComponent<RectTransform>().rect.height;
                return string.Format("[{0}x{1}]", w, h);
            }
        }

        public string RectTransScalePrefab {
            get {
                var rsc = GetComponent<RectTransform>().localScale;
                return string.Format("[{0}x{1}]", rsc.x, rsc.y);
            }
        }

        public string RectTransScaleMainCanvas {
            get {
                var rsc = _mainCanvas.GetComponent<RectTransform>().localScale;
                return string.Format("[{0}x{1}]", rsc.x, rsc.y);
            }
        }

        public string PhysicalScreenSize {
            get {
                return string.Format("[{0}x{1}]",
                        UnityEngine.Screen.width,
                        UnityEngine.Screen.height);
            }
        }

        public string UserAgent {
            get { return AssetWrapper.UserAgent; }
        }

        protected override void AfterAwake() {
            // Requires EventSystem.current to exist at awake time.
            sensitivityAdjuster = EventSystem.current.gameObject.GetComponent<SensitivityAdjuster>();
            // Runs ApplyModel once; the text is not refreshed afterwards.
            StartCoroutine(ApplyModelAfterEndOfFrame());
        }

        //this is a 'qc' for making sure, ApplyModel is called when the rect transform size is correct
        public System.Collections.IEnumerator ApplyModelAfterEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            ApplyModel();
        }

        private void ApplyModel() {
            _debuggerHeader.text = "Debugger";
            var sb = new StringBuilder();
            // The format left-aligns each label in a 20-character field after a dash, e.g. "-DPI"
            // followed by padding up to the colon and then the value, so the values line up in a
            // monospace layout.
            sb.AppendFormat("-{0,-20}:{1}\n", "ScreenSize", PhysicalScreenSize);
            sb.AppendFormat("-{0,-20}:{1}\n", "RectWH[Prefab]",RectTransWHPrefab);
            sb.AppendFormat("-{0,-20}:{1}\n", "RectScale[Prefab]",RectTransScalePrefab);
            sb.AppendFormat("-{0,-20}:{1}\n", "RectWH[MCanvas]",RectTransWHMainCanvas);
            sb.AppendFormat("-{0,-20}:{1}\n", "RectScale[MCanvas]",RectTransScaleMainCanvas);
            sb.AppendFormat("-{0,-20}:{1}\n", "DPI",PhysicalScreenDpi);
            sb.AppendFormat("-{0,-20}:{1}\n", "UserAgent", UserAgent);
            sb.AppendFormat("-{0,-20}:{1}\n", "DragThreshold", sensitivityAdjuster.dragTH);
            sb.Append("\n");
            sb.AppendFormat("-{0}:\n", "Changelist");
            // Each changelog entry is also left-padded to 20 characters on its own line below a
            // "Changelist" heading.
            foreach (var item in ChangelogGenerated.changeLog) {
                sb.AppendFormat("-{0, -20}\n", item);
            }
            _debuggerContent.text = sb.ToString();
        }
    }
}
