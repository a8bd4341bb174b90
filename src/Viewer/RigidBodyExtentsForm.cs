using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Viewer {
	public partial class RigidBodyExtentsForm : System.Windows.Forms.Form {
		/// <summary>
		/// Owned by the caller. Every edit writes straight into the rigid body descriptions held by
		/// the backend's MIF manager, with no copy or undo.
		/// </summary>
		unsafe ViewerBackend* backend;
		/// <summary>
		/// This is the index into both the backend's MIF manager and RigidBodyListBox. A value of -1 means no
		/// body is selected, and every change handler then does nothing.
		/// </summary>
		int currentRigidBody;

		private System.Windows.Forms.ListBox RigidBodyListBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox CollidesCheckBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox DensityBox;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.CheckBox FallSoundCheckBox;
		private System.Windows.Forms.NumericUpDown ExtentsXUpDown;
		private System.Windows.Forms.NumericUpDown ExtentsYUpDown;
		private System.Windows.Forms.NumericUpDown ExtentsZUpDown;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components;
		unsafe public RigidBodyExtentsForm(ViewerBackend* _backend) {
			backend = _backend;
			InitializeComponent();
			currentRigidBody = -1;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Setting each control fires its change handler, which writes the value straight back to
		/// the same body, so the density is shown in round-trip form and the extents go through
		/// double (15 digits) to keep the body unchanged. NumericUpDown throws if an extent lies
		/// outside its Minimum..Maximum.
		/// </summary>
		unsafe private void UpdateExtentsBoxes() {
			GAME.RigidBodyDescription* rb = Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody);
			DensityBox.Text = rb->fDensity.ToString("R");
			
			ExtentsXUpDown.Value = Convert.ToDecimal((double)rb->fExtents.x);
			ExtentsYUpDown.Value = Convert.ToDecimal((double)rb->fExtents.y);
			ExtentsZUpDown.Value = Convert.ToDecimal((double)rb->fExtents.z);
		}

		/// <summary>
		/// This only runs at load, while currentRigidBody is still -1, so zeroing the extent boxes
		/// fires handlers that write nothing.
		/// </summary>
		private void ClearUI() {
			FillRigidBodyListBox();

			DensityBox.Clear();

			ExtentsXUpDown.Value = 0;
			ExtentsYUpDown.Value = 0;
			ExtentsZUpDown.Value = 0;
		}

		unsafe private void FillRigidBodyListBox() {
			RigidBodyListBox.Items.Clear();
			
			GAME.MIFManager* m = Module.GetMIFManager(backend);

			// Row i of the list box is body i of the manager. The handlers rely on this one-to-one
			// order.
			for (uint i = 0; i < Module.get_size(m); i++) {
				RigidBodyListBox.Items.Add(new String(Module.StringData(&Module.GetRigidBodyDescription(m, i)->fFromName)) + " -> " + new String(Module.StringData(&Module.GetRigidBodyDescription(m, i)->fToName)));
			}
		}

		unsafe private void RigidBodyListBox_SelectedIndexChanged(object sender, System.EventArgs e) {
			GAME.MIFManager* m = Module.GetMIFManager(backend);
			//set edit to false
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(m, (uint)currentRigidBody)->fEdit = false;
			}

			// An index of -1 (no selection) changes no fields.
			if (RigidBodyListBox.SelectedIndex >= 0 && RigidBodyListBox.SelectedIndex < Module.get_size(m)) {
				// This is updated before the controls are filled, so the handlers they fire write
				// to the new body and not the old one.
				currentRigidBody = RigidBodyListBox.SelectedIndex;
				GAME.RigidBodyDescription* rb = Module.GetRigidBodyDescription(m, (uint)currentRigidBody);
				rb->fEdit = true;

				UpdateExtentsBoxes();

				CollidesCheckBox.Checked = rb->fCollides;
				FallSoundCheckBox.Checked = rb->fShowFallSound;
			}
		}

		private void RigidBodyExtentsForm_Load(object sender, System.EventArgs e) {
			ClearUI();
		}

		unsafe private void CollidesCheckBox_CheckedChanged(object sender, System.EventArgs e) {
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fCollides = CollidesCheckBox.Checked;
			}
		}

		unsafe private void RigidBodyExtentsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			//set edit to false
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fEdit = false;
			}
		}

		unsafe private void DensityBox_TextChanged(object sender, System.EventArgs e) {
			if (currentRigidBody != -1) {
				float density;
				// Text that does not parse in the current culture, such as an empty or half-typed
				// value, is skipped, and the body keeps its last density.
				if (float.TryParse(DensityBox.Text, out density)) {
					Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fDensity = density;
				}
			}
		}

		unsafe private void FallSoundCheckBox_CheckedChanged(object sender, System.EventArgs e) {
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fShowFallSound = FallSoundCheckBox.Checked;
			}
		}

		unsafe private void ExtentsXUpDown_ValueChanged(object sender, System.EventArgs e) {
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fExtents.x = Convert.ToSingle(ExtentsXUpDown.Value);
			}
		}

		unsafe private void ExtentsYUpDown_ValueChanged(object sender, System.EventArgs e) {
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fExtents.y = Convert.ToSingle(ExtentsYUpDown.Value);
			}
		}

		unsafe private void ExtentsZUpDown_ValueChanged(object sender, System.EventArgs e) {
			if (currentRigidBody != -1) {
				Module.GetRigidBodyDescription(Module.GetMIFManager(backend), (uint)currentRigidBody)->fExtents.z = Convert.ToSingle(ExtentsZUpDown.Value);
			}
		}
	}
}
