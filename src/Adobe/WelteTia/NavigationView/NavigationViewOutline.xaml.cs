using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using ActiproSoftware.Products.SyntaxEditor;
using Adobe.WelteTia.XmlTreeOutline;
using System;

namespace Adobe.WelteTia.NavigationView
{
    /// <summary>
    /// Interaction logic for NavigationViewOutline.xaml
    /// </summary>
    public partial class NavigationViewOutline : UserControl
    {
        #region Public Fields

        /// <summary>
        /// Shared by all instances, so an editor's controller and cached models outlive the control
        /// that built them until the editor closes.
        /// </summary>
        public static List<TreeOutlineController> treeOutlineControllerList = new List<TreeOutlineController>();

        #endregion

        #region Private Fields

        private const int SearchPlaceholderStringId = 236;
        private const int JumpToTopToolTipStringId = 237;

        private TreeOutlineController treeOutlineController;
        private TreeViewItem currentlySelectedTreeViewItem;

        #endregion

        #region Public functions to handle outline controllers

        public static TreeOutlineController FindController(NavigationViewOutlineNode node)
        {
            // Every entry's Editor is cast to NavigationViewEditor, so this lookup expects the
            // list to hold only controllers for that editor type.
            return treeOutlineControllerList.Find(entry => ((NavigationViewEditor)entry.Editor).GetNavigationViewData() == node);
        }

        public static TreeOutlineController FindController(IEditor editor)
        {
            return treeOutlineControllerList.Find(entry => entry.Editor == editor);
        }

        public static TreeOutlineController FindController(TreeOutlineViewModel viewModel)
        {
            return treeOutlineControllerList.Find(entry => entry.TreeViewModel == viewModel);
        }

        public static void AddTreeOutlineControllerToList(TreeOutlineController controller)
        {
            treeOutlineControllerList.Add(controller);
        }

        public static void RemoveTreeOutlineControllerFromList(TreeOutlineController controller)
        {
            treeOutlineControllerList.Remove(controller);
        }

        public static void UpdateControllerInNavigationViewOutlineNodes(NavigationViewOutlineNode root, TreeOutlineController controller)
        {
            // Null children end the walk, so non-navigation nodes in Children are skipped together
            // with their subtrees.
            if (root == null)
            {
                return;
            }
            root.treeOutlineController = controller;
            foreach (var node in root.Children)
            {
                UpdateControllerInNavigationViewOutlineNodes(node as NavigationViewOutlineNode, controller);
            }
        }

        #endregion

        #region Constructor

        public NavigationViewOutline()
        {
            InitializeComponent();
            // handledEventsToo is true so selection is still seen when the item's own handlers
            // have already marked the event handled.
            this.AddHandler(TreeViewItem.SelectedEvent, new RoutedEventHandler(OnTreeNodeSelected), true);
            // The tree starts empty; items come only from the DataContext binding set in
            // SyncToEditor.
            treeView.Items.Clear();
            currentlySelectedTreeViewItem = null;
            treeOutlineController = null;
        }

        #endregion 

        #region Public functions to update outline

        public void EditorEventHandler(object sender, EditorEventArgs e)
        {
            if (e.EditorEvent == EditorEvents.Closed)
            {
                // Closing an editor drops its controller so the shared list does not keep closed
                // editors.
                RemoveEditor(sender as IEditor);
            }
        }

        public void RemoveEditor(IEditor editor)
        {
            RemoveTreeOutlineControllerFromList(FindController(editor));
        }

        public void UpdateNavigationView(NavigationViewOutlineNode root)
        {
            if (root == null)
            {
                return;
            }
            // The root is detached so the ancestor walk in SelectNavigationViewItem stops at this
            // root.
            root.Parent = null;
            TreeOutlineController controller = null;

            // If we are here, either this is a new editor or editor is showing different navigationview outline in a dialog
            controller = FindController(root);
            if (controller != null)
            {
                SyncToEditor(controller.Editor);
                return;
            }

            IEditor editor = new NavigationViewEditor(root);
            controller = TreeOutlineFactory.CreateTreeOutlineController(editor, this);
            AddTreeOutlineControllerToList(controller);
            // Each node keeps a link to its controller; the context menu reads the model through
            // that link on the clicked node.
            UpdateControllerInNavigationViewOutlineNodes(root, controller);

            // Process the message by doing the same thing what SYNCTOEDITOR does
            SyncToEditor(editor);
        }

