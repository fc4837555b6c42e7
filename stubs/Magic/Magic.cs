// Stand-in for the Crownwood.Magic docking and menu library, which no registry serves: the members that
// OForm calls, written from those calls. Panes show as tabs in window contents docked in the container
// or floating in small windows of their own; a right-click gives the manager's menu.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Crownwood.Magic.Common;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Menus;

namespace Crownwood.Magic.Common {
	/// <summary>
	/// 外观
	/// </summary>
	public enum VisualStyle {
		IDE
	}
}

namespace Crownwood.Magic.Controls {
	/// <summary>
	/// 窗口内容的标签条，每页一个内容
	/// </summary>
	public class TabStrip : TabControl {
		/// <summary>
		/// Gets the content of the selected tab
		/// </summary>
		public Crownwood.Magic.Docking.Content SelectedContent {
			get { return SelectedTab == null ? null : (Crownwood.Magic.Docking.Content)SelectedTab.Tag; }
		}
	}
}

namespace Crownwood.Magic.Docking {
	/// <summary>
	/// 停靠的位置
	/// </summary>
	public enum State {
		DockLeft, DockTop
	}

	/// <summary>
	/// 停靠管理：把内容放进容器里的窗口内容
	/// </summary>
	public class DockingManager {
		/// <summary>
		/// The handlers of the events
		/// </summary>
		public delegate void ContextMenuHandler(PopupMenu pm, CancelEventArgs cea);
		public delegate void ContentHidingHandler(Content c, CancelEventArgs cea);
		public delegate void SaveCustomConfigHandler(XmlTextWriter xmlOut);
		public delegate void LoadCustomConfigHandler(XmlTextReader xmlIn);
		/// <summary>
		/// Raised before the manager's menu shows
		/// </summary>
		public event ContextMenuHandler ContextMenu;
		/// <summary>
		/// Raised before a content hides; Cancel keeps it
		/// </summary>
		public event ContentHidingHandler ContentHiding;
		/// <summary>
		/// Declared only: nothing saves or loads a layout
		/// </summary>
		public event SaveCustomConfigHandler SaveCustomConfig;
		public event LoadCustomConfigHandler LoadCustomConfig;
		/// <summary>
		/// The container
		/// </summary>
		internal ContainerControl Container;
		/// <summary>
		/// Whether the top window content fills what is left
		/// </summary>
		public bool InsideFill;
		/// <summary>
		/// The contents
		/// </summary>
		public List<Content> Contents = new List<Content>();

		/// <summary>
		/// Initializes a new instance on the container
		/// </summary>
		public DockingManager(ContainerControl container, VisualStyle style) {
			Container = container;
			container.MouseUp += new MouseEventHandler(OnMouseUp);
		}

		/// <summary>
		/// Shows the content in a new window content docked on that side
		/// </summary>
		public WindowContent AddContentWithState(Content c, State state) {
			WindowContent wc = new WindowContent(this, state);
			wc.Add(c);
			return wc;
		}

		/// <summary>
		/// Adds the content to the window content as another tab
		/// </summary>
		public void AddContentToWindowContent(Content c, WindowContent wc) {
			wc.Add(c);
		}

		/// <summary>
		/// Shows every content
		/// </summary>
		public void ShowAllContents() {
			foreach (Content c in Contents)
				if (!c.Visible)
					c.BringToFront();
		}

		/// <summary>
		/// Hides every content
		/// </summary>
		public void HideAllContents() {
			foreach (Content c in Contents)
				if (c.Visible)
					Hide(c);
		}

		/// <summary>
		/// Hides the content unless ContentHiding cancels
		/// </summary>
		internal void Hide(Content c) {
			CancelEventArgs cea = new CancelEventArgs();
			if (ContentHiding != null)
				ContentHiding(c, cea);
			if (!cea.Cancel)
				c.wc.Remove(c);
		}

