/*
 * Loads a tab-separated phrase table from translate.txt beside the assembly, then runs every note
 * and label of the work part through it. Whole text lines that match after trimming are replaced,
 * and unmatched lines are reported in the listing window.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CopyBom
{
	/// <summary>
	/// 按插件旁的词典 translate.txt（每行：原文TAB译文）逐行翻译图纸上的注释和标签
	/// </summary>
	public class translator
	{
		public static void getAllLabels()
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "translate.txt");
			foreach (string line in File.ReadAllLines(file))
			{
				string[] pair = line.Split('\t');
				// Lines with other than exactly one tab are ignored, and for a repeated source
				// phrase the first line wins.
				if (pair.Length == 2 && !dict.ContainsKey(pair[0].Trim()))
					dict.Add(pair[0].Trim(), pair[1].Trim());
			}
			NXOpen.Part wpart = Program.theSession.Parts.Work;
			foreach (NXOpen.Annotations.Note note in wpart.Notes)
				translate(note, dict);
			foreach (NXOpen.Annotations.Label label in wpart.Labels)
				translate(label, dict);
		}

		private static void translate(NXOpen.Annotations.SimpleDraftingAid a, Dictionary<string, string> dict)
		{
			string[] lines = a.GetText();
			bool changed = false;
			for (int i = 0; i < lines.Length; i++)
			{
				string t;
				if (dict.TryGetValue(lines[i].Trim(), out t))
				{
					// The translation replaces the whole line, so surrounding spaces are lost.
					lines[i] = t;
					changed = true;
				}
				else if (lines[i].Trim() != "")
					Bom2.BomMessage.printMessage("未找到翻译：" + lines[i]);
			}
			if (changed)
				a.SetText(lines);
		}
	}
}
