using System;
using System.Windows.Forms;

namespace OffApplication {
	/// <summary>
	/// 搜索：按标题里的字词在每个题库里找题目
	/// </summary>
	public class LN : System.Windows.Forms.Form {
		/// <summary>
		/// Handles the choice of a result
		/// </summary>
		/// <param name="school">The school.</param>
		/// <param name="problem">The problem.</param>
		public delegate void ClickEventHandler(string school, decimal problem);

		/// <summary>
		/// Raised when a result is chosen
		/// </summary>
		public new event ClickEventHandler OnClick;

		/// <summary>
		/// The textBox1
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// The button1
		/// </summary>
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// The listView1
		/// </summary>
		private System.Windows.Forms.ListView listView1;
		/// <summary>
		/// The columns
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;

		/// <summary>
		/// Initializes a new instance of the <see cref="LN"/> class
		/// </summary>
		public LN() {
			InitializeComponent();
		}

		#region Windows
		/// <summary>
		/// Method InitializeComponent
		/// </summary>
		private void InitializeComponent() {
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// textBox1
			//
			this.textBox1.Location = new System.Drawing.Point(12, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(279, 21);
			this.textBox1.TabIndex = 0;
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(297, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 25);
			this.button1.TabIndex = 1;
			this.button1.Text = "搜索(&S)";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// listView1
			//
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(12, 41);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(360, 209);
			this.listView1.TabIndex = 2;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "题库";
			this.columnHeader1.Width = 70;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "题号";
			this.columnHeader2.Width = 60;
			//
			// columnHeader3
			//
			this.columnHeader3.Text = "标题";
			this.columnHeader3.Width = 200;
			//
			// LN
			//
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 262);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Name = "LN";
			this.Text = "搜索";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Lists the problems of every judge whose titles hold the words
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button1_Click(object sender, System.EventArgs e) {
			listView1.Items.Clear();
			foreach (string key in Offline.ACMSTR) {
				Offline.sq.Sql = "SELECT ROWS FROM [" + key.Replace("]", "]]") + "] WHERE ptitle LIKE @words";
				Offline.sq["words"] = "%" + textBox1.Text + "%";
				Offline.sq.Execute();
				while (Offline.sq.DataReader.Read()) {
					ListViewItem item = new ListViewItem(new string[] { Offline.ACM[key].cn ?? key, Offline.sq.DataReader["pid"].ToString(), Offline.sq.DataReader["ptitle"].ToString() });
					item.Tag = key;
					listView1.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Opens the chosen problem through OnClick
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (listView1.SelectedItems.Count == 0 || OnClick == null) return;
			ListViewItem item = listView1.SelectedItems[0];
			OnClick(item.Tag.ToString(), decimal.Parse(item.SubItems[1].Text));
		}
	}
}
