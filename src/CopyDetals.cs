/*
 * Builds a tab-separated parts list from the work part's direct assembly children and puts it on
 * the Windows clipboard. Occurrences are grouped by prototype part and counted. Each group is
 * described by a PdiPart made from its first occurrence, and rows are ordered by that PdiPart's
 * graph-number index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CopyBom
{
	/// <summary>
	/// 复制装配明细：图号、名称、数量、材料、单重、编码
	/// </summary>
	public class CopyDetals
	{
		public void startCopy()
		{
			NXOpen.Assemblies.Component root = Program.theSession.Parts.Work.ComponentAssembly.RootComponent;
			Dictionary<NXOpen.Tag, PdiPart> parts = new Dictionary<NXOpen.Tag, PdiPart>();
			Dictionary<NXOpen.Tag, int> counts = new Dictionary<NXOpen.Tag, int>();
			if (root != null)
			{
				foreach (NXOpen.Assemblies.Component c in root.GetChildren())
				{
					if (c.IsBlanked || c.IsSuppressed)
					{
						Bom2.BomMessage.printMessage(c.Name + "被隐藏或抑制,不会被计算在内!");
						continue;
					}
					NXOpen.Tag tag = c.Prototype.Tag;
					// Three visible occurrences of one part and one of another give two rows, with
					// counts 3 and 1.
					if (parts.ContainsKey(tag))
						counts[tag]++;
					else
					{
						parts.Add(tag, new PdiPart(c));
						counts.Add(tag, 1);
					}
				}
			}
			// Also reached when the work part has no components or when every child is blanked or
			// suppressed.
			if (parts.Count == 0)
			{
				Bom2.BomMessage.messageBox("没有可复制的组件！");
				return;
			}
			string details = "";
			foreach (KeyValuePair<NXOpen.Tag, PdiPart> kv in parts.OrderBy(kv => kv.Value.graphnoIndex))
			{
				PdiPart p = kv.Value;
				details += p.graphNo + '\t' + p.partName + '\t' + counts[kv.Key] + '\t' + p.material + '\t' + p.weight + '\t' + p.partNo + "\r\n";
			}
			Clipboard.Clear();
			Clipboard.SetText(details);
			Bom2.BomMessage.messageBox("明细已复制到剪贴板！");
		}
	}
}
