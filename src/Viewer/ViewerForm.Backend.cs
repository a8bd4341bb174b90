/*
 * Drives the viewer window through unmanaged engine handles. On load it creates the engine, timer,
 * frontend and backend blocks, sets the view defaults and fills the file tree. Double-clicking a
 * .msh or .anm file loads it into the single viewer entity. Each timer tick reloads marked
 * resources, advances a playing animation by the elapsed milliseconds and redraws. Mouse presses
 * go to the backend first and move the camera only when it did not use them. Every handler
 * dereferences backend, fileSystem or timer, so ViewerForm_Load must run first.
 */
namespace Viewer
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.IO;
    using System.Windows.Forms;

    public unsafe partial class ViewerForm
    {
        /// <summary>The engine's data folder; Main sets it from the command line.</summary>
        internal static string DataFolder = "data";

        /// <summary>
        /// This is fetched again on each use from the engine global that GAME.Engine.Create writes,
        /// so it is valid only after ViewerForm_Load has created the engine.
        /// </summary>
        private GAME.GraphicsSystem* GraphicsSystem => (GAME.GraphicsSystem*)Module.EngineGetGraphicsSystem((uint*)NativeMethods.gEngine);

        private void ViewerForm_Load(object sender, System.EventArgs e)
        {
            fileSystem = GAME.Engine.Create(DataFolder)->GetFileSystem();
            timer = (GAME.Timer*)Module.Allocate((uint)sizeof(GAME.Timer));
            // The result is discarded; this read sets the timer's reference time so the first tick
            // measures from here.
            Module.TimerRead(timer);

            frontend = (ViewerFrontend*)Module.Allocate((uint)sizeof(ViewerFrontend));
            // The frontend is built before the backend because the attach manager receives it.
            Module.ViewerFormHandleConstruct(&frontend->form);
            Module.ViewerFormHandleAssign(&frontend->form, this);

            backend = (ViewerBackend*)Module.Allocate((uint)sizeof(ViewerBackend));
            Module.StringDefaultConstruct(&backend->entityName);
            Module.MIFManagerConstruct(&backend->attachManager, frontend);
            Module.FFDManagerConstruct(&backend->ffdManager);
            backend->renderer = GAME.GraphicsSceneRenderer.Create();
            backend->region = GAME.Region.Create();
            backend->entity = (GAME.ViewerEntity*)Module.ViewerEntityCreate();
            // The entity and the attach manager point at each other, and both links are set before
            // any mesh loads.
            Module.ViewerEntitySetMIFManager(backend->entity, &backend->attachManager);
            Module.MIFManagerSetEntity(&backend->attachManager, (GAME.Entity*)backend->entity);
            // The menu's Checked defaults: mesh, animation, lock root bone and attachments on (ViewerEntityConstruct sets the entity's two).
            backend->viewMesh = true;
            backend->drawAttachments = true;
            // uint.MaxValue lies outside any joint index and is passed to MIFManagerDrawPhysics on
            // every frame.
            backend->selectedJoint = uint.MaxValue;
            // Channels are 0..1 floats, and the background dialog scales them by 255.
            backend->backgroundColor = new GAME.Color { r = 0.35f, g = 0.4f, b = 0.5f, a = 1f };
            Module.SetCameraYaw(backend, 0f);
            Module.SetCameraPitch(backend, NativeMethods.DEG2RAD(20f));
            Module.SetCameraDistance(backend, 16f);

            attachPointForm = new AttachPointForm(backend);

            // This table is shared by every AddFileNameToTreeView call in this listing; the names
            // arrive sorted ordinally, with '/' separators.
            Hashtable folders = new Hashtable();
            foreach (string name in fileSystem->GetFileNames())
                AddFileNameToTreeView(fileView, folders, name);
            // The tick starts only once every handle above exists.
            updateTimer.Start();
        }

        /// <summary>
        /// The entity name is resolved on disk ignoring case, then its extension is swapped, so
        /// "models/Tank.msh" becomes the full path of "models/Tank.mif".
        /// </summary>
        private string MifPath() => Path.ChangeExtension(fileSystem->GetPath(NativeMethods.WrapCStringToSystemString(&backend->entityName)), ".mif");

        private void fileView_DoubleClick(object sender, System.EventArgs e)
        {
            // A node with no Tag, or one whose Tag is not a string, yields null, and nothing
            // loads.
            string name = fileView.SelectedNode == null ? null : fileView.SelectedNode.Tag as string;
            GAME.ViewerEntity* entity = backend->entity;
            // EndsWith is case-sensitive here, so a name ending in ".MSH" loads nothing.
            if (name != null && name.EndsWith(".msh"))
            {
                // LoadMesh caches by name, so loading the same file again returns the same
                // pointer.
                GAME.GraphicsMesh* mesh = GraphicsSystem->LoadMesh(name);
                if (mesh == null)
                {
                    MessageBox.Show("Cannot load " + name, "Viewer");
                    return;
                }
                entity->mesh = mesh;
                // A new mesh drops the current animation and resets the time and the key-frame
                // bar.
                Module.ViewerEntitySetAnim(entity, null);
                keyFrameBar.RemoveAllCallbacks();
                keyFrameBar.NumFrames = 0;
                Module.SetAnimTime(backend, 0);
                Module.ViewerEntitySetAnimTime(entity, 0);
                Module.StringDestruct(&backend->entityName);
                // entityName is replaced before MifPath reads it.
                Module.StringConstruct(&backend->entityName, name);
                GAME.ABBox* box = Module.GraphicsMeshGetBounds(mesh);
                // The camera aims at the box centre, e.g. min (-1,0,-1) and max (1,4,1) give
                // (0,2,0).
                backend->cameraTarget = (box->min + box->max) * 0.5f;
                Module.UpdateCamera(backend);
                Module.MIFManagerLoad(&backend->attachManager, mesh, MifPath());
                // FFD mode is entered again now that the new mesh is in place.
                if (backend->ffdMode)
                    Module.SetFFDMode(backend, true);
            }
            else if (name != null && name.EndsWith(".anm"))
            {
                // Each LoadAnim adds a reference, including a repeat load of the same name.
                GAME.GraphicsAnim* anim = GraphicsSystem->LoadAnim(name);
                if (anim == null)
                {
                    MessageBox.Show("Cannot load " + name, "Viewer");
                    return;
                }
                Module.ViewerEntitySetAnim(entity, anim);
                keyFrameBar.NumFrames = (int)anim->GetNumFrames();
                keyFrameBar.RemoveAllCallbacks();
                // The bar marks the frame of each callback the animation holds.
                for (int i = 0; i < anim->GetNumCallbacks(); i++)
                    keyFrameBar.AddCallback(anim->GetCallback(i)->frame);
                Module.SetAnimTime(backend, 0);
                UpdateInterfaceForFrame(0);
            }
        }

        private void updateTimer_Tick(object sender, System.EventArgs e)
        {
            // Resources marked by Folder_MarkForReload are re-read in place and keep their
            // pointers, so the entity's mesh and anim stay valid.
            GraphicsSystem->ReloadMarked();
            int elapsed = Module.TimerRead(timer);
            GAME.GraphicsAnim* anim = Module.GetAnim(backend);
            if (toolBarButtonPlay.Pushed && anim != null)
            {
                Module.SetAnimTime(backend, backend->animTime + elapsed);
                // Milliseconds times frames per second over 1000, e.g. 1500 ms at 30 fps gives
                // frame 45.
                keyFrameBar.CurrentFrame = backend->animTime * anim->GetFrameRate() / 1000;
            }
            // The backend updates on every tick, even when paused or with no animation.
            Module.Update(backend);
            DrawFrame();
        }

        /// <summary>Draws the view into a bitmap the pane's size and shows it as the pane's background.</summary>
        private void DrawFrame()
        {
            // Both sides are clamped to 1 because a Bitmap cannot have zero size, as with a
            // collapsed pane.
            int w = Math.Max(displayPane.ClientSize.Width, 1), h = Math.Max(displayPane.ClientSize.Height, 1);
            GAME.Camera* camera = &backend->camera;
            GAME.Viewport* viewport = &backend->viewport;
            *viewport = new GAME.Viewport { width = w, height = h };
            Bitmap frame = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(frame))
            {
                // The canvas is made per frame and destroyed before g is disposed.
                GAME.GraphicsCanvas* canvas = GAME.GraphicsCanvas.Create(g, w, h);
                canvas->Clear(backend->backgroundColor);
                if (backend->viewMesh)
                {
                    Module.ViewerEntityRender(backend->entity, backend->renderer, null);
                    backend->renderer->Draw(canvas, camera, viewport, backend->region, backend->wireframe);
                }
                GAME.GraphicsMesh* mesh = Module.GetMesh(backend);
                GAME.SkeletalPose* pose = Module.GetPose(backend);
                // Bones are indexed up to the pose's count, and Sample sizes the pose to the
                // mesh's bones.
                if (backend->viewHitBoxes && mesh != null)
                    for (int i = 0; i < pose->GetNumBones(); i++)
                    {
                        GAME.GraphicsMesh.Bone* bone = mesh->bones + i;
                        // A bone whose hitMin equals hitMax has no hit box, so it is skipped; the
                        // drawn boxes are yellow.
                        if (bone->hitMin.x != bone->hitMax.x || bone->hitMin.y != bone->hitMax.y || bone->hitMin.z != bone->hitMax.z)
                            canvas->DrawBox(camera, viewport, pose->GetBone(i), bone->hitMin, bone->hitMax, new GAME.Color { r = 1f, g = 1f, a = 1f });
                    }
                Module.MIFManagerDrawPhysics(&backend->attachManager, canvas, camera, viewport, backend->selectedJoint);
                if (backend->drawAttachments)
                    Module.MIFManagerDraw(&backend->attachManager, canvas, camera, viewport);
                if (backend->ffdMode)
                    Module.FFDManagerDraw(&backend->ffdManager, canvas, camera, viewport);
                GAME.GraphicsCanvas.Destroy(canvas);
            }
            // The old image is disposed only after the pane holds the new one, so the pane never
            // shows a disposed bitmap.
            Image old = displayPane.BackgroundImage;
            displayPane.BackgroundImage = frame;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Any button other than left or right, extra buttons included, counts as middle.
        /// </summary>
        private static int InputButton(MouseEventArgs e) =>
            e.Button == MouseButtons.Left ? GAME.Input.Left : e.Button == MouseButtons.Right ? GAME.Input.Right : GAME.Input.Middle;

        private void displayPane_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            displayPane.Focus();   // Mono sends the wheel to the focused control
            lastMouseX = e.X;
            lastMouseY = e.Y;
            GAME.Vec2 pixel = new GAME.Vec2 { x = e.X, y = e.Y };
            int button = InputButton(e);
            bool used = Module.OnInput(backend, button, GAME.Input.Pressed, &pixel);
            // OnInput does not report the FFD gizmos: a grabbed corner (axis != -1) also keeps the camera still.
            for (int i = 0; i < 8 && backend->ffdMode && !used; i++)
                used = (&backend->ffdManager.first)[i].axis != -1;
            if (!used)
            {
                // The left button orbits the camera, and any other button pans it.
                movingCamera = button == GAME.Input.Left;
                panningCamera = !movingCamera;
            }
        }

        private void displayPane_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GAME.Vec2 pixel = new GAME.Vec2 { x = e.X, y = e.Y };
            // The release always reaches the backend, and camera movement always stops.
            Module.OnInput(backend, InputButton(e), GAME.Input.Released, &pixel);
            movingCamera = false;
            panningCamera = false;
        }

        private void menuItemFileSaveMIF_Click(object sender, System.EventArgs e)
        {
            // Without a mesh, entityName holds no file, so saving is refused.
            if (Module.GetMesh(backend) == null)
                MessageBox.Show("Load a mesh first.", "Save MIF Data");
            else
                Module.MIFManagerSave(&backend->attachManager, MifPath());
        }

        private void menuItemViewBackground_Click(object sender, System.EventArgs e)
        {
            GAME.Color c = backend->backgroundColor;
            ColorDialog dialog = new ColorDialog();
            // Scaling truncates, e.g. 0.35 * 255 = 89.25 becomes 89, and alpha is ignored.
            dialog.Color = Color.FromArgb((int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
            if (dialog.ShowDialog(this) == DialogResult.OK)
                backend->backgroundColor = new GAME.Color { r = dialog.Color.R / 255f, g = dialog.Color.G / 255f, b = dialog.Color.B / 255f, a = 1f };
            dialog.Dispose();
        }

        private void menuItemLightingImport_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Light files (*.lit)|*.lit|All files (*.*)|*.*";
            dialog.InitialDirectory = Path.GetFullPath(DataFolder);
            // The import runs only on OK, and a failed import returns before the region's old
            // lights are replaced.
            if (dialog.ShowDialog(this) == DialogResult.OK && !backend->region->ImportLights(dialog.FileName))
                MessageBox.Show("Cannot read the lights in " + dialog.FileName, "Lighting");
            dialog.Dispose();
        }
    }
}
