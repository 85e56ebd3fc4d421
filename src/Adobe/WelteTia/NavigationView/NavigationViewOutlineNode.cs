/*
 * Outline node that the navigation view tree binds to. It adds an integer id, a UTF-8
 * round-tripped Value, sibling lookup, and a background color that reflects the tree's current
 * selection. BackgroundColor reads the selection through the controller stored by the
 * controller-taking constructor and is computed on each read. Callers therefore raise
 * NotifyForBackgroundColorChange to make bindings fetch it again.
 */
using Adobe.WelteTia.XmlTreeOutline;
using System;
using System.Linq;
using System.Text;
using ActiproSoftware.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Outlining;
using System.Xml;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Outlining;

namespace Adobe.WelteTia.NavigationView
{
    /// <summary>
    /// Node for Tree Outline window.
    /// </summary>
    public class NavigationViewOutlineNode : TreeOutlineNode, INotifyPropertyChanged
    {
        /// <summary>
        /// Compared by BackgroundColor, so two nodes with the same id both show as selected.
        /// </summary>
        public int id;

        private string _displayText = "";
        /// <summary>
        /// The setter stores only when the text differs and raises no PropertyChanged, so a bound
        /// view is not refreshed by it alone.
        /// </summary>
        public override string DisplayText
        {
            get => _displayText;
            set
            {
                if (_displayText != value)
                {
                    _displayText = value;
                }
            }
        }

        public string TypeString
        {
            get { return Type.ToString(); }
        }

        public override string Value
        {
            get { return _value; }

            set
            {
                // Encoding to UTF-8 and back replaces unpaired surrogate chars with U+FFFD. A null
                // value makes GetBytes throw ArgumentNullException.
                _value = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(value));
            }
        }

        public string BackgroundColor
        {
            get
            {
                // Any failure, such as a missing controller or tree, falls back to White rather
                // than throwing out of the binding.
                try
                {
                NavigationViewOutlineController controller = treeOutlineController as NavigationViewOutlineController;
                TreeViewItem treeviewItemOfSelectedItem = controller.NavigationvViewOutlineTree.GetCurrentlySelectedTreeviewItem();
                if (treeviewItemOfSelectedItem!=null)
                {
                    NavigationViewOutlineNode assocData = treeviewItemOfSelectedItem.DataContext as NavigationViewOutlineNode;
                    if ((assocData!=null)&&(assocData.id == this.id))
                        return "LightGray";
                    else
                        return "White";

                }
                    return "White";
                }
                catch (Exception)
                {
                    return "White";
                }
            }
        }
    

        /// <summary>
		/// Constructor
		/// </summary>
		public NavigationViewOutlineNode()
        {
        }

        /// <summary>
		/// Constructor
		/// </summary>
		public NavigationViewOutlineNode(TreeOutlineController controller)
        {
            _isExpanded = true;
            _hasAttributes = false;
            Type = XmlNodeType.None;
            _tooltip = "";
            this.treeOutlineController = controller;
        }


        /// <summary>
        /// Function returns the text that appears in the node text item
        /// in the Tree Outline.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "dummy text";
        }

        /// <summary>
        /// Example: for children [A, B, C], B returns A and A returns null. It also returns null
        /// when this node is not in Parent.Children. It throws if Parent is null or if the sibling
        /// is not a NavigationViewOutlineNode.
        /// </summary>
        public NavigationViewOutlineNode GetPreviousSibling()
        {
            var index = Parent.Children.IndexOf(this);
            if (index > 0 && index < Parent.Children.Count)
            {
                return (NavigationViewOutlineNode)Parent.Children[index - 1];
            }
            return null;
        }

        /// <summary>
        /// For B in [A, B, C] this returns C. For C, index 2 is not below Count - 1 = 2, so it
        /// returns null.
        /// </summary>
        public NavigationViewOutlineNode GetNextSibling()
        {
            var index = Parent.Children.IndexOf(this);
            if (index >= 0 && index < Parent.Children.Count - 1)
            {
                return (NavigationViewOutlineNode)Parent.Children[index + 1];
            }
            return null;
        }

        /// <summary>
        /// Raises PropertyChanged for BackgroundColor so bindings call the getter again. Both the
        /// node losing selection and the node gaining it need this.
        /// </summary>
        public void NotifyForBackgroundColorChange()
        {
            this.OnPropertyChanged("BackgroundColor");
        }
    }
}
