/*
 * Deserialized "/init" response: per-platform latest and minimum build numbers for update checks,
 * about and support links, upsell texts with an image URL whose sprite is filled in after
 * download, and a map of locales. The two constants name the bus topics it is published on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.App
{
    public class WelcomeModel
    {
        public const string model_current = "model://current/welcome";
        public const string model_current_WithImage = "model://current/welcome-with-image";
        public int android_latest_build;
        public int android_min_allowed_build;
        public int ios_latest_build;
        public int ios_min_allowed_build;
        public string about_label;
        public string about_url;
        public string support_email;
        public bool upsell_disabled;
        public string upsell_body;
        public string upsell_image_url;
        public string upsell_label;
        public string upsell_url;
        public Sprite upsell_image_url_sprite;
        public string usp_body;
        public Dictionary<string, bool> active_locales = new Dictionary<string, bool>();
    }
}
