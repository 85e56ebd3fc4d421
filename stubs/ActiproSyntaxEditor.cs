// Stand-in for the Actipro SyntaxEditor library, which no package registry here serves. It holds
// only the namespaces that the panel imports and the members that it calls; it is not the library.
using System.Collections.Generic;

namespace ActiproSoftware.Text.Outlining { }
namespace ActiproSoftware.Text.Logic.SyntaxTree { }
namespace ActiproSoftware.Text.Languages.XmlSchema.Reflection { }
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.BrokeredEvents { }
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Outlining.TextMarkers { }
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation { }
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.LineMarkers.Implementation { }

namespace ActiproSoftware.Text.Parsing
{
    public interface IAstNode
    {
        string Value { get; }
    }
}

namespace ActiproSoftware.Products.SyntaxEditor
{
    public enum SRName
    {
        Command_Delete_Menu,
        Command_OutliningExpandAll,
        Command_OutliningCollapseAll,
        OutliningInspector_ToolTip_Title
    }

    /// <summary>
    /// The string resources; a name that the table does not hold gives null.
    /// </summary>
    public static class SR
    {
        private static readonly Dictionary<SRName, string> strings = new Dictionary<SRName, string>
        {
            { SRName.Command_Delete_Menu, "Delete" },
            { SRName.Command_OutliningExpandAll, "Expand All" },
            { SRName.Command_OutliningCollapseAll, "Collapse All" },
            { SRName.OutliningInspector_ToolTip_Title, "Select Heading and Content" }
        };

        public static string GetString(SRName name)
        {
            string text;
            return strings.TryGetValue(name, out text) ? text : null;
        }
    }
}
