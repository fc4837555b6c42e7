using System;
using System.Reflection;
using System.Windows.Forms;

namespace OffApplication {
	/// <summary>
	/// 关于：程序的名称、版本、版权和说明
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form {
		/// <summary>
		/// The labelProductName
		/// </summary>
		private System.Windows.Forms.Label labelProductName;
		/// <summary>
		/// The labelVersion
		/// </summary>
		private System.Windows.Forms.Label labelVersion;
		/// <summary>
		/// The labelCopyright
		/// </summary>
		private System.Windows.Forms.Label labelCopyright;
		/// <summary>
		/// The labelDescription
		/// </summary>
		private System.Windows.Forms.Label labelDescription;
		/// <summary>
		/// The okButton
		/// </summary>
		private System.Windows.Forms.Button okButton;

		/// <summary>
		/// Initializes a new instance of the <see cref="AboutBox"/> class from the assembly's attributes
		/// </summary>
		public AboutBox() {
			// This must run first: it creates the labels that the next lines write to.
			InitializeComponent();
			Assembly a = Assembly.GetExecutingAssembly();
			labelProductName.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(a, typeof(AssemblyProductAttribute))).Product;
			labelVersion.Text = "版本 " + a.GetName().Version.ToString();
			labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(a, typeof(AssemblyCopyrightAttribute))).Copyright;
			labelDescription.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(a, typeof(AssemblyDescriptionAttribute))).Description;
			// The caption reuses the product label, so it must follow the line that fills it.
			this.Text = "关于 " + labelProductName.Text;
		}

		#region Windows
		/// <summary>
		/// Method InitializeComponent
		/// </summary>
		private void InitializeComponent() {
			this.labelProductName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// labelProductName
			//
			this.labelProductName.Location = new System.Drawing.Point(12, 12);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Size = new System.Drawing.Size(260, 17);
			this.labelProductName.TabIndex = 0;
			//
			// labelVersion
			//
			this.labelVersion.Location = new System.Drawing.Point(12, 36);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(260, 17);
			this.labelVersion.TabIndex = 1;
			//
			// labelCopyright
			//
			this.labelCopyright.Location = new System.Drawing.Point(12, 60);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(260, 17);
			this.labelCopyright.TabIndex = 2;
			//
			// labelDescription
			//
			this.labelDescription.Location = new System.Drawing.Point(12, 84);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(260, 40);
			this.labelDescription.TabIndex = 3;
			//
			// okButton
			//
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(197, 130);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "确定(&O)";
			this.okButton.UseVisualStyleBackColor = true;
			//
			// AboutBox
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 167);
			this.Controls.Add(this.labelProductName);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelCopyright);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
