using System;
using System.Collections.Generic;
using RunTime;

namespace OffApplication {
	/// <summary>
	/// 离线题库的数据：设置、题库和格式
	/// </summary>
	public static class Offline {
		/// <summary>
		/// 一个题库：中文名和题号范围
		/// </summary>
		public class OJ {
			/// <summary>
			/// The cn
			/// </summary>
			public string cn;
			/// <summary>
			/// The min and max
			/// </summary>
			public int min, max;
		}

		/// <summary>
		/// The sq, on offline.mdb in the program's folder
		/// </summary>
		public static sqlData sq = new sqlData("~/offline.mdb");
		/// <summary>
		/// The settings
		/// </summary>
		public static string exe, school, last, list, style, pages, title, ftitle;
		/// <summary>
		/// The judge keys in order
		/// </summary>
		public static string[] ACMSTR = new string[0];
		/// <summary>
		/// The judges by key
		/// </summary>
		public static Dictionary<string, OJ> ACM = new Dictionary<string, OJ>();
		/// <summary>
		/// The judge set by Turn
		/// </summary>
		public static OJ o;
		/// <summary>
		/// Whether the settings and judges have been read
		/// </summary>
		public static bool Finish = false;

		/// <summary>
		/// Initializes the <see cref="Offline"/> class
		/// </summary>
		static Offline() {
			sq.SQLRows = "pid,ptitle,pbody,AC,SM";
		}

		/// <summary>
		/// Reads the settings and the judges from the data file
		/// </summary>
		public static void GetSetting() {
			Finish = false;
			sq.ClearError();
			sq.Sql = "SELECT name,[value] FROM setting";
			sq.Execute();
			if (sq.IsError) return;
			while (sq.DataReader.Read()) {
				string v = sq.DataReader["value"].ToString();
				switch (sq.DataReader["name"].ToString()) {
					case "exe": exe = v; break;
					case "school": school = v; break;
					case "last": last = v; break;
					case "list": list = v; break;
					case "style": style = v; break;
					case "pages": pages = v; break;
					case "title": title = v; break;
					case "ftitle": ftitle = v; break;
				}
			}
			List<string> keys = new List<string>();
			ACM.Clear();
			sq.Sql = "SELECT name,cn,min,max FROM judge";
			sq.Execute();
			while (sq.DataReader.Read()) {
				string name = sq.DataReader["name"].ToString();
				OJ j = new OJ();
				j.cn = sq.DataReader["cn"] as string;
				j.min = (int)sq.DataReader["min"];
				j.max = (int)sq.DataReader["max"];
				keys.Add(name);
				ACM[name] = j;
			}
			ACMSTR = keys.ToArray();
			Finish = true;
		}

		/// <summary>
		/// Writes the judge and id last opened back to the settings
		/// </summary>
		public static void SaveSetting() {
			Save("school", school);
			Save("last", last);
		}

		/// <summary>
		/// Writes one setting
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		public static void Save(string name, string value) {
			sq.ReaderClose();
			sq.Sql = "UPDATE setting SET [value]=@value WHERE name=@name";
			sq["value"] = value;
			sq["name"] = name;
			sq.ExecuteNone();
		}

		/// <summary>
		/// Sets o to the judge of the name
		/// </summary>
		/// <param name="name">The name.</param>
		public static void Turn(string name) {
			o = ACM[name];
		}

		/// <summary>
		/// Fills %id% %school% %title% in the format
		/// </summary>
		public static string Format(string f, string id, string school, string title) {
			return f.Replace("%id%", id).Replace("%school%", school).Replace("%title%", title);
		}

		/// <summary>
		/// Fills %id% %school% %title% %textbody% %AC% %SM% %ratio% in the format
		/// </summary>
		public static string Format(string f, string id, string school, string title, string textbody, int AC, int SM) {
			string ratio = SM == 0 ? "0" : (100.0 * AC / SM).ToString("0.##");
			return Format(f, id, school, title).Replace("%textbody%", textbody).Replace("%AC%", AC.ToString()).Replace("%SM%", SM.ToString()).Replace("%ratio%", ratio + "%");
		}
	}
}
