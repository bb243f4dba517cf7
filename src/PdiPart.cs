/*
 * Wraps an NX part and its PDM part and revision tags to read, derive and write BOM attributes.
 * The constructor fetches both tags and then loads attributes. Plain values come from part user
 * attributes, while surface, getcode, type and the modifiable flag are revision properties, with
 * ITEM-suffixed names for Item parts. The set methods write changed properties through setProp and
 * raise the modified flag, which refreshAttrs later consumes. newWeight measures visible solid
 * bodies, including those of unblanked subcomponents, to derive volume and density. Assigning
 * DENSITY marks it changed, so that saveDensity writes it to the bodies and saves the part.
 */
using System;
using System.Collections.Generic;

namespace CopyBom
{
	public class PdiPart
	{
		/// <summary>
		/// 获取一个字符串中的最后一个整数值
		/// </summary>
		/// <param name="str">要解析的字符串</param>
		/// <returns>最后一个整数值</returns>
		private static int getLastInt(string str)
		{
			// t accumulates the current digit run, r keeps the last finished run, and st tells
			// whether a run is open. For "A12-B345", r becomes 12 at '-', and 345 is still open at
			// the end, so 345 is returned; a string with no digits gives 0.
			int t = 0;
			int r = 0;
			bool st = false;

			foreach(char c in str)
			{
				if(c <= '9' && c >= '0')
				{
					t = t * 10 + (c - '0');
					st = true;
				}
				else
				{
					if(st)
					{
						r = t;
						t = 0;
						st = false;
					}
				}
			}
			// When the string ends on a non-digit, the last finished run is the result, as in
			// "12X" giving 12.
			if(!st) return r;
			return t;
		}

		/// <summary>
		/// 获取零件的长宽高
		/// </summary>
		/// <returns>返回的字符串：Width*Height*Depth 并且按从大到小排列</returns>
		public string getSizes()
		{
			// minsz is the union of the bounding boxes of visible solid bodies: indices 0 to 2
			// hold the smallest minimum corner and 3 to 5 the largest maximum corner.
			double[] minsz = null;
			double[] r = new double[6];
			foreach(NXOpen.Body b in thePart.Bodies)
			{
				if(b.IsSolidBody && !b.IsBlanked)
				{
					NXOpen.UF.UFModl modl = NXOpen.UF.UFSession.GetUFSession().Modl;
					modl.AskBoundingBox(b.Tag, r);
					if(minsz == null)
					{
						minsz = new double[6];
						minsz[0] = r[0];
						minsz[1] = r[1];
						minsz[2] = r[2];
						minsz[3] = r[3];
						minsz[4] = r[4];
						minsz[5] = r[5];
					}
					else
					{
						if(minsz[0] > r[0]) minsz[0] = r[0];
						if(minsz[1] > r[1]) minsz[1] = r[1];
						if(minsz[2] > r[2]) minsz[2] = r[2];

						if(minsz[3] < r[3]) minsz[3] = r[3];
						if(minsz[4] < r[4]) minsz[4] = r[4];
						if(minsz[5] < r[5]) minsz[5] = r[5];
					}
				}
			}
			// A part without a visible solid body has no size.
			if(minsz == null) return "";
			// From here on, indices 3 to 5 hold the extents; the minimum corner is no longer
			// needed.
			minsz[3] -= minsz[0];
			minsz[4] -= minsz[1];
			minsz[5] -= minsz[2];

			// Three compare-and-swap steps sort the extents in descending order, using minsz[1] as
			// scratch. For extents 10, 30, 20, the first step gives 30, 10, 20, the second 30, 20,
			// 10, and the third leaves them unchanged.
			if(minsz[3] < minsz[4])
			{
				minsz[1] = minsz[3];
				minsz[3] = minsz[4];
				minsz[4] = minsz[1];
			}

			if(minsz[4] < minsz[5])
			{
				minsz[1] = minsz[4];
				minsz[4] = minsz[5];
				minsz[5] = minsz[1];
			}

			if(minsz[3] < minsz[4])
			{
				minsz[1] = minsz[3];
				minsz[3] = minsz[4];
				minsz[4] = minsz[1];
			}

			// The "0.##" format drops trailing zeros and keeps at most two decimals, so 30 prints
			// as "30" and 12.5 as "12.5".
			return minsz[3].ToString("0.##") + "*" + minsz[4].ToString("0.##") + "*" + minsz[5].ToString("0.##");
		}

