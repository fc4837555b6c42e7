using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Common;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Docking;
using System.ComponentModel;
using Crownwood.Magic.Menus;
using System.Runtime.InteropServices;
using System.Diagnostics;
using RunTime;

namespace OffApplication {
	public class OForm : System.Windows.Forms.Form {
		/// <summary>
		/// The VK shift
		/// </summary>
		private const int VK_SHIFT = 0x10;

		/// <summary>
		/// Gets the key state using the specified n virt key
		/// 得到Key的状态
		/// </summary>
		/// <param name="nVirtKey">The n virt key</param>
		/// <returns>The short</returns>
		[DllImport("user32.dll", EntryPoint = "GetKeyState", ExactSpelling = true, CharSet = CharSet.Auto)] // C#调用WINDOWS系统API的声明
		internal static extern short GetKeyState(int nVirtKey);


		/// <summary>
		/// The sq
		/// </summary>
		private sqlData sq = Offline.sq;

		/// <summary>
		/// The dockingManager
		/// </summary>
		protected DockingManager dockingManager;
		/// <summary>
		/// The wc
		/// </summary>
		protected WindowContent wc;

		/// <summary>
		/// The listO
		/// </summary>
		private bool ListO = false;
		/// <summary>
		/// The contentg
		/// </summary>
		private Content contentg;

		/// <summary>
		/// The oTable
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel OTable;
		/// <summary>
		/// The oButton1
		/// </summary>
		private System.Windows.Forms.Button OButton1;
		/// <summary>
		/// The oMain
		/// </summary>
		private System.Windows.Forms.ContainerControl OMain;
		/// <summary>
		/// The oButton
		/// </summary>
		private System.Windows.Forms.Panel OButton;
		/// <summary>
		/// The oP
		/// </summary>
		private System.Windows.Forms.NumericUpDown OP;
		/// <summary>
		/// The oL
		/// </summary>
		private System.Windows.Forms.ComboBox OL;
		/// <summary>
		/// The oTrees
		/// </summary>
		private System.Windows.Forms.TreeView OTrees;
		/// <summary>
		/// The button1
		/// </summary>
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// The label2
		/// </summary>
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// The label1
		/// </summary>
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The button2
		/// </summary>
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// The button3
		/// </summary>
		private System.Windows.Forms.Button button3;
		/// <summary>
		/// The button4
		/// </summary>
		private System.Windows.Forms.Button button4;
		/// <summary>
		/// The button6
		/// </summary>
		private System.Windows.Forms.Button button6;
		/// <summary>
		/// The button5
		/// </summary>
		private System.Windows.Forms.Button button5;
		/// <summary>
		/// The checkBox1
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox1;

		/// <summary>
		/// Plists the c
		/// </summary>
		/// <param name="c">if set to <c>true</c> [c]</param>
		protected void PList(bool c) {
			// The list pane is created only once. Later calls just bring it forward, and the dock
			// flag is used only on the first call.
			if(ListO) {
				contentg.BringToFront();
			} else {
				ListO = true;
				contentg = new Content(dockingManager);
				contentg.Control = OTrees;
				contentg.Title = contentg.FullTitle = "列表";
				contentg.FloatingSize = new Size(490, 400);
				dockingManager.Contents.Add(contentg);
				dockingManager.AddContentWithState(contentg, State.DockLeft);
				contentg.Docked = c;


			}
		}

