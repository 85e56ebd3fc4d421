using ActiproSoftware.Text.Parsing;
using System;
using System.Linq;
using System.Windows;
using Adobe.WelteTia.XmlTreeOutline;
using System.Xml;
using System.Windows.Controls;


namespace Adobe.WelteTia.NavigationView
{
    /// <summary>
    /// Builder for the Navigation View tree outline.
    /// </summary>
    public class NavigationViewOutlineBuilder : TreeOutlineBuilder
    {
        public NavigationViewOutlineNode Root;

        private NavigationViewOutlineNode walker
        {
            get;
            set;
        }

        private bool startAddingNodes = false;

        public NavigationViewOutlineBuilder(TreeOutlineController controller, NavigationViewOutlineNode root = null)
        {
            this.treeOutlineController = controller;
            Root = root;
        }

        /// <summary>
        /// This function creates the tree outline from the navigation view data of the editor.
        /// </summary>
        /// <returns></returns>
        public override TreeOutlineNode CreateTreeOutline()
        {
            // The controller's editor must be a NavigationViewEditor. Otherwise the cast yields
            // null and the next line throws NullReferenceException.
            var editor = treeOutlineController.Editor as NavigationViewEditor;
            NavigationViewOutlineNode root = editor.GetNavigationViewData();
            // When there is no data, no outline is built, not even an empty root.
            if (root == null) return null;
            return CreateNavigationViewOutline(root, editor);
        }

        public TreeOutlineNode CreateNavigationViewOutline(NavigationViewOutlineNode nvData, NavigationViewEditor editor)
        {
            if (nvData == null)
            {
                return null;
            }
            
            // The editor's node itself becomes the returned root and the walker that addNode
            // appends to. No copy is made.
            walker = nvData;

            return walker;
        }

        #region Private methods.
        /// <summary>
        /// This method processes a node and its children as element nodes.
        /// </summary>
        /// <param name="node"></param>
        private void processNode(TreeOutlineNode node)
        {
            if (node.Value == "Element")
                processElementNode(node);
            else
                processElementNode(node);
        }

        /// <summary>
        /// This method returns the Node type associated with the node
        /// </summary>
        /// <param name="node"></param>
        private XmlNodeType getNodeType(IAstNode node)
        {
            // Only the "Comment" value maps to a node type, and anything else gives None.
            XmlNodeType xmlNodeType = XmlNodeType.None;

            if (node.Value == "Comment")
            {
                xmlNodeType = XmlNodeType.Comment;
            }

            return xmlNodeType;
        }

        /// <summary>
        /// Copies a node as an Element, then its descendants depth-first, so all of them land in
        /// walker's children in document order. Example: A with children B and C gives walker the
        /// children A, B, C.
        /// </summary>
        private void processElementNode(TreeOutlineNode node)
        {
            NavigationViewOutlineNode newNode = new NavigationViewOutlineNode(treeOutlineController);
            newNode.Value = node.Value;
            newNode.Type = XmlNodeType.Element;
            newNode.DisplayText = node.DisplayText;
            addNode(newNode);

            if (node.HasChildren)
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    processNode(node.Children[i]);
                }
            }
        }

        /// <summary>
        /// This method returns no Display Text for a node.
        /// </summary>
        /// <param name="startOffset"></param>
        /// <param name="endOffset"></param>
        /// <returns></returns>
        private string getDisplayTextForNode(int startOffset, int endOffset)
        {
            return null;
        }

        /// <summary>
        /// This method adds the node to the root in a heirarchical manner
        /// </summary>
        /// <param name="newNode"></param>
        private void addNode(NavigationViewOutlineNode newNode)
        {
            // Nothing is added until the first Element-typed node arrives. The flag is never
            // reset, so after that every node is added whatever its type, always directly under
            // walker.
            if (startAddingNodes == false)
            {
                if (newNode.Type == XmlNodeType.Element)
                {
                    startAddingNodes = true;
                }
                else
                {
                    return;
                }
            }
            newNode.Parent = walker;
            walker.Children.Add(newNode);
        }

        #endregion
    }
}