		public PdiPart(NXOpen.Part part)
		{
			thePart = part;
			// The tags must be set before loadAttrs, because its property reads use rev_p_t.
			LibPdi.getPartPdiTag(thePart.Tag, ref part_p_t, ref rev_p_t);
			// Attribute failures are only printed, so the object is still built.
			try
			{
				loadAttrs();
			}
			catch(Exception ex)
			{
				Bom2.BomMessage.printMessage(ex.Message);
				Bom2.BomMessage.printMessage("获取属性错误！");
			}
		}

		/// <summary>
		/// Builds from the component's prototype part, then lets the component's own Z_INDEX
		/// override the index that loadAttrs derived.
		/// </summary>
		public PdiPart(NXOpen.Assemblies.Component comp) : this((NXOpen.Part)comp.Prototype)
		{
			graphnoIndex = getGraphnoIndex(comp, graphnoIndex);
		}

		/// <summary>
		/// A positive Z_INDEX on the component replaces the index that was derived from the part.
		/// </summary>
		internal static int getGraphnoIndex(NXOpen.Assemblies.Component comp, int index)
		{
			if(!comp.HasUserAttribute("Z_INDEX", NXOpen.NXObject.AttributeType.Integer, -1)) return index;
			NXOpen.NXObject.AttributeInformation att = comp.GetUserAttribute("Z_INDEX", NXOpen.NXObject.AttributeType.Integer, -1);
			// A Z_INDEX of zero or less keeps the given index.
			if(att.Type == NXOpen.NXObject.AttributeType.Integer)
				if(att.IntegerValue > 0)
					return att.IntegerValue;
			return index;
		}

		private NXOpen.Part thePart;
		private bool modified = false;

		private bool isDensityChanged = false;
		private double density = 0;
		private double volume = 0;
		private bool errorMaterial = false;

		/// <summary>
		/// Rebuilt by each newWeight call and filled by getCompBodies; it must be non-null before
		/// that walk starts.
		/// </summary>
		List<NXOpen.Body> weightBodies = null;
		private bool[] layerVisible = new bool[257];
		#region ATTRS
		public string graphNo;

		public string partName;
		public string partNo;
		public string material;
		public string Desc;


		public string weight;

		public string xushi;
		public string getcode;

		/// <summary>
		/// Stays -1 only until loadAttrs assigns the derived index.
		/// </summary>
		public int graphnoIndex = -1;

		public bool isModifiable = false;

		public bool isItem = false;

		public NXOpen.Tag part_p_t = NXOpen.Tag.Null;
		public NXOpen.Tag rev_p_t = NXOpen.Tag.Null;

