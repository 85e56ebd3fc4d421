/*
 * Builds a small two-level outline in memory, shows it in a WPF window through the outline
 * control, and writes each static editor event to the console. AddNode creates every node and
 * links each child both to its parent and into the parent's Children, leaving the root with a null
 * Parent. The event handlers are attached before the window runs, the root is given to the control
 * with UpdateNavigationView, and the item with id 3 is selected only after the window has loaded.
 */
using System;
using System.Windows;
using Adobe.WelteTia.NavigationView;

namespace NavigationViewOutlineExample
{
    /// <summary>
    /// A small host: shows a two-level outline in a window and writes what the panel asks for.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Sets both Parent and the parent's Children, and sets HasChildren by hand; with a null
        /// parent the node is returned unlinked as a root.
        /// </summary>
        private static NavigationViewOutlineNode AddNode(NavigationViewOutlineNode parent, int id, string text)
        {
            var node = new NavigationViewOutlineNode { id = id, DisplayText = text, Value = text, Parent = parent };
            if (parent != null)
            {
                parent.Children.Add(node);
                parent.HasChildren = true;
            }
            return node;
        }

        /// <summary>
        /// WPF needs its UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var root = AddNode(null, 0, "Document");
            var intro = AddNode(root, 1, "Introduction");
            AddNode(intro, 2, "Background");
            AddNode(intro, 3, "Scope");
            var usage = AddNode(root, 4, "Usage");
            AddNode(usage, 5, "Installation");

            // The events are static, so handlers are attached on the type and not on the outline
            // instance.
            NavigationViewEditor.NavigationViewItemSelected += (sender, e) => Console.WriteLine("Selected " + e.m_itemId);
            NavigationViewEditor.NavigationViewItemDeleted += (sender, e) => Console.WriteLine("Deleted " + e.m_itemId);
            NavigationViewEditor.NavigationViewItemSelectHeadingAndContent += (sender, e) => Console.WriteLine("Select heading and content " + e.m_itemId);
            NavigationViewEditor.NavigationViewJump += (sender, e) => Console.WriteLine("Jump " + e.m_jumpType);

            var outline = new Adobe.WelteTia.NavigationView.NavigationViewOutline();
            var window = new Window { Title = "Navigation View Outline", Width = 320, Height = 400, Content = outline };
            outline.UpdateNavigationView(root);
            // Id 3 is the Scope node under Introduction.
            window.Loaded += (sender, e) => outline.SelectNavigationViewItem(3);

            application.Run(window);
        }
    }
}
