/*
 * Checks two things on NavigationViewOutlineNode: which change notifications it raises, and in
 * what order, and how previous and next siblings are found among three children.
 */
using System.Collections.Generic;
using Adobe.WelteTia.NavigationView;
using Xunit;

namespace NavigationViewOutline.Tests
{
    public class NavigationViewOutlineNodeTests
    {
        [Fact]
        public void NodeTellsItsViewWhenExpandedSelectedOrBackgroundChanges()
        {
            var node = new NavigationViewOutlineNode();
            var raised = new List<string>();
            node.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            node.IsExpanded = true;
            node.IsSelected = true;
            node.NotifyForBackgroundColorChange();

            // The order must match exactly, and NotifyForBackgroundColorChange raises the name
            // BackgroundColor.
            Assert.Equal(new[] { "IsExpanded", "IsSelected", "BackgroundColor" }, raised);
        }

        [Fact]
        public void SiblingsAtFirstMiddleAndLastChild()
        {
            // Each child gets both a Parent and a place in Children, so the tree is linked both
            // ways.
            var parent = new NavigationViewOutlineNode();
            var a = new NavigationViewOutlineNode { Parent = parent };
            var b = new NavigationViewOutlineNode { Parent = parent };
            var c = new NavigationViewOutlineNode { Parent = parent };
            parent.Children.Add(a);
            parent.Children.Add(b);
            parent.Children.Add(c);

            // The first child has no previous sibling and the last no next one; both give null
            // rather than wrapping around.
            Assert.Null(a.GetPreviousSibling());
            Assert.Same(b, a.GetNextSibling());
            Assert.Same(a, b.GetPreviousSibling());
            Assert.Same(c, b.GetNextSibling());
            Assert.Same(b, c.GetPreviousSibling());
            Assert.Null(c.GetNextSibling());
        }
    }
}
