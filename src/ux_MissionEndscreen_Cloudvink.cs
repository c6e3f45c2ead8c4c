/*
 * Test scene component that holds the end-screen cloudvink manager and an inspector-assignable
 * placeholder sprite.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using UnityEngine;

public class ux_MissionEndscreen_Cloudvink : MonoBehaviourV2 
{
    #region ux Fields
    [InjectComponent("cloudvink")] MissionEndscreenCloudVinkManager cloudVink;
    public Sprite placeHolderSprite;
    #endregion
}
