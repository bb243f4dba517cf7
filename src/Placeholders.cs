namespace CopyBom
{
    public class StartDialog : System.Windows.Forms.Form { }
    public class InsertItemDialog : System.Windows.Forms.Form { public System.Collections.Generic.List<PdiPart> getParts() { return null; } }
    public class YsReplace { public int selectReplaceType(string a, string b) { return 0; } }
    public class ReplaceDialog { public delegate void replaceProc(string o, string n, string p, string s); public static void showReplace(replaceProc p) { } }
    public class JsPartNoDialog { public static void getPartNoProps(string t, string l1, ref string v1, string l2, ref string v2, string l3, ref string v3) { } }
}
