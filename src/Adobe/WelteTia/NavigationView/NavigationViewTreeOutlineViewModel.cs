/*
 * View model for the navigation view outline tree. It supplies localized context menu captions and
 * bindable enable flags for the delete, expand all, collapse all and select heading and content
 * commands. All four command flags start false. Each flag setter raises PropertyChanged only when
 * the value actually changes, so bindings update once per real change. The context menu as a whole
 * is enabled whenever a controller can be found for this view model.
 */
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using Adobe.WelteTia.XmlTreeOutline;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Adobe.WelteTia.NavigationView
{
    #region Classes

    /// <summary>
    /// INotifyPropertyChanged is listed again here so that the interface maps to the new
    /// PropertyChanged event declared below, which is the one OnPropertyChanged raises.
    /// </summary>
    public class NavigationViewTreeOutlineViewModel : TreeOutlineViewModel, INotifyPropertyChanged
    {
        public NavigationViewTreeOutlineViewModel(TreeOutlineNode rootNode)
            :base(rootNode)
        {
            // The commands start disabled and stay so until code outside this class sets the flags
            // to true.
            this._IsDeleteCommandEnabled = false;
            this._IsExpandAllCommandEnabled = false;
            this._IsCollapseAllCommandEnabled = false;
            this._IsSelectHeadingAndContentCommandEnabled = false;
        }

        public string DeleteMenuStr
        {
            // Captions come from the SyntaxEditor string resources, so they follow that library's
            // localization.
            get { return ActiproSoftware.Products.SyntaxEditor.SR.GetString(ActiproSoftware.Products.SyntaxEditor.SRName.Command_Delete_Menu); }
        }

        public string ExpandAllMenuStr
        {
            get { return ActiproSoftware.Products.SyntaxEditor.SR.GetString(ActiproSoftware.Products.SyntaxEditor.SRName.Command_OutliningExpandAll); }
        }

        public string CollapseAllMenuStr
        {
            get { return ActiproSoftware.Products.SyntaxEditor.SR.GetString(ActiproSoftware.Products.SyntaxEditor.SRName.Command_OutliningCollapseAll); }
        }

        public string SelectHeadingAndContentMenuStr
        {
            // Uses the outlining inspector tooltip title resource as the caption text for this
            // command.
            get { return ActiproSoftware.Products.SyntaxEditor.SR.GetString(ActiproSoftware.Products.SyntaxEditor.SRName.OutliningInspector_ToolTip_Title); }
        }

        public bool IsContextMenuEnabled
        {
            get
            {
                // True only while NavigationViewOutline.FindController returns a non-null
                // controller for this instance. The value is recomputed on each read and raises no
                // change notification.
                if (NavigationViewOutline.FindController(this) != null)
                {
                    return true;
                }
                return false;
            }
        }

        private bool _IsDeleteCommandEnabled;
        public bool IsDeleteCommandEnabled
        {
            get
            {
                return _IsDeleteCommandEnabled;
            }
            set
            {
                if (value != _IsDeleteCommandEnabled)
                {
                    _IsDeleteCommandEnabled = value;
                    this.OnPropertyChanged("IsDeleteCommandEnabled");
                }
            }
        }

        private bool _IsExpandAllCommandEnabled;
        public bool IsExpandAllCommandEnabled
        {
            get
            {
                return _IsExpandAllCommandEnabled;
            }
            set
            {
                if (value != _IsExpandAllCommandEnabled) 
                {
                    _IsExpandAllCommandEnabled = value;
                    this.OnPropertyChanged("IsExpandAllCommandEnabled");
                }
            }
        }

        private bool _IsCollapseAllCommandEnabled;
        public bool IsCollapseAllCommandEnabled
        {
            get
            {
                return _IsCollapseAllCommandEnabled;
            }
            set
            {
                if (value != _IsCollapseAllCommandEnabled)
                {
                    _IsCollapseAllCommandEnabled = value;
                    this.OnPropertyChanged("IsCollapseAllCommandEnabled");
                }
            }
        }

        private bool _IsSelectHeadingAndContentCommandEnabled;
        public bool IsSelectHeadingAndContentCommandEnabled
        {
            get
            {
                return _IsSelectHeadingAndContentCommandEnabled;
            }
            set
            {
                if (value != _IsSelectHeadingAndContentCommandEnabled)
                {
                    _IsSelectHeadingAndContentCommandEnabled = value;
                    this.OnPropertyChanged("IsSelectHeadingAndContentCommandEnabled");
                }
            }
        }

        /// <summary>
        /// Hides the base class event. Handlers attached through a reference typed as the base
        /// class go to the base event and do not hear changes raised here.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        private bool _IsVirtualizing;
        /// <summary>
        /// Starts false by default; unlike the command flags, the constructor does not set it.
        /// </summary>
        public bool IsVirtualizing
        {
            get
            {
                return _IsVirtualizing;
            }
            set
            {
                if (value != _IsVirtualizing)
                {
                    _IsVirtualizing = value;
                    this.OnPropertyChanged("IsVirtualizing");
                }
            }
        }

        /// <summary>
        /// Raises only this class's PropertyChanged; with no subscribers it does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    #endregion
}
