/*
 * Holds one grade entry from the shop catalogue, filled by JSON deserialization in
 * ExternalShopManager.
 */
using System;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using SimpleJson;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;

namespace Fenremex.App.IAP
{
    [Serializable]
    public class GradeInfo
    {
      public string grade;
      public int id;
      public string type;
    }
}