		/// <summary>
		/// Decodes stored values of the form "ht_materialN" one-based, so N maps to entry N-1;
		/// reordering or inserting entries changes what stored values decode to.
		/// </summary>
		public static string[] ht_material = new string[]
		{
			"0Cr17Ni7Al", 
			"15CrMo",
			"15CrMoV5-9",
			"15CrMoV5-9圆钢",
			"17-4PH",
			"1.2379",
			"20",
			"20Cr",
			"20CrMo",
			"20CrNiMo",
			"20Cr圆钢",
			"20Cr无缝管",
			"20六角钢",
			"20圆钢",
			"20拉光圆",
			"20方钢",
			"20无缝管",
			"20精密内径无缝管",
			"2Cr13",
			"20精密冷轧无缝管",
			"34CrAlNi7",
			"35",
			"35CrMo",
			"35六角钢",
			"35圆钢",
			"35拉光圆",
			"35方钢",
			"38CrMoAlA",
			"38CrMoAlA圆钢",
			"3CY2W8V",
			"3CY2W8V圆钢",
			"3Cr13",
			"40Cr",
			"40CrNiMo",
			"40Cr圆钢",
			"42CrMo",
			"42CrMoA",
			"42CrMoA圆钢",
			"45",
			"45六角钢",
			"45圆钢",
			"45拉光圆",
			"45方钢",
			"45无缝管",
			"45精锻",
			"45精铸件",
			"4Cr5MoV1Si",
			"40CrNiMoA",
			"60Si2Mn",
			"65Mn",
			"65Mn钢带",
			"9Cr10MoV",
			"9Cr18Mo",
			"9Cr18MoV",
			"Al6061",
			"ASSAB23",
			"COB050+C303T",
			"Cr12",
			"Cr12MoV",
			"Cr12Mo1V1",
			"Cr12MoV圆钢",
			"Cr12圆钢",
			"Cr5MoV",
			"D2",
			"D410",
			"DC53",
			"GCr15",
			"GCr15SiMn",
			"GCr15圆钢",
			"H4+C303T",
			"H62",
			"H68（黄铜）",
			"高力黄铜",
			"HMX-日本隔热板",
			"HPT1",
			"HPT2",
			"HPT3",
			"HT150",
			"HT200",
			"HT250",
			"HT300",
			"KD11S",
			"KDA1S",
			"L3",
			"L4",
			"MAC24V",
			"N695",
			"PC",
			"PP",
			"PSU",
			"PTFE",
			"PVC",
			"Q215A",
			"Q215A冷轧板",
			"Q215A热轧板",
			"Q235A",
			"Q235A t1.5",
			"Q235A t10",
			"Q235A t2",
			"Q235A t3",
			"Q235A t4",
			"Q235A t6",
			"Q235A六角钢",
			"Q235A冷轧无缝管",
			"Q235A冷轧板",
			"Q235A圆钢",
			"Q235A扁钢",
			"Q235A拉光圆",
			"Q235A方钢",
			"Q235A无缝管",
			"Q235A热轧板",
			"Q235A精铸件",
			"Q235A花纹板",
			"Q235A角铁",
			"Q275",
			"Q345",
			"QT400-15",
			"QT450-10",
			"QT500-7",
			"QT600-3",
			"RuT300",
			"SACM645",
			"SCM440",
			"SKD11",
			"SKD61",
			"ST14冷轧板",
			"TGS2",
			"TGS3",
			"TGS5",
			"TGV2",
			"TGV3",
			"TGV5",
			"V-4E",
			"V4",
			"X1515CrVMo12.1",
			"X1515CrVMo12.1圆钢",
			"X155CrVMo12-1",
			"X35CrMo17",
			"XW-42",
			"YL102",
			"ZA30-C",
			"ZCuZn25Al6Fe3Mn3",
			"ZCuSn5Pb5Zn5",
			"ZG1Cr18Ni9Ti",
			"ZG270-500",
			"ZG310-570",
			"ZG310-570精铸件",
			"ZL101",
			"ZL102",
			"ZQSn5-5-5",
			"ZQSn6-6-3",
			"ZZnAl4Cu1Y",
			"不等边角铁",
			"不锈圆钢",
			"不锈钢",
			"不锈钢管",
			"不锈钢镜面板304",
			"云母片",
			"松木",
			"六角铜棒",
			"塑料ABS",
			"塑料PP",
			"增强尼龙6-6",
			"尼龙",
			"层压绝缘板",
			"工字钢",
			"带锯条",
			"扁豆形花纹钢板",
			"方钢管",
			"日本隔热板",
			"有机玻璃",
			"槽钢",
			"毛毡",
			"水泥石棉板",
			"焊接件",
			"煤气管",
			"空调滤网",
			"紫铜块",
			"紫铜带",
			"紫铜棒",
			"紫铜片",
			"紫铜管",
			"绝缘板",
			"耐油橡皮",
			"聚碳酸脂",
			"腰形钢管",
			"装配件",
			"角铁",
			"胶-波-25",
			"轻轨",
			"钢丝网",
			"铜带",
			"铜排",
			"铜棒",
			"Al-101",
			"铝型材",
			"铝花纹板",
			"铸件铜棒",
			"锡青铜",
			"镀锌板",
			"镀锌管",
			"雷丝",
			"黄铜板",
			"聚氨酯",
			"聚四氟乙烯",
			"希悦尔泡沫",
			"希悦尔薄膜",
			"阻燃ABS",
			"DX51D+AS150+T0.5",
			"DX51D+AS150+T0.8",
			"HPS(R)+T0.4",
			"ED11",
			"31CrMoV9",
			"1.8519",
			"德国隔热板",
			"Q345B",
			"焊接件(Q235A,t1.5)",
			"焊接件(Q235A,t2)",
			"焊接件(Q235A,t3)",
			"41CrAlMo7-10",
			"Q235A鳄鱼嘴防滑板",
			"铝合金鳄鱼嘴防滑板",
			"CSB650",
			"CSB850BM1P",
			"不锈钢304",
			"45精密内径无缝管",
			"R121",
			"R216",
			"4145H",
			"LZQT450-12",
			"SFCD450"
		};

