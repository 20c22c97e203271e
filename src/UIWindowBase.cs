using UnityEngine;

/// <summary>
/// Base of the windows. A window is an object under its canvas named by its WindowUIType; opening
/// shows it and closing calls its InActive.
/// </summary>
public abstract class UIWindowBase : UIBase
{
    /// <summary>
    /// Called when the window is closed; it hides the window.
    /// </summary>
    public virtual void InActive()
    {
        gameObject.SetActive(false);
    }

    public static UIWindowBase SetWindowOpen(string canvasName, WindowUIType type, bool open)
    {
        GameObject canvas = BaseOption.GetCanvas(canvasName);
        UIWindowBase window = BaseOption.FindChild<UIWindowBase>(canvas, type.ToString());
        if (open)
        {
            window.gameObject.SetActive(true);
        }
        else if (window.gameObject.activeSelf)
        {
            window.InActive();
        }
        return window;
    }
}
