/*
 * A fixed-size "Properties" dialog with two tabs, Mesh and Animation, made of read-only text
 * boxes, a skeleton tree view, a bone list box and a callback list view. It keeps the unmanaged
 * mesh and animation pointers passed to its constructor. InitializeComponent builds the layout and
 * wires the form's Load event to PropertiesForm_Load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Viewer {
	public partial class PropertiesForm : System.Windows.Forms.Form {
		/// <summary>
		/// Dispose never frees this pointer or the animation pointer; it releases only the designer
		/// components.
		/// </summary>
		unsafe private GAME.GraphicsMesh* mesh;
		unsafe private GAME.GraphicsAnim* animation;
		private System.Windows.Forms.TabPage tabPageMesh;
		private System.Windows.Forms.TabPage tabPageAnimation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox meshNameEdit;
		private System.Windows.Forms.TreeView skeletonTreeView;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox vertexCountEdit;
		private System.Windows.Forms.TextBox triangleCountEdit;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox drawCallCountEdit;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox animationNameEdit;
		private System.Windows.Forms.TabControl tabControl;
		/// <summary>
		/// Items are kept sorted ascending in details view, and a click selects the whole row.
		/// </summary>
		private System.Windows.Forms.ListView callbackList;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ListBox boneList;
		private System.Windows.Forms.TextBox meshBoneCountEdit;
		private System.Windows.Forms.TextBox animationBoneCountEdit;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox frameRateEdit;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox frameCountEdit;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// This can stay null, which is why Dispose checks it before disposing.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Either pointer is stored as given, with no null check.
		/// </summary>
		unsafe public PropertiesForm(GAME.GraphicsMesh* _mesh, GAME.GraphicsAnim* _animation) {
			mesh = _mesh;
			animation = _animation;

			// Required for Windows Form Designer support
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only an explicit Dispose call releases managed components; the finalizer path skips
			// them.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageMesh = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.drawCallCountEdit = new System.Windows.Forms.TextBox();
			this.vertexCountEdit = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.skeletonTreeView = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.meshNameEdit = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.triangleCountEdit = new System.Windows.Forms.TextBox();
			this.meshBoneCountEdit = new System.Windows.Forms.TextBox();
			this.tabPageAnimation = new System.Windows.Forms.TabPage();
			this.frameCountEdit = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.frameRateEdit = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.animationBoneCountEdit = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.boneList = new System.Windows.Forms.ListBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.callbackList = new System.Windows.Forms.ListView();
			this.label7 = new System.Windows.Forms.Label();
			this.animationNameEdit = new System.Windows.Forms.TextBox();
			this.tabControl.SuspendLayout();
			this.tabPageMesh.SuspendLayout();
			this.tabPageAnimation.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageMesh);
			this.tabControl.Controls.Add(this.tabPageAnimation);
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(496, 456);
			this.tabControl.TabIndex = 0;
			// 
			// tabPageMesh
			// 
			this.tabPageMesh.Controls.Add(this.label6);
			this.tabPageMesh.Controls.Add(this.drawCallCountEdit);
			this.tabPageMesh.Controls.Add(this.vertexCountEdit);
			this.tabPageMesh.Controls.Add(this.label4);
			this.tabPageMesh.Controls.Add(this.label3);
			this.tabPageMesh.Controls.Add(this.label2);
			this.tabPageMesh.Controls.Add(this.skeletonTreeView);
			this.tabPageMesh.Controls.Add(this.label1);
			this.tabPageMesh.Controls.Add(this.meshNameEdit);
			this.tabPageMesh.Controls.Add(this.label5);
			this.tabPageMesh.Controls.Add(this.triangleCountEdit);
			this.tabPageMesh.Controls.Add(this.meshBoneCountEdit);
			this.tabPageMesh.Location = new System.Drawing.Point(4, 22);
			this.tabPageMesh.Name = "tabPageMesh";
			this.tabPageMesh.Size = new System.Drawing.Size(488, 430);
			this.tabPageMesh.TabIndex = 0;
			this.tabPageMesh.Text = "Mesh";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 176);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 16);
			this.label6.TabIndex = 7;
			this.label6.Text = "Draw call count:";
			// 
			// drawCallCountEdit
			// 
			this.drawCallCountEdit.Location = new System.Drawing.Point(112, 176);
			this.drawCallCountEdit.Name = "drawCallCountEdit";
			this.drawCallCountEdit.ReadOnly = true;
			this.drawCallCountEdit.Size = new System.Drawing.Size(56, 20);
			this.drawCallCountEdit.TabIndex = 8;
			this.drawCallCountEdit.Text = "";
			// 
			// vertexCountEdit
			// 
			this.vertexCountEdit.Location = new System.Drawing.Point(112, 80);
			this.vertexCountEdit.Name = "vertexCountEdit";
			this.vertexCountEdit.ReadOnly = true;
			this.vertexCountEdit.Size = new System.Drawing.Size(56, 20);
			this.vertexCountEdit.TabIndex = 6;
			this.vertexCountEdit.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "Triangle count:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Vertex count:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(184, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Skeleton:";
			// 
			// skeletonTreeView
			// 
			this.skeletonTreeView.ImageIndex = -1;
			this.skeletonTreeView.Location = new System.Drawing.Point(184, 80);
			this.skeletonTreeView.Name = "skeletonTreeView";
			this.skeletonTreeView.SelectedImageIndex = -1;
			this.skeletonTreeView.Size = new System.Drawing.Size(288, 336);
			this.skeletonTreeView.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "File name:";
			// 
			// meshNameEdit
			// 
			this.meshNameEdit.Location = new System.Drawing.Point(80, 24);
			this.meshNameEdit.Name = "meshNameEdit";
			this.meshNameEdit.ReadOnly = true;
			this.meshNameEdit.Size = new System.Drawing.Size(392, 20);
			this.meshNameEdit.TabIndex = 0;
			this.meshNameEdit.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 5;
			this.label5.Text = "Bone count:";
			// 
			// triangleCountEdit
			// 
			this.triangleCountEdit.Location = new System.Drawing.Point(112, 112);
			this.triangleCountEdit.Name = "triangleCountEdit";
			this.triangleCountEdit.ReadOnly = true;
			this.triangleCountEdit.Size = new System.Drawing.Size(56, 20);
			this.triangleCountEdit.TabIndex = 6;
			this.triangleCountEdit.Text = "";
			// 
			// meshBoneCountEdit
			// 
			this.meshBoneCountEdit.Location = new System.Drawing.Point(112, 144);
			this.meshBoneCountEdit.Name = "meshBoneCountEdit";
			this.meshBoneCountEdit.ReadOnly = true;
			this.meshBoneCountEdit.Size = new System.Drawing.Size(56, 20);
			this.meshBoneCountEdit.TabIndex = 6;
			this.meshBoneCountEdit.Text = "";
			// 
			// tabPageAnimation
			// 
			this.tabPageAnimation.Controls.Add(this.frameCountEdit);
			this.tabPageAnimation.Controls.Add(this.label12);
			this.tabPageAnimation.Controls.Add(this.frameRateEdit);
			this.tabPageAnimation.Controls.Add(this.label11);
			this.tabPageAnimation.Controls.Add(this.animationBoneCountEdit);
			this.tabPageAnimation.Controls.Add(this.label10);
			this.tabPageAnimation.Controls.Add(this.boneList);
			this.tabPageAnimation.Controls.Add(this.label9);
			this.tabPageAnimation.Controls.Add(this.label8);
			this.tabPageAnimation.Controls.Add(this.callbackList);
			this.tabPageAnimation.Controls.Add(this.label7);
			this.tabPageAnimation.Controls.Add(this.animationNameEdit);
			this.tabPageAnimation.Location = new System.Drawing.Point(4, 22);
			this.tabPageAnimation.Name = "tabPageAnimation";
			this.tabPageAnimation.Size = new System.Drawing.Size(488, 430);
			this.tabPageAnimation.TabIndex = 1;
			this.tabPageAnimation.Text = "Animation";
			// 
			// frameCountEdit
			// 
			this.frameCountEdit.Location = new System.Drawing.Point(112, 80);
			this.frameCountEdit.Name = "frameCountEdit";
			this.frameCountEdit.ReadOnly = true;
			this.frameCountEdit.Size = new System.Drawing.Size(56, 20);
			this.frameCountEdit.TabIndex = 14;
			this.frameCountEdit.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 80);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(80, 16);
			this.label12.TabIndex = 13;
			this.label12.Text = "Frame count:";
			// 
			// frameRateEdit
			// 
			this.frameRateEdit.Location = new System.Drawing.Point(112, 112);
			this.frameRateEdit.Name = "frameRateEdit";
			this.frameRateEdit.ReadOnly = true;
			this.frameRateEdit.Size = new System.Drawing.Size(56, 20);
			this.frameRateEdit.TabIndex = 12;
			this.frameRateEdit.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 112);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 16);
			this.label11.TabIndex = 11;
			this.label11.Text = "Frame rate:";
			// 
			// animationBoneCountEdit
			// 
			this.animationBoneCountEdit.Location = new System.Drawing.Point(112, 144);
			this.animationBoneCountEdit.Name = "animationBoneCountEdit";
			this.animationBoneCountEdit.ReadOnly = true;
			this.animationBoneCountEdit.Size = new System.Drawing.Size(56, 20);
			this.animationBoneCountEdit.TabIndex = 10;
			this.animationBoneCountEdit.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 144);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 16);
			this.label10.TabIndex = 9;
			this.label10.Text = "Bone count:";
			// 
			// boneList
			// 
			this.boneList.IntegralHeight = false;
			this.boneList.Location = new System.Drawing.Point(184, 80);
			this.boneList.Name = "boneList";
			this.boneList.Size = new System.Drawing.Size(288, 336);
			this.boneList.TabIndex = 8;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(184, 56);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 16);
			this.label9.TabIndex = 7;
			this.label9.Text = "Bones:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 176);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 16);
			this.label8.TabIndex = 5;
			this.label8.Text = "Callbacks:";
			// 
			// callbackList
			// 
			this.callbackList.FullRowSelect = true;
			this.callbackList.Location = new System.Drawing.Point(16, 200);
			this.callbackList.Name = "callbackList";
			this.callbackList.Size = new System.Drawing.Size(152, 216);
			this.callbackList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.callbackList.TabIndex = 4;
			this.callbackList.View = System.Windows.Forms.View.Details;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 16);
			this.label7.TabIndex = 3;
			this.label7.Text = "File name:";
			// 
			// animationNameEdit
			// 
			this.animationNameEdit.Location = new System.Drawing.Point(80, 24);
			this.animationNameEdit.Name = "animationNameEdit";
			this.animationNameEdit.ReadOnly = true;
			this.animationNameEdit.Size = new System.Drawing.Size(392, 20);
			this.animationNameEdit.TabIndex = 2;
			this.animationNameEdit.Text = "";
			// 
			// PropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(514, 470);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertiesForm";
			this.Text = "Properties";
			this.Load += new System.EventHandler(this.PropertiesForm_Load);
			this.tabControl.ResumeLayout(false);
			this.tabPageMesh.ResumeLayout(false);
			this.tabPageAnimation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