		/// <summary>
		/// Pbs the c
		/// </summary>
		/// <param name="c">if set to <c>true</c> [c]</param>
		protected void Pb(bool c) {
			// The options pane has no close button, so the option buttons cannot be hidden away
			// for good.
			contentg = new Content(dockingManager);
			contentg.Control = OButton;
			contentg.DisplaySize = new Size(76, 390);
			contentg.FloatingSize = new Size(62, 390);
			contentg.AutoHideSize = new Size(78, 390);
			contentg.CloseButton = false;
			contentg.Title = contentg.FullTitle = "选项";
			dockingManager.Contents.Add(contentg);
			dockingManager.AddContentWithState(contentg, State.DockLeft);
			contentg.Docked = c;
		}
		/// <summary>
		/// Opens the uRL
		/// </summary>
		private void OpenURL()
		{
			OpenURL(Offline.school, Offline.last);
		}
		/// <summary>
		/// Called when [context menu]
		/// </summary>
		/// <param name="pm">The pm</param>
		/// <param name="cea">The cea</param>
		protected void OnContextMenu(PopupMenu pm, System.ComponentModel.CancelEventArgs cea)
		{
			// The built-in entries are found by their English names, so these keys must match the
			// library's own command text.
			pm.MenuCommands["Show All"].Text = "显示全部";
			pm.MenuCommands["Hide All"].Text = "关闭全部";
			// These items are inserted at the top of the docking manager's own menu on every
			// popup. The check mark follows checkBox1, and changing the box also fires its
			// CheckedChanged handler, which sets TopMost.
			pm.MenuCommands.Insert(0, new MenuCommand("置顶",delegate(object sender,EventArgs e){
				((MenuCommand)sender).Checked = checkBox1.Checked = !checkBox1.Checked;
			}));
			pm.MenuCommands[0].Checked = checkBox1.Checked;
			pm.MenuCommands.Insert(1, new MenuCommand("转到答案", delegate(object sender,EventArgs e) { OpenURL(); }));
			// A command whose text is "-" is drawn as a separator below the two custom items.
			pm.MenuCommands.Insert(2, new MenuCommand("-"));
		}

		/// <summary>
		/// Called when [content hiding]
		/// </summary>
		/// <param name="c">The c</param>
		/// <param name="cea">The cea</param>
		protected void OnContentHiding(Content c, System.ComponentModel.CancelEventArgs cea)
		{
		}


		/// <summary>
		/// Called when [save config]
		/// </summary>
		/// <param name="xmlOut">The XML out.</param>
		protected void OnSaveConfig(System.Xml.XmlTextWriter xmlOut)
		{
			xmlOut.WriteStartElement("MyCustomElement");
			xmlOut.WriteAttributeString("UselessData1", "Hello");
			xmlOut.WriteAttributeString("UselessData2", "World!");
			xmlOut.WriteEndElement(); // MyCustomElement
		}

		/// <summary>
		/// Called when [load config]
		/// </summary>
		/// <param name="xmlIn">The XML in.</param>
		protected void OnLoadConfig(System.Xml.XmlTextReader xmlIn) {
			// The attributes are read only to move the reader past the custom element written by
			// OnSaveConfig. The two methods must stay paired.
			if(xmlIn.Name=="MyCustomElement") {
				string x =xmlIn.GetAttribute(0);
				string y =xmlIn.GetAttribute(1);
				xmlIn.Read();
			}
		}
		/// <summary>
		/// Shows the a content.
		/// </summary>
		protected void ShowAContent() {
			dockingManager.ShowAllContents();
		}
		/// <summary>
		/// Hides the a content.
		/// </summary>
		protected void HideAContent() {
			dockingManager.HideAllContents();
		}

		/// <summary>
		/// News the page.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="school">The school.</param>
		/// <param name="title">The title.</param>
		/// <param name="textbody">The textbody.</param>
		/// <param name="AC">The AC.</param>
		/// <param name="SM">The SM.</param>
		protected void NewPage(string id, string school, string title, string textbody,int AC,int SM) {
			WebBrowser l = new WebBrowser();
			Content c = new Content(dockingManager);
			c.Control = l;
			c.FloatingSize = new Size(490, 400);
			l.DocumentText = "<style type=\"text/css\" >"+Offline.style+"</style>"+ Offline.Format(Offline.pages, id, school, title, textbody, AC, SM);
			l.Dock = DockStyle.Fill;
			c.Title = Offline.Format(Offline.title, id, school, title);
			c.FullTitle = Offline.Format(Offline.ftitle, id, school, title);
			dockingManager.Contents.Add(c);
			// The cached window content can belong to a pane the user has already closed. Adding
			// to it then throws NullReferenceException, and a new top-docked pane is created and
			// cached instead.
			if(wc!=null)
				try {
					dockingManager.AddContentToWindowContent(c, wc);
				}catch(NullReferenceException) {
					wc = dockingManager.AddContentWithState(c, State.DockTop);
				}
			else
				wc = dockingManager.AddContentWithState(c, State.DockTop);
			wc.Focus();

			c.BringToFront();
			c.CloseButton = true;
			// The handler is taken off before it is added, so a window content shared by several
			// pages holds it once and OnClick runs once when a control is removed.
			wc.ControlRemoved -= new ControlEventHandler(OnClick);
			wc.ControlRemoved += new ControlEventHandler(OnClick);


		}


