/*
 * An NX add-in whose Main runs one of many drafting and assembly tools, chosen by the first
 * argument, against the live session. Main first closes a loaded copy of the tool's own database
 * part and compares its description with the assembly version; on a mismatch it stops, and
 * GetUnloadOption later runs an update script and unloads the library. The BOM tools recurse
 * through the work assembly with getChild, tallying fastener counts in static counters that
 * CopyBom resets before the walk and turns into extra clipboard lines after it. DJ01 stores a
 * transform in the static mtx01, which askBoundingBox needs before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using NXOpen;
using NXOpen.UF;
using NXOpen.Assemblies;
using NXOpen.Drawings;
using NXOpen.Utilities;
using System.Runtime.InteropServices;
using System.Reflection;
using CopyBom;

public partial class Program
{
    /// <summary>
    /// Session handles shared by every static and instance method; the constructor fills them, and
    /// they stay null if NX throws there.
    /// </summary>
    public static Session theSession;
    public static UFSession theUfSession;
    /// <summary>
    /// Single instance made by Main or Startup and reused on later calls while the library stays
    /// loaded.
    /// </summary>
    public static Program theProgram;
    public bool isDisposeCalled;
    /// <summary>
    /// Counters filled by getChild while CopyBom walks the assembly; they are static, so CopyBom
    /// must zero them before each run or totals from an earlier run would carry over.
    /// </summary>
    private static int n_751A238;
    private static int n_584B248;
    private static int n_js1A921078;
    /// <summary>
    /// Sum of hole counts from getYoukuangHoles over parts whose names match, each multiplied by
    /// that part's quantity.
    /// </summary>
    private static int n_youkuangHoles;
    /// <summary>
    /// Latches true when any getYoukuangHoles call finds no holes; from then on that method returns
    /// 0, and CopyBom writes a fixed screw quantity instead of the counted one.
    /// </summary>
    private static bool isBadYoukuang;
    private static bool isYouxiangPengQi;
    /// <summary>
    /// Hole total for parts named with the cover-plate name, counted only when the parent
    /// assembly's number starts with 872 or L872.
    /// </summary>
    private static int n_HMJSGBK;

    /// <summary>
    /// Native entry points bound by their exported symbol names with the stdcall convention;
    /// setHt7PartType calls UGMGR__set_read_only_part_attr.
    /// </summary>
    [DllImport("libugmr.dll", EntryPoint = "?UGMGR__set_read_only_part_attr@@YAXIPEBD0@Z", CallingConvention = CallingConvention.StdCall)]
    private static extern void UGMGR__set_read_only_part_attr(Tag tag, string attrName, string value);
    [DllImport("libpart.dll", EntryPoint = "?PART_set_transient_mod@@YA_NI@Z", CallingConvention = CallingConvention.StdCall)]
    private static extern bool PART_set_transient_mod(Tag tag);
    [DllImport("libpart.dll", EntryPoint = "?PART_clear_transient_mod@@YA_NI@Z", CallingConvention = CallingConvention.StdCall)]
    private static extern void PART_clear_transient_mod(Tag tag);
    [DllImport("libpart.dll", EntryPoint = "?PART_ask_rm_part_of_part@@YAII@Z", CallingConvention = CallingConvention.StdCall)]
    private static extern Tag PART_ask_rm_part_of_part(Tag tag);
    [DllImport("libsyss.dll", EntryPoint = "?TAG_ask_pointer_of_tag@@YAPEAXI@Z", CallingConvention = CallingConvention.StdCall)]
    private static extern IntPtr TAG_ask_pointer_of_tag(Tag tag);
    [DllImport("libsyss.dll", EntryPoint = "?OM_ask_root_object@@YAPEAVRootObject@OM@UGS@@PEBX@Z", CallingConvention = CallingConvention.StdCall)]
    private static extern IntPtr OM_ask_root_object(IntPtr pointer);
    [DllImport("libdraw.dll", EntryPoint = "?DRAWINGS_set_delay_view_update@@YAX_N@Z", CallingConvention = CallingConvention.StdCall)]
    public static extern void DRAWINGS_set_delay_view_update(bool delay);
    [DllImport("libpart.dll", EntryPoint = "?PART_set_read_only@@YAXI@Z", CallingConvention = CallingConvention.StdCall)]
    public static extern void PART_set_read_only(Tag part_t);
    [DllImport("libpart.dll", EntryPoint = "?PART_clear_modified@@YAXI@Z", CallingConvention = CallingConvention.StdCall)]
    public static extern void PART_clear_modified(Tag part_t);
    [DllImport("libpart.dll", EntryPoint = "?PART_set_modified@@YAXI@Z", CallingConvention = CallingConvention.StdCall)]
    public static extern void PART_set_modified(Tag part_t);
    [DllImport("libpart.dll", EntryPoint = "?PART_set_modifiable@@YAXI@Z", CallingConvention = CallingConvention.StdCall)]
    public static extern void PART_set_modifiable(Tag part_t);

    /// <summary>
    /// Failures counted by replaceRef during one replaceYs run; replaceYs zeroes it before the
    /// constraint loop and reports it afterwards.
    /// </summary>
    int replaceYsErrors = 0;

    public Program()
    {
        try
        {
            theSession = Session.GetSession();
            theUfSession = UFSession.GetUFSession();
            isDisposeCalled = false;
        }
        catch (NXOpen.NXException ex)
        {
        }
    }
    /// <summary>
    /// Returns the DB_PART_NO attribute: an empty string when unset, the string value when it is a
    /// string, and otherwise the text form of the attribute info.
    /// </summary>
    private String getPartNo(NXObject part)
    {
        NXObject.AttributeInformation partInfo = part.GetUserAttribute("DB_PART_NO", NXObject.AttributeType.String, -1);
        if (partInfo.Unset)
            return "";
        else if (partInfo.Type == NXObject.AttributeType.String)
            return partInfo.StringValue;
        else
            return partInfo.ToString();
    }

    /// <summary>
    /// True for numbers of length 7 or 9 starting with "87" and for length 8 or 10 starting with
    /// "L87"; for example "871A123" and "L871A123" pass, while any "JS" number fails.
    /// </summary>
    private bool isJSID(string partno)
    {
        if ((partno.Length == 7 || partno.Length == 9) && partno.StartsWith("87"))
            return true;
        else if ((partno.Length == 8 || partno.Length == 10) && partno.StartsWith("L87"))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Counts the cylindrical faces of one component occurrence by radius: radius 16 (diameter 32)
    /// goes to count32 and radius 11 to count22, within 0.001.
    /// </summary>
    private void getAllFaces(NXOpen.Assemblies.Component cmp,out int count32,out int count22)
    {
        Tag faceTag = Tag.Null;
        UFAssem ufassm = theUfSession.Assem;
        int orient;
        int form;
        double[] v1 = new double[3];
        double[] v2 = new double[3];
        double[] box = new double[6];
        double rd1, rd2;
        count32 = 0;
        count22 = 0;
        while (true)
        {
            // Passing the previous tag returns the next entity in the part occurrence; Tag.Null
            // both starts the cycle and marks its end.
            faceTag = ufassm.CycleEntsInPartOcc(cmp.Tag, faceTag);
            if (faceTag == Tag.Null)
                break;
            NXOpen.TaggedObject obj = NXOpen.Utilities.NXObjectManager.Get(faceTag);
            if (obj is Face)
            {
                Face f = (Face)obj;
                if (f.SolidFaceType == NXOpen.Face.FaceType.Cylindrical)
                {
                    // For a cylindrical face, rd1 returned by AskFaceData is its radius.
                    theUfSession.Modl.AskFaceData(f.Tag, out form, v1, v2, box, out rd1, out rd2, out orient);
                    if (Math.Abs(rd1 - 16) < 0.001)
                        count32++;
                    else if (Math.Abs(rd1 - 11) < 0.001)
                        count22++;
                }
            }
        }
    }

    /// <summary>
    /// Builds a tab-separated multi-level BOM of the work assembly, appends computed fastener lines
    /// and puts the text on the clipboard. Any exception outside the base-bolt block is shown in an
    /// error box, and the clipboard is then left unchanged.
    /// </summary>
    public void CopyBom()
    {
        // All the static tallies are zeroed because getChild only adds to them.
        n_751A238 = 0;
        n_584B248 = 0;
        n_js1A921078 = 0;
        n_youkuangHoles = 0;
        isYouxiangPengQi = false;
        isBadYoukuang = false;
        n_HMJSGBK = 0;
        try
        {
            String bom = getChild(theSession.Parts.Work.ComponentAssembly.RootComponent);
            BomPart self = new BomPart(theSession.Parts.Work);
            // Each level starts with the parent part number and a column header, the same layout
            // getChild uses for nested sub-BOMs.
            bom = self.partNo + "\r\n子物料编码\t子物料名称\t数量\t图号/规格\r\n" + bom;
            BomPart root = new BomPart(theSession.Parts.Work);
            // Not anchored, so a match anywhere in the number counts: an optional L, then 87, then
            // 1 or 2, an uppercase letter and three digits, as in "872B001" or "L871A123".
            Regex re = new Regex(@"[L]?87[12][A-Z]\d{3}");
            try
            {
                // The base-bolt count runs only for a matching number whose name ends with that
                // fixed suffix; its own catch keeps a failure here from stopping the rest of the
                // BOM.
                if (re.IsMatch(root.partNo) && root.partName.EndsWith("机身底座"))
                {
                    NXOpen.Part part = theSession.Parts.Work;
                    List<int> l32 = new List<int>();
                    List<int> l22 = new List<int>();
                    int a32, a22;
                    // For each direct child, hole counts above zero are kept per child, so
                    // children without such holes add no entry.
                    NXOpen.Assemblies.Component[] roots = part.ComponentAssembly.RootComponent.GetChildren();
                    foreach (var item in roots)
                    {
                        getAllFaces(item,out a32,out a22);
                        if(a22 != 0)
                            l22.Add(a22);
                        if(a32 != 0)
                            l32.Add(a32);
                    }
                    if (root.partNo.StartsWith("872") || root.partNo.StartsWith("L872"))
                    {
                        l32.Sort();
                        // The two largest per-child counts are summed, e.g. counts 4, 8, 6 sort to
                        // 4, 6, 8 and give 14; with fewer than two entries the index is out of
                        // range and the catch below reports it.
                        int qty = l32[l32.Count - 1] + l32[l32.Count - 2];
                        bom += "\r\n200543\t内六角螺钉\t" + qty + "\tM30×75-10.9\r\n211010\t弹簧垫圈\t" + qty + "\t30\r\n210011\t平垫圈\t" + qty + "\t30";
                        Bom2.BomMessage.messageBox("机身底座M30螺栓数量：" + qty);
                    }
                    else
                    {
                        // Numbers starting with 871 or L871 use the radius-11 list and add four
                        // fastener lines instead of three.
                        l22.Sort();
                        int qty = l22[l22.Count - 1] + l22[l22.Count - 2];
                        bom += "\r\n200269\t内六角螺钉\t" + qty + "\tM20X80-10.9\r\n211007\t弹簧垫圈\t" + qty + "\t20\r\n210008\t平垫圈\t" + qty + "\t20\r\n220009\t六角螺母\t" + qty + "\t20";
                        Bom2.BomMessage.messageBox("机身底座M20螺栓数量：" + qty);
                    }
                    
                }
                    
            }
            catch (Exception ex)
            {
                Bom2.BomMessage.errorBox("底座数螺钉错误\r\n" + ex.Message);
            }
            

            // With a bad frame, a fixed quantity of 42 is written and the user is told to count by
            // hand; otherwise a line appears only when holes were found.
            if (isBadYoukuang)
            {
                bom+= "\r\n200012\t球头内六角螺钉\t42\tM6×16\t用于油箱盖板";
                Bom2.BomMessage.printMessage("油箱盖板螺钉数量自己数！");
            }
            else if(n_youkuangHoles != 0)
            {
                bom += "\r\n200012\t球头内六角螺钉\t"+n_youkuangHoles+"\tM6×16\t用于油箱盖板";
            }
            n_js1A921078 = 0;
            if (n_751A238 > 0 && n_js1A921078 == 0)
            {
                bom = bom + "\r\n202A003\t内六角沉头螺钉\t" + n_751A238 + "\tM6×16\t用于活络角铁";
            }else if (n_751A238 == 0 && n_js1A921078 > 0)
            {
                bom = bom + "\r\n202A003\t内六角沉头螺钉\t" + n_751A238 + "\tM6×16\t用于坦克链安装板";
            }else if (n_751A238 > 0 && n_js1A921078 > 0)
            {
                bom = bom + "\r\n202A003\t内六角沉头螺钉\t" + (n_751A238 + n_js1A921078) + "\tM6×16\t用于活络角铁、坦克链安装板";
            }
            // Each counted bracket part adds two bolts, two flat washers and two spring washers,
            // e.g. 3 brackets give 6 of each.
            if (n_584B248 > 0)
            {
                bom = bom + "\r\n200246\t内六角螺钉(10.9)\t" + n_584B248 * 2 + "\tM16×40-10.9\t配电箱支架" +
                    "\r\n210007\t平垫圈\t" + n_584B248 * 2 + "\t16（φ30×φ17×3）\t配电箱支架" +
                    "\r\n211005\t弹簧垫圈\t" + n_584B248 * 2 + "\t16\t配电箱支架";
            }
            if(n_HMJSGBK > 0)
            {
                bom += "\r\n205003\t六角头螺栓\t" + n_HMJSGBK + "\tM8×20-8.8\t盖板";
            }
            // The clipboard is cleared before setting so no older content stays if SetText fails.
            Clipboard.Clear();
            Clipboard.SetText(bom);
            Bom2.BomMessage.messageBox("复制成功，如果TC中图号被更改需要关闭装配图再打开。\r\n只会展开JS和8开头的零件！\r\n坦克链安装板螺栓不计算，如有需要自行添加！");
        }
        catch (Exception ex)
        {
            Bom2.BomMessage.errorBox(ex.Message);
        }
    }


    /// <summary>
    /// Recursively lists one assembly level: children are merged by prototype part, each line shows
    /// number, name, count and drawing number, and lines are sorted as strings. Sub-BOMs of
    /// expandable children are appended after this level's lines. Returns "" for a null root or a
    /// level with no countable children.
    /// </summary>
    public string getChild(NXOpen.Assemblies.Component root)
    {
        String bom = "";
        String js = "";

        if (root == null)
            return "";

        // Keyed by prototype tag, so several instances of the same part become one line whose
        // count is raised by addOne.
        Dictionary<Tag,BomPart> mParts = new Dictionary<Tag,BomPart>();
        foreach (NXOpen.Assemblies.Component c in root.GetChildren())
        {
            try
            {
                // Blanked or suppressed children are reported and left out of the BOM entirely,
                // including their own children.
                if (c.IsBlanked || c.IsSuppressed)
                {
                    Bom2.BomMessage.printMessage(c.Name+ "被隐藏或抑制,不会被计算在内!");
                    continue;
                }
                NXOpen.Part part = (Part)c.Prototype;
                // A repeated prototype only gets its count raised; its subtree is expanded only
                // from the first instance met.
                if (mParts.ContainsKey(part.Tag))
                    mParts[part.Tag].addOne();
                else
                {
                    BomPart bomPart = new BomPart(part);
                    mParts.Add(part.Tag, bomPart);
                    // Parts whose numbers do not start with 8, L8 or JS are listed but not
                    // expanded; the check runs after Add so they still appear on this level.
                    if (!bomPart.partNo.StartsWith("8") && !bomPart.partNo.StartsWith("L8") && !bomPart.partNo.StartsWith("JS"))
                        continue;
                    String j = getChild(c);
                    if (j != "")
                    {
                        // The nested block uses "\n" before its header, while lines inside a block
                        // end in "\r\n".
                        js = js + "\n" + bomPart.partNo + "\r\n子物料编码\t子物料名称\t数量\t图号/规格\r\n" + j;
                        if (bomPart.partName == "油箱" && bomPart.graphNo.StartsWith("JU1"))
                            isYouxiangPengQi = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Bom2.BomMessage.printMessage(ex.Message);
            }
        }
        List<string> li = new List<string>();
        bool isTijiao = false;
        // Read from the parent component; an 872 or L872 number turns on cover-plate hole counting
        // for this level only.
        string rootPartNo = root.GetUserAttributeAsString("DB_PART_NO", NXObject.AttributeType.String, -1);
        if (rootPartNo.StartsWith("872") || rootPartNo.StartsWith("L872"))
            isTijiao = true;
        // The else-if order matters: a part whose number matches an earlier prefix is never
        // checked by the name tests below it.
        foreach (BomPart bomPart in mParts.Values)
        {
            if (bomPart.partNo.StartsWith("751A238") || bomPart.partNo.StartsWith("751A202"))
                n_751A238 += bomPart.count;
            else if (bomPart.partNo.StartsWith("584B248") || bomPart.partNo.StartsWith("JS1A920031"))
                n_584B248 += bomPart.count;
            else if(bomPart.partNo.StartsWith("JS1A921078"))
                n_js1A921078 += bomPart.count;
            else if (bomPart.partName.Contains("油框") || bomPart.partName.Contains("框架"))
                n_youkuangHoles += getYoukuangHoles(bomPart.thePart) * bomPart.count;
            else if (isTijiao && bomPart.partName.Contains("盖板"))
                n_HMJSGBK += getYoukuangHoles(bomPart.thePart) * bomPart.count;

            li.Add(bomPart.partNo + '\t' + bomPart.partName + '\t' + bomPart.count + '\t' + bomPart.graphNo + "\r\n");
        }
        // Sorting the finished lines orders them by part number, since each line begins with it.
        li.Sort();
        foreach (String str in li)
        {
            bom = bom + str;
        }
        // This level's lines come first, then all nested sub-BOM blocks in the order their
        // children were found.
        return bom + js;
    }

    //读取油框上的孔数量
    public int getYoukuangHoles(Part part)
    {
        int ret = 0;
        // Once a bad frame has been seen, every later call returns 0 without scanning.
        if (isBadYoukuang)
            return 0;
        foreach (NXOpen.Body body in part.Bodies)
        {
            foreach (NXOpen.Face face in body.GetFaces())
            {
                // A cylindrical face bounded by exactly two edges counts as one hole, as for a
                // simple through hole with one circle at each end.
                if (face.SolidFaceType == Face.FaceType.Cylindrical && face.GetEdges().Length == 2)
                    ret++;
            }
        }
        // Finding no holes in a part sets the shared flag that CopyBom checks.
        if (ret == 0)
            isBadYoukuang = true;
        return ret;
    }

    /// <summary>
    /// Copies the DB_PART_NO of the selected components, one per line, to the clipboard, falling
    /// back to the work part's number when no component with a string number is selected.
    /// </summary>
    public void CopyId()
    {
        try
        {
            // A HashSet drops duplicate numbers when several instances of one part are selected.
            HashSet<string> li = new HashSet<string>();
            string str = "";
            UI theUI = UI.GetUI();
            int num_selected = theUI.SelectionManager.GetNumSelectedObjects();
            if (num_selected != 0)
            {
                for (int i = 0; i < num_selected; i++)
                {
                    NXOpen.TaggedObject to = theUI.SelectionManager.GetSelectedTaggedObject(i);
                    if (to is NXOpen.Assemblies.Component)
                    {
                        NXOpen.Assemblies.Component com = (NXOpen.Assemblies.Component)to;
                        NXOpen.Part p = (NXOpen.Part)com.Prototype;
                        NXObject.AttributeInformation att = p.GetUserAttribute("DB_PART_NO", NXObject.AttributeType.String, -1);
                        // Only string-typed attributes are taken; components with another type or
                        // no number are skipped silently.
                        if (att.Type == NXObject.AttributeType.String)
                            li.Add(att.StringValue);
                    }
                }

            }
            if (li.Count == 0)
                li.Add(this.getPartNo(Program.theSession.Parts.Work));

            foreach (string s in li)
            {
                str = str + s + "\r\n";
            }
            if (str != "")
            {
                Clipboard.Clear();
                // The trailing "\r\n" of the last entry is cut off before copying.
                Clipboard.SetText(str.Substring(0, str.Length - 2));
            }
        }
        catch (Exception ex)
        {
            Bom2.BomMessage.errorBox(ex.Message);
        }

    }

    /// <summary>
    /// Imports the title-block pattern that matches the current sheet's size and writes the first
    /// view's scale as an "n:m" note at a fixed spot for that size. Both steps sit under one
    /// visible undo mark, and a failure in the import does not stop the scale note.
    /// </summary>
    public void insertTukuang()
    {
        String s;
        Point3d p;
        DrawingSheet dws = Program.theSession.Parts.Work.DrawingSheets.CurrentDrawingSheet;
        if (dws == null)
        {
            Bom2.BomMessage.messageBox("请切换到图纸");
        }
        else
        {
            // Sheet length is matched to standard sizes within 2 units; for example 420 or 421.5
            // selects A3 and its note position, and a length matching none of them ends the method
            // before any undo mark is set.
            double x = dws.Length;
            if (Math.Abs(x - 210) < 2)
            {
                s = "A4";
                p = new Point3d(147.8, 18.5, 0);
            }
            else if (Math.Abs(x - 420) < 2)
            {
                s = "A3";
                p = new Point3d(348.5, 14, 0);
            }
            else if (Math.Abs(x - 594) < 2)
            {
                s = "A2";
                p = new Point3d(536, 14, 0);
            }
            else if ((Math.Abs(x - 841) < 2))
            {
                s = "A1";
                p = new Point3d(783.5, 14, 0);
            }
            else if ((Math.Abs(x - 1189) < 2))
            {
                s = "A0";
                p = new Point3d(1132, 14, 0);
            }
            else
            {
                Bom2.BomMessage.messageBox("图纸尺寸有误");
                return;
            }

            // The undo mark is set before both edits, so one undo removes the pattern and the note
            // together.
            NXOpen.Session.UndoMarkId markId1 = Program.theSession.SetUndoMark(NXOpen.Session.MarkVisibility.Visible, "插入图框");
            try
            {
                UFPatt patt = UFSession.GetUFSession().Patt;
                double[] ps = { 1.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 1.0 };
                Tag obj;
                // The pattern name is built from the size string, e.g. "PSmall-A3", and placed
                // with the fixed transform array ps.
                patt.Import("%UGMGR=V3.2 PN=PSmall-" + s + " PRN=A AT=\"UG master part file\"", "", 1, ps, out obj);
            }
            catch (Exception ex)
            {
                Bom2.BomMessage.messageBox(ex.Message);
            }

            try
            {
                // Only the first drafting view's scale is used; with no views the scale stays 0
                // and the range check below rejects it.
                DraftingView[] views = Program.theSession.Parts.Work.DrawingSheets.CurrentDrawingSheet.GetDraftingViews();
                double scale = 0;
                int n = 0, m = 0;
                if (views.Length > 0)
                {
                    Tag as1;
                    theUfSession.Draw.AskViewScale(views[0].Tag, out as1, out scale);
                }
                if (scale >= 0.01 && scale <= 100)
                {
                    // Finds the smallest multiplier i from 1 to 100 that turns the scale into a
                    // whole number within 0.005: scale 0.4 fails for i = 1 to 4 and gives 2.0 at i
                    // = 5, so the note reads "2:5"; scale 2 gives "2:1" at once.
                    for (int i = 1; i <= 100; ++i)
                    {
                        double t = i * scale;
                        if (Math.Abs(t - (int)(t + 0.005)) < 0.005)
                        {
                            n = (int)(t + 0.005);
                            m = i;
                            break;
                        }
                    }
                    // n stays 0 when no multiplier up to 100 yields a whole number, and the user
                    // is asked to type the scale.
                    if (n == 0)
                    {
                        MessageBox.Show("比例有问题，请自行输入");
                    }
                    else
                    {
                        NXOpen.Annotations.DraftingNoteBuilder dnBuilder1 = Program.theSession.Parts.Work.Annotations.CreateDraftingNoteBuilder(null);
                        dnBuilder1.Origin.Anchor = NXOpen.Annotations.OriginBuilder.AlignmentPosition.MidCenter;
                        dnBuilder1.Origin.Origin.SetValue(null, null, p);
                        // The note is centred on the point chosen for the sheet size and uses a
                        // 0.5 text aspect ratio.
                        dnBuilder1.Text.TextBlock.SetText(new string[1] { "" + n + ":" + m });
                        dnBuilder1.Style.LetteringStyle.GeneralTextAspectRatio = 0.5;
                        dnBuilder1.Commit();
                        dnBuilder1.Destroy();
                    }
                }
                else
                {
                    MessageBox.Show("比例应在100:1~1:100之间，请自行输入");
                }
            }
            catch (Exception ex)
            {
                Bom2.BomMessage.messageBox(ex.Message);
            }
        }
    }
    /// <summary>
    /// Opens the save-as dialog with the parts to save and a machine number found from the work
    /// part or from the parents of the first selected component.
    /// </summary>
    public void saveas()
    {
        saveasDialog dlg = new saveasDialog();
        String jsID = null;
        Dictionary<Tag, BomPart> li = new Dictionary<Tag,BomPart>();
        NXObject wpart = Program.theSession.Parts.Work;
        if (wpart != null)
        {
            // The work part's own number is used when it starts with L87, 87 or JS, compared in
            // upper case.
            string dbNo = getPartNo(wpart).ToUpper();
            if (dbNo.StartsWith("L87") || dbNo.StartsWith("87") || dbNo.StartsWith("JS"))
                jsID =dbNo;
        }

        UI theUI = UI.GetUI();
        int num_selected = theUI.SelectionManager.GetNumSelectedObjects();
        if (num_selected > 0)
        {
            for (int i = 0; i < num_selected; i++)
            {
                NXOpen.TaggedObject to = theUI.SelectionManager.GetSelectedTaggedObject(i);
                if (to is NXOpen.Assemblies.Component)
                {
                    // Selections are merged by prototype tag, so several instances of one part
                    // produce one dialog entry.
                    if (li.ContainsKey(((NXOpen.Assemblies.Component)to).Prototype.Tag))
                    {
                        continue;
                    }
                    li.Add(((NXOpen.Assemblies.Component)to).Prototype.Tag, new BomPart((NXOpen.Assemblies.Component)to));
                    // Parent search runs only when the first selected object is a component and no
                    // number came from the work part; it walks upward and stops at the first
                    // parent accepted by isJSID.
                    if (jsID == null && i == 0)//右键选中的零件，寻找上层父结构上层
                    {
                        NXOpen.Assemblies.Component com2 = ((NXOpen.Assemblies.Component)to).Parent;
                        while (com2 != null)
                        {
                            string no = getPartNo(com2).ToUpper(); //获取零件部件号
                            if (this.isJSID(no))
                            {
                                jsID = no;
                                break;
                            }
                            com2 = com2.Parent;
                        }
                    }
                }
            }

            
        }
        else
        {
            // With nothing selected, the work part is the only entry, stored under Tag.Null.
            li.Add(Tag.Null, new BomPart(Program.theSession.Parts.Work));
        }
        dlg.setJSid(jsID);
        foreach (BomPart bp in li.Values)
        {
            dlg.addPart(bp);
        }
        // Shown modally, owned by the NX main window through WindowWrapper.
        dlg.ShowDialog(new WindowWrapper(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle));
    }
    /// <summary>
    /// Orientation built by DJ01 and read by askBoundingBox; it stays null until DJ01 has run.
    /// </summary>
    private static double[] mtx01 = null;
    /// <summary>
    /// Box with s as the lower corner and b as the upper one; the size properties assume sort has
    /// been called so each axis is in order.
    /// </summary>
    class BoundBox
    {
        public double[] s;//最左下角
        public double[] b;//最右上角
        public double LENGTH { get { return b[0] - s[0]; } }
        public double WIDTH { get { return b[1] - s[1]; } }
        public double HEIGHT { get { return b[2] - s[2]; } }
        public BoundBox()
        {
            s = new double[3];
            b = new double[3];
        }
        static void swap(ref double A, ref double B)
        {
            double t = A; A = B; B = t;
        }
        /// <summary>
        /// Swaps each axis pair independently, needed after both corners are transformed because a
        /// rotation can make s larger than b on some axes.
        /// </summary>
        public void sort()
        {
            if (s[0] > b[0]) swap(ref s[0], ref b[0]);
            if (s[1] > b[1]) swap(ref s[1], ref b[1]);
            if (s[2] > b[2]) swap(ref s[2], ref b[2]);
        }
    }
    /// <summary>
    /// Moves assembly constraints from one selected component's top-level assembly to the other's,
    /// in the direction chosen in a dialog. The first two selected components are used, each is
    /// walked up to its ancestor directly under the work root, and every constraint reference whose
    /// movable object is one of those ancestors is handed to replaceRef.
    /// </summary>
    public void replaceYs()
    {
        UI theUI = UI.GetUI();
        int num_selected = theUI.SelectionManager.GetNumSelectedObjects();
        Component com1 = null;
        Component com2 = null;
        int count = 0;
        // At least two objects must be selected, and only the first two that are components are
        // taken; other selected objects are skipped.
        if (num_selected > 1)
        {
            for (int i = 0; i < num_selected; i++)
            {
                NXOpen.TaggedObject to = theUI.SelectionManager.GetSelectedTaggedObject(i);
                if (to is NXOpen.Assemblies.Component)
                {
                    if (count == 0)
                    {
                        com1 = (NXOpen.Assemblies.Component)to;
                        count++;
                    }
                    else if (count == 1)
                    {
                        com2 = (NXOpen.Assemblies.Component)to;
                        count++;
                        break;
                    }
                }
            }
        }
        if (count != 2)
        {
            Bom2.BomMessage.messageBox("请选择两个组件");
            return;
        }
        //找到第一个不是子装配的父装配
        Component comp2 = com1;
        Component comp3 = com2;
        Component rootcmp = theSession.Parts.Work.ComponentAssembly.RootComponent;
        // Climbs until the owner is the root, so a component already directly under the root stays
        // as it is.
        while (comp2.OwningComponent != rootcmp)
        {
            comp2 = comp2.OwningComponent;
        }
        while (comp3.OwningComponent != rootcmp)
        {
            comp3 = comp3.OwningComponent;
        }
        //弹出框让用户选择替换方向
        int type = new YsReplace().selectReplaceType(comp2.DisplayName,comp3.DisplayName);
        //替换
        Session.UndoMarkId undoMark = theSession.SetUndoMark(Session.MarkVisibility.Visible, "替换约束");
        // Updates are locked while constraints are edited and the earlier lock state is restored
        // at the end.
        Update thisUpdate = theSession.UpdateManager;
        bool wasLocked = thisUpdate.GetUpdateLock();
        thisUpdate.SetUpdateLock(true);
        replaceYsErrors = 0;
        //取当前工作部件，读取部件的约束处理器，循每个约束，取约束的引用，判断引用的组件是否是计划替换的组件，并替换成另一个组件
        int count1 = 0;
        foreach (NXOpen.Positioning.Constraint con in theSession.Parts.Work.ComponentAssembly.Positioner.Constraints)
        {
            var cons = con.GetReferences();
            foreach(var conRef in cons)
            {
                // type is a bit set: bit 1 moves references on com1's top-level ancestor to
                // com2's, bit 2 the reverse, and with both bits set both directions run in one
                // pass.
                if ((type & 1) == 1 && conRef.GetMovableObject() == comp2)
                {
                    replaceRef(con, conRef, com1, comp3, com2);
                    count1++;
                }
                else if ((type & 2) == 2 && conRef.GetMovableObject() == comp3)
                {
                    replaceRef(con, conRef, com2, comp2, com1);
                    count1++;
                }
            }
        }
        // count1 counts replaceRef calls, including those that then failed and raised
        // replaceYsErrors.
        Bom2.BomMessage.printMessage(string.Format("共替换约束{0}次",count1));
        if (this.replaceYsErrors != 0)
            Bom2.BomMessage.messageBox(replaceYsErrors.ToString() + "处约束没替换！！！");
        thisUpdate.SetUpdateLock(wasLocked);
    }
    /// <summary>
    /// Re-points one constraint reference from geometry under comp1 to the matching geometry under
    /// comp2, with root2 as the new movable object. When the geometry is comp1 itself it swaps in
    /// comp2 directly; otherwise it records the instance path from comp1 down to the geometry and
    /// replays it under comp2. Any failure to rebuild the path or edit the constraint adds one to
    /// replaceYsErrors.
    /// </summary>
    private void replaceRef(NXOpen.Positioning.Constraint con, NXOpen.Positioning.ConstraintReference conRef, NXOpen.Assemblies.Component comp1, NXOpen.Assemblies.Component root2 ,NXOpen.Assemblies.Component comp2)
    {
        Stack<Tag> li = new Stack<Tag>();
        NXObject geo = conRef.GetGeometry();
        if (geo == null)
            return;
            
        // The axis and port-rotate settings of the old reference are carried over unchanged.
        if (geo.Tag == comp1.Tag)//说明引用的几何体正是替换掉的组件，那么就直接替换
        {
            bool isVec = conRef.GetUsesGeometryAxis();
            bool isPort = conRef.GetUsePortRotate();
            try
            {
                con.EditConstraintReference(conRef, root2, comp2, isVec, false, isPort);
            }
            catch (Exception ex)
            {
                replaceYsErrors++;
            }
        }
        else
        {

            // Starts from the component that directly holds the geometry; if that component is
            // comp1, the stack stays empty and the geometry is looked up in comp2 itself.
            Tag tmptag = geo.Tag;
            Tag cmp = Tag.Null;
            theUfSession.Assem.AskParentComponent(tmptag, out cmp);
            tmptag = cmp;
            
            //第一步，先取出引用几何体距离顶层的Component，以栈的方式保存下来
            while (cmp != comp1.Tag)
            {
                try
                {
                    // Each step pushes the instance of the current occurrence and moves up one
                    // level, so the instance just under comp1 is pushed last and popped first.
                    theUfSession.Assem.AskParentComponent(tmptag, out cmp);
                    Tag p = theUfSession.Assem.AskInstOfPartOcc(tmptag);
                    li.Push(p);
                    tmptag = cmp;
                }
                catch (Exception ex)
                {
                    // The walk passed the top without meeting comp1: the geometry lies outside it.
                    replaceYsErrors++;
                    return;
                }
            }
            //获取引用件在嵌套内的Prototype
            NXObject cmprototypegeo = conRef.GetPrototypeGeometry();

            //第二步，从第二个零件开始往下还原
            tmptag = comp2.Tag;
            while (li.Count != 0)
            {
                Tag p = li.Pop();
                // Tag.Null here means comp2's structure has no matching instance at this level, so
                // the reference is left unchanged.
                tmptag = theUfSession.Assem.AskPartOccOfInst(tmptag,p);
                if(tmptag == Tag.Null)
                {
                    
                    replaceYsErrors++;
                    return;
                }
            }
            // The tag is converted to a Component so the prototype geometry can be found in it.
            NXOpen.Assemblies.Component com = (NXOpen.Assemblies.Component)(NXObjectManager.GetObjectFromUInt((uint)tmptag));
            NXObject fgeo = com.FindOccurrence(cmprototypegeo);
            // When the rebuilt component has no occurrence of that geometry, the reference is left
            // unchanged and no error is counted.
            if (fgeo == null)
                return;
            bool isVec2 = conRef.GetUsesGeometryAxis();
            bool isPort2 = conRef.GetUsePortRotate();
            try
            {
                con.EditConstraintReference(conRef, root2, fgeo, isVec2, false, isPort2); 
            }
            catch (Exception ex)
            {
                replaceYsErrors++;
            }
        }
    }
    public void copyDetails()
    {
        new CopyBom.CopyDetals().startCopy();
    }

    /// <summary>
    /// Asks for a code prefix, trims it and prints the ID that NewID builds from it; a blank entry
    /// ends without output.
    /// </summary>
    public void newid()
    {
        //输入零件编码
        string startWith = NXOpenUI.NXInputBox.GetInputString("输入编码头","取新码").Trim();
        if(string.IsNullOrWhiteSpace(startWith))
        {
            return;
        }
        NewID nid = new NewID(startWith);
        Bom2.BomMessage.printMessage(nid.getID());
    }

    //删除版次标记
    public void delID()
    {
        // Removes revision symbols outside the kept revision window from the displayed sheet's
        // change table, moves the kept ones down by the number of freed rows, then deletes or
        // moves notes in the same band. All of it runs under one undo mark with updates locked,
        // and DoUpdate is applied at the end.
        List<Tag> todel = new List<Tag>();
        DrawingSheet dws = Program.theSession.Parts.Display.DrawingSheets.CurrentDrawingSheet;
        Session.UndoMarkId undoMark = Program.theSession.SetUndoMark(Session.MarkVisibility.Visible, "删除版本标记");
        Update thisUpdate = Program.theSession.UpdateManager;
        bool wasLocked = thisUpdate.GetUpdateLock();
        // The earlier lock state is kept so each path out of this method can restore it.
        thisUpdate.SetUpdateLock(true);
        double qidian = 0, shuipingqidian = 0;
        int maxhang = 0;
        if (dws == null)
        {
            Bom2.BomMessage.messageBox("请切换到图纸");
            thisUpdate.SetUpdateLock(wasLocked);
        }
        else
        {
            try
            {
                char dangqian = 'A';
                // The current revision is the first non-blank character of DB_PART_REV in upper
                // case, or 'A' when the attribute is blank or not a string.
                var att = Program.theSession.Parts.Display.GetUserAttribute("DB_PART_REV", NXObject.AttributeType.String, -1);
                if (att.Type == NXObject.AttributeType.String && att.StringValue.Trim() != "")
                    dangqian = att.StringValue.TrimStart().ToUpper()[0];
                // qidian is the X reference and shuipingqidian the Y reference of the table,
                // chosen by sheet length: below 211 they are 25 and 61; below 421, 226 and 56.5;
                // otherwise length minus 180 and 56.5, e.g. 661 for an 841 sheet.
                double len = dws.Length;
                if (len < 211)
                {
                    qidian = 25; shuipingqidian = 61;
                }
                else
                {
                    shuipingqidian = 56.5;
                    if (len < 421)
                        qidian = 226;
                    else
                        qidian = len - 180;
                }
                // One counter per letter A to Z, filled only from divided-square symbols.
                int[] counts = new int[26];
                UFSession ufSession = UFSession.GetUFSession();
                List<Tag> keepTags = new List<Tag>();
                foreach (NXOpen.Annotations.IdSymbol s in Program.theSession.Parts.Display.Annotations.IdSymbols)
                {

                    NXOpen.Annotations.IdSymbolBuilder idBuilder = Program.theSession.Parts.Display.Annotations.IdSymbols.CreateIdSymbolBuilder(s);
                    if (idBuilder.Type == NXOpen.Annotations.IdSymbolBuilder.SymbolTypes.DividedSquare)
                    {
                        // An empty upper text gives '\0', which fails the range check below, as do
                        // any characters outside A to Z.
                        char symbolLetter = idBuilder.UpperText.TrimStart().ToUpper().FirstOrDefault();
                        if (symbolLetter - 'A' >= 26 || symbolLetter < 'A')
                        {
                            idBuilder.Destroy();
                            continue;
                        }
                        counts[symbolLetter - 'A']++;
                        // Keeps the current letter and the two before it, but never A: with
                        // current 'E', C, D and E are kept and A, B and F onward are deleted.
                        if (symbolLetter > dangqian || symbolLetter < dangqian - 2 || symbolLetter == 'A')
                        {
                            todel.Add(s.Tag);
                            // The symbol counts as a table cell when X lies between qidian and
                            // qidian + 10 and Y between shuipingqidian − 21 and shuipingqidian.
                            if (Math.Abs(qidian + 5 - idBuilder.Origin.OriginPoint.X) < 5 && Math.Abs(shuipingqidian - 10.5 - idBuilder.Origin.OriginPoint.Y) < 10.5)
                            {
                                // Row number from the Y distance, cast to int before dividing by
                                // 7: with shuipingqidian 56.5, Y = 53 gives 3, Y = 46 gives 2, Y =
                                // 39 gives 1. maxhang keeps the highest row among deleted symbols.
                                int xiangdui = 3 - (int)(shuipingqidian - idBuilder.Origin.OriginPoint.Y) / 7;
                                if (xiangdui > maxhang)
                                    maxhang = xiangdui;
                            }
                        }
                        else
                        {
                            if (Math.Abs(qidian + 5 - idBuilder.Origin.OriginPoint.X) < 5 && Math.Abs(shuipingqidian - 10.5 - idBuilder.Origin.OriginPoint.Y) < 10.5)
                            {
                                keepTags.Add(s.Tag);
                            }
                        }
                    }
                    idBuilder.Destroy();
                }

                // Deletion waits until the loop ends so the IdSymbols collection is not changed
                // while it is being enumerated.
                foreach (Tag t in todel)

                {
                    ufSession.Obj.DeleteObject(t);
                }
                todel.Clear();

                foreach (Tag t in keepTags)

                {
                    double[] o = new double[3];
                    ufSession.Drf.AskOrigin(t, o);
                    // Kept table symbols drop by 7 units per freed row, so maxhang 2 moves each
                    // down 14.
                    o[1] -= 7 * maxhang;
                    ufSession.Drf.SetOrigin(t,o);
                }


                for (int ii = 0; ii < 26; ii++)
                {
                    if (counts[ii] > 0)
                    {
                        // Repeats the rule used for deletion so each letter's printed count is
                        // marked when its symbols were removed.
                        if (ii > dangqian - 'A' || ii < dangqian - 'A' - 2 || ii == 'A' - 'A')
                        {
                            Bom2.BomMessage.printMessage(string.Format("{0}共有{1}个（已删除）", ((char)('A' + ii)).ToString(), counts[ii]));
                        }
                        else
                        {
                            Bom2.BomMessage.printMessage(string.Format("{0}共有{1}个", ((char)('A' + ii)).ToString(), counts[ii]));
                        }
                    }

                }




            }
            catch { }

            //删除注释批号


            try
            {
                // Any exception in the symbol pass ends it silently; this note pass and the
                // update-lock restore still run.
                Tag note = Tag.Null;
                while (true)
                {
                    // Cycles every object in the sheet's view, starting from and ending at
                    // Tag.Null.
                    theUfSession.View.CycleObjects(dws.View.Tag, UFView.CycleObjectsEnum.AllObjects, ref note);
                    if (note == Tag.Null)
                    {
                        break;
                    }
                    int type, subtype;
                    theUfSession.Obj.AskTypeAndSubtype(note, out type, out subtype);
                    // Only objects of this type and subtype are handled, and they are cast to
                    // Note.
                    if (type == 25 && subtype == 1)
                    {
                        NXOpen.Annotations.Note n = (NXOpen.Annotations.Note)NXObjectManager.Get(note);
                        if (n.IsBlanked)
                        {
                            continue;
                        }
                        // The note band is wider than the symbol band: X from qidian to qidian +
                        // 80, same Y range, with inclusive bounds.
                        if (Math.Abs(qidian + 40 - n.AnnotationOrigin.X) <= 40 && Math.Abs(shuipingqidian - 10.5 - n.AnnotationOrigin.Y) <= 10.5)
                        {
                            // Row numbers use the same formula as the symbols; notes above the
                            // highest freed row move down by 7 per freed row, and the rest in the
                            // band are deleted.
                            int xiangdui = 3 - (int)(shuipingqidian - n.AnnotationOrigin.Y) / 7;
                            if (xiangdui > maxhang)

                            {
                                n.AnnotationOrigin = new Point3d(n.AnnotationOrigin.X, n.AnnotationOrigin.Y - 7 * maxhang, n.AnnotationOrigin.Z);

                            }
                            else
                                todel.Add(note);
                        }
                    }
                }
                foreach (Tag t in todel)
                {
                    theUfSession.Obj.DeleteObject(t);

                }
                todel.Clear();




            }
            catch { }

            // The lock is restored before DoUpdate so the update applies all edits made since the
            // undo mark.
            thisUpdate.SetUpdateLock(wasLocked);
            thisUpdate.DoUpdate(undoMark);
        }


    }

    public void saveCAD()
    {
    }

    /// <summary>
    /// Opens the modeless properties dialog, owned by NX when its main window handle is available,
    /// then fills it with the selected components' parts, merged by prototype, or with the work
    /// part when no component is selected.
    /// </summary>
    public void prop()
    {
        PropsDialog dlg = new PropsDialog();
        // A zero handle means no main window is known, so the dialog is shown unowned.
        IntPtr nxWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
        if (nxWindow == IntPtr.Zero)
            dlg.Show();
        else
            dlg.Show(new WindowWrapper(nxWindow));
        try
        {
            HashSet<Tag> tags = new HashSet<Tag>();
            bool hasCmp = false;
            UI theUI = UI.GetUI();
            int num_selected = theUI.SelectionManager.GetNumSelectedObjects();
            if (num_selected != 0)
            {
                for (int i = 0; i < num_selected; i++)
                {
                    NXOpen.TaggedObject to = theUI.SelectionManager.GetSelectedTaggedObject(i);
                    if (to is NXOpen.Assemblies.Component)
                    {
                        hasCmp = true;
                        NXOpen.Assemblies.Component com = (NXOpen.Assemblies.Component)to;
                        NXOpen.Part p = (NXOpen.Part)com.Prototype;
                        if (!tags.Contains(p.Tag))
                        {
                            tags.Add(p.Tag);
                            dlg.addPart(new PdiPart(com));
                        }
                    }
                }
            }
            // hasCmp is set by any selected component, even one whose part was already added.
            if (!hasCmp)
            {
                dlg.addPart(new PdiPart(theSession.Parts.Work));
            }
                tags.Clear();
                // Entries are sorted by number and all selected after every part has been added.
                dlg.sortByNo();
                dlg.selectAll();
        }
        catch (Exception ex)
        {
            Bom2.BomMessage.errorBox(ex.Message);
        }
    }

    public void fanyi()
    {
        translator.getAllLabels();
    }
    /// <summary>
    /// Removes a fixed list of string attributes from the part, with updates deferred; a null part
    /// is ignored, and an exception stops the remaining deletions without any report.
    /// </summary>
    public static void setHt7Part(Part part)
    {
        if (part == null)
            return;
        try
        {
            part.DeleteUserAttribute(NXObject.AttributeType.String, "CHECKER", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "CHECK DATE", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "DESIGN DATE", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "GRAPHNO", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "WEIGHT", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "STANDARD DATE", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "SAP DATE", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "PROCESS DATE", true, Update.Option.Later);
            part.DeleteUserAttribute(NXObject.AttributeType.String, "DCS_TYPE", true, Update.Option.Later);
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Sets the work part's DB_PART_TYPE to "Ht7_Part" through the native call, and only when it
    /// differs already.
    /// </summary>
    private void setHt7PartType()
    {
        Part wpart = Program.theSession.Parts.Work;

        if (wpart == null)
            return;

                if (wpart.GetUserAttributeAsString("DB_PART_TYPE", NXObject.AttributeType.String, -1) != "Ht7_Part")
                {
                    UGMGR__set_read_only_part_attr(wpart.Tag, "DB_PART_TYPE", "Ht7_Part");
                }
    }

    /// <summary>
    /// Measures the first solid body in a component in the frame given by mtx01, writing the
    /// corners into boundBox. If no solid body is found, boundBox is left unchanged; mtx01 must be
    /// set first, which DJ01 does.
    /// </summary>
    private void askBoundingBox(Component comp,ref BoundBox boundBox)
    {
        Tag sg = Tag.Null;
        double[] bound = null;
        while (true)
        {
            // Passing the last tag returns the next object in the component; Tag.Null starts and
            // ends the cycle.
            theUfSession.Assem.CycleObjsInComp(comp.Tag, ref sg);
            if (sg == Tag.Null)
                break;
            int type, subtype;
            theUfSession.Obj.AskTypeAndSubtype(sg, out type, out subtype);
            if (type == UFConstants.UF_solid_type && subtype == UFConstants.UF_solid_body_subtype)
            {
                bound = new double[6];
                UFSession.GetUFSession().Modl.AskBoundingBox(sg, bound);
                break;
            }
        }
        // AskBoundingBox returns the minimum corner in entries 0–2 and the maximum in 3–5, so the
        // first multiply reads the minimum corner directly from bound.
        if (bound != null)
        {
            boundBox.b[0] = bound[3];
            boundBox.b[1] = bound[4];
            boundBox.b[2] = bound[5];
            theUfSession.Mtx4.Vec3Multiply(bound, mtx01, boundBox.s);
            theUfSession.Mtx4.Vec3Multiply(boundBox.b, mtx01, boundBox.b);
            // Transforming can swap min and max on an axis, so sort puts each axis back in order.
            boundBox.sort();
        }
    }

    /// <summary>
    /// Finds the end plates, the mating plate and the 760A621-numbered plate among a machine's
    /// children, builds a frame from the latter's orientation, and prints three lengths measured in
    /// that frame. Shows a message and measures nothing when any of these is missing.
    /// </summary>
    private void DJ01(Component js)
    {
        Component qDub = null;
        Component hDub = null;
        Component dj = null;
        Component dj01 = null;
        Component dpdzj = null;
        bool hasYx = false;
        // The else-if order decides the role: the back/right plate names come first, then the
        // front plate, then the exact mating names, then any other end-plate name, which fills the
        // front slot and then the back slot if still empty.
        foreach (var p in js.GetChildren())
        {
            var name = p.GetUserAttributeAsString("DB_PART_NAME", NXObject.AttributeType.String, -1);
            if (name.Contains("后端板") || name.Contains("右端板"))
                hDub = p;
            else if (name.Contains("前端板"))
                qDub = p;
            else if (name == "对接端板")
            {
                dj = p;
            }
            else if (name == "对接板")
            {
                var no = p.GetUserAttributeAsString("DB_PART_NO", NXObject.AttributeType.String, -1);
                if (no.StartsWith("760A621"))//对接01对接板
                {
                    dj01 = p;
                }
                else
                    dj = p;
            }
            else if (name.Contains("端板"))
            {
                if (qDub == null)
                    qDub = p;
                else if (hDub == null)
                    hDub = p;
            }
            else if (name.Contains("配电箱支架"))
            {
                dpdzj = p;
            }
            else if (name.Contains("油箱"))
            {
                hasYx = true;
                // A tank child is searched one level deeper, and a back plate found there replaces
                // any back plate already set.
                foreach (var p2 in p.GetChildren())
                {
                    name = p2.GetUserAttributeAsString("DB_PART_NAME", NXObject.AttributeType.String, -1);
                    if (name.Contains("后端板"))
                        hDub = p2;
                }
            }

        }

        if (dj01 == null)
        {
            MessageBox.Show("未找到对接板760A621XA");
        }
        else if (hDub == null || qDub == null || dj == null)
            MessageBox.Show("未找到后端板、前端板或对接端板");
        else
        {
            Point3d pt3d = new Point3d();
            Matrix3x3 mtx = new Matrix3x3();
            // Only the plate's orientation is used; its position is read but not used.
            dj01.GetPosition(ref pt3d, ref mtx);

            double[] matrix1 = new double[9];
            matrix1[0] = mtx.Xx;
            matrix1[1] = mtx.Xy;
            matrix1[2] = mtx.Xz;
            matrix1[3] = mtx.Yx;
            matrix1[4] = mtx.Yy;
            matrix1[5] = mtx.Yz;
            matrix1[6] = mtx.Zx;
            matrix1[7] = mtx.Zy;
            matrix1[8] = mtx.Zz;

            // ws swaps the first two axes and flips the third; it is applied to the transposed
            // plate rotation, and the inverted 4×4 result becomes mtx01.
            double[] ws = { 0, 1, 0, 1, 0, 0, 0, 0, -1 };
            double[] matrix2 = new double[9];
            double[] mtx01_mtx = new double[16];
            mtx01 = new double[16];

            theUfSession.Mtx3.Transpose(matrix1, matrix1);
            theUfSession.Mtx3.Multiply(ws, matrix1, matrix2);
            theUfSession.Mtx3.Mtx4(matrix2, mtx01_mtx);
            theUfSession.Mtx4.Invert(mtx01_mtx, mtx01);

            BoundBox hdbox = new BoundBox(), qdbox = new BoundBox(), djbox = new BoundBox();
            askBoundingBox(hDub, ref hdbox);
            // The negated lower corner of the back plate becomes the translation, so the back
            // plate's lower corner sits at the origin for the measurements below.
            double[] tt = { -hdbox.s[0], -hdbox.s[1], -hdbox.s[2] };
            theUfSession.Mtx4.EditTranslation(mtx01, tt);
            // The back plate is measured again because the first measurement was taken before the
            // translation was set.
            askBoundingBox(hDub, ref hdbox);
            askBoundingBox(qDub, ref qdbox);
            askBoundingBox(dj, ref djbox);
            // JSL runs from the back plate's lower X to the front plate's upper X, JSW is the back
            // plate's Y size, and DJL is the gap from the front plate's upper X to the mating
            // plate's upper X.
            var JSL = qdbox.b[0] - hdbox.s[0];
            var JSW = hdbox.WIDTH;
            var DJL = djbox.b[0] - qdbox.b[0];
            Bom2.BomMessage.printMessage("JSL:" + JSL);
            Bom2.BomMessage.printMessage("JSW:" + JSW);
            Bom2.BomMessage.printMessage("DJL:" + DJL);
        }
    }
    private void printJsSizes()
    {
        Component rootcmp = theSession.Parts.Work.ComponentAssembly.RootComponent;
        var str = rootcmp.GetUserAttributeAsString("DB_PART_NO", NXObject.AttributeType.String, -1);
        // Runs DJ01 on the root only when the root's number contains "871".
        if (!str.Contains("871"))
            return;

        DJ01(rootcmp);
    }
    /// <summary>
    /// Toggles entries 105 and 106 of the layer state array in the work view, showing one and
    /// hiding the other, then applies the same choice to every drafting view on the current sheet.
    /// Does nothing without a work part or a current sheet.
    /// </summary>
    public static void lan()
    {
        bool isShow = true;
        Part wpart = theSession.Parts.Work;
        if (wpart == null)
            return;
        if (wpart.DrawingSheets.CurrentDrawingSheet == null)
            return;
        Layer.StateInfo[] states;
        wpart.Layers.GetVisibilitiesInView(wpart.Views.WorkView, out states);
        // The work view's state decides the direction; isShow carries that choice to each drafting
        // view so all views end up alike.
        if (states[105].State == Layer.State.Hidden)
        {
            states[105].State = Layer.State.Visible;
            states[106].State = Layer.State.Hidden;
            isShow = true;
        }
        else
        {
            states[105].State = Layer.State.Hidden;
            states[106].State = Layer.State.Visible;
            isShow = false;
        }
        wpart.Layers.SetObjectsVisibilityOnLayer(wpart.Views.WorkView, states,true);
        foreach (NXOpen.View v in wpart.DrawingSheets.CurrentDrawingSheet.GetDraftingViews())
        {
            wpart.Layers.GetVisibilitiesInView(v, out states);
            if (isShow)
            {
                states[105].State = Layer.State.Visible;
                states[106].State = Layer.State.Hidden;
            }
            else
            {
                states[105].State = Layer.State.Hidden;
                states[106].State = Layer.State.Visible;
            }
            wpart.Layers.SetObjectsVisibilityOnLayer(v, states,true);
        }
    }

    /// <summary>
    /// Shows the item dialog modally and prints each returned part's number and sizes; a null list
    /// means nothing to print.
    /// </summary>
    public void getSize()
    {
        InsertItemDialog dlg = new InsertItemDialog();
        dlg.ShowDialog();
        List<PdiPart> parts = dlg.getParts();
        if (parts == null)
            return;
        foreach (var p in parts)
        {
            Bom2.BomMessage.printMessage(p.partNo + '\t' + p.getSizes());
        }
    }

    /// <summary>
    /// Start dialog kept between calls, so a later call with an unknown argument reuses the same
    /// window.
    /// </summary>
    static CopyBom.StartDialog sd = null;
    /// <summary>
    /// Set by updateMyself when the stored version differs; GetUnloadOption reads it to decide
    /// whether to run the update and unload at once.
    /// </summary>
    static bool needToUnload = false;
    /// <summary>
    /// Once true, updateMyself returns false at once, so the version check and prompt happen at
    /// most once per load.
    /// </summary>
    static bool updateChecked = false;

    /// <summary>
    /// Entry point: ensures the single Program instance, handles the self-update check, then runs
    /// the command named by args[0], compared in upper case. With no arguments nothing runs; an
    /// unknown name opens the start dialog. Only NX exceptions are caught here.
    /// </summary>
    public static int Main(string[] args)
    {
        int retValue = 0;
        try
        {
            if (theProgram == null)
                theProgram = new Program();
            Bom2.BomMessage.init();
            Part dc = null;
            try
            {
                // The tool's own database part is closed when already loaded; FindObject throws
                // when it is not, and that is ignored.
                dc = (Part)theSession.Parts.FindObject("@DB/ZJFUGTOOL/A"); //读取全局开发文件
            }
            catch (Exception ex)
            {
            }
            if (dc != null)
                theUfSession.Part.Close(dc.Tag, 0, 1);
            // On a version mismatch, machines whose name contains "SOLDETO" may open the admin
            // dialog and keep the library loaded; all others see the stored description and return
            // without running the command.
            if (updateMyself())
            {
                //自动更新
                if (System.Environment.GetEnvironmentVariable("COMPUTERNAME").ToUpper().Contains("SOLDETO"))
                {
                    // Clearing needToUnload keeps the library loaded on these machines, and
                    // updateChecked stops the prompt from appearing again.
                    needToUnload = false;
                    updateChecked = true;
                    if (MessageBox.Show("是否复制到服务器！", "UG工具升级提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        theProgram.admin();
                        return 0;
                    }
                }
                else
                {
                    Tag readPartTag;
                    string partId, partDesc;
                    theUfSession.Ugmgr.AskPartTag("ZJFUGTOOL", out readPartTag);
                    theUfSession.Ugmgr.AskPartNameDesc(readPartTag, out partId, out partDesc);
                    MessageBox.Show("发现新版本，马上更新！请一分钟后再试！\n" + partDesc, "UG工具升级提示", MessageBoxButtons.OK);
                    return 0;
                }
            }

            if (args.Length != 0)
            {
                if (args[0].ToUpper().Equals("COPYID"))
                    theProgram.CopyId();
                else if (args[0].ToUpper().Equals("SAVEAS"))
                    theProgram.saveas();
                else if (args[0].ToUpper().Equals("TUKUANG"))
                    theProgram.insertTukuang();
                else if (args[0].ToUpper().Equals("NEWID"))
                    theProgram.newid();
                else if (args[0].ToUpper().Equals("DELIDS"))
                    theProgram.delID();
                else if (args[0].ToUpper().Equals("PROP"))
                    theProgram.prop();
                else if (args[0].ToUpper().Equals("FANYI"))
                    theProgram.fanyi();
                else if (args[0].ToUpper().Equals("COPYBOM"))
                    theProgram.CopyBom();
                else if (args[0].ToUpper().Equals("ATTR"))
                    theProgram.setHt7PartType();
                else if (args[0].ToUpper().Equals("TAG"))
                    theProgram.printJsSizes();
                else if (args[0].ToUpper().Equals("LAN"))
                    lan();
                else if (args[0].ToUpper().Equals("ADMIN"))
                    theProgram.admin();
                else if (args[0].ToUpper().Equals("HIST"))
                    theProgram.delHistory();
                else if (args[0].ToUpper().Equals("COPYDETAILS"))
                    theProgram.copyDetails();
                else
                {
                    // The start dialog is created on first need and then reused from the static
                    // field.
                    if (sd == null)
                        sd = new StartDialog();
                    sd.ShowDialog();
                }
            }
        }
        catch (NXOpen.NXException ex)
        {
        }
        return retValue;
    }

    private void admin()
    {
        adminDialog dlg = new adminDialog();
        dlg.ShowDialog();
    }

    /// <summary>
    /// Returns an already loaded part by name or opens it, then fully loads it if it is only partly
    /// loaded; returns null when opening throws.
    /// </summary>
    public static Part openPart(string name)
    {
        Part p = null;
        try
        {
            p = (Part)theSession.Parts.FindObject(name);
        }
        catch (Exception ex)
        {

        }
        PartLoadStatus loadStatus;
        try
        {
        // FindObject throws rather than returning null when the part is not loaded, and that is
        // caught above, leaving p null so it is opened here.
        if (p == null)
        {
            p = (Part)theSession.Parts.OpenBase(name, out loadStatus);
        }
        }
        catch (Exception ex)
        {
            return null;
        }
        if (p != null && !p.IsFullyLoaded)
            p.LoadFully();
        return p;
    }

    /// <summary>
    /// Compares the name stored on the "ZJFUGTOOL" database part with this assembly's version and
    /// records a mismatch in needToUnload. Returns false without checking when the check has
    /// already been done or the Teamcenter manager mode is inactive; lookup errors are printed and
    /// leave the flag as it was.
    /// </summary>
    private static bool updateMyself()
    {
        bool isUgmanagerActive = false;
        string me, desc;
        Tag readPartTag;
        if (updateChecked)
            return false;
        theUfSession.UF.IsUgmanagerActive(out isUgmanagerActive);
        if (!isUgmanagerActive)
            return false;
        desc = null;
        try
        {
            theUfSession.Ugmgr.AskPartTag("ZJFUGTOOL", out readPartTag);
            theUfSession.Ugmgr.AskPartNameDesc(readPartTag, out me, out desc);
            if (me != Assembly.GetExecutingAssembly().GetName().Version.ToString())
            {
                needToUnload = true;
            }
        }
        catch (Exception ex)
        {
            Bom2.BomMessage.printMessage(ex.Message);
        }
        return needToUnload;
    }

    public void Dispose()
    {
        try
        {
            if (!isDisposeCalled)
            {
                MessageBox.Show("Dispose");
            }
            isDisposeCalled = true;
        }
        catch (NXOpen.NXException ex)
        {
        }
    }
    /// <summary>
    /// Called by NX to ask when to unload the library. Without a pending update it returns
    /// AtTermination; otherwise it opens the tool part, renames its update.txt to update.bat in the
    /// export directory, runs it, unloads LibPdiZ.dll and returns Immediately. Any failure clears
    /// the flag and returns AtTermination.
    /// </summary>
    public static int GetUnloadOption(string arg)
    {
        if (!needToUnload)
        {
            return Convert.ToInt32(Session.LibraryUnloadOption.AtTermination);
        }
        try
        {
            // The work component and display part are saved first because displaying the tool part
            // replaces them; both are restored right after.
            Part dc = openPart("@DB/ZJFUGTOOL/A");
            Component cmp = theSession.Parts.WorkComponent;
            Part dsp = theSession.Parts.Display;
            PartLoadStatus loadStatus;
            theSession.Parts.SetDisplay(dc, false, false, out loadStatus);
            if (dsp != null)
                theSession.Parts.SetDisplay(dsp, false, false, out loadStatus);
            if (cmp != null)
                theSession.Parts.SetWorkComponent(cmp, out loadStatus);
            string readPath;
            // The script is looked for in the export directory NX gives for the tool part.
            theUfSession.Ugmgr.AskExportDirectory(dc.Tag, out readPath);
            string filePath = System.IO.Path.Combine(readPath, "update.txt");
            string filePath02 = System.IO.Path.Combine(readPath, "update.bat");
            if (File.Exists(filePath))
            {
                FileInfo fl = new FileInfo(filePath);
                // Renaming fails if update.bat already exists, and the catch then stops the
                // update.
                fl.MoveTo(filePath02);
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                p.StartInfo.FileName = filePath02;
                p.StartInfo.CreateNoWindow = false;
                p.Start();
            }
            // Unloading is requested after the script has started, so the script runs while the
            // library is being released.
            theUfSession.UF.UnloadLibrary("LibPdiZ.dll");
        }
        catch (Exception ex)
        {
            
            Bom2.BomMessage.printMessage(ex.Message);
            MessageBox.Show("更新失败!联系赵杰锋");
            needToUnload = false;
            return Convert.ToInt32(Session.LibraryUnloadOption.AtTermination);
        }

        return Convert.ToInt32(Session.LibraryUnloadOption.Immediately);
    }

    /// <summary>
    /// Creates the single instance when NX loads the library at startup; NX exceptions are ignored
    /// and 0 is always returned.
    /// </summary>
    public static int Startup()
    {
        int retValue = 0;
        try
        {
            theProgram = new Program();
        }
        catch (NXOpen.NXException ex)
        {
        }
        return retValue;
    }

    struct Anode
    {
        public unsafe int* U1;
        public unsafe int* U2;
        public unsafe int* U3;
        public unsafe Nxstring* program;
        public unsafe Anode* next;
        public unsafe Bnode* child;
    }

    struct Bnode
    {
        public unsafe int* U1;
        public unsafe int* U2;
        public unsafe int* U3;
        public unsafe Nxstring* username;
        public unsafe Bnode* next;
        public int gtime;
        public int U4;
        public int unkonw;
        public short version;
        public short machine;
    }

    struct Nxstring
    {
        public unsafe int* U1;
        public unsafe int* U2;
        public unsafe int* U3;
        public int U4;
        public byte c1;
        public byte c2;
        public byte c3;
        public byte c4;
    }
}
