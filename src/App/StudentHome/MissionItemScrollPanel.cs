/*
 * Student home scroll panel component exposing ApplyModels, an entry point that receives a list of
 * mission item models.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.Mission;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.StudentHome { 
	public class MissionItemScrollPanel : MonoBehaviourV2 
	{
	    

	    public void ApplyModels(List<MissionItemModel> item_models)
		{

        }

	}
}
