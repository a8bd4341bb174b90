using System;
using System.Windows.Forms;

namespace Viewer
{
	public partial class ViewJointsForm
	{
		/// <summary>
		/// Row i is joint i, named by the bones its two bodies reach to. The type combo's index is the
		/// joint type, the axis combos' index the axis (0 X, 1 Y, 2 Z). Runs while currentJoint is -1,
		/// so clearing the boxes writes nothing.
		/// </summary>
		unsafe private void ViewJointsForm_Load(System.Object sender, System.EventArgs e)
		{
			GAME.MIFManager* manager = Module.GetMIFManager(backend);
			for (uint i = 0; i < Module.GetJointCount(manager); i++) {
				GAME.JointDescription* joint = Module.GetJointDescription(manager, i);
				JointsListBox.Items.Add(new String(Module.StringData(&Module.GetRigidBodyDescription(manager, (uint)joint->fBody0)->fToName)) + " -> " +
					new String(Module.StringData(&Module.GetRigidBodyDescription(manager, (uint)joint->fBody1)->fToName)));
			}
			foreach (ComboBox combo in new ComboBox[] { JointTypeCombo, JointAxis0Combo, JointAxis1Combo }) {
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
			}
			JointTypeCombo.Items.AddRange(new object[] { "Ball", "Hinge", "Universal", "Fixed" });
			JointAxis0Combo.Items.AddRange(new object[] { "X", "Y", "Z" });
			JointAxis1Combo.Items.AddRange(new object[] { "X", "Y", "Z" });
			foreach (TextBox box in new TextBox[] { LoStop0Box, HiStop0Box, LoStop1Box, HiStop1Box, BreakBox }) {
				box.Clear();
			}
		}

		/// <summary>
		/// Each control's handler writes its value back to the same joint; stops use "R" so the
		/// float survives the round trip through the text.
		/// </summary>
		unsafe private void UpdateJointDisplay()
		{
			GAME.JointDescription* joint = Module.GetJointDescription(Module.GetMIFManager(backend), (uint)currentJoint);
			JointTypeCombo.SelectedIndex = joint->fType;
			JointAxis0Combo.SelectedIndex = joint->fAxis0;
			LoStop0Box.Text = joint->fLoStop0.ToString("R");
			HiStop0Box.Text = joint->fHiStop0.ToString("R");
			JointAxis1Combo.SelectedIndex = joint->fAxis1;
			LoStop1Box.Text = joint->fLoStop1.ToString("R");
			HiStop1Box.Text = joint->fHiStop1.ToString("R");
			BreakableBox.Checked = joint->fBreakable;
			BreakBox.Text = joint->fBreakPercent.ToString();
		}
	}
}
