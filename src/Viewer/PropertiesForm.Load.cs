/*
 * Fills the properties dialog on load: mesh name, counts and a bone tree from the mesh, then name,
 * rate, counts, bone names and callbacks from the animation. Each half is skipped when its source
 * is null.
 */
using System;
using System.Windows.Forms;

namespace Viewer {
	public partial class PropertiesForm {
		/// <summary>Fills the mesh page from the mesh and the animation page from the animation; either may be null.</summary>
		unsafe private void PropertiesForm_Load(object sender, System.EventArgs e) {
			if(mesh != null) {
				meshNameEdit.Text = mesh->GetName();
				vertexCountEdit.Text = mesh->GetNumVertices().ToString();
				triangleCountEdit.Text = mesh->GetNumTriangles().ToString();
				drawCallCountEdit.Text = Module.GraphicsMeshGetNumFaceSets(mesh).ToString();
				int count = (int)Module.GraphicsMeshGetNumBones(mesh);
				meshBoneCountEdit.Text = count.ToString();
				// Nodes are all built first and attached in a second pass, so a bone whose parent
				// index is higher than its own still finds its parent's node. A negative parent
				// makes the bone a root of the tree.
				TreeNode[] nodes = new TreeNode[count];
				for(int i = 0; i < count; i++)
					nodes[i] = new TreeNode(NativeMethods.WrapCStringToSystemString(&mesh->bones[i].name));
				for(int i = 0; i < count; i++)
					(mesh->bones[i].parent < 0 ? skeletonTreeView.Nodes : nodes[mesh->bones[i].parent].Nodes).Add(nodes[i]);
				skeletonTreeView.ExpandAll();
			}
			if(animation != null) {
				animationNameEdit.Text = animation->GetName();
				frameRateEdit.Text = animation->GetFrameRate().ToString();
				frameCountEdit.Text = animation->GetNumFrames().ToString();
				animationBoneCountEdit.Text = animation->GetNumBones().ToString();
				for(int i = 0; i < animation->GetNumBones(); i++)
					boneList.Items.Add(animation->GetBoneName(i));
				callbackList.Columns.Add("Frame", 50, HorizontalAlignment.Right);
				callbackList.Columns.Add("Name", 98, HorizontalAlignment.Left);
				for(int i = 0; i < animation->GetNumCallbacks(); i++) {
					// For example, frames 7 and 12 become "     7" and "    12", so text order
					// matches numeric order for up to six digits.
					GAME.GraphicsAnim.CallbackPoint* callback = animation->GetCallback(i);
					// Padded so the list's text sort keeps frame order.
					callbackList.Items.Add(new ListViewItem(new string[] { callback->frame.ToString().PadLeft(6), NativeMethods.WrapCStringToSystemString(&callback->name) }));
				}
			}
		}
	}
}
