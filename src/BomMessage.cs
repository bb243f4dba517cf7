/*
 * Wraps NX output for the rest of the plug-in: text lines go to the session's listing window,
 * which is opened on demand, and short notices go to modal NX message boxes titled as a prompt or
 * an error.
 */
using NXOpen;

namespace Bom2
{
    /// <summary>
    /// NX的信息窗口和消息框
    /// </summary>
    public class BomMessage
    {
        public static void init()
        {
            ListingWindow lw = Session.GetSession().ListingWindow;
            if (!lw.IsOpen)
                lw.Open();
        }

        public static void printMessage(string msg)
        {
            init();
            Session.GetSession().ListingWindow.WriteLine(msg);
        }

        public static void messageBox(string msg)
        {
            UI.GetUI().NXMessageBox.Show("提示", NXMessageBox.DialogType.Information, msg);
        }

        public static void errorBox(string msg)
        {
            UI.GetUI().NXMessageBox.Show("错误", NXMessageBox.DialogType.Error, msg);
        }
    }
}