		/// <summary>
		/// Decodes stored values of the form "surfaceN" one-based, in the same way as ht_material.
		/// </summary>
		public static string[] ht_surface = new string[]
		{
			"|BJ01-注射座|",
			"|BJ02-注射防护罩|",
			"|BJ03-料斗|",
			"|BJ04-按钮箱|",
			"|BJ05-前后移动门|",
			"|BJ06-模板及关节|",
			"|BJ07-前后固定门|",
			"|BJ08-配电箱|",
			"|BJ09-加料平台|",
			"|BJ10-料嘴防护罩|",
			"|BJ11-机身|",
			"||",
			"TSS01",
			"TSS02",
			"TSS03",
			"TSS04",
			"TSS20",
			"TSS21",
			"TSS22",
			"TSS23",
			"TSS24",
			"TSS25",
			"TSS26",
			"TSS27",
			"TSS28",
			"TSS29",
			"TSS30",
			"TSS31",
			"镀锌",
			"镀铬",
			"镀彩锌",
			"磷化",
			"皮膜处理",
			"滚压",
			"抛光",
			"抛丸",
			"喷粉",
			"喷漆",
			"喷涂",
			"发黑",
			"发蓝",
			"下料",
			"按图下料",
			"按图气割",
			"气割",
			"气割回火",
			"按图气割回火",
			"模锻",
			"锻件",
			"按图锻件",
			"按图数控火炎切割",
			"|M01-连轴节|",
			"|M02-整移连接杆|",
			"|M03-射台前板|",
			"|M04-射台二板|",
			"surface56",
			"|M06推力座|",
			"|M07头板|",
			"|M08二板|",
			"|M09尾板|",
			"|M10机筒座|",
			"|M11导向板|",
			"|M12顶出导板|",
			"|M13射台前支座|",
			"|M14射台后支座|",
			"|M15整移导向板|",
			"|M16整移电机座|"
		};

		/// <summary>
		/// Null means properties are not loaded yet; loadAttrs reads the property block only while
		/// it is null.
		/// </summary>
		public string surface = null;



		#endregion

		/// <summary>
		/// 获取属性值
		/// </summary>
		public void loadAttrs()
		{
			// Each attribute is read on its own, so a missing one leaves only its own field unset.
			try
			{
				partName = getAttr(thePart, "DB_PART_NAME");
				partNo = getAttr(thePart, "DB_PART_NO")?.ToUpper();
				graphNo = getAttr(thePart, "HT7_GRA");
				material = getAttr(thePart, "ht7_material");
				Desc = getAttr(thePart, "DB_PART_DESC");
				weight = getAttr(thePart, "HT7_WEI");
				// Only an exact "Item" type selects the ITEM-suffixed property names used here and
				// by every set method.
				if(getAttr(thePart, "DB_PART_TYPE") == "Item") isItem = true;

				if(surface == null)
				{
					if(isItem)
					{
						surface = getProp("ht7_surfaceITEM");
						getcode = getProp("ht7_getcodeITEM");
						xushi = getProp("ht7_typeITEM");
					}
					else
					{
						surface = getProp("ht7_surface");
						getcode = getProp("ht7_getcode");
						xushi = getProp("ht7_type");
					}

					isModifiable = getPropBool("is_modifiable");

					// "ht_material3" yields Substring(11) "3", which selects index 2,
					// "15CrMoV5-9". errorMaterial and modified are set, so that setMaterial writes
					// even an unchanged value and refreshAttrs acts.
					if(material != null && material.StartsWith("ht_material"))
					{
						material = ht_material[Convert.ToInt16(material.Substring(11)) - 1];
						errorMaterial = true;
						modified = true;
					}
					// "surface5" yields "5", which selects index 4, the BJ05 entry.
					if(surface.StartsWith("surface"))
						surface = ht_surface[Convert.ToInt16(surface.Substring(7)) - 1];
				}
			}
			catch { }

			// Runs even after a failure above, using whatever partNo and graphNo were read.
			this.graphnoIndex = getGraphnoIndex(this.partNo, this.graphNo);
		}

