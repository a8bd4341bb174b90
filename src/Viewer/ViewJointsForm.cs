/*
 * A Windows Forms dialog edits joint descriptions held by the backend's MIF manager in place,
 * through raw pointers, with the list box index used as the joint index. Selecting an entry clears
 * a byte flag at offset 185 on both rigid bodies of the previously chosen joint and sets it on the
 * new joint's bodies. It then refreshes the controls and passes the joint index to the backend.
 * Each combo, text box and check box handler writes its value into the chosen joint at a fixed
 * byte offset, and does nothing while no joint is chosen. Closing clears the flags again and sets
 * the backend's selection to uint.MaxValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Viewer
{
	public partial class ViewJointsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Unmanaged backend pointer passed in by the caller; the form never frees it, and every
		/// handler reads the MIF manager through it.
		/// </summary>
		unsafe private ViewerBackend* backend;
		/// <summary>
		/// Index of the joint being edited, or -1 when none is chosen; every edit handler checks
		/// for -1 before writing.
		/// </summary>
		private int currentJoint;
		
		private System.Windows.Forms.ListBox JointsListBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox JointTypeCombo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox JointAxis0Combo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox LoStop0Box;
		private System.Windows.Forms.TextBox HiStop0Box;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox JointAxis1Combo;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox LoStop1Box;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox BreakableBox;
		private System.Windows.Forms.TextBox BreakBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox HiStop1Box;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Sets currentJoint to -1 before the controls are built, so edit handlers ignore changes
		/// until a list entry is chosen.
		/// </summary>
		unsafe public ViewJointsForm( ViewerBackend* _backend)
		{
			backend = _backend;
			currentJoint = -1;
			InitializeComponent();
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.JointsListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.JointTypeCombo = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.JointAxis0Combo = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.LoStop0Box = new System.Windows.Forms.TextBox();
			this.HiStop0Box = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.JointAxis1Combo = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.LoStop1Box = new System.Windows.Forms.TextBox();
			this.HiStop1Box = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.BreakableBox = new System.Windows.Forms.CheckBox();
			this.BreakBox = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// JointsListBox
			// 
			this.JointsListBox.Location = new System.Drawing.Point(24, 24);
			this.JointsListBox.Name = "JointsListBox";
			this.JointsListBox.Size = new System.Drawing.Size(376, 498);
			this.JointsListBox.TabIndex = 0;
			this.JointsListBox.SelectedIndexChanged += new System.EventHandler(this.JointsListBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(464, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Joint Type";
			// 
			// JointTypeCombo
			// 
			this.JointTypeCombo.Location = new System.Drawing.Point(424, 48);
			this.JointTypeCombo.Name = "JointTypeCombo";
			this.JointTypeCombo.Size = new System.Drawing.Size(144, 21);
			this.JointTypeCombo.TabIndex = 2;
			this.JointTypeCombo.Text = "JointTypeCombo";
			this.JointTypeCombo.SelectedIndexChanged += new System.EventHandler(this.JointTypeCombo_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(480, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Joint Axis0";
			// 
			// JointAxis0Combo
			// 
			this.JointAxis0Combo.Location = new System.Drawing.Point(448, 128);
			this.JointAxis0Combo.Name = "JointAxis0Combo";
			this.JointAxis0Combo.Size = new System.Drawing.Size(121, 21);
			this.JointAxis0Combo.TabIndex = 4;
			this.JointAxis0Combo.Text = "JointAxis0Combo";
			this.JointAxis0Combo.SelectedIndexChanged += new System.EventHandler(this.JointAxis0Combo_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(416, 168);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Lo Stop";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(416, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Hi Stop";
			// 
			// LoStop0Box
			// 
			this.LoStop0Box.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LoStop0Box.Location = new System.Drawing.Point(464, 168);
			this.LoStop0Box.Name = "LoStop0Box";
			this.LoStop0Box.TabIndex = 7;
			this.LoStop0Box.Text = "LoStop0Box";
			this.LoStop0Box.TextChanged += new System.EventHandler(this.LoStop0Box_TextChanged);
			// 
			// HiStop0Box
			// 
			this.HiStop0Box.Location = new System.Drawing.Point(464, 200);
			this.HiStop0Box.Name = "HiStop0Box";
			this.HiStop0Box.TabIndex = 8;
			this.HiStop0Box.Text = "HiStop0Box";
			this.HiStop0Box.TextChanged += new System.EventHandler(this.HiStop0Box_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(480, 248);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 16);
			this.label5.TabIndex = 9;
			this.label5.Text = "Joint Axis1";
			// 
			// JointAxis1Combo
			// 
			this.JointAxis1Combo.Location = new System.Drawing.Point(448, 264);
			this.JointAxis1Combo.Name = "JointAxis1Combo";
			this.JointAxis1Combo.Size = new System.Drawing.Size(121, 21);
			this.JointAxis1Combo.TabIndex = 10;
			this.JointAxis1Combo.Text = "JointAxis1Combo";
			this.JointAxis1Combo.SelectedIndexChanged += new System.EventHandler(this.JointAxis1Combo_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(416, 312);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.TabIndex = 11;
			this.label6.Text = "Lo Stop";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(416, 336);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Hi Stop";
			// 
			// LoStop1Box
			// 
			this.LoStop1Box.Location = new System.Drawing.Point(464, 304);
			this.LoStop1Box.Name = "LoStop1Box";
			this.LoStop1Box.TabIndex = 13;
			this.LoStop1Box.Text = "LoStop1Box";
			this.LoStop1Box.TextChanged += new System.EventHandler(this.LoStop1Box_TextChanged);
			// 
			// HiStop1Box
			// 
			this.HiStop1Box.Location = new System.Drawing.Point(464, 336);
			this.HiStop1Box.Name = "HiStop1Box";
			this.HiStop1Box.TabIndex = 14;
			this.HiStop1Box.Text = "HiStop1Box";
			this.HiStop1Box.TextChanged += new System.EventHandler(this.HiStop1Box_TextChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(480, 376);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.TabIndex = 15;
			this.label8.Text = "Breaking";
			// 
			// BreakableBox
			// 
			this.BreakableBox.Location = new System.Drawing.Point(456, 392);
			this.BreakableBox.Name = "BreakableBox";
			this.BreakableBox.TabIndex = 16;
			this.BreakableBox.Text = "Breakable";
			this.BreakableBox.CheckedChanged += new System.EventHandler(this.BreakableBox_CheckedChanged);
			// 
			// BreakBox
			// 
			this.BreakBox.Location = new System.Drawing.Point(464, 424);
			this.BreakBox.Name = "BreakBox";
			this.BreakBox.TabIndex = 17;
			this.BreakBox.Text = "BreakBox";
			this.BreakBox.TextChanged += new System.EventHandler(this.BreakBox_TextChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(400, 424);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 16);
			this.label9.TabIndex = 18;
			this.label9.Text = "% [0..100]";
			// 
			// ViewJointsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 542);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.BreakBox);
			this.Controls.Add(this.BreakableBox);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.HiStop1Box);
			this.Controls.Add(this.LoStop1Box);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.JointAxis1Combo);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.HiStop0Box);
			this.Controls.Add(this.LoStop0Box);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.JointAxis0Combo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.JointTypeCombo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.JointsListBox);
			this.Name = "ViewJointsForm";
			this.Text = "ViewJointsForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ViewJointsForm_Closing);
			this.Load += new System.EventHandler(this.ViewJointsForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The int at offset 0 of a joint and the int at offset 4 are used as the indices of its
		/// two rigid bodies.
		/// </summary>
		private unsafe void JointsListBox_SelectedIndexChanged( System.Object sender, System.EventArgs e)
		{
			GAME.MIFManager* manager = Module.GetMIFManager(backend);

			// The old joint's flags are cleared before the new joint's are set, so a body shared
			// by both joints ends up set.
			if (currentJoint != -1) {
				GAME.JointDescription* joint = Module.GetJointDescription(manager, (uint)currentJoint);
				GAME.RigidBodyDescription* body = Module.GetRigidBodyDescription(manager, (uint)(*(int*)joint));
				*(bool*)((byte*)body + 185) = false;
				body = Module.GetRigidBodyDescription(manager, (uint)(*(int*)((byte*)joint + 4)));
				*(bool*)((byte*)body + 185) = false;
			}
			// An index of -1 or one at or past the joint count leaves currentJoint unchanged,
			// after the old flags were already cleared.
			if (JointsListBox.SelectedIndex >= 0 && (uint)JointsListBox.SelectedIndex < Module.GetJointCount(manager)) {
				currentJoint = JointsListBox.SelectedIndex;
				GAME.JointDescription* joint = Module.GetJointDescription(manager, (uint)currentJoint);
				GAME.RigidBodyDescription* body = Module.GetRigidBodyDescription(manager, (uint)(*(int*)joint));
				*(bool*)((byte*)body + 185) = true;
				body = Module.GetRigidBodyDescription(manager, (uint)(*(int*)((byte*)joint + 4)));
				*(bool*)((byte*)body + 185) = true;
				UpdateJointDisplay();
				Module.SetSelectedJoint(backend, (uint)currentJoint);
			}
		}

		/// <summary>
		/// Stores the combo's SelectedIndex, which is -1 when nothing is picked, as the int at
		/// offset 8 of the joint.
		/// </summary>
		unsafe private void JointTypeCombo_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (currentJoint != -1) {
				*(int*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 8) = JointTypeCombo.SelectedIndex;
			}
		}

		unsafe private void JointAxis0Combo_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (currentJoint != -1) {
				*(int*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 16) = JointAxis0Combo.SelectedIndex;
			}
		}

		/// <summary>
		/// If the text does not parse as a float, for example while it is half typed, the stored
		/// value is left as it was.
		/// </summary>
		unsafe private void LoStop0Box_TextChanged(System.Object sender, System.EventArgs e)
		{
			float stop;
			if (currentJoint != -1 && float.TryParse(LoStop0Box.Text, out stop)) {
				*(float*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 20) = stop;
			}
		}

		unsafe private void HiStop0Box_TextChanged(System.Object sender, System.EventArgs e)
		{
			float stop;
			if (currentJoint != -1 && float.TryParse(HiStop0Box.Text, out stop)) {
				*(float*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 24) = stop;
			}
		}

		unsafe private void JointAxis1Combo_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (currentJoint != -1) {
				*(int*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 28) = JointAxis1Combo.SelectedIndex;
			}
		}

		unsafe private void LoStop1Box_TextChanged(System.Object sender, System.EventArgs e)
		{
			float stop;
			if (currentJoint != -1 && float.TryParse(LoStop1Box.Text, out stop)) {
				*(float*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 32) = stop;
			}
		}

		unsafe private void HiStop1Box_TextChanged(System.Object sender, System.EventArgs e)
		{
			float stop;
			if (currentJoint != -1 && float.TryParse(HiStop1Box.Text, out stop)) {
				*(float*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 36) = stop;
			}
		}

		/// <summary>
		/// The closing event is never cancelled here; it only undoes the flags set for the last
		/// chosen joint.
		/// </summary>
		unsafe private void ViewJointsForm_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			GAME.MIFManager* manager = Module.GetMIFManager(backend);
			if (currentJoint != -1) {
				GAME.JointDescription* joint = Module.GetJointDescription(manager, (uint)currentJoint);
				GAME.RigidBodyDescription* body = Module.GetRigidBodyDescription(manager, (uint)(*(int*)joint));
				*(bool*)((byte*)body + 185) = false;
				body = Module.GetRigidBodyDescription(manager, (uint)(*(int*)((byte*)joint + 4)));
				*(bool*)((byte*)body + 185) = false;
				// uint.MaxValue is passed where a joint index would go, and is sent only if a
				// joint was chosen.
				Module.SetSelectedJoint(backend, uint.MaxValue);
			}
		}

		/// <summary>
		/// The parsed value is cast to int, which drops the fraction toward zero: "42.9" stores 42
		/// and "-3.7" stores -3. No clamp to the labelled 0..100 range is applied.
		/// </summary>
		unsafe private void BreakBox_TextChanged(System.Object sender, System.EventArgs e)
		{
			float percent;
			if (currentJoint != -1 && float.TryParse(BreakBox.Text, out percent)) {
				*(int*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 44) = (int)percent;
			}
		}

		/// <summary>
		/// Writes the check state as a one-byte bool at offset 40 of the joint.
		/// </summary>
		unsafe private void BreakableBox_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (currentJoint != -1) {
				*(bool*)((byte*)Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint) + 40) = BreakableBox.Checked;
			}
		}
	}
}
