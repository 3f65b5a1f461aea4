/* --- STAND-IN FOR THE WINDOWS API CALLS THE FORM MAKES (namespace Win32) ----
        The message numbers keep their Windows values; timers and window moves are done
        with Mono's WinForms, on the thread that owns the window.
 ---*/

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Win32
{
    public class Win32
    {
        public const int WM_DESTROY = 0x0002;                                           // WINDOW IS BEING DESTROYED
        public const int WM_TIMER = 0x0113;                                             // TIMER ELAPSED
    }

    public class Api
    {
        private const int USER_TIMER_MINIMUM = 10;                                      // SHORTEST TIMER ELAPSE IN MS, AS ON WINDOWS
        private static readonly Dictionary<(nint, nint), Timer> timers = new Dictionary<(nint, nint), Timer>();

        /// <summary>
        /// FOLDER OF THE EXECUTABLE, ENDING WITH A SEPARATOR
        /// </summary>
        public static string ExePath()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// POST WM_TIMER WITH THIS ID TO THE WINDOW EVERY ELAPSE MS UNTIL KillTimer; AN ID ALREADY SET IS REPLACED
        /// </summary>
        public static nint SetTimer(nint hWnd, nint nIDEvent, int uElapse, Delegate lpTimerFunc)
        {
            KillTimer(hWnd, nIDEvent);
            Timer timer = new Timer();
            timer.Interval = Math.Max(uElapse, USER_TIMER_MINIMUM);
            timer.Tick += delegate
            {
                Control target = Control.FromHandle(hWnd);
                if (target == null)                                                     // WINDOW GONE, ITS TIMERS GO WITH IT
                {
                    KillTimer(hWnd, nIDEvent);
                    return;
                }
                Message m = Message.Create(hWnd, Win32.WM_TIMER, nIDEvent, IntPtr.Zero);
                target.WindowTarget.OnMessage(ref m);                                   // HAND THE MESSAGE TO THE WINDOW'S WndProc
            };
            timers[(hWnd, nIDEvent)] = timer;
            timer.Start();
            return nIDEvent;
        }

        /// <summary>
        /// STOP AND RELEASE THE TIMER WITH THIS ID
        /// </summary>
        public static bool KillTimer(nint hWnd, nint uIDEvent)
        {
            if (!timers.TryGetValue((hWnd, uIDEvent), out Timer timer))
            {
                return false;
            }
            timers.Remove((hWnd, uIDEvent));
            timer.Dispose();
            return true;
        }

        /// <summary>
        /// MOVE AND SIZE THE CONTROL BEHIND THE HANDLE, IN ITS PARENT'S CLIENT COORDINATES
        /// </summary>
        public static bool MoveWindow(nint hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }
            control.SetBounds(X, Y, nWidth, nHeight);
            if (bRepaint)
            {
                control.Invalidate();
            }
            return true;
        }
    }
}
