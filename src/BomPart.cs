/*
 * Holds one part's identifying attributes and an occurrence count for BOM-style lists. The part
 * constructor reads the attributes and a sort index through PdiPart. The component constructor
 * first runs it on the component's prototype, then recomputes the index from the component,
 * passing in the index computed from the part.
 */
using System;

namespace CopyBom
{
	/// <summary>
	/// 一个BOM或另存行中的零件：编码、名称、图号、描述取自零件属性，未设置时为空字符串
	/// </summary>
	public class BomPart
	{
		public NXOpen.Part thePart;
		public string partNo;
		public string partName;
		public string graphNo;
		public string description;
		public int count = 1;
		public int graphnoIndex;
		public string newIdHeader = null;

		public BomPart(NXOpen.Part part)
		{
			thePart = part;
			partNo = getAttr("DB_PART_NO");
			partName = getAttr("DB_PART_NAME");
			graphNo = getAttr("HT7_GRA");
			description = getAttr("DB_PART_DESC");
			graphnoIndex = PdiPart.getGraphnoIndex(partNo, graphNo);
		}

		public BomPart(NXOpen.Assemblies.Component comp) : this((NXOpen.Part)comp.Prototype)
		{
			graphnoIndex = PdiPart.getGraphnoIndex(comp, graphnoIndex);
		}

		public void addOne()
		{
			count++;
		}

		private string getAttr(string title)
		{
			return PdiPart.getAttr(thePart, title) ?? "";
		}
	}
}
