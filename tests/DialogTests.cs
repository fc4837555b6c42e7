/*
 * Drives the settings, search and about dialogs of the main window through its private fields,
 * clicking buttons and reading controls as a user would. Settings and about open as modal dialogs,
 * so each check runs inside Modal's timer callback while the dialog is up. The search window is
 * not modal, so it is found by scanning the open forms.
 */
using System;
using System.Windows.Forms;
using OffApplication;
using Xunit;

/// <summary>
/// 设置、搜索、关于
/// </summary>
public class DialogTests : UI {
	/// <summary>
	/// Edits the list setting in the settings dialog and leaves it with the button
	/// </summary>
	private static void EditList(Main f, string list, string button) {
		// The main window's button1 opens the settings dialog, which must hold eight settings
		// rows. Only the row named "list" is changed, and the given button then closes the dialog.
		Modal(delegate { Click(f, "button1"); }, delegate(Form om) {
			DataGridView g = Field<DataGridView>(om, "dataGridView1");
			Assert.Equal(8, g.Rows.Count);
			foreach (DataGridViewRow r in g.Rows)
				if (r.Cells[0].Value.ToString() == "list")
					r.Cells[1].Value = list;
			Click(om, button);
		});
	}

	[Fact]
	public void SettingsSavedShowAfterARestartAndCancelledOnesDoNot() {
		Main f = new Main();
		// Leaving with button2 must discard "%school%", while the next edit, left with button1,
		// must be kept.
		EditList(f, "%school%", "button2");
		EditList(f, "%id%", "button1");
		Assert.Equal("%id%", Offline.list);
		f.Close();
		f = new Main();
		// A new window rebuilds the tree from the saved "%id%" format, so the first problem of the
		// first judge reads just its id.
		Assert.Equal("1000", Field<TreeView>(f, "OTrees").Nodes[0].Nodes[0].Text);
	}

	[Fact]
	public void SearchFindsTitlesInEveryJudgeAndChoosingOneOpensIt() {
		Main f = new Main();
		// button2 opens the search window without blocking, so it is found among the open forms.
		Click(f, "button2");
		LN n = null;
		foreach (Form o in Application.OpenForms)
			if (o is LN)
				n = (LN)o;
		ListView l = Field<ListView>(n, "listView1");
		Field<TextBox>(n, "textBox1").Text = "求和";
		Click(n, "button1");
		// "求和" matches titles in two judges, and item 1 is the poj problem; DoEvents lets the
		// selection handler open it.
		Assert.Equal(2, l.Items.Count);
		l.Items[1].Selected = true;
		Application.DoEvents();
		Assert.True(Main.Shows(f.Pane("poj 1001 区间求和")));
		Field<TextBox>(n, "textBox1").Text = "没有这个词";
		Click(n, "button1");
		Assert.Empty(l.Items);
	}

	[Fact]
	public void AboutShowsTheNameAndVersionOfTheBuild() {
		Main f = new Main();
		string name = null, version = null;
		// The labels are read while the dialog is up and compared only after Modal has closed it.
		Modal(delegate { Click(f, "button3"); }, delegate(Form a) {
			name = Field<Label>(a, "labelProductName").Text;
			version = Field<Label>(a, "labelVersion").Text;
		});
		Assert.Equal("离线题库", name);
		Assert.Equal("版本 1.0.0.0", version);
	}
}