		/// <summary>
		/// 获取字符串属性，零件没有该属性时返回 null
		/// </summary>
		internal static string getAttr(NXOpen.Part part, string title)
		{
			try
			{
				// Only string-typed values are returned; any other type or any failure gives null.
				NXOpen.NXObject.AttributeInformation att = part.GetUserAttribute(title, NXOpen.NXObject.AttributeType.String, -1);
				if(att.Type == NXOpen.NXObject.AttributeType.String) return att.StringValue;
			}
			catch { }
			return null;
		}

		internal static int getGraphnoIndex(string partNo, string graphNo)
		{
			// A "JS" part number keeps only the last three digits of its final number, so
			// "JS2024005" gives 5. Otherwise the final number of the drawing number is used, so
			// "HT-100-07" gives 7, and a null drawing number gives 0.
			if(partNo != null && partNo.StartsWith("JS"))
				return getLastInt(partNo) % 1000;
			else
				return getLastInt(graphNo ?? "");
		}

		/// <summary>
		/// 刷新属性
		/// </summary>
		/// <returns>返回是否有属性发生更改</returns>
		public bool refreshAttrs()
		{
			// Refreshes only when a set method or loadAttrs marked a change, and clears the flag
			// afterwards.
			if(!modified) return false;

			thePart.PDMPart.NewDatabaseAttributeManager().RefreshAttributes();
			modified = false;
			return true;
		}

		private void getCompBodies(NXOpen.Tag comp)
		{
			NXOpen.Tag ptNext = NXOpen.Tag.Null;
			while(true)
			{
				// Cycles objects in the component until Null comes back, passing the previous
				// object each time.
				Program.theUfSession.Assem.CycleObjsInComp(comp, ref ptNext);
				if(ptNext == NXOpen.Tag.Null) break;
				int type;
				int subType;
				Program.theUfSession.Obj.AskTypeAndSubtype(ptNext, out type, out subType);

				if(type == NXOpen.UF.UFConstants.UF_solid_type && subType == NXOpen.UF.UFConstants.UF_solid_body_subtype)
				{
					NXOpen.Body b = (NXOpen.Body)NXOpen.Utilities.NXObjectManager.GetObjectFromUInt((uint)ptNext);
					// Blanked or non-solid bodies add no weight.
					if(b.IsBlanked || !b.IsSolidBody) continue;
					weightBodies.Add(b);
				}
				else if(type == NXOpen.UF.UFConstants.UF_component_type && subType == 1)
				{
					NXOpen.UF.UFObj.DispProps p;
					Program.theUfSession.Obj.AskDisplayProperties(ptNext, out p);

					// A component whose blank_status is 1 is reported by name, and none of its
					// bodies are counted.
					if(p.blank_status == 1)
					{
						string name;
						Program.theUfSession.Obj.AskName(ptNext, out name);

						Bom2.BomMessage.printMessage(partNo + " 下 " + name + "：隐藏的组件不计重量");
					}
					else getCompBodies(ptNext);
				}

			}
		}

