/*
 * Moves the game's desktop window through Win32 calls, finding it by its title. CenteringWindow
 * computes offsets that centre the window on the desktop.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class s_WinApi_Window : MonoBehaviour
{
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

    [DllImport("user32.dll")]
    public static extern IntPtr FindWindow(string className, string windowName);

    public static void SetPosition(int x, int y,
                                   int resX = 0, int resY = 0)
    {
        IntPtr wnd = FindWindow( null, "Rune Lord" );

        // Flag 1 is SWP_NOSIZE, so a zero width or height keeps the current size and only moves
        // the window.
        SetWindowPos(wnd, 0, x, y, resX, resY, 
                        (resX*resY == 0) ? 1:0 );

    }

    public static void CenteringWindow()
    {
        int desktopW = Screen.currentResolution.width;
        int desktopH = Screen.currentResolution.height;

        int winW = Screen.width;
        int winH = Screen.height;

        // For example, a 1920x1080 desktop and a 1280x720 window give offsets of 320 and 180.
        int offsetX = Mathf.Abs((desktopW - winW)/2);
        int offsetY = Mathf.Abs((desktopH - winH)/2);

        SetPosition( offsetX, offsetY, 0, 0 );
    }
}
