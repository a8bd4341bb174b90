namespace Viewer {
	public partial class RigidBodyExtentsForm {
		/// <summary>
		/// RemoveButton has no handler and no remove operation exists for rigid bodies, so it is
		/// shown disabled.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.RigidBodyListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.DensityBox = new System.Windows.Forms.TextBox();
			this.ExtentsXUpDown = new System.Windows.Forms.NumericUpDown();
			this.ExtentsYUpDown = new System.Windows.Forms.NumericUpDown();
			this.ExtentsZUpDown = new System.Windows.Forms.NumericUpDown();
			this.CollidesCheckBox = new System.Windows.Forms.CheckBox();
			this.FallSoundCheckBox = new System.Windows.Forms.CheckBox();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(220, 16);
			this.label1.Text = "Rigid Bodies";
			// 
			// RigidBodyListBox
			// 
			this.RigidBodyListBox.Location = new System.Drawing.Point(8, 24);
			this.RigidBodyListBox.Size = new System.Drawing.Size(220, 264);
			this.RigidBodyListBox.TabIndex = 0;
			this.RigidBodyListBox.SelectedIndexChanged += new System.EventHandler(this.RigidBodyListBox_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(240, 24);
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.Text = "Density";
			// 
			// DensityBox
			// 
			this.DensityBox.Location = new System.Drawing.Point(240, 40);
			this.DensityBox.Size = new System.Drawing.Size(100, 20);
			this.DensityBox.TabIndex = 1;
			this.DensityBox.TextChanged += new System.EventHandler(this.DensityBox_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(240, 72);
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.Text = "Extents";
			// 
			// label4, label5, label6, ExtentsXUpDown, ExtentsYUpDown, ExtentsZUpDown
			// 
			this.label4.Location = new System.Drawing.Point(240, 92);
			this.label4.Size = new System.Drawing.Size(16, 16);
			this.label4.Text = "X";
			this.label5.Location = new System.Drawing.Point(240, 118);
			this.label5.Size = new System.Drawing.Size(16, 16);
			this.label5.Text = "Y";
			this.label6.Location = new System.Drawing.Point(240, 144);
			this.label6.Size = new System.Drawing.Size(16, 16);
			this.label6.Text = "Z";
			System.Windows.Forms.NumericUpDown[] extents = { this.ExtentsXUpDown, this.ExtentsYUpDown, this.ExtentsZUpDown };
			for (int i = 0; i < 3; i++) {
				extents[i].DecimalPlaces = 3;
				extents[i].Increment = 0.01m;
				extents[i].Maximum = 1000;
				extents[i].Location = new System.Drawing.Point(256, 90 + 26 * i);
				extents[i].Size = new System.Drawing.Size(84, 20);
				extents[i].TabIndex = 2 + i;
			}
			this.ExtentsXUpDown.ValueChanged += new System.EventHandler(this.ExtentsXUpDown_ValueChanged);
			this.ExtentsYUpDown.ValueChanged += new System.EventHandler(this.ExtentsYUpDown_ValueChanged);
			this.ExtentsZUpDown.ValueChanged += new System.EventHandler(this.ExtentsZUpDown_ValueChanged);
			// 
			// CollidesCheckBox
			// 
			this.CollidesCheckBox.Location = new System.Drawing.Point(240, 176);
			this.CollidesCheckBox.Size = new System.Drawing.Size(100, 20);
			this.CollidesCheckBox.TabIndex = 5;
			this.CollidesCheckBox.Text = "Collides";
			this.CollidesCheckBox.CheckedChanged += new System.EventHandler(this.CollidesCheckBox_CheckedChanged);
			// 
			// FallSoundCheckBox
			// 
			this.FallSoundCheckBox.Location = new System.Drawing.Point(240, 200);
			this.FallSoundCheckBox.Size = new System.Drawing.Size(100, 20);
			this.FallSoundCheckBox.TabIndex = 6;
			this.FallSoundCheckBox.Text = "Fall Sound";
			this.FallSoundCheckBox.CheckedChanged += new System.EventHandler(this.FallSoundCheckBox_CheckedChanged);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Enabled = false;
			this.RemoveButton.Location = new System.Drawing.Point(240, 264);
			this.RemoveButton.Size = new System.Drawing.Size(100, 24);
			this.RemoveButton.TabIndex = 7;
			this.RemoveButton.Text = "Remove";
			// 
			// RigidBodyExtentsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 296);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label1, this.RigidBodyListBox, this.label3, this.DensityBox, this.label2,
				this.label4, this.label5, this.label6, this.ExtentsXUpDown, this.ExtentsYUpDown,
				this.ExtentsZUpDown, this.CollidesCheckBox, this.FallSoundCheckBox, this.RemoveButton});
			this.Text = "Rigid Body Extents";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RigidBodyExtentsForm_Closing);
			this.Load += new System.EventHandler(this.RigidBodyExtentsForm_Load);
			this.ResumeLayout(false);
		}
	}
}
