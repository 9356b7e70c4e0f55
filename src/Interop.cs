/*
 * Relays ad-collapse requests: raising invokes any CollapseAdControl subscribers with null sender
 * and arguments.
 */
using System;

public static class Interop
{
    public static event EventHandler CollapseAdControl;

    public static void RaiseCollapsedAdControl()
    {
        if (CollapseAdControl != null)
        {
            CollapseAdControl(null, null);
        }
    }
}