		/// <summary>
		/// A right-click builds the menu, raises ContextMenu and shows it unless cancelled
		/// </summary>
		internal void OnMouseUp(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Right)
				return;
			PopupMenu pm = new PopupMenu();
			foreach (Content c in Contents) {
				Content content = c;
				MenuCommand line = new MenuCommand(c.Title, delegate(object s, EventArgs a) {
					if (content.Visible)
						Hide(content);
					else
						content.BringToFront();
				});
				line.Checked = c.Visible;
				pm.MenuCommands.Add(line);
			}
			pm.MenuCommands.Add(new MenuCommand("-"));
			pm.MenuCommands.Add(new MenuCommand("Show All", delegate(object s, EventArgs a) { ShowAllContents(); }));
			pm.MenuCommands.Add(new MenuCommand("Hide All", delegate(object s, EventArgs a) { HideAllContents(); }));
			CancelEventArgs cea = new CancelEventArgs();
			if (ContextMenu != null)
				ContextMenu(pm, cea);
			if (!cea.Cancel)
				pm.Show((Control)sender, e.Location);
		}
	}

	/// <summary>
	/// 一个内容：一个控件和它的标题
	/// </summary>
	public class Content {
		/// <summary>
		/// The window content it shows in, or showed in last
		/// </summary>
		internal WindowContent wc;
		/// <summary>
		/// Its tab
		/// </summary>
		internal TabPage Page;
		/// <summary>
		/// Whether it shows
		/// </summary>
		internal bool Visible;
		/// <summary>
		/// The control shown
		/// </summary>
		public Control Control;
		/// <summary>
		/// The tab's text and the caption's
		/// </summary>
		public string Title, FullTitle;
		/// <summary>
		/// The sizes floating, docked and auto-hidden
		/// </summary>
		public Size FloatingSize = new Size(250, 300), DisplaySize = new Size(150, 150), AutoHideSize;
		/// <summary>
		/// Whether the caption's close button hides it
		/// </summary>
		public bool CloseButton = true;

		/// <summary>
		/// Initializes a new instance of the manager
		/// </summary>
		public Content(DockingManager manager) {
		}

		/// <summary>
		/// Gets or sets whether it is docked in the container; false floats it in a window of its own
		/// </summary>
		public bool Docked {
			get { return wc.Floating == null; }
			set { wc.Float(!value, FloatingSize); }
		}

		/// <summary>
		/// Shows it again if hidden and brings it forward
		/// </summary>
		public void BringToFront() {
			wc.Add(this);
			if (wc.Floating != null)
				wc.Floating.Activate();
		}
	}

	/// <summary>
	/// 窗口内容：标题栏和标签条
	/// </summary>
	public class WindowContent : Panel {
		/// <summary>
		/// The manager and the side it docks on
		/// </summary>
		private DockingManager manager;
		private State state;
		/// <summary>
		/// The window it floats in, null while docked
		/// </summary>
		internal Form Floating;
		/// <summary>
		/// The tabs, and the caption bar with its close button
		/// </summary>
		private TabStrip tabs = new TabStrip();
		private Panel bar = new Panel();
		private Label caption = new Label();
		private Button close = new Button();

		/// <summary>
		/// Initializes a new instance docking on the given side
		/// </summary>
		internal WindowContent(DockingManager manager, State state) {
			this.manager = manager;
			this.state = state;
			close.Text = "X";
			close.Dock = DockStyle.Right;
			close.Width = 24;
			close.FlatStyle = FlatStyle.Flat;
			close.BackColor = SystemColors.Control;
			close.Click += new EventHandler(OnClose);
			caption.Dock = DockStyle.Fill;
			caption.BackColor = SystemColors.ActiveCaption;
			bar.Dock = DockStyle.Top;
			bar.Height = 24;
			bar.Controls.Add(caption);
			bar.Controls.Add(close);
			tabs.Dock = DockStyle.Fill;
			tabs.SelectedIndexChanged += new EventHandler(OnSelected);
			Controls.Add(tabs);
			Controls.Add(bar);
			caption.MouseUp += new MouseEventHandler(manager.OnMouseUp);
			tabs.MouseUp += new MouseEventHandler(manager.OnMouseUp);
		}

		/// <summary>
		/// Shows the content as a tab and selects it; the window content comes back if it had left
		/// </summary>
		internal void Add(Content c) {
			if (c.Page == null) {
				c.Page = new TabPage(c.Title);
				c.Page.Tag = c;
				c.Control.Dock = DockStyle.Fill;
				c.Page.Controls.Add(c.Control);
			}
			c.wc = this;
			if (!c.Visible) {
				c.Visible = true;
				tabs.TabPages.Add(c.Page);
			}
			tabs.SelectedTab = c.Page;
			OnSelected(this, EventArgs.Empty);
			if (Floating != null)
				Floating.Show();
			else if (Parent == null)
				DockIn();
		}

		/// <summary>
		/// Hides the content; with none left the window content leaves
		/// </summary>
		internal void Remove(Content c) {
			c.Visible = false;
			tabs.TabPages.Remove(c.Page);
			if (tabs.TabPages.Count > 0)
				OnSelected(this, EventArgs.Empty);
			else if (Floating != null)
				Floating.Hide();
			else
				Parent.Controls.Remove(this);
		}

		/// <summary>
		/// Docks it in the container on its side; the top one fills what is left when InsideFill
		/// </summary>
		private void DockIn() {
			Content c = tabs.SelectedContent;
			manager.Container.Controls.Add(this);
			if (state == State.DockLeft) {
				Dock = DockStyle.Left;
				Width = c.DisplaySize.Width;
				SendToBack();
			} else if (manager.InsideFill) {
				Dock = DockStyle.Fill;
				BringToFront();
			} else {
				Dock = DockStyle.Top;
				Height = c.DisplaySize.Height;
				SendToBack();
			}
		}

		/// <summary>
		/// Floats it in a window of its own beside the main form's others, owned by it, with room for the content's size, or docks it back
		/// </summary>
		internal void Float(bool floating, Size size) {
			if (floating == (Floating != null))
				return;
			if (floating) {
				Floating = new Form();
				Floating.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				Floating.ControlBox = false;
				Floating.ShowInTaskbar = false;
				Floating.ClientSize = new Size(size.Width, size.Height + bar.Height + tabs.DisplayRectangle.Top);
				Floating.Text = caption.Text;
				Form owner = manager.Container.FindForm();
				int right = owner.Right;
				foreach (Form f in owner.OwnedForms)
					right = Math.Max(right, f.Right);
				Floating.StartPosition = FormStartPosition.Manual;
				Floating.Location = new Point(right, owner.Top);
				Floating.Owner = owner;
				Floating.Controls.Add(this);
				Dock = DockStyle.Fill;
				Floating.Show();
			} else {
				Floating.Controls.Remove(this);
				Floating.Dispose();
				Floating = null;
				DockIn();
			}
		}

		/// <summary>
		/// The caption shows the selected content's FullTitle and close button
		/// </summary>
		private void OnSelected(object sender, EventArgs e) {
			Content c = tabs.SelectedContent;
			if (c == null)
				return;
			caption.Text = c.FullTitle;
			close.Visible = c.CloseButton;
		}

		/// <summary>
		/// The close button hides the selected content
		/// </summary>
		private void OnClose(object sender, EventArgs e) {
			manager.Hide(tabs.SelectedContent);
		}
	}
}

