/*
 * Holds a native window handle unchanged and exposes it through IWin32Window, so WinForms calls
 * such as ShowDialog(owner) can parent to it.
 */
using System;
using System.Windows.Forms;

namespace CopyBom
{
    /// <summary>
    /// 把NX主窗口句柄包装为对话框的父窗口
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr hwnd;

        public WindowWrapper(IntPtr handle)
        {
            hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return hwnd; }
        }
    }
}