		/// <summary>
		/// 计算零件的新重量
		/// </summary>
		/// <returns>返回计算得出的重量</returns>
		public double newWeight()
		{
			double weight = 0.0;
			double volume = 0.0;
			// A full load is needed before the bodies and component tree can be read.
			if(!this.thePart.IsFullyLoaded) thePart.LoadFully();

			weightBodies = new List<NXOpen.Body>();
			// Subcomponent bodies are gathered first, then the part's own visible solid bodies.
			if(thePart.ComponentAssembly.RootComponent != null)
			{
				getCompBodies(thePart.ComponentAssembly.RootComponent.Tag);
			}

			foreach(NXOpen.Body b in thePart.Bodies)
			{
				if(b.IsBlanked || !b.IsSolidBody)
				{
					continue;
				}
				weightBodies.Add(b);
			}

			if(weightBodies.Count != 0)
			{
				// The units are ordered area, volume, mass, length and force, as NewMassProperties
				// expects; 0.99 is the requested accuracy.
				NXOpen.Unit[] units = new NXOpen.Unit[5];
				units[0] = thePart.UnitCollection.FindObject("SquareMilliMeter");
				units[1] = thePart.UnitCollection.FindObject("CubicMilliMeter");
				units[2] = thePart.UnitCollection.FindObject("Kilogram");
				units[3] = thePart.UnitCollection.FindObject("Meter");
				units[4] = thePart.UnitCollection.FindObject("Newton");

				NXOpen.MeasureBodies mb = thePart.MeasureManager.NewMassProperties(
					units,
					0.99,
					weightBodies.ToArray());

				weight = mb.Mass;
				// Cubic millimetres divided by 1e9 give cubic metres, so 1,000,000 mm³ becomes
				// 0.001.
				volume = mb.Volume / 1000000000;

				mb.Dispose();
			}

			this.volume = volume;
			// Mass over volume gives kg per m³, so 7.85 kg over 0.001 m³ gives 7850; zero volume
			// gives 0. The field is written directly, not through DENSITY, so measuring never
			// triggers saveDensity.
			this.density = volume == 0 ? 0 : weight / volume;

			return weight;
		}

		/// <summary>
		/// 设置部件中组件属性值
		/// </summary>
		/// <param name="comp">组件</param>
		/// <param name="dens">密度</param>
		private void setCompDensity(NXOpen.Tag comp, double dens)
		{
			// Walks the component the same way as getCompBodies, but sets every solid body,
			// blanked or not, and descends into all subcomponents; a failure on one body is
			// ignored.
			NXOpen.Tag ptNext = NXOpen.Tag.Null;
			while(true)
			{
				Program.theUfSession.Assem.CycleObjsInComp(comp, ref ptNext);
				if(ptNext == NXOpen.Tag.Null) break;
				int type;
				int subType;
				Program.theUfSession.Obj.AskTypeAndSubtype(ptNext, out type, out subType);

				if(type == NXOpen.UF.UFConstants.UF_solid_type && subType == NXOpen.UF.UFConstants.UF_solid_body_subtype)
				{
					try
					{
						LibPdi.setSolidDensity(ptNext, NXOpen.UF.UFModl.DensityUnits.UFPModlGramsPerCubicCentimeter, dens, true);
					}
					catch
					{ }
				}
				else if(type == NXOpen.UF.UFConstants.UF_component_type && subType == 1)
				{
					setCompDensity(ptNext, dens);
				}
			}
		}

		/// <summary>
		/// 保存零件的密度
		/// </summary>
		public void saveDensity(bool changeSubPart)
		{
			// Does nothing unless DENSITY was assigned.
			if(!isDensityChanged) return;

			if(!thePart.IsFullyLoaded) thePart.LoadFully();

			// When changeSubPart is true, bodies in the assembly's subcomponents get the same
			// density.
			if(changeSubPart)
			{
				if(thePart.ComponentAssembly.RootComponent != null)
				{
					setCompDensity(thePart.ComponentAssembly.RootComponent.Tag, this.density);
				}
			}

			foreach(NXOpen.Body b in thePart.Bodies)
			{
				try
				{
					if(!b.IsSolidBody)
					{
						continue;
					}
					LibPdi.setSolidDensity(b.Tag, NXOpen.UF.UFModl.DensityUnits.UFPModlGramsPerCubicCentimeter, this.density, true);
				}
				catch
				{ }
			}

			// Saves together with the components, so densities written to subparts are kept.
			thePart.Save(NXOpen.BasePart.SaveComponents.True, NXOpen.BasePart.CloseAfterSave.False);
		}

