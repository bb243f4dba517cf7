/*
 * Lists and then drops the work part's history by editing its native in-memory structures through
 * raw pointers. Each record is printed with its program name, then every program node loses its
 * record list and the head list is emptied.
 */
using System;
using System.Runtime.InteropServices;
using NXOpen;

public partial class Program
{
    /// <summary>
    /// 删除工作部件的历史记录：根对象的第一个字段是历史链表（程序节点，每个带其记录链表）
    /// </summary>
    public unsafe void delHistory()
    {
        Part wpart = theSession.Parts.Work;
        if (wpart == null)
            return;
        Anode** history = (Anode**)OM_ask_root_object(TAG_ask_pointer_of_tag(wpart.Tag));
        if (*history == null)
            return;
        for (Anode* a = *history; a != null; a = a->next)
        {
            string program = nxString(a->program);
            for (Bnode* b = a->child; b != null; b = b->next)
                Bom2.BomMessage.printMessage(program + "\t" + nxString(b->username) + "\t" + b->version);
            a->child = null;
        }
        *history = null;
        // An empty history returns earlier and leaves the part unmarked.
        PART_set_modified(wpart.Tag);
    }

    private static unsafe string nxString(Nxstring* s)
    {
        return Marshal.PtrToStringAnsi((IntPtr)(&s->c1));
    }
}
