/*
 * Lets the user pick two rigid bodies of the backend's MIF manager and fuse the first into the
 * second. FillLists puts every body into the Fuse and Into lists in manager order and every fused
 * bone into the third list, then disables the button. The button turns on only when both lists
 * have different rows chosen. After a fusion the lists are rebuilt from the manager, which also
 * clears both selections.
 */
using System;
using System.Windows.Forms;

namespace Viewer
{
	/// <summary>
	/// Fuses one rigid body into another through the MIF manager. Row i of both body lists is body i;
	/// the lists are filled again after each fusion, as the manager's bodies change.
	/// </summary>
	public unsafe class RigidBodyFusionForm : System.Windows.Forms.Form
	{
		ViewerBackend* backend;
		private System.Windows.Forms.Label label1, label2, label3;
		private System.Windows.Forms.ListBox FuseList;
		private System.Windows.Forms.ListBox IntoList;
		private System.Windows.Forms.ListBox FusedList;
		private System.Windows.Forms.Button FuseButton;
		private System.Windows.Forms.Button CloseButton;

		public RigidBodyFusionForm(ViewerBackend* _backend)
		{
			backend = _backend;
			InitializeComponent();
			FillLists();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.FuseList = new System.Windows.Forms.ListBox();
			this.IntoList = new System.Windows.Forms.ListBox();
			this.FusedList = new System.Windows.Forms.ListBox();
			this.FuseButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			Label[] labels = { label1, label2, label3 };
			ListBox[] lists = { FuseList, IntoList, FusedList };
			string[] texts = { "Fuse", "Into", "Fused" };
			for (int i = 0; i < 3; i++) {
				labels[i].Location = new System.Drawing.Point(8 + 208 * i, 8);
				labels[i].Size = new System.Drawing.Size(200, 16);
				labels[i].Text = texts[i];
				lists[i].Location = new System.Drawing.Point(8 + 208 * i, 24);
				lists[i].Size = new System.Drawing.Size(200, 264);
				lists[i].TabIndex = i;
			}
			this.FuseList.SelectedIndexChanged += new System.EventHandler(this.BodyList_SelectedIndexChanged);
			this.IntoList.SelectedIndexChanged += new System.EventHandler(this.BodyList_SelectedIndexChanged);
			this.FuseButton.Location = new System.Drawing.Point(8, 296);
			this.FuseButton.Size = new System.Drawing.Size(75, 24);
			this.FuseButton.TabIndex = 3;
			this.FuseButton.Text = "Fuse";
			this.FuseButton.Click += new System.EventHandler(this.FuseButton_Click);
			this.CloseButton.Location = new System.Drawing.Point(549, 296);
			this.CloseButton.Size = new System.Drawing.Size(75, 24);
			this.CloseButton.TabIndex = 4;
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			this.CancelButton = this.CloseButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 328);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(lists);
			this.Controls.AddRange(new Control[] { this.FuseButton, this.CloseButton });
			this.Text = "Fuse Rigid Bodies";
			this.ResumeLayout(false);
		}

		private void FillLists()
		{
			GAME.MIFManager* m = Module.GetMIFManager(backend);
			FuseList.Items.Clear();
			IntoList.Items.Clear();
			FusedList.Items.Clear();
			// Both lists get the same row for each body, so a selected index goes straight to the
			// manager as a body index.
			for (uint i = 0; i < Module.get_size(m); i++) {
				GAME.RigidBodyDescription* rb = Module.GetRigidBodyDescription(m, i);
				string name = new String(Module.StringData(&rb->fFromName)) + " -> " + new String(Module.StringData(&rb->fToName));
				FuseList.Items.Add(name);
				IntoList.Items.Add(name);
			}
			// Walks the fused-bone vector from its start pointer up to its finish pointer.
			for (GAME.FusedBone* f = m->fusedBones.__start; f != m->fusedBones.__finish; f++) {
				FusedList.Items.Add(new String(Module.StringData(&f->fBoneName)) + " -> " + new String(Module.StringData(&f->fIntoName)));
			}
			// Clearing the lists drops both selections, so the button must start disabled.
			FuseButton.Enabled = false;
		}

		/// <summary>A body can only be fused into another one.</summary>
		private bool CanFuse()
		{
			// For example, body 2 into body 2 is refused, while body 2 into body 5 is allowed.
			return FuseList.SelectedIndex >= 0 && IntoList.SelectedIndex >= 0 && FuseList.SelectedIndex != IntoList.SelectedIndex;
		}

		private void BodyList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FuseButton.Enabled = CanFuse();
		}

		private void FuseButton_Click(object sender, System.EventArgs e)
		{
			// Checked again because the button state is only refreshed when a selection changes.
			if (CanFuse()) {
				Module.MIFManagerFuseRigidBodies(Module.GetMIFManager(backend), FuseList.SelectedIndex, IntoList.SelectedIndex);
				FillLists();
			}
		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
