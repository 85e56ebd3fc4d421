/*
 * Holds one node of a tree outline: its parent and children, its display and XML data, and the
 * expand and select flags that a TreeView binds. Only IsExpanded and IsSelected raise
 * PropertyChanged, and only when their value really changes. Every other property changes without
 * notice. Parent, Children and HasChildren are set apart from one another, so callers keep them in
 * step, as the example's AddNode does.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;

namespace Adobe.WelteTia.XmlTreeOutline
{
    /// <summary>
    /// Base node of a tree outline. The TreeView binds Children, IsExpanded and IsSelected.
    /// </summary>
    public class TreeOutlineNode : INotifyPropertyChanged
    {
        public TreeOutlineController treeOutlineController;

        protected bool _isExpanded;
        protected bool _isSelected;
        /// <summary>
        /// Starts empty, so Value reads as an empty string and not null until it is set.
        /// </summary>
        protected string _value = "";
        protected bool _hasAttributes;
        protected string _tooltip;

        public ObservableCollection<TreeOutlineNode> Children { get; } = new ObservableCollection<TreeOutlineNode>();

        public TreeOutlineNode Parent { get; set; }

        /// <summary>
        /// A plain flag that does not follow Children.Count; it stays false after children are
        /// added unless it is set.
        /// </summary>
        public bool HasChildren { get; set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The guard stops repeated sets from notifying, so setting true twice raises one
                // event.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        public virtual string DisplayText { get; set; }

        public virtual string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public XmlNodeType Type { get; set; }

        /// <summary>
        /// The search matches the ToString() of each attribute.
        /// </summary>
        public IList<object> Attributes { get; set; }

        public bool HasAttributes
        {
            get { return _hasAttributes; }
            set { _hasAttributes = value; }
        }

        public bool ItemHasParseErrors { get; set; }

        public bool AreAttributesExpanded { get; set; }

        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
