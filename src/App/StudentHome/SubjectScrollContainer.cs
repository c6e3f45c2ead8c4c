/*
 * Builds the subject list when the root content-tree message arrives, ensuring one
 * SubjectItemPanel per child of the root node and applying each child to its panel.
 */
using UnityEngine;
using System;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using Fenremex.App.Mission;

namespace Fenremex.App.StudentHome
{
	public class SubjectScrollContainer : MonoBehaviourV2 
    {
        [InjectComponent("subjectList")]
        ListBuilder _listBuilder;


        [Inject]
        Fenremex.App.Mission.ContentTreeModel model;

        [Subscribe("model://content-tree/root")]
        public void WhenSubjectDataReady()
        {
            var navRootNode = model.root;
            // The root and its children must be set; children stays null until a node has been
            // added.
            var models = navRootNode.children;
            _listBuilder.Ensure(models.Count);

            for (int i=0; i < models.Count; i++)
            {
                var panel = _listBuilder.Resolve<SubjectItemPanel>(i);
                panel.ApplyModel(models[i]);
            }
        }
	}
}