		/// <summary>
		/// News the page.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="school">The school.</param>
		/// <param name="src">The SRC.</param>
		protected void NewPage(string id, string school, string src) {
			WebBrowser l = new WebBrowser();
			Content c = new Content(dockingManager);
			c.Control = l;
			c.FloatingSize = new Size(490, 400);
			l.Url = new Uri(src);
			l.Dock = DockStyle.Fill;
			c.Title = Offline.Format(Offline.title, id, school, "答案");
			c.FullTitle = Offline.Format(Offline.ftitle, id, school, "答案");
			dockingManager.Contents.Add(c);
			if (wc != null)
				try {
					dockingManager.AddContentToWindowContent(c, wc);
				} catch (NullReferenceException) {
					wc = dockingManager.AddContentWithState(c, State.DockTop);
				}
			else
				wc = dockingManager.AddContentWithState(c, State.DockTop);
			wc.Focus();

			c.BringToFront();
			c.CloseButton = true;
			wc.ControlRemoved -= new ControlEventHandler(OnClick);
			wc.ControlRemoved += new ControlEventHandler(OnClick);


		}


		/// <summary>
		/// Initializes a new instance of the <see cref="OForm"/> class
		/// 初始化类
		/// </summary>
		public OForm() {
			InitializeComponent();
			// Settings are loaded before the docking manager is built, since OForm_Load reads
			// Offline.exe, school and last.
			Offline.GetSetting();
			dockingManager = new DockingManager(OMain, VisualStyle.IDE);
			dockingManager.InsideFill = true;
			dockingManager.ContextMenu += new DockingManager.ContextMenuHandler(OnContextMenu);
			dockingManager.ContentHiding += new DockingManager.ContentHidingHandler(OnContentHiding);
			dockingManager.SaveCustomConfig += new DockingManager.SaveCustomConfigHandler(OnSaveConfig);
			dockingManager.LoadCustomConfig += new DockingManager.LoadCustomConfigHandler(OnLoadConfig);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="OForm"/> class.
		/// </summary>
		~OForm() {
		}

		/// <summary>
		/// All the resources used .
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up all the resources used .
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows
		/// <summary>
		/// Method InitializeComponent
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OForm));
			this.OTable = new System.Windows.Forms.TableLayoutPanel();
			this.OMain = new System.Windows.Forms.ContainerControl();
			this.OButton = new System.Windows.Forms.Panel();
			this.button6 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.OP = new System.Windows.Forms.NumericUpDown();
			this.OL = new System.Windows.Forms.ComboBox();
			this.OButton1 = new System.Windows.Forms.Button();
			this.OTrees = new System.Windows.Forms.TreeView();
			this.button5 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.OTable.SuspendLayout();
			this.OMain.SuspendLayout();
			this.OButton.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OP)).BeginInit();
			this.SuspendLayout();
			// 增加控件
			//
			// OTable
			//
			this.OTable.AutoSize = true;
			this.OTable.ColumnCount = 1;
			this.OTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.OTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.OTable.Controls.Add(this.OMain, 0, 0);
			this.OTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OTable.Location = new System.Drawing.Point(0, 0);
			this.OTable.Name = "OTable";
			this.OTable.RowCount = 1;
			this.OTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.OTable.Size = new System.Drawing.Size(499, 344);
			this.OTable.TabIndex = 0;
			this.OTable.Paint += new System.Windows.Forms.PaintEventHandler(this.OTable_Paint);
			//
			// OMain
			//
			this.OMain.Controls.Add(this.OButton);
			this.OMain.Controls.Add(this.OTrees);
			this.OMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OMain.Location = new System.Drawing.Point(3, 3);
			this.OMain.Name = "OMain";
			this.OMain.Size = new System.Drawing.Size(493, 338);
			this.OMain.TabIndex = 1;
			//
			// OButton
			//
			this.OButton.Controls.Add(this.checkBox1);
			this.OButton.Controls.Add(this.button5);
			this.OButton.Controls.Add(this.button6);
			this.OButton.Controls.Add(this.button4);
			this.OButton.Controls.Add(this.button3);
			this.OButton.Controls.Add(this.button2);
			this.OButton.Controls.Add(this.label2);
			this.OButton.Controls.Add(this.label1);
			this.OButton.Controls.Add(this.button1);
			this.OButton.Controls.Add(this.OP);
			this.OButton.Controls.Add(this.OL);
			this.OButton.Controls.Add(this.OButton1);
			this.OButton.Location = new System.Drawing.Point(3, 3);
			this.OButton.Name = "OButton";
			this.OButton.Size = new System.Drawing.Size(85, 338);
			this.OButton.TabIndex = 2;
			//
			// button6
			//
			this.button6.Location = new System.Drawing.Point(8, 123);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(67, 25);
			this.button6.TabIndex = 12;
			this.button6.Text = "记事本(&F)";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			//
			// button4
			//
			this.button4.Location = new System.Drawing.Point(8, 91);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(67, 25);
			this.button4.TabIndex = 10;
			this.button4.Text = "列表(&T)";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			//
			// button3
			//
			this.button3.Location = new System.Drawing.Point(8, 278);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(67, 25);
			this.button3.TabIndex = 9;
			this.button3.Text = "关于(&H)";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			//
			// button2
			//
			this.button2.Location = new System.Drawing.Point(8, 186);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(67, 25);
			this.button2.TabIndex = 8;
			this.button2.Text = "搜索(&S)";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(2, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "id";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(2, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "OJ";
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(9, 247);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(67, 25);
			this.button1.TabIndex = 5;
			this.button1.Text = "设置(&G)";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// OP
			//
			this.OP.Location = new System.Drawing.Point(23, 64);
			this.OP.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.OP.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.OP.Name = "OP";
			this.OP.Size = new System.Drawing.Size(56, 21);
			this.OP.TabIndex = 3;
			this.OP.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.OP.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			//
			// OL
			//
			this.OL.DisplayMember = "hdu";
			this.OL.FormattingEnabled = true;
			this.OL.Location = new System.Drawing.Point(23, 35);
			this.OL.Name = "OL";
			this.OL.Size = new System.Drawing.Size(56, 20);
			this.OL.TabIndex = 2;
			this.OL.Text = "hdu";
			this.OL.SelectedIndexChanged += new System.EventHandler(this.OL_SelectedIndexChanged);
			//
			// OButton1
			//
			this.OButton1.Location = new System.Drawing.Point(8, 5);
			this.OButton1.Name = "OButton1";
			this.OButton1.Size = new System.Drawing.Size(67, 25);
			this.OButton1.TabIndex = 0;
			this.OButton1.Text = "打开(&P)";
			this.OButton1.UseVisualStyleBackColor = true;
			this.OButton1.Click += new System.EventHandler(this.OButton1_Click);
			//
			// OTrees
			//
			this.OTrees.FullRowSelect = true;
			this.OTrees.HideSelection = false;
			this.OTrees.HotTracking = true;
			this.OTrees.Indent = 12;
			this.OTrees.Location = new System.Drawing.Point(94, 3);
			this.OTrees.Name = "OTrees";
			this.OTrees.ShowLines = false;
			this.OTrees.Size = new System.Drawing.Size(390, 332);
			this.OTrees.TabIndex = 4;
			this.OTrees.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OTrees_AfterSelect);
			//
			// button5
			//
			this.button5.Location = new System.Drawing.Point(8, 154);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(67, 26);
			this.button5.TabIndex = 13;
			this.button5.Text = "答案(&A)";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click_1);
			//
			// checkBox1
			//
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(13, 220);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(48, 16);
			this.checkBox1.TabIndex = 14;
			this.checkBox1.Text = "置顶";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			//
			// OForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(499, 344);
			this.Controls.Add(this.OTable);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OForm";
			this.Text = "离线题库";
			this.Load += new System.EventHandler(this.OForm_Load);
			this.OTable.ResumeLayout(false);
			this.OMain.ResumeLayout(false);
			this.OButton.ResumeLayout(false);
			this.OButton.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.OP)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Handles the Load event of the form.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OForm_Load(object sender, System.EventArgs e) {
			// The judge names must be loaded before the tree is built, because UpTrees walks the
			// same ACMSTR keys.
			OL.Items.AddRange(Offline.ACMSTR);
			UpTrees();
			Pb(false);
			// Offline.exe picks the startup view. "1" reopens the last problem, "2" opens the list
			// docked, and anything else opens the list undocked.
			if (Offline.exe == "1") {
				decimal p;
				// If Offline.last does not parse, p stays 0 and OpenData looks up pid 0.
				decimal.TryParse(Offline.last, out p);
				OpenData(Offline.school, p);
			} else if(Offline.exe=="2")
				PList(true);
			else
				PList(false);

		}

		/// <summary>
		/// Oes the button1_ click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OButton1_Click(object sender, System.EventArgs e) {
			OpenData(OL.Text, OP.Value);
		}

		/// <summary>
		/// Opens the data.
		/// </summary>
		/// <param name="school">The school.</param>
		/// <param name="problem">The problem.</param>
		protected void OpenData(string school,decimal problem) {
			// An empty judge name would give an empty table name, so the method returns before
			// touching Offline.school or Offline.last.
			if (school == "") return;
			// The judge and problem are saved before the query runs, so the answer lookup and the
			// context menu use this problem even when it is not found.
			Offline.school = school;
			Offline.last = problem.ToString();
			// The table name comes from the judge text and is bracket-quoted, with any "]" doubled
			// so the name cannot close the bracket early. The pid is a decimal, so only digits
			// (and a sign or point) reach the query.
			sq.Sql = "SELECT ROWS FROM [" + school.Replace("]", "]]") + "] WHERE pid=" + problem.ToString();
			// The previous reader is closed before the new query runs, because a still-open reader
			// from an earlier lookup would block Execute on the same connection.
			sq.ReaderClose();
			sq.Execute();
			try {
				if (sq.DataReader.Read()) {
					// Columns 1 and 2 are read by position, while AC and SM are read by name. The
					// casts to int throw if those columns are null or of another type, and the
					// catch below reports that as a read error.
					NewPage(problem.ToString(), school, sq.DataReader[1].ToString(), sq.DataReader[2].ToString(),(int)sq.DataReader["AC"],(int)sq.DataReader["SM"]);
				} else
					MessageBox.Show(this, "题目不存在", "错误");
			} catch (Exception) {
				MessageBox.Show(this, "读取错误", "错误");
			}
		}


		/// <summary>
		/// Handles the Paint event of the OTable control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		private void OTable_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {

		}
		/// <summary>
		/// Handles the ValueChanged event of the OP control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <param name="textbody">The textbody.</param>
		/// <returns>The string</returns>
		protected string GetContent(string textbody) {
			return textbody;

		}



		/// <summary>
		/// Called when [click]
		/// 当点关闭的时候
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		void OnClick(object sender, EventArgs e) {
			MessageBox.Show(e.ToString());
		}

		/// <summary>
		/// Oes the L_ selected index changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OL_SelectedIndexChanged(object sender, System.EventArgs e) {
			Offline.Turn(OL.Text);
			// The new judge's bounds are applied in place. NumericUpDown moves its current value
			// into the new range if it falls outside.
			OP.Minimum = Offline.o.min;
			OP.Maximum = Offline.o.max;
		}

		

		

		/// <summary>
		/// Ups the tree.
		/// </summary>
		private void UpTrees() {
			if (!Offline.Finish) return;
			// Full per-problem rows are read from the database only when the list format uses a
			// field that needs them. Otherwise nodes are built from each judge's min..max id range
			// without any query.
			if(Offline.list.Contains("%title%")||Offline.list.Contains("%AC%")||Offline.list.Contains("%SM%")|| Offline.list.Contains("%ratio%")) {
				foreach (string key in Offline.ACMSTR) {
					TreeNode tn = new TreeNode(key);
					tn.Tag = key;
					if (Offline.ACM[key].cn != null)
						tn.Text = Offline.ACM[key].cn;
					sq.ReaderClose();
					sq.Execute("SELECT ROWS FROM [" +key.Replace("]", "]]")+ "]");

					try {
						while (sq.DataReader.Read()) {
							TreeNode tnn = new TreeNode();
							// The node Tag holds the problem id, while the parent node's Tag holds
							// the judge key. OTrees_AfterSelect depends on this pairing.
							tnn.Tag = (int)sq.DataReader["pid"];
							tnn.Text=tnn.ToolTipText= Offline.Format(Offline.list, sq.DataReader["pid"].ToString(),key,sq.DataReader["ptitle"].ToString(),"",(int)sq.DataReader["AC"],(int)sq.DataReader["SM"]);
							
							tn.Nodes.Add(tnn);
						}
						OTrees.Nodes.Add(tn);
					} catch (Exception) {
						// A read failure is shown, and the failing judge's node is not added; the
						// judges after it are still built.
						MessageBox.Show(this, "读取错误", "错误");
						continue;
					}
				}

			} else {
				foreach (string key in Offline.ACMSTR) {
					TreeNode tn = new TreeNode(key);
					tn.Tag = key;
					if (Offline.ACM[key].cn != null)
						tn.Text = Offline.ACM[key].cn;
					// Both ends are inclusive. For example, min 1000 and max 1005 gives six child
					// nodes.
					for (int i = Offline.ACM[key].min; i <= Offline.ACM[key].max; i++) {
						TreeNode tnn = new TreeNode();
						tnn.Tag = i;
						tnn.Text = tnn.ToolTipText = Offline.list.Replace("%school%", key).Replace("%id%", i.ToString());
						tn.Nodes.Add(tnn);
					}
					OTrees.Nodes.Add(tn);
				}

			}

		}

		/// <summary>
		/// Oes the trees_ after select.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
		private void OTrees_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			string c = e.Node.Tag.ToString();
			decimal p;
			// Judge nodes carry a string key, which fails to parse as a number, so selecting a
			// judge row opens nothing.
			if (!decimal.TryParse(c, out p)) return;
			// Only problem nodes reach this point, and they always have a judge node as parent.
			OpenData(e.Node.Parent.Tag.ToString(), p);

		}

		/// <summary>
		/// Handles the Click event of the button1 control.
		/// 处理按钮一的点击事件
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button1_Click(object sender, System.EventArgs e) {
			new OM().ShowDialog();

		}

		/// <summary>
		/// Handles the Click event of the button4 control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button4_Click(object sender, System.EventArgs e) {
			PList(false);
		}

		/// <summary>
		/// Handles the Click event of the button3 control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button3_Click(object sender, System.EventArgs e) {
			new AboutBox().ShowDialog();
		}

		/// <summary>
		/// Handles the Click event of the button2 control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button2_Click(object sender, System.EventArgs e) {
			LN n = new LN();
			n.OnClick += new LN.ClickEventHandler(OpenData);
			n.Show();
		}

		/// <summary>
		/// Handles the Click event of the button5 control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button5_Click(object sender, System.EventArgs e) {
			// Judge and problem are passed as a query-style argument to a separate offline.exe
			// process.
			Process.Start("offline.exe", "school=" + Offline.school + "&p=" + Offline.last);
		}

		/// <summary>
		/// Handles the Click event of the button6 control.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button6_Click(object sender, System.EventArgs e) {
			Process.Start(@"c:\windows\notepad.exe");
		}


		/// <summary>
		/// Handles the CheckedChanged event of the checkBox1 control.
		/// 置顶按钮
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e) {
			TopMost = checkBox1.Checked;
		}



		/// <summary>
		/// Handles the Click event of the button5 control.
		/// 按下按钮跳转
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button5_Click_1(object sender, System.EventArgs e) {
			// With no problem opened yet, the answer lookup falls back to the judge and id
			// currently shown in the selectors.
			if (Offline.last == null)
				OpenURL(OL.Text, OP.Value.ToString());
			else
				OpenURL();
		}

		/// <summary>
		/// Opens the uRL.
		/// </summary>
		/// <param name="school">The school.</param>
		/// <param name="id">The id.</param>
		private void OpenURL(string school,string id) {
			string URL = "http://answers.example/ops/api.asp?school=" + school + "&problem=" + id;
			// Bit 0x8000 of GetKeyState's result is set while the key is held down. With Shift
			// held, the answer URL opens in the system browser; otherwise it opens in a docked tab
			// inside the viewer.
			if ((GetKeyState(VK_SHIFT) & 0x8000)	!= 0) {
				Process.Start(URL);
			} else {
				NewPage(id, school, URL);
			}
		}
	}
}