        public void SelectNavigationViewItem(int itemId)
        {
            if (treeOutlineController != null)
            {
                NavigationViewOutlineNode rootNavigationViewNode = treeOutlineController.TreeViewModel.RootNode as NavigationViewOutlineNode;
                bool found = false;
                NavigationViewOutlineNode node = SelectNavigationViewItemHelper(itemId, rootNavigationViewNode, ref found);
                if (node != null && treeOutlineController.ChangeEditorViewSelection())
                {
                    // Selection coming from the editor position must not be echoed back as a
                    // tree-driven editor move, so the change flag stays off until the node and its
                    // ancestors are updated.
                    treeOutlineController.EnableEditorViewSelectionChange(false);
                    // Every ancestor is expanded first so the node's container exists and can take
                    // the selection.
                    for (TreeOutlineNode parent = node.Parent; parent != null; parent = parent.Parent as NavigationViewOutlineNode)
                    {
                        parent.IsExpanded = true;
                    }
                    // The previous item is captured before IsSelected changes, because the
                    // selection handler replaces the currently selected item.
                    TreeViewItem previousItem = (treeOutlineController as NavigationViewOutlineController).NavigationvViewOutlineTree.GetCurrentlySelectedTreeviewItem();
                    node.IsSelected = true;
                    // Both the new and the previous node are told to refresh, since each one's
                    // background depends on which item is selected.
                    node.NotifyForBackgroundColorChange();
                    if (previousItem != null)
                    {
                        NavigationViewOutlineNode previousNode = previousItem.DataContext as NavigationViewOutlineNode;
                        if (previousNode != null)
                        {
                            previousNode.NotifyForBackgroundColorChange();
                        }
                    }
                    treeOutlineController.EnableEditorViewSelectionChange(true);
                }
            }
        }

        private NavigationViewOutlineNode SelectNavigationViewItemHelper(int itemId, NavigationViewOutlineNode node, ref bool found)
        {
            // The found flag, not the return value, stops the search, because the first match must
            // win even when it sits deep in the first subtree.
            if (node.id == itemId)
            {
                found = true;
                return node;
            }
            foreach (var child in node.Children)
            {
                NavigationViewOutlineNode result = SelectNavigationViewItemHelper(itemId, child as NavigationViewOutlineNode, ref found);
                if (found)
                {
                    return result;
                }
            }
            return null;
        }

