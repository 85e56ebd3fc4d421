/*
 * Links a navigation-view editor to its outline tree, passing tree selections and context-menu
 * commands (expand, collapse, select heading and content, delete, jump to top) to the editor by
 * node id. Before a selection or command reaches the editor, ChangeEditorViewSelection must allow
 * it; the controller then switches off tree-view selection updates and switches editor-view
 * selection changes back on. Recursive checks report whether Expand All or Collapse All would
 * change anything under a node. A factory compares the editor's type string with
 * "NavigationViewEditor" and returns a builder, controller or copied node for that editor, or null
 * for any other editor.
 */
using System;
using System.Linq;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor.LineMarkers.Implementation;
using ActiproSoftware.Text.Languages.XmlSchema.Reflection;
using Adobe.WelteTia.XmlTreeOutline;


namespace Adobe.WelteTia.NavigationView
{
    public class NavigationViewOutlineController : TreeOutlineController
    {
        public NavigationViewOutline NavigationvViewOutlineTree { get; set; }
        /// <summary>
        /// Starts with no tree models and with the dirty flag set, so the outline is treated as
        /// needing a build until the models are loaded later.
        /// </summary>
        public NavigationViewOutlineController(NavigationViewEditor editor, NavigationViewOutline outlineTree)
        {
            this.Editor = editor;

            this.NavigationvViewOutlineTree = outlineTree;
            
            //The tree view model will be loaded lazily, so that the controller 
            //can be initialized quickly, (since the initialization is called in
            //the constructor which is on the main application thread)
            this.TreeViewModel = null;
            this.TreeViewSearchModel = null;
            
            this.shouldSyncToEditor = true;

            this.dirtyFlag = true;

            //Set these to default values
            this.changeTreeViewSelection = false;
            this.changeEditorViewSelection = false;

        }

        /// <summary>
        /// Copies the editor, both tree models and every sync and selection flag from another
        /// controller; the outline tree property is left unset.
        /// </summary>
        public NavigationViewOutlineController(NavigationViewOutlineController controller)
        {
            this.Editor = controller.Editor;

            this.TreeViewModel = controller.TreeViewModel;
            this.TreeViewSearchModel = controller.TreeViewSearchModel;
            
            this.shouldSyncToEditor = controller.shouldSyncToEditor;

            this.dirtyFlag = controller.dirtyFlag;

            this.changeTreeViewSelection = controller.changeTreeViewSelection;
            this.changeEditorViewSelection = controller.changeEditorViewSelection;
        }


