// A plain stand-in for Notepad, which the README installs at /windows/notepad.exe: a window with a text box.
using System;
using System.Windows.Forms;

/// <summary>
/// 记事本
/// </summary>
class Notepad {
	/// <summary>
	/// Opens the window
	/// </summary>
	[STAThread]
	static void Main() {
		Form f = new Form();
		TextBox text = new TextBox();
		text.Multiline = true;
		text.ScrollBars = ScrollBars.Both;
		text.Dock = DockStyle.Fill;
		f.Controls.Add(text);
		f.Text = "记事本";
		Application.Run(f);
	}
}
