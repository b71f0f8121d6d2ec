using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// Tells of every mouse-button release, wherever it happens, also the one that ends a
    /// window resize. On Windows through a low-level mouse hook (user32); under Mono, which has
    /// no global hooks, through a message filter on the application, which sees the releases in
    /// all of its windows (the managed resize of AnalysisForm included).
    /// </summary>
    public class MouseHook : IMessageFilter
    {
        public delegate void MouseUpHandler(object sender, MouseEventArgs e);
        public event MouseUpHandler MouseUpEvent;

        delegate IntPtr LowLevelMouseProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern IntPtr SetWindowsHookEx(int idHook, LowLevelMouseProc lpfn, IntPtr hMod, uint dwThreadId);
        [DllImport("user32.dll")]
        static extern bool UnhookWindowsHookEx(IntPtr hhk);
        [DllImport("user32.dll")]
        static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
        [DllImport("kernel32.dll")]
        static extern IntPtr GetModuleHandle(string lpModuleName);

        const int WH_MOUSE_LL = 14;
        const int WM_LBUTTONUP = 0x0202, WM_RBUTTONUP = 0x0205, WM_MBUTTONUP = 0x0208;
        const int WM_NCLBUTTONUP = 0x00A2, WM_NCRBUTTONUP = 0x00A5, WM_NCMBUTTONUP = 0x00A8;

        IntPtr hook = IntPtr.Zero;
        LowLevelMouseProc proc;
        bool filtering;

        public void SetHook()
        {
            if (AnalysisForm.IsMono)
            {
                if (!filtering)
                    Application.AddMessageFilter(this);
                filtering = true;
                return;
            }
            if (hook != IntPtr.Zero)
                return;
            proc = HookProc;
            hook = SetWindowsHookEx(WH_MOUSE_LL, proc, GetModuleHandle(null), 0);
        }

        public void UnHook()
        {
            if (filtering)
            {
                Application.RemoveMessageFilter(this);
                filtering = false;
            }
            if (hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(hook);
                hook = IntPtr.Zero;
            }
        }

        static MouseButtons ButtonOf(int msg)
        {
            switch (msg)
            {
                case WM_LBUTTONUP:
                case WM_NCLBUTTONUP:
                    return MouseButtons.Left;
                case WM_RBUTTONUP:
                case WM_NCRBUTTONUP:
                    return MouseButtons.Right;
                case WM_MBUTTONUP:
                case WM_NCMBUTTONUP:
                    return MouseButtons.Middle;
            }
            return MouseButtons.None;
        }

        void Raise(MouseButtons button)
        {
            if (button == MouseButtons.None || MouseUpEvent == null)
                return;
            System.Drawing.Point p = Control.MousePosition;
            MouseUpEvent(this, new MouseEventArgs(button, 1, p.X, p.Y, 0));
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (filtering)
                Raise(ButtonOf(m.Msg));
            return false;
        }

        IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
                Raise(ButtonOf(wParam.ToInt32()));
            return CallNextHookEx(hook, nCode, wParam, lParam);
        }
    }
}
