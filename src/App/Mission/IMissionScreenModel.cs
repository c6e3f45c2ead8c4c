/*
 * Pairs an untyped screen model with its mission context.
 */
using UnityEngine;
using Fenremex.App.Mission;
using Fenremex.Core.Modelize;
namespace Fenremex.App.Mission {
public class IMissionScreenModel {
	public object model;
	public MissionContext context;
}
}
