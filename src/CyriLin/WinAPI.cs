/*
 * Emulates a few Win32 window, input and shell calls with WinForms objects, mapping each handle
 * back to a control through Control.FromHandle. Two static stores keep state between calls.
 * m_hCapture records the handle given to SetCapture so that GetCapture and ReleaseCapture can find
 * it again. m_pDCs holds the Graphics behind each HDC that GetDC returns until ReleaseDC frees it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyriLin
{
    /// <summary>
    /// 常用窗口函数，以WinForms完成同样的事：句柄须是本程序的控件（Control.FromHandle），
    /// 其它句柄上不做任何事并返回表示失败的值。
    /// </summary>
    public class WinAPI
    {
        protected WinAPI() { }

        public enum SHOWWINDOW
        {
            SW_SHOWNORMAL = 1,
        }

        /// <summary>
        /// Right and Bottom are one past the last pixel, the same as Rectangle.Right and
        /// Rectangle.Bottom.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Checked against the control's live Capture flag, so a capture the framework has ended
        /// reads as none.
        /// </summary>
        private static IntPtr m_hCapture = IntPtr.Zero;
        /// <summary>
        /// Holds one Graphics per handle, so ReleaseDC can release its HDC and dispose it; the Zero
        /// key stands for the screen.
        /// </summary>
        private static Dictionary<IntPtr, Graphics> m_pDCs = new Dictionary<IntPtr, Graphics>();

        /// <summary>返回原先有焦点的控件句柄</summary>
        public static IntPtr SetFocus(IntPtr hWnd)
        {
            // The previously focused control is read before focus moves, and only from the active
            // form; with no active form, Zero is returned.
            Control focused = Form.ActiveForm == null ? null : Form.ActiveForm.ActiveControl;
            Control c = Control.FromHandle(hWnd);
            if (c != null)
                c.Focus();
            return focused == null ? IntPtr.Zero : focused.Handle;
        }

        /// <summary>用Process.Start以动词sOperation打开sFile（参数sParameters，目录sDirectory）；成功返回大于32的值，失败返回2</summary>
        public static IntPtr ShellExecute(IntPtr hWnd, string sOperation, string sFile, string sParameters, string sDirectory, SHOWWINDOW nShowCmd)
        {
            try
            {
                // UseShellExecute lets a document open with its associated program and lets the
                // verb take effect; null arguments become empty strings.
                ProcessStartInfo info = new ProcessStartInfo(sFile, sParameters ?? "") { UseShellExecute = true, Verb = sOperation ?? "", WorkingDirectory = sDirectory ?? "" };
                Process.Start(info);
                // 33 and 2 follow the Win32 rule that a result above 32 means success.
                return (IntPtr)33;
            }
            catch (Exception)
            {
                return (IntPtr)2;
            }
        }

        /// <summary>键状态，按下时为负：1左键、2右键、4中键，0x10 Shift、0x11 Ctrl、0x12 Alt</summary>
        public static short GetKeyState(int nVirtKey)
        {
            bool bDown = false;
            switch (nVirtKey)
            {
                case 1: bDown = (Control.MouseButtons & MouseButtons.Left) != 0; break;
                case 2: bDown = (Control.MouseButtons & MouseButtons.Right) != 0; break;
                case 4: bDown = (Control.MouseButtons & MouseButtons.Middle) != 0; break;
                case 0x10: bDown = (Control.ModifierKeys & Keys.Shift) != 0; break;
                case 0x11: bDown = (Control.ModifierKeys & Keys.Control) != 0; break;
                case 0x12: bDown = (Control.ModifierKeys & Keys.Alt) != 0; break;
            }
            // A pressed key sets only the high bit, giving -32768; any other key code reads as not
            // pressed.
            return bDown ? unchecked((short)0x8000) : (short)0;
        }

        /// <summary>控件在屏幕上的矩形</summary>
        public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
                return false;
            // A child's Bounds are relative to its parent's client area and are converted to
            // screen coordinates; a top-level form's Bounds already are screen coordinates.
            Rectangle r = c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
            rect.Left = r.Left; rect.Top = r.Top; rect.Right = r.Right; rect.Bottom = r.Bottom;
            return true;
        }
        /// <summary>移动控件并设大小（顶层窗体为屏幕坐标，子控件为父控件客户区坐标）</summary>
        public static bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
                return false;
            c.Bounds = new Rectangle(x, y, nWidth, nHeight);
            if (bRepaint)
                c.Invalidate();
            return true;
        }

        /// <summary>把消息排入控件所在线程，稍后交给控件的WndProc处理</summary>
        public static bool PostMessage(IntPtr hWnd, int nMsg, int wParam, int lParam)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null || !c.IsHandleCreated)
                return false;
            // WndProc is protected, so it is reached through reflection and the message is handled
            // as if Windows had delivered it.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // BeginInvoke returns at once and later runs the call on the control's thread. It
            // needs a handle, which is why IsHandleCreated is checked first.
            c.BeginInvoke((MethodInvoker)delegate
            {
                wndProc.Invoke(c, new object[] { Message.Create(hWnd, nMsg, (IntPtr)wParam, (IntPtr)lParam) });
            });
            return true;
        }

        /// <summary>捕获鼠标到控件，返回原先捕获的句柄</summary>
        public static IntPtr SetCapture(IntPtr hWnd)
        {
            // Read before the new capture is set, so the caller gets the previous holder.
            IntPtr hOld = GetCapture();
            Control c = Control.FromHandle(hWnd);
            if (c != null)
            {
                c.Capture = true;
                // Recorded only when the handle maps to a control, so a foreign handle leaves the
                // earlier capture recorded.
                m_hCapture = hWnd;
            }
            return hOld;
        }
        public static IntPtr GetCapture()
        {
            Control c = Control.FromHandle(m_hCapture);
            return c != null && c.Capture ? m_hCapture : IntPtr.Zero;
        }
        public static bool ReleaseCapture()
        {
            Control c = Control.FromHandle(m_hCapture);
            if (c != null)
                c.Capture = false;
            // Cleared even when the control no longer exists, so GetCapture afterwards returns
            // Zero.
            m_hCapture = IntPtr.Zero;
            return true;
        }

        /// <summary>窗口（IntPtr.Zero为屏幕）的设备上下文，用完以ReleaseDC(hWnd)释放</summary>
        public static IntPtr GetDC(IntPtr hWnd)
        {
            // Releasing first keeps at most one DC per handle: a second GetDC on the same handle
            // frees the HDC returned earlier.
            ReleaseDC(hWnd);
            Graphics g = Graphics.FromHwnd(hWnd);
            m_pDCs[hWnd] = g;
            return g.GetHdc();
        }
        /// <summary>
        /// Returns 1 when a DC was held for hWnd and 0 otherwise, so a second call for the same
        /// handle returns 0.
        /// </summary>
        public static int ReleaseDC(IntPtr hWnd)
        {
            Graphics g;
            if (!m_pDCs.TryGetValue(hWnd, out g))
                return 0;
            m_pDCs.Remove(hWnd);
            // ReleaseHdc pairs with the GetHdc in GetDC; Dispose then frees the Graphics itself.
            g.ReleaseHdc();
            g.Dispose();
            return 1;
        }
    }
}
