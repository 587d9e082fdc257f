using UnityEngine;

/// <summary>
/// The auto-select text area at a fixed rectangle.
/// </summary>
public class GUIExt : GUICommon
{
    /// <summary>
    /// Protected so only subclasses can construct it; the members are static helpers.
    /// </summary>
    protected GUIExt()
    {
    }

    /// <summary>
    /// Replacement for GUI.TextArea() that can be auto-selected and auto-focused
    /// </summary>
    public static string AutoSelectTextArea(string name, Rect rect, string text)
    {
        return AutoSelect(name, new Block(delegate { return GUI.TextArea(rect, text); }));
    }
}
