namespace Adobe.WelteTia.XmlTreeOutline
{
    public enum DragDropAction
    {
    }

    /// <summary>
    /// Ties an editor to its tree outline models and keeps the flags that stop a selection from
    /// echoing between the tree and the editor.
    /// </summary>
    public abstract class TreeOutlineController
    {
        public IEditor Editor { get; set; }
        public TreeOutlineViewModel TreeViewModel { get; set; }
        public TreeOutlineViewModel TreeViewSearchModel { get; set; }

        public bool shouldSyncToEditor;

        protected bool dirtyFlag;
        protected bool changeTreeViewSelection;
        protected bool changeEditorViewSelection;
        private bool bringToViewRequestAllowed;

        public bool IsEditorDirty()
        {
            return dirtyFlag;
        }

        public void SetEditorDirty(bool dirty)
        {
            dirtyFlag = dirty;
        }

        /// <summary>
        /// False while a selection that came from the editor is applied to the tree.
        /// </summary>
        public bool ChangeEditorViewSelection()
        {
            return changeEditorViewSelection;
        }

        public void EnableEditorViewSelectionChange(bool enable)
        {
            changeEditorViewSelection = enable;
        }

        public void EnableTreeViewSelectionChange(bool enable)
        {
            changeTreeViewSelection = enable;
        }

        public bool BringToViewRequestAllowed()
        {
            return bringToViewRequestAllowed;
        }

        public void EnableBringToViewRequest(bool enable)
        {
            bringToViewRequestAllowed = enable;
        }

        public abstract bool CheckIsControllerForEditor(IEditor editor);
        public abstract void ProcessTreeNodeSelectionOnItem(TreeOutlineNode treeNode);
        public abstract void ProcessDoubleClickOnItem(TreeOutlineNode treeNode);
        public abstract bool IsAnyNodeSelected();
        public abstract void ProcessTreeNodeDrop(TreeOutlineNode selectedNode, TreeOutlineNode targetNode, DragDropAction action);
    }
}
