namespace Adobe.WelteTia.XmlTreeOutline
{
    /// <summary>
    /// Builds the tree outline of a controller's editor.
    /// </summary>
    public abstract class TreeOutlineBuilder
    {
        protected TreeOutlineController treeOutlineController;

        public abstract TreeOutlineNode CreateTreeOutline();
    }
}
