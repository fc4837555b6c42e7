using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using Crownwood.Magic.Menus;
using OffApplication;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 测试的共同部分：每个测试用数据文件的一份副本，窗口在 Xvfb 里真的打开
/// </summary>
public class UI : IDisposable {
	/// <summary>
	/// Acts on a window
	/// </summary>
	public delegate void FormAction(Form f);
	/// <summary>
	/// The copy of offline.mdb
	/// </summary>
	protected string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");

	/// <summary>
	/// Points Offline.sq at a fresh copy of the shipped data file
	/// </summary>
	public UI() {
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "offline.mdb"), file);
		Offline.sq.DataSource = file;
	}

	/// <summary>
	/// Closes the windows and removes the copy
	/// </summary>
	public void Dispose() {
		for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
			Application.OpenForms[i].Dispose();
		Offline.sq.Close();
		File.Delete(file);
	}

	/// <summary>
	/// Gets a private field
	/// </summary>
	public static T Field<T>(object o, string name) {
		Type t = o.GetType();
		while (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
			t = t.BaseType;
		return (T)t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	/// <summary>
	/// Clicks a button of the window
	/// </summary>
	public static void Click(object form, string button) {
		Field<Button>(form, button).PerformClick();
		Application.DoEvents();
	}

	/// <summary>
	/// Runs act on the modal window that trigger opens, then closes it
	/// </summary>
	public static void Modal(MethodInvoker trigger, FormAction act) {
		Exception error = null;
		bool seen = false;
		Timer t = new Timer();
		t.Interval = 100;
		t.Tick += delegate(object s, EventArgs e) {
			Form modal = null;
			foreach (Form f in Application.OpenForms)
				if (f.Modal)
					modal = f;
			if (modal == null)
				return;
			t.Stop();
			seen = true;
			try {
				act(modal);
			} catch (Exception ex) {
				error = ex;
			}
			if (modal.Visible)
				modal.Close();
		};
		t.Start();
		trigger();
		t.Dispose();
		Assert.True(seen, "no modal window opened");
		if (error != null)
			throw new Exception("in the modal window", error);
	}

	/// <summary>
	/// The text of a message box
	/// </summary>
	public static string Message(Form box) {
		return Field<string>(box, "msgbox_text");
	}
}

/// <summary>
/// 主窗口，露出受保护的成员
/// </summary>
public class Main : OForm {
	/// <summary>
	/// Opens the main window as Program does
	/// </summary>
	public Main() {
		Show();
		Application.DoEvents();
	}

	/// <summary>
	/// Gets the docking manager
	/// </summary>
	public DockingManager Docking {
		get { return dockingManager; }
	}

	/// <summary>
	/// Gets the content with the full title, or null
	/// </summary>
	public Content Pane(string title) {
		foreach (Content c in dockingManager.Contents)
			if (c.FullTitle == title)
				return c;
		return null;
	}

	/// <summary>
	/// Whether the content shows: its tab is in a window content that is in a shown window
	/// </summary>
	public static bool Shows(Content c) {
		Form f = c.Control.FindForm();
		return c.Control.Parent.Parent != null && f != null && f.Visible;
	}

	/// <summary>
	/// Right-clicks the container and returns the menu, cancelled before it shows
	/// </summary>
	public PopupMenu RightClick() {
		PopupMenu menu = null;
		DockingManager.ContextMenuHandler h = delegate(PopupMenu pm, CancelEventArgs cea) {
			menu = pm;
			cea.Cancel = true;
		};
		dockingManager.ContextMenu += h;
		typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(UI.Field<ContainerControl>(this, "OMain"), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
		dockingManager.ContextMenu -= h;
		return menu;
	}

	/// <summary>
	/// Opens a problem through the OJ and id boxes and 打开
	/// </summary>
	public void Open(string school, int id) {
		UI.Field<ComboBox>(this, "OL").Text = school;
		UI.Field<NumericUpDown>(this, "OP").Value = id;
		UI.Click(this, "OButton1");
	}
}
