/*
 * Singleton registry that turns JSON content nodes into TreeNode instances, keeping one instance
 * per href in nodesMap so that repeated parses update the existing object rather than replace it.
 * The root href is registered by FixRootNodePath. Later nodes without a parent are linked upward
 * by cutting their href at the last slash, with placeholder nodes created for missing ancestors,
 * until the root is reached. Clear empties both the root's children and the map, so
 * FixRootNodePath has to run again afterwards.
 */
using System.Collections.Generic;
using Fenremex.Core.IOC;
using Fenremex.Core.Modelize;
using SimpleJson;

namespace Fenremex.App.Mission
{
    [Singleton]
    public class TreeNodeManager
    {
        /// <summary>
        /// Minimal projection read first to learn a node's href and type before the full model
        /// class is chosen; the type match is case-sensitive.
        /// </summary>
        public class NodeLite
        {
            public const string k_MissionItem = "MissionItem";
            public string href;
            public string type;

            public NodeLite()
            {               
            }

            public bool isMissionItem { get { return k_MissionItem.Equals(type); } }
        }


        [Inject]
        public TreeNodeManager()
        {
            nodesMap = new Dictionary<string, TreeNode>();
            rootNode = new TreeNode();
            rootNode.type = "Root";
        }

        TreeNode rootNode;

        Dictionary<string, TreeNode> nodesMap;

        public TreeNode Root { get { return rootNode; } }

        public void Clear()
        {
            rootNode.Clear();
            nodesMap.Clear();
        }

        public void FixRootNodePath(JsonObject nodeJson)
        {
            string href = (string)nodeJson["href"];
            // The root href is the prefix before the first slash at index 4 or later:
            // "/nav/tree/math" gives "/nav". Substring throws if no such slash exists, and Add
            // throws if the href is already mapped.
            int pos = href.IndexOf('/', 4);
            rootNode.href = href.Substring(0, pos);
            nodesMap.Add(rootNode.href, rootNode);
        }

		//internal node only (eg. missions, missions_test,  etc)
		//featured missions and tests just "link" to a internal node but live in an external endpoint
		//and therefor can not be parsed in the same way.
        public TreeNode CreateOrUpdateNode(JsonObject nodeJson, TreeNode parent)
        {
            TreeNode node = CreateOrUpdateNode(nodeJson, false);
            // The parent argument is only tested for null and is never attached; parentless nodes
            // get an upward chain built from their href.
            if (parent == null && node.parent == null)
            {
                FixParents(node);
            }
            return node;
        }

        private TreeNode CreateOrUpdateNode(JsonObject nodeJson, bool createOnly = false)
        {
            var nodeLite = SimpleJson.SimpleJSON.DeserializeObject<NodeLite>(nodeJson);
            TreeNode priorNode = null;
            TreeNode newNode = null;

            //find a prior node
            nodesMap.TryGetValue(nodeLite.href, out priorNode);

            if (nodeLite.isMissionItem)
            {
                var newMissionItem = SimpleJson.SimpleJSON.DeserializeObject<MissionItemModel>(nodeJson);
                //model class limitation: only convert percent_completed_ratio as it is different in the server
                //should be actually there should be no need for model class updates here
                if (nodeJson.ContainsKey("percent_completed_ratio"))
                {
                    newMissionItem.percent_completed_ratio = System.Convert.ToSingle(nodeJson["percent_completed_ratio"]);
                }
                newNode = newMissionItem;
            }
            else
            {
                newNode = SimpleJson.SimpleJSON.DeserializeObject<TreeNode>(nodeJson);
            }

            // An existing node is kept and updated in place, so references held elsewhere stay
            // valid; its class does not change even if the new type differs. With createOnly, the
            // existing data is left untouched.
            if (priorNode != null)
            {
                if (createOnly == false)
                {
                    //fix node data
                    priorNode.UpdateModel(newNode);
                }
                newNode = priorNode;
            }
            nodesMap[newNode.href] = newNode;//place node to Map
            return newNode;
        }

        private void FixParents(TreeNode node)
        {
            // The walk ends at rootNode only if FixRootNodePath registered its href. Links are
            // made only upward: parents found or created here do not get the node added to their
            // children list.
            if (node == rootNode)
            {
                return;
            }

            string parentHref;
            ParseParentHref(node.href, out parentHref);

            TreeNode parentNode = node.parent;
            if (parentNode == null)
            {
                var jsonObj = new JsonObject();
                jsonObj.Add("href", parentHref);
                TreeNode dummyNode = CreateOrUpdateNode(jsonObj, true);

                node.parent = dummyNode;
                parentNode = dummyNode; //may be the dummy node
            }
            if (parentNode.parent == null)
            {
                FixParents(parentNode);
            }
        }

        private bool ParseParentHref(string href, out string parentHref)
        {
            parentHref = string.Empty;

            int pos = href.LastIndexOf('/');
            if (pos == -1)
            {
                return false;
            }
            parentHref = href.Substring(0, pos);
            return true;
        }
    }
}
