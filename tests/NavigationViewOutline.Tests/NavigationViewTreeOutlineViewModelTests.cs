/*
 * Checks the tree view model: its four command flags start false and notify only when their value
 * changes, and its four menu labels match the string resources.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Adobe.WelteTia.NavigationView;
using Xunit;

namespace NavigationViewOutline.Tests
{
    public class NavigationViewTreeOutlineViewModelTests
    {
        [Fact]
        public void CommandFlagsStartOffAndRaiseOnlyOnChange()
        {
            var model = new NavigationViewTreeOutlineViewModel(new NavigationViewOutlineNode());
            var raised = new List<string>();
            ((INotifyPropertyChanged)model).PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            Assert.False(model.IsExpandAllCommandEnabled);
            Assert.False(model.IsCollapseAllCommandEnabled);
            Assert.False(model.IsDeleteCommandEnabled);
            Assert.False(model.IsSelectHeadingAndContentCommandEnabled);

            // Setting false on a flag that is already false raises nothing, and the second true
            // raises nothing either. This leaves exactly one name per flag in the list, in the
            // order the flags were set.
            model.IsExpandAllCommandEnabled = false;
            model.IsExpandAllCommandEnabled = true;
            model.IsExpandAllCommandEnabled = true;
            model.IsCollapseAllCommandEnabled = true;
            model.IsDeleteCommandEnabled = true;
            model.IsSelectHeadingAndContentCommandEnabled = true;

            Assert.Equal(new[] { "IsExpandAllCommandEnabled", "IsCollapseAllCommandEnabled",
                "IsDeleteCommandEnabled", "IsSelectHeadingAndContentCommandEnabled" }, raised);
        }

        [Fact]
        public void MenuLabelsComeFromTheStringResources()
        {
            var model = new NavigationViewTreeOutlineViewModel(new NavigationViewOutlineNode());

            // These texts are the entries in the SR table. A name missing from that table would
            // give null and fail here.
            Assert.Equal("Expand All", model.ExpandAllMenuStr);
            Assert.Equal("Collapse All", model.CollapseAllMenuStr);
            Assert.Equal("Delete", model.DeleteMenuStr);
            Assert.Equal("Select Heading and Content", model.SelectHeadingAndContentMenuStr);
        }
    }
}