        public void SyncToEditor(IEditor editor)
        {
            TreeOutlineController controller = null;
            TreeOutlineController previousController = treeOutlineController;

            // The current controller is checked first to skip the list search in the common case
            // of syncing the same editor again.
            if (treeOutlineController != null && treeOutlineController.CheckIsControllerForEditor(editor))
                controller = treeOutlineController;
            else
            {
                controller = FindController(editor);
                treeOutlineController = controller;
            }

            bool filterOutlineTextBoxUpdated = false;

            // The outline is rebuilt for a new controller, a dirty editor or a typed filter, so the
            // filter is applied to this editor's outline; otherwise a clean, known editor just
            // rebinds its cached models.
            if (controller == null || controller.IsEditorDirty() || this.SearchTextBox.Text != "")
            {
                if (controller == null)
                {
                    controller = TreeOutlineFactory.CreateTreeOutlineController(editor, this);
                    AddTreeOutlineControllerToList(controller);
                    treeOutlineController = controller;
                }

                // The controller is registered before this check, so an editor that opts out still
                // gets a controller and is found by later calls.
                if (!controller.shouldSyncToEditor)
                {
                    return;
                }

                TreeOutlineBuilder treeOutlineBuilder = TreeOutlineFactory.CreateTreeOutlineBuilder(controller);
                TreeOutlineNode outlineRoot = null;

                try
                {
                    // If building fails, the controller stays dirty, and the previous controller and
                    // DataContext are kept; the next sync tries again.
                    outlineRoot = treeOutlineBuilder.CreateTreeOutline();
                }
                catch (Exception)
                {
                    treeOutlineController = previousController;
                    return;
                }

                TreeOutlineViewModel viewModel = new NavigationViewTreeOutlineViewModel(outlineRoot);

                // If we have at least one child then let's create outline view model for search as well
                if (outlineRoot.Children.Count != 0)
                {
                    try
                    {
                        string searchOutlineText = this.SearchTextBox.Text;
                        // A filter already typed into the box is applied to the rebuilt outline,
                        // so editing the document does not drop the user's search.
                        if (searchOutlineText != "")
                        {
                            TreeOutlineNode searchViewRootNode = FilterTreeViewBasedOnText(outlineRoot, searchOutlineText.ToLower());
                            if (searchViewRootNode != null)
                            {
                                controller.TreeViewSearchModel = new NavigationViewTreeOutlineViewModel(searchViewRootNode);
                                filterOutlineTextBoxUpdated = true;
                            }
                            else
                            {
                                controller.TreeViewSearchModel = viewModel;
                            }
                        }
                        else
                        {
                            controller.TreeViewSearchModel = viewModel;
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }
                else
                {
                    controller.TreeViewSearchModel = viewModel;
                }

                controller.TreeViewModel = viewModel;
                // Dirty is cleared only after both models are assigned, so a failed build leaves
                // it set for a retry.
                controller.SetEditorDirty(false);
            }
            treeOutlineController = controller;
            // Editor-driven selection changes are turned off while the DataContext is swapped,
            // because rebinding can push IsSelected values back through the two-way bindings and
            // would otherwise move the editor.
            controller.EnableEditorViewSelectionChange(false);
            SetTreeVirutalization(filterOutlineTextBoxUpdated);
            // The search model is shown only when a non-empty filter produced a tree; otherwise
            // the full model is bound, so clearing the filter or finding no filter root shows the
            // whole outline.
            this.treeView.DataContext = filterOutlineTextBoxUpdated ? controller.TreeViewSearchModel : controller.TreeViewModel;
            // Re-enabled only after the new DataContext is in place, so user selections made after
            // this point reach the editor again.
            controller.EnableEditorViewSelectionChange(true);
        }

        public void SetTreeVirutalization(bool IsVirtualizing)
        {
            // Both the bound model and the controller's two models are updated, since either one
            // may be bound next.
            if (this.treeView.DataContext != null)
            {
                (this.treeView.DataContext as NavigationViewTreeOutlineViewModel).IsVirtualizing = IsVirtualizing;
            }

            if (treeOutlineController != null)
            {
                if (treeOutlineController.TreeViewModel != null)
                {
                    (treeOutlineController.TreeViewModel as NavigationViewTreeOutlineViewModel).IsVirtualizing = IsVirtualizing;
                }
                if (treeOutlineController.TreeViewSearchModel != null)
                {
                    (treeOutlineController.TreeViewSearchModel as NavigationViewTreeOutlineViewModel).IsVirtualizing = IsVirtualizing;
                }
            }
        }

        public void MarkDirty(IEditor editor)
        {
            TreeOutlineController controller = null;
            // Only the controller that owns this editor is marked; the panel keeps showing
            // whatever it shows now, which lets one panel follow several editors.
            if (treeOutlineController != null && treeOutlineController.CheckIsControllerForEditor(editor))
                controller = treeOutlineController;
            else
            {
                controller = FindController(editor);
                // Here we do not update treeOutlineController as we are marking a different controller as dirty. This can happen when
                // a dialog showing the navigation is co-apping in Edit-in-context. This is ok as we track a controller per editor.
            }
            if (controller != null)
                controller.SetEditorDirty(true);
        }

        public void ClearDirty(IEditor editor)
        {
            TreeOutlineController controller = null;
            if (treeOutlineController != null && treeOutlineController.CheckIsControllerForEditor(editor))
                controller = treeOutlineController;
            else
            {
                controller = FindController(editor);
                // Here we do not update treeOutlineController as we are clearing dirty on a different controller. This can happen when
                // a dialog showing the navigation is co-apping in Edit-in-context. This is ok as we track a controller per editor.
            }
            if (controller != null)
                controller.SetEditorDirty(false);
        }

        public void Clear()
        {
            // Virtualization is turned off before unbinding so the shared model does not keep the
            // filter setting.
            SetTreeVirutalization(false);
            this.treeView.DataContext = null;
        }

        TreeViewItem GetNearestContainer(UIElement element)
        {
            // Walk up the element tree to the nearest tree view item.
            TreeViewItem container = element as TreeViewItem;
            // Walks visual parents from the hit element until a TreeViewItem is found; returns
            // null if none is found.
            while ((container == null) && (element != null))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }

        private void OnTreeNodeSelected(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            if (item != null && treeOutlineController != null)
            {
                NavigationViewOutlineNode selectedNode = item.DataContext as NavigationViewOutlineNode;
                NavigationViewOutlineNode previousNode = currentlySelectedTreeViewItem != null ? currentlySelectedTreeViewItem.DataContext as NavigationViewOutlineNode : null;
                TreeViewItem directlyOverItem = GetNearestContainer(Mouse.DirectlyOver as UIElement);
                // WPF can select a different item than the one under the pointer, for example when
                // a container is recycled or focus moves. For a click while editor changes are
                // allowed, the item under the mouse wins here, and all three nodes that may have
                // changed colour are refreshed.
                if (item != directlyOverItem && directlyOverItem != null && treeOutlineController.ChangeEditorViewSelection() && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    // The item under the mouse is not the one that got selected.
                    // In this case we set the selection manually and sync the editor to the item under the mouse.
                    NavigationViewOutlineNode directlyOverNode = directlyOverItem.DataContext as NavigationViewOutlineNode;
                    currentlySelectedTreeViewItem = directlyOverItem;
                    treeOutlineController.ProcessTreeNodeSelectionOnItem(directlyOverNode);
                    if (previousNode != null)
                    {
                        previousNode.NotifyForBackgroundColorChange();
                    }
                    if (selectedNode != null)
                    {
                        selectedNode.NotifyForBackgroundColorChange();
                    }
                    if (directlyOverNode != null)
                    {
                        directlyOverNode.NotifyForBackgroundColorChange();
                    }
                    e.Handled = true;
                    return;
                }

                currentlySelectedTreeViewItem = item;
                currentlySelectedTreeViewItem.BringIntoView();

                // When editor-driven changes are off (during a rebind or an editor-to-tree sync),
                // the selection is kept in the tree but the editor is not moved.
                if (!treeOutlineController.ChangeEditorViewSelection())
                {
                    e.Handled = true;
                    return;
                }

                try
                {
                    treeOutlineController.ProcessTreeNodeSelectionOnItem(selectedNode);
                    if (previousNode != null)
                    {
                        previousNode.NotifyForBackgroundColorChange();
                    }
                    if (selectedNode != null)
                    {
                        selectedNode.NotifyForBackgroundColorChange();
                    }
                }
                catch (Exception ex)
                {

                }
            }
            e.Handled = true;
        }

        void treeView_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // A bring-into-view request is honoured once and then blocked again, so tree scrolling
            // only follows selections the controller allowed.
            if (!(treeOutlineController as NavigationViewOutlineController).BringToViewRequestAllowed())
            {
                e.Handled = true;
                return;
            }

            (treeOutlineController as NavigationViewOutlineController).EnableBringToViewRequest(false);
        }

        private void OnPreviewMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                try
                {
                    if (item.IsSelected && treeOutlineController != null)
                    {
                        TreeViewItem directlyOverItem = GetNearestContainer(Mouse.DirectlyOver as UIElement);
                        if (item == directlyOverItem && directlyOverItem != null)
                        {
                            // The mouse went down on the already selected node; re-select the node to instruct the editor to sync to this one.
                            NavigationViewOutlineNode node = item.DataContext as NavigationViewOutlineNode;
                            if (node != null)
                            {
                                // Clearing and then setting IsSelected raises the selection change
                                // again, which makes the editor jump back to a node that is
                                // already selected.
                                node.IsSelected = false;
                                node.IsSelected = true;
                                node.NotifyForBackgroundColorChange();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                try
                {
                    // Focusing the item first makes the right-clicked node the selected one, which
                    // is the node the menu commands read.
                    item.Focus();
                    NavigationViewOutlineNode selectedNode = item.DataContext as NavigationViewOutlineNode;
                    if (selectedNode != null)
                    {
                        ((selectedNode.treeOutlineController as NavigationViewOutlineController).TreeViewModel as NavigationViewTreeOutlineViewModel).IsExpandAllCommandEnabled =
                            (treeOutlineController as NavigationViewOutlineController).IsExpandAllEnabledForNode(selectedNode);
                        ((selectedNode.treeOutlineController as NavigationViewOutlineController).TreeViewModel as NavigationViewTreeOutlineViewModel).IsCollapseAllCommandEnabled =
                            (treeOutlineController as NavigationViewOutlineController).IsCollapseAllEnabledForNode(selectedNode);

                        // No condition here as we always allow the context menu commands for delete and select heading and content
                        ((selectedNode.treeOutlineController as NavigationViewOutlineController).TreeViewModel as NavigationViewTreeOutlineViewModel).IsDeleteCommandEnabled = true;
                        ((selectedNode.treeOutlineController as NavigationViewOutlineController).TreeViewModel as NavigationViewTreeOutlineViewModel).IsSelectHeadingAndContentCommandEnabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure still ends as handled, because the assignment after the try
                    // block overrides this one.
                    e.Handled = false;
                }
            }
            // Marked handled so the TreeView does not run its default right-button handling on top
            // of this.
            e.Handled = true;
        }

        private void OnTreeNodeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;

            // Only an item already selected reacts to double-click, so a double-click that moves
            // the selection does not also activate it.
            if (item == null || !item.IsSelected || treeOutlineController == null)
                return;

            TreeOutlineNode node = item.DataContext as TreeOutlineNode;

            try
            {
                treeOutlineController.ProcessDoubleClickOnItem(node);
            }
            catch (Exception ex)
            {
            }

            e.Handled = true;
        }

        private void treeView_KeyUp(object sender, KeyEventArgs e)
        {
            if(currentlySelectedTreeViewItem != null)
            {
                // Enter acts like a double-click on the selected node; the event is handled only
                // when a controller exists.
                if(e.Key == Key.Enter || e.Key == Key.Return)
                {
                    if (treeOutlineController != null)
                    {
                        try
                        {
                            treeOutlineController.ProcessDoubleClickOnItem(currentlySelectedTreeViewItem.DataContext as TreeOutlineNode);
                        }
                        catch (Exception ex)
                        {
                        }
                        e.Handled = true;
                    }
                }
            }
        }

        public TreeViewItem GetCurrentlySelectedTreeviewItem()
        {
            return this.currentlySelectedTreeViewItem;
        }

        private void TreeView_ContextMenu_DefaultHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                string commandName = (sender as MenuItem).Name;
                // Commands act on the item last selected through the tree, not on whatever the
                // mouse is over when the menu opens.
                TreeOutlineNode node = (currentlySelectedTreeViewItem != null) ? currentlySelectedTreeViewItem.DataContext as TreeOutlineNode : null;
                switch (commandName)
                {
                    // Cases match MenuItem x:Name values, so renaming a menu item in XAML needs no
                    // change here as long as nameof is kept.
                    case nameof(ExpandAllMenu):
                        if (node != null)
                        {
                            (treeOutlineController as NavigationViewOutlineController).ExpandAllCommandHandler(node);
                        }
                        break;
                    case nameof(CollapseAllMenu):
                        if (node != null)
                        {
                            (treeOutlineController as NavigationViewOutlineController).CollapseAllCommandHandler(node);
                        }
                        break;
                    case nameof(SelectHeadingAndContentMenu):
                        if (node != null)
                        {
                            (treeOutlineController as NavigationViewOutlineController).SelectHeadingAndContentCommandHandler(node);
                        }
                        break;
                    case nameof(DeleteMenu):
                        if (node != null)
                        {
                            (treeOutlineController as NavigationViewOutlineController).DeleteCommandHandler(node);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region private-functions
        private string saveSearchText = "";

        private void SearchTextBox_Dispatcher(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer != null)
            {
                timer.Stop();
            }

            if (treeOutlineController != null)
            {
                try
                {
                    bool updatedFilterText = false;
                    string searchText = this.SearchTextBox.Text;

                    // Tick can run for text that was already applied, since every keystroke starts
                    // its own timer; an unchanged string is skipped.
                    if (searchText == saveSearchText)
                    {
                        return;
                    }
                    // The text is stored before filtering, so a failed filter is not tried again
                    // for the same text.
                    saveSearchText = searchText;

                    if (treeOutlineController != null)
                    {
                        if (searchText != "")
                        {
                            TreeOutlineNode rootNode = treeOutlineController.TreeViewModel.RootNode;
                            TreeOutlineNode newRootnode = FilterTreeViewBasedOnText(rootNode, searchText.ToLower());
                            // When the root has no children, no filter tree is built and the
                            // previous search model stays bound.
                            if (newRootnode != null)
                            {
                                treeOutlineController.TreeViewSearchModel = new NavigationViewTreeOutlineViewModel(newRootnode);
                                updatedFilterText = true;
                            }
                        }
                        else
                        {
                            // An empty filter points the search model back to the full model, so
                            // the bind below shows the whole outline.
                            treeOutlineController.TreeViewSearchModel = treeOutlineController.TreeViewModel;
                        }

                        SetTreeVirutalization(updatedFilterText);
                        this.treeView.DataContext = treeOutlineController.TreeViewSearchModel;
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A zero interval still defers filtering until the dispatcher runs again, after the
            // TextBox has finished its own update.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Tick += SearchTextBox_Dispatcher;
            timer.Interval = TimeSpan.Zero;
            timer.Start();
        }

        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (treeOutlineController != null)
                {
                    try
                    {
                        (sender as TextBox).Clear();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        private TreeOutlineNode FilterTreeViewBasedOnText(TreeOutlineNode rootNode, string text)
        {
            // Returns null for a null or childless root; callers then keep the full model.
            if (rootNode != null && rootNode.HasChildren)
            {
                // We - first - duplicate the first node but not its children
                TreeOutlineNode destRootNode = TreeOutlineFactory.CreateTreeOutlineNodeDuplicateWithoutChildren(treeOutlineController, rootNode, null);

                // Staring the this destination root node, we go through the child nodes of the root node (the
                // original one from which we want to copy), one by one. At each iteration we "decide" whether to
                // create a copy of them (a node without child nodes of course) or process the child nodes (as the
                // result of a search) and only add the result, if the child node itself is not added
                foreach (var node in rootNode.Children)
                {
                    // The result is flat: every matching node at any depth becomes a direct child
                    // of the copied root.
                    FilterTreeViewBasedOnTextHelper(destRootNode, node, text);
                }
                // Only if there actually are children nodes, we update the property to indicate that
                if (destRootNode.Children.Count > 0)
                    destRootNode.HasChildren = true;
                return destRootNode;
            }
            return null;
        }

        private Tuple<bool, bool> ShouldAddNodeToSearchModel(TreeOutlineNode node, string text)
        {
            bool addNode, addNodeDueToAttribMatch;
            addNode = addNodeDueToAttribMatch = false;
            // Matching is case-insensitive only because callers pass text already lower-cased; a
            // mixed-case argument would never match.
            if (node.Value.ToLower().Contains(text) ||
                (node.DisplayText != null && node.DisplayText.ToLower().Contains(text)))
            {
                // Note, that not all types of nodes have a display text, only textual nodes and those having
                // one or more attributes do. In the other cases the attributes are handled in the next
                // if-block below
                addNode = true;
            }
            else if (node.HasAttributes)
            {
                foreach (var attrib in node.Attributes)
                {
                    if (attrib.ToString().ToLower().Contains(text))
                    {
                        // Here the value we calculate, will be a logical TRUE only, if the node itself and its
                        // name-/value-pair did not match. When we are in the same if-block that- very- implies,
                        // that it must have been an attribute that matched, so we look for exactly that
                        addNode = true;
                        // The loop goes on after a hit; the flags are just set again, so several
                        // matching attributes count once.
                        addNodeDueToAttribMatch = true;
                    }
                }
            }
            return new Tuple<bool, bool>(addNode, addNodeDueToAttribMatch);
        }

        private void FilterTreeViewBasedOnTextHelper(TreeOutlineNode destRoot, TreeOutlineNode node, string text)
        {
            var match = ShouldAddNodeToSearchModel(node, text);

            // If anything matched, we create a new node in the destination tree but don't add children
            if (match.Item1)
            {
                // Here we ensure that if any part of any attribute (name, value) matches, they are actually
                // expanded in the view. This also implies that if only the value part of an attribute pair
                // matched, it will be expanded as well
                if (match.Item2)
                    node.AreAttributesExpanded = true;

                // Finally we add the new node to the tree outline
                destRoot.Children.Add(TreeOutlineFactory.CreateTreeOutlineNodeDuplicateWithoutChildren(treeOutlineController, node, destRoot));
            }
            // Whether we found something or not - depending on our iteration logic - we need to check the
            // current node for children. If we have any, we call this function recursively, until we handled
            // all child nodes
            if (node.HasChildren)
            {
                foreach (var child in node.Children)
                {
                    FilterTreeViewBasedOnTextHelper(destRoot, child, text);
                }
            }
        }

        private void ClearSearchButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                (((sender as Button).Parent as Grid).FindName("SearchTextBox") as TextBox).Clear();
            }
            catch (Exception ex)
            {
            }
        }

        private void JumpToTopButtonClicked(object sender, RoutedEventArgs e)
        {
            if (treeOutlineController != null)
            {
                // Captured before the jump, because the jump changes the selection and the old
                // node's background must be refreshed afterwards.
                TreeViewItem previousItem = (treeOutlineController as NavigationViewOutlineController).NavigationvViewOutlineTree.GetCurrentlySelectedTreeviewItem();
                (treeOutlineController as NavigationViewOutlineController).JumpToTopCommandHandler();
                if (previousItem != null)
                {
                    NavigationViewOutlineNode previousNode = previousItem.DataContext as NavigationViewOutlineNode;
                    if (previousNode != null)
                    {
                        previousNode.NotifyForBackgroundColorChange();
                    }
                }
            }
        }

        private void SearchTextBox_Initialized(object sender, EventArgs e)
        {
            try
            {
                (((((sender as TextBox).Style.Resources["Placeholder"] as VisualBrush).Visual as Grid).Children[0] as StackPanel).Children[1] as Label).Content =
                    SR.GetString((SRName)SearchPlaceholderStringId);
            }
            catch (Exception ex)
            {
            }
        }

        private void JumpToTopButton_Initialized(object sender, EventArgs e)
        {
            try
            {
                (sender as Button).ToolTip = SR.GetString((SRName)JumpToTopToolTipStringId);
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

    }
}
