/*
 * Edits the selected attach point's fields and writes each change straight back through the
 * backend's selected-point setters. SetAttachPoint fills every control while the filling flag is
 * raised, so the change handlers skip their writes while the display is rebuilt. Once the flag
 * drops, each control's own event calls the matching Module setter. The bone list is read from the
 * backend's mesh and the emitter list from the backend at fill time. A user's close hides the form
 * instead of disposing it.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Viewer
{
	/// <summary>
	/// The selected attach point's properties. The main form keeps one instance and calls
	/// SetAttachPoint on every selection change; every edit goes to the selected point.
	/// </summary>
	public unsafe class AttachPointForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every Module call in this form takes this pointer; the form stores it and never frees
		/// it.
		/// </summary>
		ViewerBackend* backend;
		/// <summary>True while SetAttachPoint fills the controls: the change handlers then write nothing.</summary>
		bool filling;

		private System.Windows.Forms.Label label1, label2, label3, label4, label5, label6;
		private System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.ComboBox BoneCombo;
		private System.Windows.Forms.TextBox RecordNameBox;
		private System.Windows.Forms.NumericUpDown BlendUpDown;
		private System.Windows.Forms.TextBox FrameBox;
		private System.Windows.Forms.ListBox EmitterList;
		private System.Windows.Forms.Button PreviewButton;

		public AttachPointForm(ViewerBackend* _backend)
		{
			backend = _backend;
			InitializeComponent();
			// Starting with null leaves the form empty and disabled until the first selection
			// arrives.
			SetAttachPoint(null);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.BoneCombo = new System.Windows.Forms.ComboBox();
			this.RecordNameBox = new System.Windows.Forms.TextBox();
			this.BlendUpDown = new System.Windows.Forms.NumericUpDown();
			this.FrameBox = new System.Windows.Forms.TextBox();
			this.EmitterList = new System.Windows.Forms.ListBox();
			this.PreviewButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			Label[] labels = { label1, label2, label3, label4, label5, label6 };
			string[] texts = { "Name", "Bone", "Record Name", "Blend", "Frame", "Emitters" };
			for (int i = 0; i < 6; i++) {
				labels[i].Location = new System.Drawing.Point(8, 12 + 26 * i);
				labels[i].Size = new System.Drawing.Size(84, 16);
				labels[i].Text = texts[i];
			}
			this.NameBox.Location = new System.Drawing.Point(96, 8);
			this.NameBox.Size = new System.Drawing.Size(192, 20);
			this.NameBox.TabIndex = 0;
			this.NameBox.TextChanged += new System.EventHandler(this.NameBox_TextChanged);
			this.BoneCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BoneCombo.Location = new System.Drawing.Point(96, 34);
			this.BoneCombo.Size = new System.Drawing.Size(192, 21);
			this.BoneCombo.TabIndex = 1;
			this.BoneCombo.SelectedIndexChanged += new System.EventHandler(this.BoneCombo_SelectedIndexChanged);
			this.RecordNameBox.Location = new System.Drawing.Point(96, 60);
			this.RecordNameBox.Size = new System.Drawing.Size(192, 20);
			this.RecordNameBox.TabIndex = 2;
			this.RecordNameBox.TextChanged += new System.EventHandler(this.RecordNameBox_TextChanged);
			this.BlendUpDown.Maximum = 10000;
			this.BlendUpDown.Location = new System.Drawing.Point(96, 86);
			this.BlendUpDown.Size = new System.Drawing.Size(80, 20);
			this.BlendUpDown.TabIndex = 3;
			this.BlendUpDown.ValueChanged += new System.EventHandler(this.BlendUpDown_ValueChanged);
			this.FrameBox.ReadOnly = true;
			this.FrameBox.Location = new System.Drawing.Point(96, 112);
			this.FrameBox.Size = new System.Drawing.Size(80, 20);
			this.FrameBox.TabIndex = 4;
			this.EmitterList.Location = new System.Drawing.Point(96, 138);
			this.EmitterList.Size = new System.Drawing.Size(192, 95);
			this.EmitterList.TabIndex = 5;
			this.PreviewButton.Location = new System.Drawing.Point(96, 240);
			this.PreviewButton.Size = new System.Drawing.Size(80, 24);
			this.PreviewButton.TabIndex = 6;
			this.PreviewButton.Text = "Preview";
			this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 272);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(new Control[] { NameBox, BoneCombo, RecordNameBox, BlendUpDown, FrameBox, EmitterList, PreviewButton });
			this.Text = "Attach Point";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttachPointForm_FormClosing);
			this.ResumeLayout(false);
		}

		/// <summary>Shows p (the selected point), or clears and disables the controls when p is null.</summary>
		public void SetAttachPoint(GAME.AttachPoint* p)
		{
			// Raised before any control changes, because clearing the combo and setting Text or
			// Value below fire the change handlers; without it they would write empty or stale
			// values back to the point.
			filling = true;
			BoneCombo.Items.Clear();
			EmitterList.Items.Clear();
			if (p != null) {
				GAME.GraphicsMesh* mesh = Module.GetMesh(backend);
				string bone = new String(Module.StringData(&p->mBoneName));
				// Combo row i is mesh bone i, so the row index follows mesh order. The row whose
				// name equals the point's bone becomes selected; with no match the combo keeps no
				// selection.
				for (int i = 0; i < Module.GetNumBones(backend); i++) {
					BoneCombo.Items.Add(new String(Module.StringData(&mesh->bones[i].name)));
					if ((string)BoneCombo.Items[i] == bone) {
						BoneCombo.SelectedIndex = i;
					}
				}
				_STL.basic_string* emitter;
				// Emitters are read by index until the backend returns null, so the list holds
				// exactly as many rows as the backend yields.
				for (int i = 0; (emitter = Module.GetSelectedAttachPointEmitter(backend, i)) != null; i++) {
					EmitterList.Items.Add(new String(Module.StringData(emitter)));
				}
			}
			NameBox.Text = p == null ? "" : new String(Module.StringData(&p->mAttachPointName));
			RecordNameBox.Text = p == null ? "" : new String(Module.StringData(&p->mRecordName));
			// Clamped into the control's range (Minimum defaults to 0, Maximum is 10000) because
			// setting Value outside it throws; a blend of 12000 shows as 10000.
			BlendUpDown.Value = p == null ? 0 : Math.Max(BlendUpDown.Minimum, Math.Min(BlendUpDown.Maximum, p->mBlend));
			FrameBox.Text = p == null ? "" : Module.GetSelectedAttachPointFrame(backend).ToString();
			// Labels are included, so the whole form follows whether a point is shown.
			foreach (Control control in Controls) {
				control.Enabled = p != null;
			}
			filling = false;
		}

		/// <summary>The name and bone go to the manager as NUL-terminated ASCII.</summary>
		static byte[] Ascii(string text)
		{
			// The appended '\0' gives the native side its terminator; characters outside ASCII
			// come out as '?'.
			return Encoding.ASCII.GetBytes(text + "\0");
		}

		private void NameBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!filling) {
				// The byte array stays pinned only for the length of the setter call.
				fixed (byte* name = Ascii(NameBox.Text)) Module.SetSelectedAttachPointName(backend, (sbyte*)name);
			}
		}

		private void BoneCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no row is chosen. The frame is read again after the bone is
			// written, so the box shows the backend's value after the change.
			if (!filling && BoneCombo.SelectedIndex >= 0) {
				fixed (byte* bone = Ascii((string)BoneCombo.SelectedItem)) Module.SetSelectedAttachPointBone(backend, (sbyte*)bone);
				FrameBox.Text = Module.GetSelectedAttachPointFrame(backend).ToString();
			}
		}

		private void RecordNameBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!filling) {
				// The native string is built on the stack, passed to the setter, then destructed;
				// construct and destruct must stay paired on every path.
				_STL.basic_string name;
				Module.StringConstruct(&name, RecordNameBox.Text);
				Module.SetSelectedAttachPointRecordName(backend, &name);
				Module.StringDestruct(&name);
			}
		}

		private void BlendUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			if (!filling) {
				Module.SetSelectedAttachPointBlend(backend, (int)BlendUpDown.Value);
			}
		}

		private void PreviewButton_Click(object sender, System.EventArgs e)
		{
			Module.GeneratePreviewAttach(backend);
		}

		/// <summary>The main form keeps this one instance, so a user's close only hides it.</summary>
		private void AttachPointForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only user closes become a hide; other close reasons, such as the application
			// exiting, go ahead.
			if (e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
				Hide();
			}
		}
	}
}
