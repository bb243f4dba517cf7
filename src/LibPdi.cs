/*
 * Calls native PDI routines to read and write string and logical properties of a part's PDI
 * objects, and sets body density through the UF modelling session. The PDI wrappers turn every
 * non-zero status into an exception through check.
 */
using System;
using System.Runtime.InteropServices;

namespace CopyBom
{
	/// <summary>
	/// NX原生PDI调用的封装，失败时抛出异常
	/// </summary>
	public class LibPdi
	{
		/// <summary>
		/// Each of these entry points returns 0 on success; the wrappers below pass that status to
		/// check.
		/// </summary>
		[DllImport("libpdi.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?PDI_ask_part_pdi_tags@@YAHIPEAI0@Z")]
		static extern int PDI_ask_part_pdi_tags(NXOpen.Tag part, ref NXOpen.Tag part_p_t, ref NXOpen.Tag rev_p_t);

		[DllImport("libpdi.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?PDI_ask_property_string@@YAHIPEBDPEAPEAD@Z")]
		static extern int PDI_ask_property_string(NXOpen.Tag obj, string name, ref IntPtr value);

		[DllImport("libpdi.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?PDI_ask_property_logical@@YAHIPEBDPEA_N@Z")]
		static extern int PDI_ask_property_logical(NXOpen.Tag obj, string name, [MarshalAs(UnmanagedType.U1)] ref bool value);

		[DllImport("libpdi.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?PDI_set_property_string@@YAHIPEBD0@Z")]
		static extern int PDI_set_property_string(NXOpen.Tag obj, string name, string value);

		[DllImport("libsyss.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "?SM_free@@YAXPEAX@Z")]
		static extern void SM_free(IntPtr ptr);

		private static void check(int ret, string what)
		{
			// The message carries the caller's label (a property name or a method name) plus the
			// raw status code.
			if(ret != 0) throw new Exception(what + " 错误：" + ret);
		}

		public static void getPartPdiTag(NXOpen.Tag part, ref NXOpen.Tag part_p_t, ref NXOpen.Tag rev_p_t)
		{
			check(PDI_ask_part_pdi_tags(part, ref part_p_t, ref rev_p_t), "getPartPdiTag");
		}

		public static string getPropStr(NXOpen.Tag rev, string propName)
		{
			IntPtr value = IntPtr.Zero;
			check(PDI_ask_property_string(rev, propName, ref value), propName);
			// The native string is copied into a managed string before SM_free releases its
			// buffer, so this order must stay.
			string s = Marshal.PtrToStringAnsi(value);
			SM_free(value);
			return s;
		}

		public static bool getBoolProperty(NXOpen.Tag rev, string propName)
		{
			bool value = false;
			check(PDI_ask_property_logical(rev, propName, ref value), propName);
			return value;
		}

		public static void setProperty(NXOpen.Tag rev, string propName, string value)
		{
			check(PDI_set_property_string(rev, propName, value), propName);
		}

		/// <summary>
		/// 设置实体密度，density单位为kg/m3，按units换算后写入
		/// </summary>
		public static void setSolidDensity(NXOpen.Tag body, NXOpen.UF.UFModl.DensityUnits units, double density, bool update)
		{
			// Only grams per cubic centimetre is converted: 7850 kg/m3 becomes 7.85. Any other
			// unit passes the value on unchanged.
			if(units == NXOpen.UF.UFModl.DensityUnits.UFPModlGramsPerCubicCentimeter)
				density /= 1000;
			Program.theUfSession.Modl.SetBodyDensity(body, units, density);
		}
	}
}
