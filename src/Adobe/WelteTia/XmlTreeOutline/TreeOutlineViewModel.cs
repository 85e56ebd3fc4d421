using System.ComponentModel;

namespace Adobe.WelteTia.XmlTreeOutline
{
    /// <summary>
    /// Model bound to the TreeView; the XAML binds RootNode.Children.
    /// </summary>
    public class TreeOutlineViewModel : INotifyPropertyChanged
    {
        public TreeOutlineNode RootNode { get; private set; }

        public TreeOutlineViewModel(TreeOutlineNode rootNode)
        {
            RootNode = rootNode;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
