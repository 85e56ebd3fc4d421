/*
 * Hands an outline node tree to an editor object and passes navigation actions on to subscribers.
 * The four events are static, so their handler lists are shared by every NavigationViewEditor
 * instance. A subscriber added once hears the raise calls of every instance, and the raising
 * instance is passed as sender. Each On* method builds one args object and hands that same object
 * to each stored handler in the order they were added. With no subscribers it does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Text;
using ActiproSoftware.Windows.Controls.SyntaxEditor.BrokeredEvents;
using ActiproSoftware.Windows;
using System.Windows.Controls;
using ActiproSoftware.Text.Outlining;
using ActiproSoftware.Text.Logic.SyntaxTree;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Outlining;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Outlining.TextMarkers;

namespace Adobe.WelteTia.NavigationView
{
   /// <summary>
   /// Implements IEditor. GetEditorType gives a fixed kind name, and GetNavigationViewData returns
   /// the root passed to the constructor unchanged.
   /// </summary>
   public class NavigationViewEditor:IEditor
    {
        /// <summary>
        /// Backing store for NavigationViewItemSelected. A List allows duplicates, so a handler
        /// added twice runs twice per raise, and each remove takes out only one copy.
        /// </summary>
        private static IList<EventHandler<NavigationViewItemSelectedEventArgs>> mNavigationViewItemSelectedEventHandler = new List<EventHandler<NavigationViewItemSelectedEventArgs>>();
        private static IList<EventHandler<NavigationViewItemDeletedEventArgs>> mNavigationViewItemDeletedEventHandler = new List<EventHandler<NavigationViewItemDeletedEventArgs>>();
        private static IList<EventHandler<NavigationViewJumpEventArgs>> mNavigationViewJumpEventHandler = new List<EventHandler<NavigationViewJumpEventArgs>>();
        private static IList<EventHandler<NavigationViewItemSelectHeadingAndContentEventArgs>> mNavigationViewItemSelectHeadingAndContentEventHandler = new List<EventHandler<NavigationViewItemSelectHeadingAndContentEventArgs>>();

        /// <summary>
        /// The tree root given at construction; it may be null, and
        /// NavigationViewOutlineBuilder.CreateTreeOutline then returns null instead of an outline.
        /// </summary>
        private NavigationViewOutlineNode m_root;
        /// <summary>
        /// Set to -1 in the constructor; no member of this class reads or changes it afterwards.
        /// </summary>
        public int m_selectedItemId;

        public String GetEditorType()
        {
            return "NavigationViewEditor";
        }
        
        public NavigationViewEditor(NavigationViewOutlineNode root)
        {
            m_root = root;
            m_selectedItemId = -1;
        }

        public NavigationViewOutlineNode GetNavigationViewData()
        {
            return m_root;
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread, so an exception from one stops the
        /// rest. Adding or removing a handler of the same event from inside a handler changes the
        /// list during this foreach, and the List enumerator then throws InvalidOperationException.
        /// </summary>
        public void OnNavigationViewItemSelected(int itemId)
        {
            NavigationViewItemSelectedEventArgs args = new NavigationViewItemSelectedEventArgs(itemId);
            foreach (EventHandler<NavigationViewItemSelectedEventArgs> handler in mNavigationViewItemSelectedEventHandler)
            {
                handler(this, args);
            }
        }

        public void OnNavigationViewItemDeleted(int itemId)
        {
            NavigationViewItemDeletedEventArgs args = new NavigationViewItemDeletedEventArgs(itemId);
            foreach (EventHandler<NavigationViewItemDeletedEventArgs> handler in mNavigationViewItemDeletedEventHandler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Always raises with JumpTop; these args carry no item id.
        /// </summary>
        public void OnNavigationViewJumpToTop()
        {
            NavigationViewJumpEventArgs args = new NavigationViewJumpEventArgs(NavigationViewJumpEventArgs.JumpType.JumpTop);
            foreach (EventHandler<NavigationViewJumpEventArgs> handler in mNavigationViewJumpEventHandler)
            {
                handler(this, args);
            }
        }

        public void OnNavigationViewItemSelectHeadingAndContent(int itemId)
        {
            NavigationViewItemSelectHeadingAndContentEventArgs args = new NavigationViewItemSelectHeadingAndContentEventArgs(itemId);
            foreach (EventHandler<NavigationViewItemSelectHeadingAndContentEventArgs> handler in mNavigationViewItemSelectHeadingAndContentEventHandler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Custom accessors store handlers in the static list instead of a compiler-generated
        /// delegate field, which is why subscriptions are shared across instances and why the On*
        /// methods can loop over them.
        /// </summary>
        static public event EventHandler<NavigationViewItemSelectedEventArgs> NavigationViewItemSelected
        {
            add
            {
                mNavigationViewItemSelectedEventHandler.Add(value);
            }
            remove
            {
                mNavigationViewItemSelectedEventHandler.Remove(value);
            }
        }

        static public event EventHandler<NavigationViewItemDeletedEventArgs> NavigationViewItemDeleted
        {
            add
            {
                mNavigationViewItemDeletedEventHandler.Add(value);
            }
            remove
            {
                mNavigationViewItemDeletedEventHandler.Remove(value);
            }
        }


        static public event EventHandler<NavigationViewJumpEventArgs> NavigationViewJump
        {
            add
            {
                mNavigationViewJumpEventHandler.Add(value);
            }
            remove
            {
                mNavigationViewJumpEventHandler.Remove(value);
            }
        }

        static public event EventHandler<NavigationViewItemSelectHeadingAndContentEventArgs> NavigationViewItemSelectHeadingAndContent
        {
            add
            {
                mNavigationViewItemSelectHeadingAndContentEventHandler.Add(value);
            }
            remove
            {
                mNavigationViewItemSelectHeadingAndContentEventHandler.Remove(value);
            }
        }

    }

    /// <summary>
    /// Derives from RoutedEventArgs but is delivered through plain EventHandler delegates by the
    /// editor, not by WPF routing. m_itemId is the id given to the matching On* method.
    /// </summary>
    public class NavigationViewItemSelectedEventArgs : RoutedEventArgs
    {
        public int m_itemId;
        public NavigationViewItemSelectedEventArgs(int itemId)
        {
            m_itemId = itemId;
        }
    }

    public class NavigationViewItemDeletedEventArgs : RoutedEventArgs
    {
        public int m_itemId;
        public NavigationViewItemDeletedEventArgs(int itemId)
        {
            m_itemId = itemId;
        }
    }

    /// <summary>
    /// Carries which end of the view to jump to, read by handlers from m_jumpType.
    /// </summary>
    public class NavigationViewJumpEventArgs : RoutedEventArgs
    {
        public enum JumpType
        {
            JumpTop,
            JumpBottom
        };
        public JumpType m_jumpType;

        public NavigationViewJumpEventArgs(NavigationViewJumpEventArgs.JumpType type)
        {
            m_jumpType = type;
        }
    }

    public class NavigationViewItemSelectHeadingAndContentEventArgs : RoutedEventArgs
    {
        public int m_itemId;
        public NavigationViewItemSelectHeadingAndContentEventArgs(int itemId)
        {
            m_itemId = itemId;
        }
    }
}
