/*
 * A modal picker: the caller adds names in order with AddName, shows the dialog, and after OK
 * reads GetSelectedIndex as the chosen row.
 */
using System;
using System.Windows.Forms;

namespace Viewer
{
	/// <summary>The attach points' names in manager order; the caller reads the chosen row after OK.</summary>
	public class SelectAttachPointForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox NameList;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public SelectAttachPointForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The buttons close the dialog through their DialogResult; Enter and Esc map to OK and
		/// Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.NameList = new System.Windows.Forms.ListBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.NameList.Location = new System.Drawing.Point(8, 8);
			this.NameList.Size = new System.Drawing.Size(240, 199);
			this.NameList.TabIndex = 0;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(92, 216);
			this.okButton.Size = new System.Drawing.Size(75, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(173, 216);
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 248);
			this.Controls.AddRange(new Control[] { this.NameList, this.okButton, this.cancelButton });
			this.Text = "Select Attach Point";
			this.ResumeLayout(false);
		}

		public void AddName(string name)
		{
			NameList.Items.Add(name);
		}

		/// <summary>-1 when no row is chosen.</summary>
		public int GetSelectedIndex()
		{
			return NameList.SelectedIndex;
		}
	}
}
