// Stand-in for the Compact Framework's message window (Microsoft.WindowsCE.Forms), which neither
// Mono nor NuGet has. There is no native window: a handle is a number, and SendMessage calls the
// WndProc of the window that holds it, as the dashboard's posts would.
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// A message to a window; its parameters are not kept, as no window reads them.
    /// </summary>
    public struct Message
    {
        private IntPtr hWnd;
        private int msg;

        public IntPtr HWnd { get { return hWnd; } }
        public int Msg { get { return msg; } }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Message m = new Message();
            m.hWnd = hWnd;
            m.msg = msg;
            return m;
        }
    }

    public class MessageWindow
    {
        private static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        private static int lastHandle;
        private readonly IntPtr hwnd;

        public MessageWindow()
        {
            lock (windows)
            {
                hwnd = new IntPtr(++lastHandle);
                windows[hwnd] = this;
            }
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        /// <summary>
        /// Delivers the message to the window whose handle it names.
        /// </summary>
        public static void SendMessage(ref Message m)
        {
            MessageWindow window;
            lock (windows)
            {
                window = windows[m.HWnd];
            }
            window.WndProc(ref m);
        }
    }
}
