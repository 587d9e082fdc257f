using UnityEngine;

/// <summary>
/// Base of the auto-select text areas. A named control selects its whole text once when it takes
/// the keyboard focus, so the text is ready to copy.
/// </summary>
public class GUICommon
{
    /// <summary>
    /// The control last selected. Reset it to -1 to select the focused control again.
    /// </summary>
    public static int lastKeyboardControl = -1;

    /// <summary>
    /// Draws a control and returns its text.
    /// </summary>
    public delegate string Block();

    protected static string AutoSelect(string name, Block block)
    {
        GUI.SetNextControlName(name);

        string text = block();

        if (GUI.GetNameOfFocusedControl() == name && lastKeyboardControl != GUIUtility.keyboardControl)
        {
            TextEditor editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);
            editor.SelectAll();
            lastKeyboardControl = GUIUtility.keyboardControl;
        }

        return text;
    }
}
