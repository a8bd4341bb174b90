/*
 * Fills a read-only three-column table of the mesh's bones when the form loads, reading the mesh
 * through the backend at that moment.
 */
using System;
using System.Windows.Forms;

namespace Viewer {
	/// <summary>Lists the loaded mesh's bones: name, parent and bind position.</summary>
	public unsafe partial class ViewBonesForm : System.Windows.Forms.Form {
		private ViewerBackend* backend;
		private System.Windows.Forms.ListView boneList;
		private System.Windows.Forms.ColumnHeader nameColumn;
		private System.Windows.Forms.ColumnHeader parentColumn;
		private System.Windows.Forms.ColumnHeader positionColumn;
		private System.Windows.Forms.Button closeButton;

		public ViewBonesForm(ViewerBackend* _backend) {
			backend = _backend;
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.boneList = new System.Windows.Forms.ListView();
			this.nameColumn = new System.Windows.Forms.ColumnHeader();
			this.parentColumn = new System.Windows.Forms.ColumnHeader();
			this.positionColumn = new System.Windows.Forms.ColumnHeader();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.boneList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.nameColumn, this.parentColumn, this.positionColumn });
			this.boneList.FullRowSelect = true;
			this.boneList.Location = new System.Drawing.Point(8, 8);
			this.boneList.Name = "boneList";
			this.boneList.Size = new System.Drawing.Size(400, 300);
			this.boneList.TabIndex = 0;
			this.boneList.View = System.Windows.Forms.View.Details;
			this.nameColumn.Text = "Name";
			this.nameColumn.Width = 130;
			this.parentColumn.Text = "Parent";
			this.parentColumn.Width = 110;
			this.positionColumn.Text = "Position";
			this.positionColumn.Width = 150;
			this.closeButton.Location = new System.Drawing.Point(333, 316);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			this.AcceptButton = this.closeButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(416, 348);
			this.Controls.Add(this.boneList);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewBonesForm";
			this.Text = "Bones";
			this.Load += new System.EventHandler(this.ViewBonesForm_Load);
			this.ResumeLayout(false);
		}

		private void ViewBonesForm_Load(object sender, System.EventArgs e) {
			GAME.GraphicsMesh* mesh = NativeMethods.Viewer_GetGraphicsMesh(backend);
			// A null mesh leaves the table empty. The null test comes first in the loop condition,
			// so the bone count is never read from a null mesh.
			for(int i = 0; mesh != null && i < (int)Module.GraphicsMeshGetNumBones(mesh); i++) {
				GAME.GraphicsMesh.Bone* bone = mesh->bones + i;
				GAME.Vec3 p = bone->position;
				// A negative parent index shows as "(none)". Positions use up to three decimals
				// with trailing zeros dropped, for example 1.5, 0, 2.25.
				boneList.Items.Add(new ListViewItem(new string[] {
					NativeMethods.WrapCStringToSystemString(&bone->name),
					bone->parent < 0 ? "(none)" : NativeMethods.WrapCStringToSystemString(&mesh->bones[bone->parent].name),
					string.Format("{0:0.###}, {1:0.###}, {2:0.###}", p.x, p.y, p.z) }));
			}
		}

		private void closeButton_Click(object sender, System.EventArgs e) {
			Close();
		}
	}
}