namespace Crownwood.Magic.Menus {
	/// <summary>
	/// 菜单的一行；文字为 "-" 时是分隔线
	/// </summary>
	public class MenuCommand {
		/// <summary>
		/// The text
		/// </summary>
		public string Text;
		/// <summary>
		/// Whether it shows a check mark
		/// </summary>
		public bool Checked;
		/// <summary>
		/// Raised when chosen
		/// </summary>
		public event EventHandler Click;

		/// <summary>
		/// Initializes a new instance with the text
		/// </summary>
		public MenuCommand(string text) {
			Text = text;
		}

		/// <summary>
		/// Initializes a new instance with the text and its handler
		/// </summary>
		public MenuCommand(string text, EventHandler click) : this(text) {
			Click += click;
		}

		/// <summary>
		/// Chooses it
		/// </summary>
		public void PerformClick() {
			if (Click != null)
				Click(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// 菜单的行，可按文字找
	/// </summary>
	public class MenuCommandCollection : List<MenuCommand> {
		/// <summary>
		/// Gets the command with the text
		/// </summary>
		public MenuCommand this[string text] {
			get {
				foreach (MenuCommand c in this)
					if (c.Text == text)
						return c;
				return null;
			}
		}
	}

	/// <summary>
	/// 弹出菜单
	/// </summary>
	public class PopupMenu {
		/// <summary>
		/// The commands
		/// </summary>
		public MenuCommandCollection MenuCommands = new MenuCommandCollection();

		/// <summary>
		/// Shows the menu at the point of the control
		/// </summary>
		public void Show(Control control, Point pos) {
			ContextMenu menu = new ContextMenu();
			foreach (MenuCommand c in MenuCommands) {
				MenuCommand command = c;
				MenuItem item = new MenuItem(c.Text, delegate(object s, EventArgs e) { command.PerformClick(); });
				item.Checked = c.Checked;
				menu.MenuItems.Add(item);
			}
			menu.Show(control, pos);
		}
	}
}
