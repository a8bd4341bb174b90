/*
 * Loads the soldier model and its animations through the main window, then checks what the window,
 * its forms and the native backend report and what the drawn frame shows. Most steps call the
 * window's private handlers and read its fields by name through App.Call and F, and read backend
 * state through B. Drawing checks tick once and compare whole frames of pixels: a toggle must
 * change the frame, and toggling back must restore it exactly. The last test drags a corner of the
 * FFD lattice on screen and follows the move into the deformation of the nearest skinned vertex.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>Viewing a model and the FFD gizmo, through the main window.</summary>
    public unsafe class ViewerTests
    {
        static ViewerForm Form => App.Start();
        static ViewerBackend* B => App.Backend;
        static T F<T>(object o, string name) => App.Field<T>(o, name);
        static KeyFrameBar Bar => F<KeyFrameBar>(Form, "keyFrameBar");
        /// <summary>
        /// Passes the named button as the event argument of the toolbar's click handler, as a real
        /// press would.
        /// </summary>
        static void Button(string name) => App.Call(Form, "toolBar_ButtonClick", null, new ToolBarButtonClickEventArgs(F<ToolBarButton>(Form, name)));
        static void Mouse(string handler, MouseButtons button, int x, int y, int delta = 0) =>
            App.Call(Form, handler, null, new MouseEventArgs(button, 1, x, y, delta));

        /// <summary>
        /// Opens the mesh first, then the walk animation that the tests play on it.
        /// </summary>
        static void Walk()
        {
            App.Open("characters/soldier.msh");
            App.Open("characters/soldier_walk.anm");
        }

        /// <summary>Ticks once and returns the drawn frame's pixels.</summary>
        static byte[] Shot()
        {
            App.Tick();
            Bitmap frame = App.Frame;
            BitmapData data = frame.LockBits(new Rectangle(Point.Empty, frame.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Stride can include row padding, so the array spans whole rows, and two shots compare
            // equal only when every byte of the frame does.
            byte[] bytes = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            frame.UnlockBits(data);
            return bytes;
        }

        [Fact]
        public void LoadingMeshThenAnimationFromTheTree()
        {
            var tree = F<TreeView>(Form, "fileView");
            // The tree lists folders and files in alphabetical order.
            Assert.Equal(new[] { "characters", "lights", "machines" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "soldier.msh", "soldier_walk.anm", "soldier_wave.anm" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            App.Open("characters/soldier.msh");
            // The mesh and the pose built for it both report 13 bones; with no animation loaded
            // the bar has no frames.
            Assert.Equal(13, Module.GetNumBones(B));
            Assert.Equal(13, Module.GetPose(B)->GetNumBones());
            Assert.Equal("characters/soldier.msh", NativeMethods.WrapCStringToSystemString(Module.GetEntityName(B)));
            Assert.True(Module.GetAnim(B) == null);
            Assert.Equal(0, Bar.NumFrames);

            App.Open("characters/soldier_walk.anm");
            Assert.Equal(31, Bar.NumFrames);
            // The walk has 31 frames and callbacks at frames 8 and 23, which the bar mirrors in
            // its callbackList.
            Assert.Equal(new object[] { 8, 23 }, F<System.Collections.ArrayList>(Bar, "callbackList").ToArray());
        }

        [Fact]
        public void LoadingAMeshWhoseFileNameHasCapitals()
        {
            // The tree keeps the file's capital letter, but the entity name comes back in lower
            // case.
            Assert.Equal("Crane.msh", F<TreeView>(Form, "fileView").Nodes[2].Nodes[0].Text);
            App.Open("machines/crane.msh");
            Assert.Equal("machines/crane.msh", NativeMethods.WrapCStringToSystemString(Module.GetEntityName(B)));
            Assert.Equal(13, Module.GetNumBones(B));
        }

        [Fact]
        public void PlayAdvancesTimeAndTheBarFollowsAndButtonsStepFrames()
        {
            Walk();
            var play = F<ToolBarButton>(Form, "toolBarButtonPlay");
            play.Pushed = true;
            // Sleeping lets real time pass, so the tick advances the animation while Play is
            // pushed.
            System.Threading.Thread.Sleep(150);
            App.Tick();
            play.Pushed = false;
            Assert.NotEqual(0, B->animTime);
            // The bar shows frame animTime × 30 / 1000, so it follows time at 30 frames per
            // second.
            Assert.Equal(B->animTime * 30 / 1000, Bar.CurrentFrame);

            Bar.CurrentFrame = 10;                     // the slider
            // Frame 10 is 10000 / 30 = 333.3 ms and is stored as 333, while frame 11 is 366.7 ms
            // and is stored as 367, so the conversion rounds to the nearest millisecond.
            Assert.Equal(333, B->animTime);
            Button("toolBarButtonNextFrame");
            Assert.Equal(11, Bar.CurrentFrame);
            Assert.Equal(367, B->animTime);
            // LastFrame steps back one frame, here from 11 to 10.
            Button("toolBarButtonLastFrame");
            Assert.Equal(10, Bar.CurrentFrame);
            Assert.Equal(333, B->animTime);

            App.Open("machines/still.anm");            // one frame: the bar still paints and takes a press
            Assert.Equal(1, Bar.NumFrames);
            Bar.DrawToBitmap(new Bitmap(Bar.Width, Bar.Height), Bar.ClientRectangle);
            App.Call(Bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 30, 5, 0));
        }

        [Fact]
        public void EachViewToggleReachesTheDrawing()
        {
            Walk();
            // At frame 8, with one extra attach point, each listed view has something visible to
            // toggle.
            Bar.CurrentFrame = 8;
            int points = NativeMethods.Viewer_GetActiveAttachPointCount(B);
            NativeMethods.Viewer_NewAttachPoint(B);
            foreach (string item in new[] { "menuItemViewMesh", "menuItemViewAnimation", "lockRootBoneCheck", "menuItemViewHitBoxes",
                "menuItemViewWireframe", "menuItemViewAttachments", "viewFFDGizmoMenu" })
            {
                byte[] before = Shot();
                F<MenuItem>(Form, item).PerformClick();
                // The item name labels any assert that fails.
                Assert.False(before.SequenceEqual(Shot()), item);
                F<MenuItem>(Form, item).PerformClick();
                Assert.True(before.SequenceEqual(Shot()), item);
            }
            NativeMethods.Viewer_DeleteSelection(B);
            // Deleting the selection removes the added point and restores the original active
            // count.
            Assert.Equal(points, NativeMethods.Viewer_GetActiveAttachPointCount(B));
        }

        [Fact]
        public void ImportedLightsAndTheBackgroundColourReachTheDrawing()
        {
            App.Open("characters/soldier.msh");
            string lights = System.IO.Path.Combine(App.Data, "red.lit"), none = System.IO.Path.Combine(App.Data, "none.lit");
            System.IO.File.WriteAllText(lights, "ambient 1 0 0\n");
            System.IO.File.WriteAllText(none, "");
            byte[] before = Shot();
            // An animation file is not a light file, so the import returns false and the frame
            // stays the same.
            Assert.False(B->region->ImportLights(System.IO.Path.Combine(App.Data, "characters/soldier_walk.anm")));
            Assert.True(before.SequenceEqual(Shot()));
            // A red ambient light changes the frame; importing the empty file succeeds and brings
            // back the original image, so an import replaces the lights rather than adding to
            // them.
            Assert.True(B->region->ImportLights(lights));
            Assert.False(before.SequenceEqual(Shot()));
            Assert.True(B->region->ImportLights(none));
            Assert.True(before.SequenceEqual(Shot()));

            GAME.Color background = B->backgroundColor;
            B->backgroundColor = new GAME.Color { r = 1, g = 0, b = 0, a = 1 };
            Shot();
            // With a pure red background the pixel at (1, 1) reads as opaque red; the old colour
            // is put back for later tests.
            Assert.Equal(Color.Red.ToArgb(), App.Frame.GetPixel(1, 1).ToArgb());
            B->backgroundColor = background;
        }

        [Fact]
        public void DeleteRemovesTheCallbackAtTheFrameAndReloadRestoresIt()
        {
            Walk();
            var delete = F<ToolBarButton>(Form, "toolBarButtonDeleteFrame");
            // The delete button is enabled only on a frame with a callback: frame 9 has none,
            // frame 8 has one.
            Bar.CurrentFrame = 9;
            Assert.False(delete.Enabled);
            Bar.CurrentFrame = 8;
            Assert.True(delete.Enabled);
            Button("toolBarButtonDeleteFrame");
            Assert.False(NativeMethods.Viewer_ContainsAnimationCallback(B, 8));
            // One callback, at frame 23, remains in the animation and in the bar.
            Assert.Equal(1, Module.GetAnim(B)->GetNumCallbacks());
            Assert.Equal(new object[] { 23 }, F<System.Collections.ArrayList>(Bar, "callbackList").ToArray());

            // Reloading rereads the animation, and after a tick the deleted callback at frame 8 is
            // back.
            App.Call(Form, "menuItemFileReloadResources_Click", null, EventArgs.Empty);
            App.Tick();
            Assert.True(NativeMethods.Viewer_ContainsAnimationCallback(B, 8));
        }

        [Fact]
        public void PropertiesAndBonesFormsShowTheMeshAndAnimation()
        {
            Walk();
            GAME.GraphicsMesh* mesh = Module.GetMesh(B);
            var f = new PropertiesForm(mesh, Module.GetAnim(B));
            f.Show();
            // Expected fields in order: the mesh name, vertex and triangle counts from the mesh, 2
            // draw calls, 13 bones, the animation name, 30 frames per second and 31 frames.
            Assert.Equal(new[] { "characters/soldier.msh", mesh->GetNumVertices().ToString(), mesh->GetNumTriangles().ToString(), "2", "13",
                "characters/soldier_walk.anm", "30", "31" }, new[] { "meshNameEdit", "vertexCountEdit", "triangleCountEdit",
                "drawCallCountEdit", "meshBoneCountEdit", "animationNameEdit", "frameRateEdit", "frameCountEdit" }.Select(n => F<TextBox>(f, n).Text));
            var skeleton = F<TreeView>(f, "skeletonTreeView");
            // The skeleton tree has a single root node and counts all 13 bones once subtrees are
            // included.
            Assert.Equal("root", skeleton.Nodes.Cast<TreeNode>().Single().Text);
            Assert.Equal(13, skeleton.GetNodeCount(true));
            // The bone list has one entry per animated bone, matching the count box.
            Assert.Equal(F<TextBox>(f, "animationBoneCountEdit").Text, F<ListBox>(f, "boneList").Items.Count.ToString());
            Assert.Contains("l_leg", F<ListBox>(f, "boneList").Items.Cast<string>());
            var callbacks = F<ListView>(f, "callbackList").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text);
            // The second column of each callback row holds the callback's name.
            Assert.Equal(new[] { "footstep_left", "footstep_right" }, callbacks);
            f.Close();

            // With no mesh or animation the form still opens and leaves both name boxes empty.
            var empty = new PropertiesForm(null, null);
            empty.Show();
            Assert.Equal("", F<TextBox>(empty, "meshNameEdit").Text + F<TextBox>(empty, "animationNameEdit").Text);
            empty.Close();

            var bones = new ViewBonesForm(B);
            bones.Show();
            ListViewItem pelvis = F<ListView>(bones, "boneList").Items[1];
            // Row 1 shows the bone, its parent and its position as text.
            Assert.Equal(new[] { "pelvis", "root", "0, 4.2, 0" }, pelvis.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            bones.Close();
        }

        [Fact]
        public void CameraIsClampedAndDrivenByTheMouseAndAnimTimeWraps()
        {
            Walk();
            // Pitch is held just short of straight up, distance is held within 0.1 to 50, and the
            // camera sits exactly that distance from its target.
            float limit = Module.Pi * 0.5f - Module.Epsilon;
            Module.SetCameraPitch(B, 3f);
            Assert.Equal(limit, B->cameraPitch);
            Module.SetCameraDistance(B, 80f);
            Assert.Equal(50f, B->cameraDistance);
            Module.SetCameraDistance(B, 0f);
            Assert.Equal(0.1f, B->cameraDistance);
            Assert.Equal(0.1f, (B->camera.transform.position - B->cameraTarget).Length(), 3);

            Module.SetCameraDistance(B, 20f);
            Module.SetCameraPitch(B, 0.2f);
            float yaw = B->cameraYaw;
            Mouse("displayPane_MouseDown", MouseButtons.Left, 5, 5);
            Mouse("displayPane_MouseMove", MouseButtons.Left, 25, 15);
            Mouse("displayPane_MouseUp", MouseButtons.Left, 25, 15);
            // A left drag from (5, 5) to (25, 15) moves 20 pixels right, which lowers yaw by 0.2,
            // and 10 pixels down, which raises pitch from 0.2 to 0.3: 0.01 radians per pixel.
            Assert.Equal(yaw - 0.2f, B->cameraYaw, 4);
            Assert.Equal(0.3f, B->cameraPitch, 4);
            GAME.Vec3 target = B->cameraTarget;
            // A right drag pans the target instead of orbiting.
            Mouse("displayPane_MouseDown", MouseButtons.Right, 5, 5);
            Mouse("displayPane_MouseMove", MouseButtons.Right, 45, 5);
            Mouse("displayPane_MouseUp", MouseButtons.Right, 45, 5);
            Assert.NotEqual(0f, (B->cameraTarget - target).Length());
            // One wheel notch of 120 brings the distance from 20 to 19.4.
            Mouse("displayPane_MouseWheel", MouseButtons.None, 0, 0, 120);
            Assert.Equal(19.4f, B->cameraDistance, 4);

            F<ToolBarButton>(Form, "toolBarButtonDefaultView").Pushed = true;
            // The default view sets distance 28 and a pitch of 40 degrees, and the wheel step
            // taken while the button is pushed leaves the distance at 28.
            Button("toolBarButtonDefaultView");
            Mouse("displayPane_MouseWheel", MouseButtons.None, 0, 0, 120);
            F<ToolBarButton>(Form, "toolBarButtonDefaultView").Pushed = false;
            Assert.Equal(28f, B->cameraDistance);
            Assert.Equal(NativeMethods.DEG2RAD(40f), B->cameraPitch);

            // Time wraps around the animation: 1001 becomes 0 and -1 becomes 1000.
            Module.SetAnimTime(B, 1001);
            Assert.Equal(0, B->animTime);
            Module.SetAnimTime(B, -1);
            Assert.Equal(1000, B->animTime);
        }

        [Fact]
        public void DraggingAnFFDCornerMovesTheVerticesNearIt()
        {
            App.Open("characters/soldier.msh");
            // A fixed camera angle so that the corner's handle projects onto the viewport.
            Module.SetCameraDistance(B, 25f);
            Module.SetCameraYaw(B, 0.5f);
            Module.SetCameraPitch(B, 0.3f);
            F<MenuItem>(Form, "viewFFDGizmoMenu").PerformClick();
            App.Tick();
            GAME.ViewerEntity* entity = B->entity;
            GAME.FFDGizmo* ffd = &entity->ffd;
            GAME.GraphicsMesh* mesh = Module.GetMesh(B);
            // Lattice joint 7 sits at the top of the mesh bounds, and v is the skinned vertex
            // nearest to it.
            GAME.Vec3 corner = ffd->lattice.joints[7].position;
            Assert.Equal(mesh->bounds.max.y, corner.y);
            int near = Enumerable.Range(0, mesh->GetNumVertices())
                .OrderBy(i => (Module.GetPose(B)->Skin(mesh, i) - corner).Length()).First();
            GAME.Vec3 v = Module.GetPose(B)->Skin(mesh, near);
            // Before any drag the lattice leaves vertices where they are.
            Assert.Equal(0f, (ffd->Deform(v) - v).Length(), 4);

            // Press on the middle of corner 7's x handle, release 40 pixels further along it.
            GAME.Vec2 a, b;
            // Same handle arithmetic as the attach-point drag: the half and full handle lengths
            // are projected, then scaled so the release lands 40 pixels along the handle.
            float length = 0.15f * (corner - B->camera.transform.position).Length();
            Assert.True(B->viewport.Project(&B->camera, corner + new GAME.Vec3(length * 0.5f, 0, 0), &a));
            Assert.True(B->viewport.Project(&B->camera, corner + new GAME.Vec3(length, 0, 0), &b));
            float dx = b.x - a.x, dy = b.y - a.y, scale = 40f / (float)Math.Sqrt(dx * dx + dy * dy);
            Mouse("displayPane_MouseDown", MouseButtons.Left, (int)a.x, (int)a.y);
            Assert.False(F<bool>(Form, "movingCamera"));
            Mouse("displayPane_MouseUp", MouseButtons.Left, (int)(a.x + dx * scale), (int)(a.y + dy * scale));
            // Ticks once after the release, so the reads below see the frame drawn after the move.
            App.Tick();

            GAME.Vec3 moved = ffd->lattice.joints[7].position;
            Assert.True(moved.x > corner.x + 0.1f);
            // The nearby vertex is pulled more than 0.05 along x, and joint 0 stays at the minimum
            // corner of the bounds.
            Assert.True(ffd->Deform(v).x > v.x + 0.05f);
            Assert.Equal(0f, (ffd->lattice.joints[0].position - mesh->bounds.min).Length(), 4);
            // The manager's eighth entry targets lattice joint 7 itself, so the drag acted on that
            // joint.
            Assert.True((&B->ffdManager.first)[7].target == &ffd->lattice.joints[7]);

            // A second click on the menu item turns FFD mode off.
            F<MenuItem>(Form, "viewFFDGizmoMenu").PerformClick();
            Assert.False(entity->ffdMode);
        }
    }
}
