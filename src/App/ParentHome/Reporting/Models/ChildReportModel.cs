/*
 * Turns a report JSON response into the model the report views read: week texts, link actions and
 * subjects, plus a child name supplied by the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using Fenremex.App.ParentHome.Reporting.Models.LiteModels;
using System.Linq;

namespace Fenremex.App.ParentHome.Reporting.Models
{
	public class ChildReportModel 
	{
		public string ChildName { get; private set; }

		public ChildReportWeekLiteModel weekModel;
		public ChildReportActionsLiteModel linksModels;
		public List<ChildReportSubjectLiteModel> modelsSubjects;

		public ChildReportModel(JsonObject response, string childName)
		{
			ChildName = childName;

			var reportModel = SimpleJSON.DeserializeObject<ChildReportLiteModel> (response);
			weekModel = reportModel.messages;
			linksModels = reportModel.actions;
			// Made into a List so views can use Count and the manager can index entries to attach
			// sprites.
			modelsSubjects =  reportModel.subjects.ToList();

		}

	}
}