		/// <summary>
		/// 获取属性值
		/// </summary>
		private string getProp(string propName)
		{
			try
			{
				// Failures yield "<ERROR>" instead of throwing, so loadAttrs keeps going.
				return LibPdi.getPropStr(rev_p_t, propName);
			}
			catch
			{
				return "<ERROR>";
			}
		}

		private bool getPropBool(string propName)
		{
			try
			{
				return LibPdi.getBoolProperty(rev_p_t, propName);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 设置属性
		/// </summary>
		private void setProp(string propName, string value)
		{
			// The flag is raised before the write, so even a failed write counts as a change.
			modified = true;
			try
			{
				LibPdi.setProperty(rev_p_t, propName, value);
			}
			catch { }
		}

		/// <summary>
		/// 设置密度属性值
		/// </summary>
		public double DENSITY
		{
			get { return density; }
			// Any assignment, even of the same value, makes saveDensity write.
			set { isDensityChanged = true; density = value; }
		}
		/// <summary>
		/// 获取体积属性值
		/// </summary>
		public double VOLUME
		{
			get { return volume; }
		}

		/// <summary>
		/// 设置新零件图号
		/// </summary>
		/// <param name="_graphno">图号</param>
		public void setGraphno(string _graphno)
		{
			// Unchanged values are skipped. The local field is updated even when setProp swallowed
			// a failed write.
			if(graphNo == _graphno) return;
			if(isItem)
				setProp("ht7_graphnoITEM", _graphno);
			else
				setProp("ht7_graphno", _graphno);
			graphNo = _graphno;
		}
		/// <summary>
		/// 设置新零件重量
		/// </summary>
		public void setWeight(string _weight)
		{
			if(weight == _weight) return;
			if(isItem)
				setProp("ht7_weightITEM", _weight);
			else
				setProp("ht7_weight", _weight);
			weight = _weight;
		}
		/// <summary>
		/// 设置新零件虚实属性
		/// </summary>
		public void setXushi(string _xushi)
		{
			if(xushi == _xushi) return;
			if(isItem)
				setProp("ht7_typeITEM", _xushi);
			else
				setProp("ht7_type", _xushi);
			xushi = _xushi;
		}
		/// <summary>
		/// 设置新零件材质
		/// </summary>
		public void setMaterial(string _material)
		{
			// After a decoded "ht_materialN" value, errorMaterial forces the write, even when the
			// value equals the decoded one, so that the readable name gets stored.
			if(!errorMaterial && material == _material) return;
			if(isItem)
				setProp("ht7_materialITEM", _material);
			else
				setProp("ht7_material", _material);
			material = _material;
		}
		/// <summary>
		/// 设置新零件表面处理属性
		/// </summary>
		public void setSurface(string _surface)
		{
			if(surface == _surface) return;
			if(isItem)
				setProp("ht7_surfaceITEM", _surface);
			else
				setProp("ht7_surface", _surface);

			surface = _surface;
		}
		/// <summary>
		/// 设置新零件下料方式
		/// </summary>
		public void setGetcode(string _getcode)
		{
			if(getcode == _getcode) return;
			if(isItem)
				setProp("ht7_getcodeITEM", _getcode);
			else
				setProp("ht7_getcode", _getcode);
			getcode = _getcode;
		}

		/// <summary>
		/// 设置或重命名文件名
		/// </summary>
		public void setName(string _partName)
		{
			if(partName == _partName) return;
			try
			{
				// Passes the current Desc, so the description is kept while the name changes. The
				// fields change only if the call does not throw.
				Program.theUfSession.Ugmgr.SetPartNameDesc(part_p_t, _partName, Desc);
				partName = _partName;
				modified = true;
			}
			catch(Exception ex)
			{
				Bom2.BomMessage.printMessage(partNo + "设置名称出错!!!\n" + ex.Message);
			}
		}

		/// <summary>
		/// 是否有属性被修改
		/// </summary>
		public bool ISMODIFIED
		{
			// Set by loadAttrs decoding, setProp and setName; cleared only by refreshAttrs.
			get { return modified; }
		}
	}
}
