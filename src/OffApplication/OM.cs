using System;
using System.Windows.Forms;

namespace OffApplication {
	/// <summary>
	/// 设置：setting 表的行，保存回数据文件
	/// </summary>
	public class OM : System.Windows.Forms.Form {
		/// <summary>
		/// The settings read into the grid
		/// </summary>
		private System.Data.DataSet ds = new System.Data.DataSet();
		/// <summary>
		/// The dataGridView1
		/// </summary>
		private System.Windows.Forms.DataGridView dataGridView1;
		/// <summary>
		/// The panel1
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The button1
		/// </summary>
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// The button2
		/// </summary>
		private System.Windows.Forms.Button button2;

		/// <summary>
		/// Initializes a new instance of the <see cref="OM"/> class
		/// </summary>
		public OM() {
			InitializeComponent();
		}

		#region Windows
		/// <summary>
		/// Method InitializeComponent
		/// </summary>
		private void InitializeComponent() {
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// dataGridView1
			//
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new System.Drawing.Size(464, 271);
			this.dataGridView1.TabIndex = 0;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 271);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 35);
			this.panel1.TabIndex = 1;
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(296, 5);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 25);
			this.button1.TabIndex = 0;
			this.button1.Text = "确定(&O)";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// button2
			//
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(377, 5);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 25);
			this.button2.TabIndex = 1;
			this.button2.Text = "取消(&C)";
			this.button2.UseVisualStyleBackColor = true;
			//
			// OM
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(464, 306);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.panel1);
			this.Name = "OM";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "设置";
			this.Load += new System.EventHandler(this.OM_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the grid with the setting rows
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OM_Load(object sender, System.EventArgs e) {
			Offline.sq.CreateDataSet("SELECT name,[value] FROM setting");
			Offline.sq.DataSet.Fill(ds, "setting");
			dataGridView1.DataSource = ds.Tables["setting"];
		}

		/// <summary>
		/// Saves the edits, reads the settings again and closes
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void button1_Click(object sender, System.EventArgs e) {
			dataGridView1.EndEdit();
			Offline.sq.DataSet.AutoCommand();
			Offline.sq.DataSet.Update(ds, "setting");
			Offline.GetSetting();
			DialogResult = DialogResult.OK;
		}
	}
}
