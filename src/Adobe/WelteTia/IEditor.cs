using System;

namespace Adobe.WelteTia
{
    /// <summary>
    /// An editor that the outline panel keeps a controller for.
    /// </summary>
    public interface IEditor
    {
        String GetEditorType();
    }
}
