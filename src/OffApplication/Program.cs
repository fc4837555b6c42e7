using System;
using System.Windows.Forms;

namespace OffApplication {
	/// <summary>
	/// 程序入口
	/// </summary>
	static class Program {
		/// <summary>
		/// Runs the main window, then saves the judge and id last opened
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new OForm());
			Offline.SaveSetting();
		}
	}
}