        /// <summary>
        /// True only when the given editor is the same instance this controller holds.
        /// </summary>
        public override bool CheckIsControllerForEditor(IEditor editor)
        {
            if (Editor == editor)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Casting a null node gives null, so the null check skips the work instead of throwing.
        /// The editor selects the matching element by id, and that id is stored as the editor's
        /// selected item.
        /// </summary>
        public override void ProcessTreeNodeSelectionOnItem(TreeOutlineNode treeNode)
        {
            NavigationViewOutlineNode node = (NavigationViewOutlineNode)treeNode;

            if (node != null)
            {
                if (this.ChangeEditorViewSelection())
                {
                    //Disable update of selections from tree view
                    this.EnableTreeViewSelectionChange(false);

                    //Synchronize View (this will select the equivalent element in editor)
                    (Editor as NavigationViewEditor).OnNavigationViewItemSelected(node.id);
                    (Editor as NavigationViewEditor).m_selectedItemId = node.id;

                    //Enable update of selections from tree view
                    this.EnableEditorViewSelectionChange(true);
                }
            }
        }

        public override void ProcessDoubleClickOnItem(TreeOutlineNode treeNode)
        {
            NavigationViewOutlineNode node = (NavigationViewOutlineNode)treeNode;
        }

        /// <summary>
        /// Pre-order walk: the node is expanded first, then every descendant, so the whole subtree
        /// ends up expanded.
        /// </summary>
        private void ExpandNode(TreeOutlineNode node)
        {
            node.IsExpanded = true;

            foreach (TreeOutlineNode childNode in node.Children)
            {
                ExpandNode(childNode);
            }
        }

        /// <summary>
        /// Post-order walk: descendants are collapsed before their parent, so the whole subtree
        /// ends up collapsed.
        /// </summary>
        private void CollapseNode(TreeOutlineNode node)
        {
            foreach (TreeOutlineNode childNode in node.Children)
            {
                CollapseNode(childNode);
            }

            node.IsExpanded = false;
        }

        //////////////////////////////////////
        // Commands for the context menu
        //////////////////////////////////////

        public void ExpandAllCommandHandler(TreeOutlineNode node)
        {
            ExpandNode(node);
        }

        public void CollapseAllCommandHandler(TreeOutlineNode node)
        {
            CollapseNode(node);
        }

        public void SelectHeadingAndContentCommandHandler(TreeOutlineNode node)
        {
            // The editor is asked to select both the heading and its content for this node's id.
            NavigationViewOutlineNode nvoNode = (NavigationViewOutlineNode)node;
            if (node != null)
            {
                if (this.ChangeEditorViewSelection())
                {
                    //Disable update of selections from tree view
                    this.EnableTreeViewSelectionChange(false);

                    (Editor as NavigationViewEditor).OnNavigationViewItemSelectHeadingAndContent(nvoNode.id);
                }
            }
            // Runs even when the node is null or the editor view refused the change, so
            // editor-view selection changes are switched on after every call.
            this.EnableEditorViewSelectionChange(true);
        }

        public void DeleteCommandHandler(TreeOutlineNode node)
        {
            NavigationViewOutlineNode nvoNode = (NavigationViewOutlineNode)node;

            if (node != null)
            {
                if (this.ChangeEditorViewSelection())
                {
                    //Disable update of selections from tree view
                    this.EnableTreeViewSelectionChange(false);

                    (Editor as NavigationViewEditor).OnNavigationViewItemDeleted(nvoNode.id);
                }
            }
            // As with select, editor-view selection changes are switched back on whether or not
            // the delete reached the editor.
            this.EnableEditorViewSelectionChange(true);
        }

        public void JumpToTopCommandHandler()
        {
            (Editor as NavigationViewEditor).OnNavigationViewJumpToTop();
        }

        /// <summary>
        /// Any exception while reading the selected tree item or its data context is treated as
        /// "nothing selected".
        /// </summary>
        public override bool IsAnyNodeSelected()
        {
            try
            {
                if (NavigationvViewOutlineTree.GetCurrentlySelectedTreeviewItem().DataContext is NavigationViewOutlineNode)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True if some node in this subtree has children and is collapsed. A collapsed root with
        /// children gives true at once. An expanded root is checked child by child, and each child
        /// is searched recursively. Example: root expanded, child A expanded, A's child B collapsed
        /// with children gives true through the recursion on A. A child that is not a
        /// NavigationViewOutlineNode becomes null and counts as false.
        /// </summary>
        public bool IsExpandAllEnabledForNode(NavigationViewOutlineNode node)
        {
            if (node != null)
            {
                bool expandAllEnabled = false;

                if (node.HasChildren)
                {
                    if (!node.IsExpanded)
                    {
                        expandAllEnabled = true;
                    }
                    else
                    {
                        foreach (TreeOutlineNode childNode in node.Children)
                        {
                            // Collapsed children that have children of their own make Expand All
                            // useful.
                            if (childNode.HasChildren && !childNode.IsExpanded)
                            {
                                expandAllEnabled = true;
                            }
                            expandAllEnabled |= this.IsExpandAllEnabledForNode(childNode as NavigationViewOutlineNode);
                        }
                    }
                }
                return expandAllEnabled;
            }
            return false;
        }

        /// <summary>
        /// True if some node with children, or some child, in this subtree is expanded. An expanded
        /// root with children gives true at once; the children of a collapsed root are still
        /// searched, so hidden expanded descendants count. Example: root collapsed, child A
        /// collapsed, A's child C expanded gives true through the recursion on A.
        /// </summary>
        public bool IsCollapseAllEnabledForNode(NavigationViewOutlineNode node)
        {
            if (node != null)
            {
                bool collapseAllEnabled = false;

                if (node.HasChildren)
                {
                    if (node.IsExpanded)
                    {
                        collapseAllEnabled = true;
                    }
                    else
                    {
                        foreach (TreeOutlineNode childNode in node.Children)
                        {
                            // Unlike the expand check, this does not require the child to have
                            // children.
                            if (childNode.IsExpanded)
                            {
                                collapseAllEnabled = true;
                            }
                            collapseAllEnabled |= this.IsCollapseAllEnabledForNode(childNode as NavigationViewOutlineNode);

                        }
                    }
                }
                return collapseAllEnabled;
            }
            return false;
        }

        public override void ProcessTreeNodeDrop(TreeOutlineNode selectedNode, TreeOutlineNode targetNode, DragDropAction action)
        {

        }
    }

    public abstract class TreeOutlineFactory
    {
        public static TreeOutlineBuilder CreateTreeOutlineBuilder(TreeOutlineController controller)
        {
            // Builders are chosen by comparing the editor's type string, so any other editor type
            // returns null and callers must handle that.
            if (controller.Editor.GetEditorType() == "NavigationViewEditor")
            {
                return new NavigationViewOutlineBuilder(controller, null);
            }
            return null;
        }

        public static TreeOutlineController CreateTreeOutlineController(IEditor editor, NavigationViewOutline outlineTree)
        {
            if (editor.GetEditorType() == "NavigationViewEditor")
            {
                // The editor is passed on with an "as" cast, so the controller receives whatever
                // NavigationViewEditor instance, if any, that cast yields.
                return new NavigationViewOutlineController(editor as NavigationViewEditor, outlineTree);
            }
            return null;
        }

        /// <summary>
        /// Copies a node's display and attribute data under a new parent as a leaf. When the editor
        /// type matches, the node must be a NavigationViewOutlineNode, because nvNode is read
        /// without a null check.
        /// </summary>
        public static TreeOutlineNode CreateTreeOutlineNodeDuplicateWithoutChildren(TreeOutlineController controller, TreeOutlineNode node, TreeOutlineNode parent)
        {
            if (controller.Editor.GetEditorType() == "NavigationViewEditor")
            {
                NavigationViewOutlineNode nvNode = node as NavigationViewOutlineNode;
                NavigationViewOutlineNode copyNode = new NavigationViewOutlineNode(controller)
                {
                    id = nvNode.id,
                    Attributes = nvNode.Attributes,
                    DisplayText = nvNode.DisplayText,
                    HasAttributes = nvNode.HasAttributes,
                    ItemHasParseErrors = nvNode.ItemHasParseErrors,
                    AreAttributesExpanded = nvNode.AreAttributesExpanded,
                    Tooltip = nvNode.Tooltip,
                    Type = nvNode.Type,
                    Value = nvNode.Value,
                    Parent = parent,
                    HasChildren = false
                };

                // Children is cleared and HasChildren is set to false, so the copy has no children
                // whatever the source had.
                copyNode.Children.Clear();

                return copyNode;
            }
            return null;
        }
    }
}
