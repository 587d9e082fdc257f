using UnityEngine;

/// <summary>
/// Layout versions of the auto-select text area. Each overload wraps the matching
/// GUILayout.TextArea call in a Block and passes it, with the control name, to AutoSelect.
/// </summary>
public class GUILayoutExt : GUICommon
{
    /// <summary>
    /// Protected so only subclasses can construct it; the members are static helpers.
    /// </summary>
    protected GUILayoutExt()
    {
    }

    /// <summary>
    /// Replacement for GUILayout.TextArea() that can be auto-selected and auto-focused
    /// </summary>
    public static string AutoSelectTextArea(string name, string text, params GUILayoutOption[] options)
    {
        return AutoSelect(name, new Block(delegate { return GUILayout.TextArea(text, options); }));
    }
    /// <summary>
    /// Replacement for GUILayout.TextArea() that can be auto-selected and auto-focused
    /// </summary>
    public static string AutoSelectTextArea(string name, string text, int maxLength, params GUILayoutOption[] options)
    {
        // maxLength goes to TextArea and caps the text length.
        return AutoSelect(name, new Block(delegate { return GUILayout.TextArea(text, maxLength, options); }));
    }
    /// <summary>
    /// Replacement for GUILayout.TextArea() that can be auto-selected and auto-focused
    /// </summary>
    public static string AutoSelectTextArea(string name, string text, GUIStyle style, params GUILayoutOption[] options)
    {
        return AutoSelect(name, new Block(delegate { return GUILayout.TextArea(text, style, options); }));
    }
    /// <summary>
    /// Replacement for GUILayout.TextArea() that can be auto-selected and auto-focused
    /// </summary>
    public static string AutoSelectTextArea(string name, string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
    {
        return AutoSelect(name, new Block(delegate { return GUILayout.TextArea(text, maxLength, style, options); }));
    }
}
