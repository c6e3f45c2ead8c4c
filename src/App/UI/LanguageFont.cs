using System;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    /// <summary>
    /// 既有资讯UI能显示日文，也能显示繁体中文。无奈既有资讯UI的时候确实不能显示简体中文。
    /// 集团要求实现及时切换简体中文的需求。UI资源的加载是Unity集的。不能改底层插件。
    /// 解决方案是当语言是简体中文的时候替换字体。此脚本就是通过绑定事件来达成切换字体的意图。
    /// </summary>
    [DisallowMultipleComponent]
    public class LanguageFont : MonoBehaviourV2
    {
        /// <summary>
        /// 目标字体文本。
        /// </summary>
        public Text text;

        /// <summary>
        /// ui刚出现时字体的字体。
        /// </summary>
        Font originalFont;

        /// <summary>
        /// ui刚出现时字体的字体样式。
        /// </summary>
        FontStyle originalFontStyle;

        public bool reloadFontOnLocaleChange = true;

        /// <summary>
        /// Resolved through Get only when a Simplified Chinese locale first arrives.
        /// </summary>
        [Inject]
        Fenremex.Core.IOC.Lazy<ChineseFontLoader> lazyChineseFontLoader;

        bool isChinese;

        protected override void AfterAwake()
        {
            // Runs before any locale event, so text must be assigned by then; these are the values
            // that later locales restore.
            originalFont = text.font;
            originalFontStyle = text.fontStyle;
        }

        [Subscribe("model://current/locale")]
        public void UpdateLanguageEvent(FenremexLocale locale)
        {
            if (locale == null)
                return;

            if (locale == FenremexLocale.zh_Hans_CN && this.reloadFontOnLocaleChange)
            {
                Font font = lazyChineseFontLoader.Get().GetCorrespondingFont();
                // If the font cannot be loaded, the text keeps whatever font it has.
                if (font != null)
                {
                    //whenever the language is set to china, set the font to a chinese font.
                    if (text != null)
                    {
                        text.font = font;
                        text.fontStyle = FontStyle.Normal;
                    }
                }
            }
            else if (this.reloadFontOnLocaleChange && originalFont != null && text != null)
            {
                //otherwise we restore the original font.
                text.font = originalFont;
                text.fontStyle = this.originalFontStyle;
            }
        }
    }
}
