/*
 * Update prompt payload: a forced-update flag and the store text to show; ToString prints only the
 * flag.
 */
using System;

namespace Fenremex.App.UpdateApp
{
    public class AppUpdateModel
    {
        public bool need_force_update;
        public String store_url;

        public AppUpdateModel()
        {
        }

        public override string ToString()
        {
            return string.Format("[AppUpdateModel] need_force_update: {0}",need_force_update);
        }
    }
}
