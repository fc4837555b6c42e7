/*
 * Exercises the main window through the Main subclass: docking of its panes, opening problems as
 * tabs, the answer button, the context menu, topmost and launching notepad. Each test starts on
 * its own copy of the data file. A setting stored with Offline.Save before a new Main takes effect
 * when that window starts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using Crownwood.Magic.Menus;
using OffApplication;
using Xunit;

/// <summary>
/// 主窗口的工作
/// </summary>
public class OFormTests : UI {
	[Fact]
	public void StartShowsThePanesAndExePicksTheListView() {
		Main f = new Main();
		Assert.Equal("离线题库", f.Text);
		Assert.False(f.Pane("选项").Docked);
		Assert.True(Main.Shows(f.Pane("选项")));
		Assert.True(f.Pane("列表").Docked);
		f.Close();
		// With "exe" set to "0", the list pane starts floating and shown instead of docked.
		Offline.Save("exe", "0");
		f = new Main();
		Assert.False(f.Pane("列表").Docked);
		Assert.True(Main.Shows(f.Pane("列表")));
	}

	[Fact]
	public void WithoutTheDataFileTheProgramStartsEmpty() {
		// Points the data source at a file that does not exist before the window loads, so nothing
		// is read.
		Offline.sq.DataSource = file + ".none";
		Main f = new Main();
		Assert.False(Offline.Finish);
		Assert.Empty(Field<TreeView>(f, "OTrees").Nodes);
	}

	[Fact]
	public void ExitSavesTheLastProblemAndExe1ReopensIt() {
		Main f = new Main();
		f.Open("poj", 1002);
		f.Close();
		// SaveSetting stores the last problem opened before Close; with "exe" at "1" the next
		// window opens it again.
		Offline.SaveSetting();
		Offline.Save("exe", "1");
		f = new Main();
		Assert.True(Main.Shows(f.Pane("poj 1002 括号匹配")));
	}

	[Fact]
	public void OpenedProblemsAreTabsOfOneWindowContent() {
		Main f = new Main();
		f.Open("hdu", 1001);
		f.Open("hdu", 1002);
		Content a = f.Pane("hdu 1001 最大公约数"), b = f.Pane("hdu 1002 回文串");
		Assert.Equal("hdu 1001", a.Title);
		Assert.IsType<WebBrowser>(a.Control);
		// The two tabs share one grandparent control, the window content that holds them both.
		Assert.Same(a.Control.Parent.Parent, b.Control.Parent.Parent);
	}

	[Fact]
	public void OpenOfAMissingIdOrJudgeSaysSo() {
		Main f = new Main();
		// The count is taken first so the test can show that neither failed open adds a pane.
		int n = f.Docking.Contents.Count;
		string said = null;
		// Id 1003 has no hdu row, so the box says the problem does not exist; an unknown judge
		// gives a read error instead.
		Modal(delegate { f.Open("hdu", 1003); }, delegate(Form box) { said = Message(box); });
		Assert.Equal("题目不存在", said);
		Modal(delegate { f.Open("nosuch", 1000); }, delegate(Form box) { said = Message(box); });
		Assert.Equal("读取错误", said);
		Assert.Equal(n, f.Docking.Contents.Count);
	}

	[Fact]
	public void ChoosingAJudgeSetsTheIdBounds() {
		Main f = new Main();
		// Choosing zoj sets the id box to that judge's range of ids, 1001 to 1003.
		Field<ComboBox>(f, "OL").SelectedItem = "zoj";
		NumericUpDown op = Field<NumericUpDown>(f, "OP");
		Assert.Equal(1001, op.Minimum);
		Assert.Equal(1003, op.Maximum);
	}

	[Fact]
	public void ListShowsJudgesWithTheirProblemsAndChoosingOneOpensIt() {
		Main f = new Main();
		TreeView t = Field<TreeView>(f, "OTrees");
		Assert.Equal(3, t.Nodes.Count);
		Assert.Equal("浙大", t.Nodes[2].Text);
		Assert.Equal(4, t.Nodes[0].Nodes.Count);
		Assert.Equal("1004 数字三角形", t.Nodes[0].Nodes[3].Text);
		t.SelectedNode = t.Nodes[1].Nodes[1];
		Assert.True(Main.Shows(f.Pane("poj 1001 区间求和")));
	}

	[Fact]
	public void ListOfIdsAloneTakesMinToMax() {
		// With only %school% and %id% in the format, hdu lists every id from 1000 to 1004, five
		// nodes where the default shows four. This includes 1003, which has no row.
		Offline.Save("list", "%school% %id%");
		Main f = new Main();
		TreeNode hdu = Field<TreeView>(f, "OTrees").Nodes[0];
		Assert.Equal(5, hdu.Nodes.Count);
		Assert.Equal("hdu 1003", hdu.Nodes[3].Text);
	}

	[Fact]
	public void AnswerOpensForTheBoxesThenForTheLastProblem() {
		Main f = new Main();
		// Clearing the last problem makes button5 take its judge and id from the boxes.
		Offline.last = null;
		Field<ComboBox>(f, "OL").Text = "poj";
		Field<NumericUpDown>(f, "OP").Value = 1002;
		Click(f, "button5");
		Assert.True(Main.Shows(f.Pane("poj 1002 答案")));
		// Once hdu 1001 is open, 转到答案 follows that problem and ignores the zoj now typed in the
		// judge box.
		f.Open("hdu", 1001);
		Field<ComboBox>(f, "OL").Text = "zoj";
		f.RightClick().MenuCommands["转到答案"].PerformClick();
		Assert.True(Main.Shows(f.Pane("hdu 1001 答案")));
	}

	[Fact]
	public void MenuShowsAndHidesThePanesAndListBringsTheListBack() {
		Main f = new Main();
		f.Open("hdu", 1000);
		PopupMenu pm = f.RightClick();
		string texts = "";
		foreach (MenuCommand c in pm.MenuCommands)
			texts += c.Text + "|";
		// Menu order: the two commands, a separator, the fixed panes, then one entry per opened
		// page, another separator, and the show-all and close-all commands.
		Assert.Equal("置顶|转到答案|-|选项|列表|hdu 1000|-|显示全部|关闭全部|", texts);
		pm.MenuCommands["关闭全部"].PerformClick();
		foreach (Content c in f.Docking.Contents)
			Assert.False(Main.Shows(c));
		Assert.False(f.RightClick().MenuCommands["列表"].Checked);
		f.RightClick().MenuCommands["显示全部"].PerformClick();
		foreach (Content c in f.Docking.Contents)
			Assert.True(Main.Shows(c));
		// 列表 toggles the list pane off; button4 brings it back.
		f.RightClick().MenuCommands["列表"].PerformClick();
		Assert.False(Main.Shows(f.Pane("列表")));
		Click(f, "button4");
		Assert.True(Main.Shows(f.Pane("列表")));
	}

	[Fact]
	public void ClosedPagesLeaveAndANewPageStillShows() {
		Main f = new Main();
		f.Open("hdu", 1000);
		f.Open("hdu", 1001);
		// Three parents up from a page's control is the tab window; two clicks on its close button
		// remove both pages and detach it.
		Control wc = f.Pane("hdu 1000 两数求和").Control.Parent.Parent.Parent;
		Click(wc, "close");
		Click(wc, "close");
		Assert.Null(wc.Parent);
		f.Open("hdu", 1002);
		Assert.True(Main.Shows(f.Pane("hdu 1002 回文串")));
	}

	[Fact]
	public void TopMostFollowsTheBoxAndTheMenu() {
		Main f = new Main();
		// Checking the box sets TopMost, and the menu's 置顶 entry mirrors it and toggles it back
		// off.
		Field<CheckBox>(f, "checkBox1").Checked = true;
		Assert.True(f.TopMost);
		PopupMenu pm = f.RightClick();
		Assert.True(pm.MenuCommands["置顶"].Checked);
		pm.MenuCommands["置顶"].PerformClick();
		Assert.False(f.TopMost);
		Assert.False(f.RightClick().MenuCommands["置顶"].Checked);
	}

	[Fact]
	public void NotepadStarts() {
		Main f = new Main();
		Click(f, "button6");
		// Polls /proc up to 50 times, 100 ms apart (about five seconds), for a process whose
		// command line names notepad.exe, then kills it.
		for (int i = 0; i < 50; i++) {
			foreach (string dir in Directory.GetDirectories("/proc")) {
				int pid;
				// A process can exit between listing /proc and reading its cmdline; ReadAll then
				// returns "", which simply fails to match.
				if (int.TryParse(Path.GetFileName(dir), out pid) && ReadAll(dir + "/cmdline").Contains("notepad.exe")) {
					Process.GetProcessById(pid).Kill();
					return;
				}
			}
			Thread.Sleep(100);
		}
		Assert.Fail("notepad did not start");
	}

	/// <summary>
	/// Reads a file, or nothing if the process has gone
	/// </summary>
	private static string ReadAll(string path) {
		try {
			return File.ReadAllText(path);
		} catch (IOException) {
			return "";
		}
	}
}
