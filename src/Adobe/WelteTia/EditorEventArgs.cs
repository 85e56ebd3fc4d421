using System;

namespace Adobe.WelteTia
{
    public enum EditorEvents
    {
        Closed
    }

    /// <summary>
    /// Tells the outline panel what happened to an editor.
    /// </summary>
    public class EditorEventArgs : EventArgs
    {
        public EditorEvents EditorEvent { get; private set; }

        public EditorEventArgs(EditorEvents editorEvent)
        {
            EditorEvent = editorEvent;
        }
    }
}
