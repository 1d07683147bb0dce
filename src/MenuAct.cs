using System;

/// <summary>
/// One step of the menu's back stack: MenuPop holds the undo of the change that pushed it.
/// </summary>
public class MenuAct
{
    public event Action MenuPop;

    /// <summary>
    /// Runs the undo, in the order it was subscribed.
    /// </summary>
    public void PopMenu()
    {
        if (MenuPop != null)
        {
            MenuPop();
        }
    }
}
