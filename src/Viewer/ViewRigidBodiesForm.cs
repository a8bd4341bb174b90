/*
 * Builds a one-line summary of each rigid body of the backend's MIF manager in the constructor, so
 * the list is taken when the form is created and is not refreshed while it is open.
 */
using System;
using System.Windows.Forms;

namespace Viewer
{
	/// <summary>Every rigid body of the MIF manager, one read-only row each.</summary>
	public unsafe class ViewRigidBodiesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox BodyList;
		private System.Windows.Forms.Button CloseButton;

		public ViewRigidBodiesForm(ViewerBackend* backend)
		{
			InitializeComponent();
			GAME.MIFManager* m = Module.GetMIFManager(backend);
			for (uint i = 0; i < Module.get_size(m); i++) {
				GAME.RigidBodyDescription* rb = Module.GetRigidBodyDescription(m, i);
				// For example, extents 0.1, 0.25 and 1 print as "0.1 x 0.25 x 1"; each flag adds
				// its words only when set.
				BodyList.Items.Add(String.Format("{0} -> {1}   extents {2:0.###} x {3:0.###} x {4:0.###}   density {5}{6}{7}",
					new String(Module.StringData(&rb->fFromName)), new String(Module.StringData(&rb->fToName)),
					rb->fExtents.x, rb->fExtents.y, rb->fExtents.z, rb->fDensity,
					rb->fCollides ? "   collides" : "", rb->fShowFallSound ? "   fall sound" : ""));
			}
		}

		private void InitializeComponent()
		{
			this.BodyList = new System.Windows.Forms.ListBox();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.BodyList.HorizontalScrollbar = true;
			this.BodyList.Location = new System.Drawing.Point(8, 8);
			this.BodyList.Size = new System.Drawing.Size(480, 290);
			this.BodyList.TabIndex = 0;
			this.CloseButton.Location = new System.Drawing.Point(413, 306);
			this.CloseButton.Size = new System.Drawing.Size(75, 24);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			this.CancelButton = this.CloseButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 338);
			this.Controls.AddRange(new Control[] { this.BodyList, this.CloseButton });
			this.Text = "Rigid Bodies";
			this.ResumeLayout(false);
		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
