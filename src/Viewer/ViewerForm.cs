/*
 * Provides the main window of a native model and animation viewer: a file tree on the left, a
 * toolbar, a display panel and a key-frame bar at the bottom, with menus for view toggles, attach
 * points, lighting and ragdoll physics. Mouse input on the display panel, menu toggles and toolbar
 * clicks are turned into NativeMethods calls that all take the backend pointer. The key-frame bar
 * and the backend stay in step through a time in milliseconds derived from the frame number and
 * the animation's frame rate. The physics menus read the rigid body and joint counts from the
 * backend's physics data and ask before replacing existing data. Shared state is the backend
 * pointer, the last mouse position, the two camera-drag flags and the one modeless rigid body
 * extents window.
 */
namespace Viewer
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;

    public unsafe partial class ViewerForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Modeless window for the selected attach point; New and Properties show it, and
        /// OnAttachPointSelectionChanged reloads it from the backend's current selection.
        /// </summary>
        AttachPointForm attachPointForm;
        ViewerFrontend* frontend;
        /// <summary>
        /// Native viewer handle passed to the Viewer_* calls in this form; the constructor leaves
        /// it null.
        /// </summary>
        ViewerBackend* backend;
        GAME.FileSystem* fileSystem;
        GAME.Timer* timer;
 
        // Camera moving stuff
        int lastMouseX;
        /// <summary>
        /// Together with lastMouseX, this is the cursor position from the previous MouseMove; each
        /// move subtracts it to get a per-event delta, then overwrites it.
        /// </summary>
        int lastMouseY;
        /// <summary>
        /// MouseMove checks panningCamera before movingCamera, so if both are set only the pan is
        /// applied.
        /// </summary>
        bool movingCamera;
        bool panningCamera;

        // Rigid Bodies Extents
        RigidBodyExtentsForm rigidBodiesExtentsForm;
        
        // Form designer stuff
        private MainMenu mainMenu;
        private MenuItem menuItem1;
        private ImageList treeImageList;
        private TreeView fileView;
        private System.Windows.Forms.Timer updateTimer;
        private MenuItem menuItem2;
        private MenuItem menuItemFileExit;
        private MenuItem menuItemViewMesh;
        private MenuItem menuItemViewBones;
        private MenuItem menuItemViewAnimation;
        private MenuItem menuItem3;
        private MenuItem menuItemViewProperties;
        private Panel displayPane;
        /// <summary>
        /// Created and docked in the constructor rather than in InitializeComponent.
        /// </summary>
        private KeyFrameBar keyFrameBar;
        private MenuItem menuItemViewBackground;
        private Splitter splitter;
        private ToolBar toolBar;
        private ToolBarButton toolBarButtonPlay;
        private ImageList toolbarImageList;
        private ToolBarButton toolBarButtonNextFrame;
        private ToolBarButton toolBarButtonLastFrame;
        private MenuItem menuItem5;
        private MenuItem menuItemViewWireframe;
        private ToolBarButton toolBarButtonProperties;
        private ToolBarButton toolBarButton2;
        private ToolBarButton toolBarButtonDeleteFrame;
        private ToolBarButton toolBarButton1;
        /// <summary>
        /// Toggle button; while pushed, vertical mouse dragging and the mouse wheel leave the
        /// camera alone.
        /// </summary>
        private ToolBarButton toolBarButtonDefaultView;
        private MenuItem menuItemFileReloadResources;
        private MenuItem menuItem6;
        private MenuItem menuItemLighting;
        private MenuItem menuItemLightingImport;
        private MenuItem menuItemViewHitBoxes;
        private MenuItem createAttachmentMenuItem;
        private MenuItem Bone0MenuItem;
        private MenuItem Bone1MenuItem;
        private MenuItem Bone2MenuItem;
        private MenuItem Bone3MenuItem;
        private MenuItem BoneNoneMenuItem;
        private MenuItem menuItem4;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        /// <summary>
        /// While checked, every mouse move over the display panel also updates the attach point
        /// selection.
        /// </summary>
        private MenuItem menuItemViewAttachments;
        private MenuItem newAttachmentMenu;
        private MenuItem flipXItem;
        private MenuItem flipYItem;
        private MenuItem flipZItem;
        private ImageList treeImageList1;
        private MenuItem menuItemAttachPoint;
        private MenuItem menuItemAttachPointNew;
        private MenuItem menuItemAttachPointDelete;
        private MenuItem menuItemAttachPointProperties;
        private MenuItem menuItem13;
        private MenuItem menuItem10;
        private MenuItem menuItemFileSaveMIF;
        private MenuItem menuItem11;
        private ToolBarButton toolBarButton3;
        /// <summary>
        /// Works as a pair with toolBarButtonRotate: clicking either one sets the backend edit mode
        /// and leaves only that button pushed; translate starts pushed.
        /// </summary>
        private ToolBarButton toolBarButtonTranslate;
        private ToolBarButton toolBarButtonRotate;
        private ToolBarButton toolBarButton4;
        private MenuItem menuItemAttachPointSelect;
        private MenuItem menuItem12;
        private MenuItem menuItem15;
        private MenuItem menuItemRagdollReset;
        private MenuItem menuItemRagdollExtents;
        private MenuItem menuItemViewRigidBodies;
        private MenuItem menuItemViewConstraints;
        private MenuItem menuItem14;
        private MenuItem menuItem16;
        private MenuItem menuItemBuildDefaultPhysicsData;
        private MenuItem viewFFDGizmoMenu;
        private MenuItem menuItemFuseRigidBodies;
        private MenuItem lockRootBoneCheck;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the key-frame bar by hand, runs the designer setup, then clears the native
        /// pointers, mouse state and tracked extents window.
        /// </summary>
        public ViewerForm()
        {
            keyFrameBar = new KeyFrameBar();

            // Layout is suspended so that sizing, docking and adding the bar are applied as one
            // batch; ResumeLayout(false) ends the batch without forcing a layout pass at that
            // point.
            SuspendLayout();
            
            keyFrameBar.Size = new System.Drawing.Size(459, 50);
            keyFrameBar.Dock = DockStyle.Bottom;
            // Every frame change on the bar, whether from the user or from SetCurrentFrame, is
            // routed to keyFrameBar_FrameChanged.
            keyFrameBar.OnFrameChanged += new System.EventHandler(this.keyFrameBar_FrameChanged);
            //
            // ViewerForm
            //
            Controls.Add(keyFrameBar);
            
            ResumeLayout(false);
            // InitializeComponent adds its controls after the key-frame bar, so the bar stays
            // first in Controls.
            InitializeComponent();

            frontend = null;
            backend = null;
            lastMouseX = 0;
            lastMouseY = 0;
            movingCamera = false;
            panningCamera = false;
            rigidBodiesExtentsForm = null;
        }

        /// <summary>
        /// Disposes the designer container, which owns the two image lists and updateTimer created
        /// with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewerForm));
            this.displayPane = new System.Windows.Forms.Panel();
            this.createAttachmentMenuItem = new System.Windows.Forms.MenuItem();
            this.Bone0MenuItem = new System.Windows.Forms.MenuItem();
            this.Bone1MenuItem = new System.Windows.Forms.MenuItem();
            this.Bone2MenuItem = new System.Windows.Forms.MenuItem();
            this.Bone3MenuItem = new System.Windows.Forms.MenuItem();
            this.BoneNoneMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemFileSaveMIF = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemFileReloadResources = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItemFileExit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemViewMesh = new System.Windows.Forms.MenuItem();
            this.menuItemViewAnimation = new System.Windows.Forms.MenuItem();
            this.lockRootBoneCheck = new System.Windows.Forms.MenuItem();
            this.viewFFDGizmoMenu = new System.Windows.Forms.MenuItem();
            this.menuItemViewAttachments = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItemViewHitBoxes = new System.Windows.Forms.MenuItem();
            this.menuItemViewBones = new System.Windows.Forms.MenuItem();
            this.menuItemViewWireframe = new System.Windows.Forms.MenuItem();
            this.menuItemViewRigidBodies = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemViewBackground = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemViewProperties = new System.Windows.Forms.MenuItem();
            this.menuItemAttachPoint = new System.Windows.Forms.MenuItem();
            this.menuItemAttachPointSelect = new System.Windows.Forms.MenuItem();
            this.menuItemAttachPointProperties = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItemAttachPointNew = new System.Windows.Forms.MenuItem();
            this.menuItemAttachPointDelete = new System.Windows.Forms.MenuItem();
            this.menuItemLighting = new System.Windows.Forms.MenuItem();
            this.menuItemLightingImport = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItemRagdollReset = new System.Windows.Forms.MenuItem();
            this.menuItemBuildDefaultPhysicsData = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItemRagdollExtents = new System.Windows.Forms.MenuItem();
            this.menuItemFuseRigidBodies = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItemViewConstraints = new System.Windows.Forms.MenuItem();
            this.fileView = new System.Windows.Forms.TreeView();
            this.treeImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.toolBarButtonDefaultView = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonProperties = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonLastFrame = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPlay = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonNextFrame = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonDeleteFrame = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonTranslate = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonRotate = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitter = new System.Windows.Forms.Splitter();
            this.newAttachmentMenu = new System.Windows.Forms.MenuItem();
            this.flipXItem = new System.Windows.Forms.MenuItem();
            this.flipYItem = new System.Windows.Forms.MenuItem();
            this.flipZItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // displayPane
            // 
            this.displayPane.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.displayPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayPane.Location = new System.Drawing.Point(205, 26);
            this.displayPane.Name = "displayPane";
            this.displayPane.Size = new System.Drawing.Size(459, 448);
            this.displayPane.TabIndex = 0;
            this.displayPane.MouseUp += new System.Windows.Forms.MouseEventHandler(this.displayPane_MouseUp);
            this.displayPane.Paint += new System.Windows.Forms.PaintEventHandler(this.displayPane_Paint);
            this.displayPane.MouseMove += new System.Windows.Forms.MouseEventHandler(this.displayPane_MouseMove);
            this.displayPane.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.displayPane_MouseWheel);
            this.displayPane.MouseDown += new System.Windows.Forms.MouseEventHandler(this.displayPane_MouseDown);
            // 
            // createAttachmentMenuItem
            // 
            this.createAttachmentMenuItem.Index = -1;
            this.createAttachmentMenuItem.Text = "";
            // 
            // Bone0MenuItem
            // 
            this.Bone0MenuItem.Index = -1;
            this.Bone0MenuItem.Text = "Bone0";
            // 
            // Bone1MenuItem
            // 
            this.Bone1MenuItem.Index = -1;
            this.Bone1MenuItem.Text = "Bone1";
            // 
            // Bone2MenuItem
            // 
            this.Bone2MenuItem.Index = -1;
            this.Bone2MenuItem.Text = "Bone2";
            // 
            // Bone3MenuItem
            // 
            this.Bone3MenuItem.Index = -1;
            this.Bone3MenuItem.Text = "Bone3";
            // 
            // BoneNoneMenuItem
            // 
            this.BoneNoneMenuItem.Index = -1;
            this.BoneNoneMenuItem.Text = "None";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = -1;
            this.menuItem4.Text = "";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = -1;
            this.menuItem7.Text = "Flip Current Attachment: X";
            // 
            // menuItem8
            // 
            this.menuItem8.Index = -1;
            this.menuItem8.Text = "Flip Current Attachment: Y";
            // 
            // menuItem9
            // 
            this.menuItem9.Index = -1;
            this.menuItem9.Text = "Flip Current Attachment: Z";
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem1,
                this.menuItem2,
                this.menuItemAttachPoint,
                this.menuItemLighting,
                this.menuItem12});
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemFileSaveMIF,
                this.menuItem6,
                this.menuItemFileReloadResources,
                this.menuItem11,
                this.menuItemFileExit});
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "&File";
            // 
            // menuItemFileSaveMIF
            // 
            this.menuItemFileSaveMIF.Index = 0;
            this.menuItemFileSaveMIF.Text = "Save MIF Data";
            this.menuItemFileSaveMIF.Click += new System.EventHandler(this.menuItemFileSaveMIF_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 1;
            this.menuItem6.Text = "-";
            // 
            // menuItemFileReloadResources
            // 
            this.menuItemFileReloadResources.Index = 2;
            this.menuItemFileReloadResources.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.menuItemFileReloadResources.Text = "&Reload Resources";
            this.menuItemFileReloadResources.Click += new System.EventHandler(this.menuItemFileReloadResources_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 3;
            this.menuItem11.Text = "-";
            // 
            // menuItemFileExit
            // 
            this.menuItemFileExit.Index = 4;
            this.menuItemFileExit.Text = "E&xit";
            this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemViewMesh,
                this.menuItemViewAnimation,
                this.lockRootBoneCheck,
                this.viewFFDGizmoMenu,
                this.menuItemViewAttachments,
                this.menuItem10,
                this.menuItemViewHitBoxes,
                this.menuItemViewBones,
                this.menuItemViewWireframe,
                this.menuItemViewRigidBodies,
                this.menuItem5,
                this.menuItemViewBackground,
                this.menuItem3,
                this.menuItemViewProperties});
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "&View";
            // 
            // menuItemViewMesh
            // 
            this.menuItemViewMesh.Checked = true;
            this.menuItemViewMesh.Index = 0;
            this.menuItemViewMesh.Text = "&Mesh";
            this.menuItemViewMesh.Click += new System.EventHandler(this.menuItemViewMesh_Click);
            // 
            // menuItemViewAnimation
            // 
            this.menuItemViewAnimation.Checked = true;
            this.menuItemViewAnimation.Index = 1;
            this.menuItemViewAnimation.Text = "&Animation";
            this.menuItemViewAnimation.Click += new System.EventHandler(this.menuItemViewAnimation_Click);
            // 
            // lockRootBoneCheck
            // 
            this.lockRootBoneCheck.Checked = true;
            this.lockRootBoneCheck.Index = 2;
            this.lockRootBoneCheck.Text = "Lock Root Bone";
            this.lockRootBoneCheck.Click += new System.EventHandler(this.lockRootBone_Click);
            // 
            // viewFFDGizmoMenu
            // 
            this.viewFFDGizmoMenu.Index = 3;
            this.viewFFDGizmoMenu.Text = "FFD Gizmo";
            this.viewFFDGizmoMenu.Click += new System.EventHandler(this.viewFFDGizmoMenu_Click);
            // 
            // menuItemViewAttachments
            // 
            this.menuItemViewAttachments.Checked = true;
            this.menuItemViewAttachments.Index = 4;
            this.menuItemViewAttachments.Text = "Attachments";
            this.menuItemViewAttachments.Click += new System.EventHandler(this.menuItemViewAttachments_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 5;
            this.menuItem10.Text = "-";
            // 
            // menuItemViewHitBoxes
            // 
            this.menuItemViewHitBoxes.Index = 6;
            this.menuItemViewHitBoxes.Text = "&Hit Boxes";
            this.menuItemViewHitBoxes.Click += new System.EventHandler(this.menuItemViewHitBoxes_Click);
            // 
            // menuItemViewBones
            // 
            this.menuItemViewBones.Index = 7;
            this.menuItemViewBones.Text = "&Bones...";
            this.menuItemViewBones.Click += new System.EventHandler(this.menuItemViewBones_Click);
            // 
            // menuItemViewWireframe
            // 
            this.menuItemViewWireframe.Index = 8;
            this.menuItemViewWireframe.Text = "&Wireframe";
            this.menuItemViewWireframe.Click += new System.EventHandler(this.menuItemViewWireframe_Click);
            // 
            // menuItemViewRigidBodies
            // 
            this.menuItemViewRigidBodies.Index = 9;
            this.menuItemViewRigidBodies.Text = "&Rigid Bodies";
            this.menuItemViewRigidBodies.Click += new System.EventHandler(this.menuItemViewRigidBodies_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 10;
            this.menuItem5.Text = "-";
            // 
            // menuItemViewBackground
            // 
            this.menuItemViewBackground.Index = 11;
            this.menuItemViewBackground.Text = "Bac&kground...";
            this.menuItemViewBackground.Click += new System.EventHandler(this.menuItemViewBackground_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 12;
            this.menuItem3.Text = "-";
            // 
            // menuItemViewProperties
            // 
            this.menuItemViewProperties.Index = 13;
            this.menuItemViewProperties.Text = "&Properties...";
            this.menuItemViewProperties.Click += new System.EventHandler(this.menuItemViewProperties_Click);
            // 
            // menuItemAttachPoint
            // 
            this.menuItemAttachPoint.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAttachPointSelect,
                this.menuItemAttachPointProperties,
                this.menuItem13,
                this.menuItemAttachPointNew,
                this.menuItemAttachPointDelete});
            this.menuItemAttachPoint.Index = 2;
            this.menuItemAttachPoint.Text = "&Attach Point";
            // 
            // menuItemAttachPointSelect
            // 
            this.menuItemAttachPointSelect.Index = 0;
            this.menuItemAttachPointSelect.Text = "&Select...";
            this.menuItemAttachPointSelect.Click += new System.EventHandler(this.menuItemAttachPointSelect_Click);
            // 
            // menuItemAttachPointProperties
            // 
            this.menuItemAttachPointProperties.Index = 1;
            this.menuItemAttachPointProperties.Text = "&Properties...";
            this.menuItemAttachPointProperties.Click += new System.EventHandler(this.menuItemAttachPointProperties_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 2;
            this.menuItem13.Text = "-";
            // 
            // menuItemAttachPointNew
            // 
            this.menuItemAttachPointNew.Index = 3;
            this.menuItemAttachPointNew.Text = "&New";
            this.menuItemAttachPointNew.Click += new System.EventHandler(this.menuItemAttachPointNew_Click);
            // 
            // menuItemAttachPointDelete
            // 
            this.menuItemAttachPointDelete.Index = 4;
            this.menuItemAttachPointDelete.Text = "&Delete";
            this.menuItemAttachPointDelete.Click += new System.EventHandler(this.menuItemAttachPointDelete_Click);
            // 
            // menuItemLighting
            // 
            this.menuItemLighting.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemLightingImport});
            this.menuItemLighting.Index = 3;
            this.menuItemLighting.Text = "&Lighting";
            // 
            // menuItemLightingImport
            // 
            this.menuItemLightingImport.Index = 0;
            this.menuItemLightingImport.Text = "&Import...";
            this.menuItemLightingImport.Click += new System.EventHandler(this.menuItemLightingImport_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemRagdollReset,
                this.menuItemBuildDefaultPhysicsData,
                this.menuItem14,
                this.menuItemRagdollExtents,
                this.menuItemFuseRigidBodies,
                this.menuItem16,
                this.menuItem15,
                this.menuItemViewConstraints});
            this.menuItem12.Index = 4;
            this.menuItem12.Text = "&Ragdoll";
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuItemRagdollReset
            // 
            this.menuItemRagdollReset.Index = 0;
            this.menuItemRagdollReset.Text = "&Clear Physics Data";
            this.menuItemRagdollReset.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // menuItemBuildDefaultPhysicsData
            // 
            this.menuItemBuildDefaultPhysicsData.Index = 1;
            this.menuItemBuildDefaultPhysicsData.Text = "&Build Default Physics Data";
            this.menuItemBuildDefaultPhysicsData.Click += new System.EventHandler(this.menuItemBuildDefaultPhysicsData_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 2;
            this.menuItem14.Text = "-";
            // 
            // menuItemRagdollExtents
            // 
            this.menuItemRagdollExtents.Index = 3;
            this.menuItemRagdollExtents.Text = "Edit &Rigid Bodies";
            this.menuItemRagdollExtents.Click += new System.EventHandler(this.menuItemRagdollExtents_Click);
            // 
            // menuItemFuseRigidBodies
            // 
            this.menuItemFuseRigidBodies.Index = 4;
            this.menuItemFuseRigidBodies.Text = "&Fuse Rigid Bodies";
            this.menuItemFuseRigidBodies.Click += new System.EventHandler(this.menuItemFuseRigidBodies_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 5;
            this.menuItem16.Text = "-";
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 6;
            this.menuItem15.Text = "&Compute Joint Constraints";
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // menuItemViewConstraints
            // 
            this.menuItemViewConstraints.Index = 7;
            this.menuItemViewConstraints.Text = "&View Joint Constraints";
            this.menuItemViewConstraints.Click += new System.EventHandler(this.menuItemViewConstraints_Click);
            // 
            // fileView
            // 
            this.fileView.Dock = System.Windows.Forms.DockStyle.Left;
            this.fileView.HideSelection = false;
            this.fileView.ImageIndex = 1;
            this.fileView.ImageList = this.treeImageList1;
            this.fileView.ItemHeight = 16;
            this.fileView.Location = new System.Drawing.Point(0, 0);
            this.fileView.Name = "fileView";
            this.fileView.SelectedImageIndex = 1;
            this.fileView.Size = new System.Drawing.Size(200, 474);
            this.fileView.TabIndex = 3;
            this.fileView.DoubleClick += new System.EventHandler(this.fileView_DoubleClick);
            this.fileView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fileView_AfterSelect);
            // 
            // treeImageList1
            // 
            this.treeImageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.treeImageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("treeImageList1.ImageStream");
            this.treeImageList1.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // updateTimer
            // 
            this.updateTimer.Interval = 1;
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // toolBar
            // 
            this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                this.toolBarButtonDefaultView,
                this.toolBarButtonProperties,
                this.toolBarButton2,
                this.toolBarButtonLastFrame,
                this.toolBarButtonPlay,
                this.toolBarButtonNextFrame,
                this.toolBarButton1,
                this.toolBarButtonDeleteFrame,
                this.toolBarButton3,
                this.toolBarButtonTranslate,
                this.toolBarButtonRotate,
                this.toolBarButton4});
            this.toolBar.ButtonSize = new System.Drawing.Size(23, 24);
            this.toolBar.Divider = false;
            this.toolBar.DropDownArrows = true;
            this.toolBar.ImageList = this.toolbarImageList;
            this.toolBar.Location = new System.Drawing.Point(205, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(459, 26);
            this.toolBar.TabIndex = 4;
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // toolBarButtonDefaultView
            // 
            this.toolBarButtonDefaultView.ImageIndex = 7;
            this.toolBarButtonDefaultView.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.toolBarButtonDefaultView.ToolTipText = "Lock camera to in-game view";
            // 
            // toolBarButtonProperties
            // 
            this.toolBarButtonProperties.ImageIndex = 2;
            this.toolBarButtonProperties.ToolTipText = "Display properties for the active mesh and animation";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonLastFrame
            // 
            this.toolBarButtonLastFrame.ImageIndex = 1;
            this.toolBarButtonLastFrame.ToolTipText = "Previous frame";
            // 
            // toolBarButtonPlay
            // 
            this.toolBarButtonPlay.ImageIndex = 0;
            this.toolBarButtonPlay.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.toolBarButtonPlay.ToolTipText = "Play the animation";
            // 
            // toolBarButtonNextFrame
            // 
            this.toolBarButtonNextFrame.ImageIndex = 3;
            this.toolBarButtonNextFrame.ToolTipText = "Next frame";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonDeleteFrame
            // 
            this.toolBarButtonDeleteFrame.ImageIndex = 6;
            this.toolBarButtonDeleteFrame.ToolTipText = "Remove the callback at the current frame";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonTranslate
            // 
            this.toolBarButtonTranslate.ImageIndex = 10;
            this.toolBarButtonTranslate.Pushed = true;
            // 
            // toolBarButtonRotate
            // 
            this.toolBarButtonRotate.ImageIndex = 11;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolbarImageList
            // 
            this.toolbarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.toolbarImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.toolbarImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("toolbarImageList.ImageStream");
            this.toolbarImageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(200, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(5, 474);
            this.splitter.TabIndex = 5;
            this.splitter.TabStop = false;
            // 
            // newAttachmentMenu
            // 
            this.newAttachmentMenu.Index = -1;
            this.newAttachmentMenu.Text = "";
            // 
            // ViewerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(664, 474);
            this.Controls.Add(this.displayPane);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.fileView);
            this.Menu = this.mainMenu;
            this.Name = "ViewerForm";
            this.Text = "Viewer";
            this.Load += new System.EventHandler(this.ViewerForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds one node per folder level from a '/'-separated path, then adds the file as a
        /// leaf. Folder nodes are kept in folders by their full prefix, so two folders with the
        /// same name under different parents stay separate. Files are not tracked, so each call
        /// adds a new leaf.
        /// </summary>
        private void AddFileNameToTreeView(TreeView treeView, Hashtable folders, string fileName)
        {
            TreeNode parent;
            TreeNodeCollection subNodes;
            TreeNode child;
            int lastSeparator, separator;

            // Nodes are added to the tree root until the first folder node is found or made.
            subNodes = treeView.Nodes;

            lastSeparator = 0;
            // The search starts at index 1, so a '/' in position 0 is not a separator: "/a/b"
            // gives a top folder named "/a". For "models/hero/run.anm" the first separator is at
            // 6.
            separator = fileName.IndexOf('/', 1);
            if (separator != -1)
            {
                do
                {
                    // The key is the full prefix up to this separator, such as "models" and then
                    // "models/hero". Hashtable keys compare with case, so "Models/x" and
                    // "models/y" get separate folder nodes.
                    object key = fileName.Substring(0, separator);
                    parent = folders[key] as TreeNode;
                    if (parent == null)
                    {
                        // For the first folder the text is the whole prefix, from index 0 to the
                        // separator.
                        if (lastSeparator == 0)
                        {
                            parent = new TreeNode(fileName.Substring(0, separator), 0, 1);
                        }
                        else
                        {
                            // This drops the separator on both sides. In the example above,
                            // lastSeparator is 6 and separator is 11, so the text is Substring(7, 4),
                            // which is "hero".
                            parent = new TreeNode(fileName.Substring(lastSeparator + 1, separator - lastSeparator - 1), 0, 1);
                        }

                        // Registering the prefix makes later files under the same folder reuse
                        // this node instead of adding a duplicate.
                        folders.Add(key, parent);
                        subNodes.Add(parent);
                    }

                    // The next folder or the leaf goes under this node.
                    subNodes = parent.Nodes;
                    // lastSeparator keeps the last separator found, so once the loop ends the leaf
                    // text starts just after it.
                    lastSeparator = separator;
                    separator = fileName.IndexOf('/', separator + 1);
                }
                while (separator != -1);
            }

            // The extension test and the stored Tag both use the lowercased name, while the node
            // text keeps the original case.
            string lowerCaseFileName = fileName.ToLower();
            int imageIndex;
            // Meshes, animations and any other file each get their own image index, used for both
            // normal and selected states.
            if (lowerCaseFileName.EndsWith(".msh"))
            {
                imageIndex = 2;
            }
            else if (lowerCaseFileName.EndsWith(".anm"))
            {
                imageIndex = 3;
            }
            else
            {
                imageIndex = 4;
            }

            // With no separator after position 0, lastSeparator stays 0 and the whole name
            // becomes the leaf, with no folder nodes.
            if (lastSeparator == 0)
            {
                child = new TreeNode(fileName.Substring(0), imageIndex, imageIndex);
            }
            else
            {
                // In the example, lastSeparator ends at 11, so the leaf text is "run.anm" with
                // image 3 and its Tag is "models/hero/run.anm".
                child = new TreeNode(fileName.Substring(lastSeparator + 1), imageIndex, imageIndex);
            }

            subNodes.Add(child);
            child.Tag = lowerCaseFileName;
        }

        /// <summary>
        /// Copies the backend's currently selected attach point into the attach point window so the
        /// window shows the new selection.
        /// </summary>
        public void OnAttachPointSelectionChanged()
        {
            // Update attach point dialog box
            attachPointForm.SetAttachPoint(NativeMethods.Viewer_GetSelectedAttachPoint(backend));
        }
        
        /// <summary>
        /// The tracked rigid body extents window is closed and forgotten before the main form
        /// closes.
        /// </summary>
        private void menuItemFileExit_Click(object sender, System.EventArgs e)
        {
            // CLose the ragdoll extents form cause it will cause a crash
            CloseRigidBodiesExtentsForm();

            Close();
        }

        private void displayPane_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (menuItemViewAttachments.Checked)
            {
                // The cursor is passed as a fraction of the panel size, 0 at the left or top edge;
                // e.g. x = 230 in a 459-pixel-wide panel gives about 0.5.
                NativeMethods.Viewer_SetSelectedAttachPoint(backend, (float)e.X / (float)displayPane.Width, (float)e.Y / (float)displayPane.Height);
            }

            if (panningCamera)
            {
                // Panning passes the pixel change since the last event, not an absolute position;
                // moving from x = 100 to x = 104 sends 4.
                NativeMethods.Viewer_SetCameraPanX(backend, (float)e.X - (float)lastMouseX);
                NativeMethods.Viewer_SetCameraPanY(backend, (float)e.Y - (float)lastMouseY);
                lastMouseX = e.X;
                lastMouseY = e.Y;
            }
            else if (movingCamera)
            {
                // Rotation drops by 0.01 per pixel moved right; a 20-pixel drag right lowers it by
                // 0.2.
                NativeMethods.Viewer_SetCameraRotation(
                    backend,
                    (float)(NativeMethods.Viewer_GetCameraRotation(backend) - (e.X - lastMouseX) * 0.01)
                    );

                // With the default view locked, only horizontal rotation follows the mouse.
                if (!toolBarButtonDefaultView.Pushed)
                {
                    NativeMethods.Viewer_SetCameraVerticalPosition(
                        backend,
                        (float)(NativeMethods.Viewer_GetCameraVerticalPosition(backend) + (e.Y - lastMouseY) * 0.01)
                        );
                }

                // Stored for the next delta; without this the change would add up from the drag
                // start on every event.
                lastMouseX = e.X;
                lastMouseY = e.Y;
            }
        }

        private void displayPane_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Zero deltas and the locked default view are ignored. One standard wheel notch of 120
            // moves the camera closer by 0.6, and a notch back moves it away by the same amount.
            if (e.Delta != 0 && !toolBarButtonDefaultView.Pushed)
            {
                NativeMethods.Viewer_SetCameraDistance(
                    backend, 
                    (float)(NativeMethods.Viewer_GetCameraDistance(backend) - e.Delta * 0.005)
                    );
            }
        }

        private void menuItemViewMesh_Click(object sender, System.EventArgs e)
        {
            // The menu's Checked state is flipped first and then sent, so the menu and the backend
            // end up with the same value.
            menuItemViewMesh.Checked = !menuItemViewMesh.Checked;
            NativeMethods.Viewer_SetDrawingMesh(backend, menuItemViewMesh.Checked);
        }

        private void menuItemViewBones_Click(object sender, System.EventArgs e)
        {
            ViewBonesForm form = new ViewBonesForm(backend);
            // Modal forms are not disposed when they close, so each dialog here is disposed
            // explicitly after ShowDialog returns.
            form.ShowDialog();
            form.Dispose();
        }

        private void menuItemViewAnimation_Click(object sender, System.EventArgs e)
        {
            menuItemViewAnimation.Checked = !menuItemViewAnimation.Checked;
            NativeMethods.Viewer_SetDrawingAnimation(backend, menuItemViewAnimation.Checked);
        }

        private void keyFrameBar_FrameChanged(object sender, System.EventArgs e)
        {
            GAME.GraphicsAnim* graphicsAnim = NativeMethods.Viewer_GetGraphicsAnim(backend);
            // While playing, the backend's time is not overwritten from the bar; only the Delete
            // button state is updated.
            if (graphicsAnim != null && !toolBarButtonPlay.Pushed)
            {
                // Frame to milliseconds, rounded: frame 7 at 30 frames per second gives 7000 / 30
                // = 233.33, plus 0.5, floored to 233.
                NativeMethods.Viewer_SetTimeMSec(backend, (int)(float)Math.Floor(keyFrameBar.CurrentFrame * 1000f / graphicsAnim->GetFrameRate() + 0.5f));
            }

            UpdateInterfaceForFrame(keyFrameBar.CurrentFrame);
        }

        private void menuItemViewProperties_Click(object sender, System.EventArgs e)
        {
            ShowPropertiesDialog();
        }

        private void displayPane_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == toolBarButtonNextFrame)
            {
                AdvanceAnimation(1);
            }
            else if (e.Button == toolBarButtonLastFrame)
            {
                AdvanceAnimation(-1);
            }
            else if (e.Button == toolBarButtonProperties)
            {
                ShowPropertiesDialog();
            }
            else if (e.Button == toolBarButtonDeleteFrame)
            {
                // The callback is removed from the backend and then from the bar at the same
                // frame, so both lists stay in step.
                NativeMethods.Viewer_DeleteCurrentAnimationCallback(backend, keyFrameBar.CurrentFrame);
                keyFrameBar.RemoveCallback(keyFrameBar.CurrentFrame);
            }
            else if (e.Button == toolBarButtonDefaultView)
            {
                // Pushed already holds the state after the click; pushing sets a fixed pitch of 40
                // degrees and distance 28, while releasing leaves the camera where it is.
                if (toolBarButtonDefaultView.Pushed)
                {
                    NativeMethods.Viewer_SetCameraVerticalPosition(backend, NativeMethods.DEG2RAD(40f));
                    NativeMethods.Viewer_SetCameraDistance(backend, 28.0f);
                }
            }
            else if (e.Button == toolBarButtonTranslate)
            {
                // Edit mode 0 goes with the translate button and 1 with the rotate button.
                NativeMethods.Viewer_SetEditMode(backend, 0);
                toolBarButtonRotate.Pushed = false;
                toolBarButtonTranslate.Pushed = true;
            }
            else if (e.Button == toolBarButtonRotate)
            {
                NativeMethods.Viewer_SetEditMode(backend, 1);
                toolBarButtonRotate.Pushed = true;
                toolBarButtonTranslate.Pushed = false;
            }
        }

        private void AdvanceAnimation(int numFrames)
        {
            GAME.GraphicsAnim* graphicsAnim = NativeMethods.Viewer_GetGraphicsAnim(backend);
            if (graphicsAnim != null)
            {
                // The backend time is set for the frame the bar shows now, before the bar moves;
                // with no animation loaded nothing changes. No range check is made here on the new
                // frame.
                NativeMethods.Viewer_SetTimeMSec(backend, keyFrameBar.CurrentFrame * 1000 / graphicsAnim->GetFrameRate());
                SetCurrentFrame(keyFrameBar.CurrentFrame + numFrames);
            }
        }

        private void SetCurrentFrame(int frame)
        {
            keyFrameBar.CurrentFrame = frame;
            UpdateInterfaceForFrame(frame);
        }

        private void UpdateInterfaceForFrame(int frame)
        {
            // The Delete toolbar button is enabled only when the backend has a callback on the
            // given frame.
            toolBarButtonDeleteFrame.Enabled = NativeMethods.Viewer_ContainsAnimationCallback(backend, frame);
        }

        private void ShowPropertiesDialog()
        {
            // The dialog receives whatever mesh and animation pointers the backend currently
            // holds.
            PropertiesForm form = new PropertiesForm(NativeMethods.Viewer_GetGraphicsMesh(backend), NativeMethods.Viewer_GetGraphicsAnim(backend));
            form.ShowDialog();
            form.Dispose();
        }

        private void menuItemViewWireframe_Click(object sender, System.EventArgs e)
        {
            menuItemViewWireframe.Checked = !menuItemViewWireframe.Checked;
            NativeMethods.Viewer_SetWireframe(backend, menuItemViewWireframe.Checked);
        }

        private void menuItemFileReloadResources_Click(object sender, System.EventArgs e)
        {
            // This works on the engine's root folder through gEngine rather than through backend;
            // the F5 shortcut runs it as well.
            NativeMethods.Folder_MarkForReload(NativeMethods.FolderManager_GetRoot(NativeMethods.gEngine), true);
        }

        private void menuItemViewHitBoxes_Click(object sender, System.EventArgs e)
        {
            menuItemViewHitBoxes.Checked = !menuItemViewHitBoxes.Checked;
            NativeMethods.Viewer_SetDrawHitBoxes(backend, menuItemViewHitBoxes.Checked);
        }

        private void menuItemViewAttachments_Click(object sender, System.EventArgs e)
        {
            menuItemViewAttachments.Checked = !menuItemViewAttachments.Checked;
            NativeMethods.Viewer_SetRenderAttachPoints(backend, menuItemViewAttachments.Checked);
        }

        private void viewFFDGizmoMenu_Click(object sender, System.EventArgs e)
        {
            viewFFDGizmoMenu.Checked = !viewFFDGizmoMenu.Checked;
            NativeMethods.Viewer_SetDrawFFDGizmo(backend, viewFFDGizmoMenu.Checked);
        }

        private void lockRootBone_Click(object sender, System.EventArgs e)
        {
            lockRootBoneCheck.Checked = !lockRootBoneCheck.Checked;
            NativeMethods.Viewer_DoRootLocking(backend, lockRootBoneCheck.Checked);

        }

        private void menuItemAttachPointDelete_Click(object sender, System.EventArgs e)
        {
            // Delete the currently selected attach point
            NativeMethods.Viewer_DeleteSelection(backend);
        }

        private void menuItemAttachPointProperties_Click(object sender, System.EventArgs e)
        {
            attachPointForm.Show();
        }

        private void menuItemAttachPointNew_Click(object sender, System.EventArgs e)
        {
            // Create the new attach point
            NativeMethods.Viewer_NewAttachPoint(backend);

            // Show it so we can change its properties
            attachPointForm.Show();
        }

        private void menuItemAttachPointSelect_Click(object sender, System.EventArgs e)
        {
            // Create the form
            SelectAttachPointForm form = new SelectAttachPointForm();

            // Add all the names of the attach points
            for (uint i = 0; i < NativeMethods.Viewer_GetActiveAttachPointCount(backend); ++i)
            {
                // Names are added in backend index order, so the index the dialog returns matches
                // the backend's attach point index.
                form.AddName(NativeMethods.WrapCStringToSystemString(&NativeMethods.Viewer_GetActiveAttachPoint(backend, i)->mAttachPointName));
            }

            // See if the user made a selection
            if (form.ShowDialog() == DialogResult.OK)
            {
                // On Cancel the selection is left unchanged; the form is disposed either way.
                NativeMethods.Viewer_SetSelectedAttachPointIndex(backend, form.GetSelectedIndex());
            }
            form.Dispose();
        }

        /// <summary>
        /// Click handler of the "Clear Physics Data" item. Only the rigid body count decides
        /// whether there is data to clear; with none, a notice is shown and nothing is cleared.
        /// </summary>
        private void menuItem14_Click(object sender, System.EventArgs e)
        {
            if (NativeMethods.Viewer_GetPhysicsData(backend)->rigid_body_count.get() > 0)
            {
                // Prompt user for confirmation
                if (MessageBox.Show(
                    "This operation will clear out all physics data that was edited earlier.",
                    "Are you sure?",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    NativeMethods.Viewer_GetPhysicsData(backend)->clear();
                }
            }
            else
            {
                MessageBox.Show(
                    "This object has no physics data to clear.",
                    "Nice one.",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        private void menuItemRagdollConstraintsCompute_Click(object sender, System.EventArgs e)
        {
        }

        private void menuItemRagdollConstraintsView_Click(object sender, System.EventArgs e)
        {

        }

        private void menuItemRagdollExtents_Click(object sender, System.EventArgs e)
        {
            // Close the rigid bodies extents form cause it will cause a crash when the focus animation
            // becomes unloaded.
            CloseRigidBodiesExtentsForm();

            // A new window is made on each click, and only the latest one is tracked in
            // rigidBodiesExtentsForm.
            rigidBodiesExtentsForm = new RigidBodyExtentsForm(backend);
            rigidBodiesExtentsForm.Show();
        }

        /// <summary>
        /// Setting the field to null makes later calls no-ops until a new window is opened.
        /// </summary>
        private void CloseRigidBodiesExtentsForm()
        {
            if (rigidBodiesExtentsForm != null)
            {
                rigidBodiesExtentsForm.Close();
                rigidBodiesExtentsForm = null;
            }
        }

        private void menuItem12_Click(object sender, System.EventArgs e)
        {

        }

        private void menuItemViewRigidBodies_Click(object sender, System.EventArgs e)
        {
            ViewRigidBodiesForm form = new ViewRigidBodiesForm(backend);
            form.ShowDialog(this);
            form.Dispose();
        }

        private void menuItem15_Click(object sender, System.EventArgs e)
        {
            // Short-circuit: the warning only appears when joint data already exists; with no
            // joints the computation runs without a prompt.
            if ((NativeMethods.Viewer_GetPhysicsData(backend)->joint_count.get() <= 0) || 
                (MessageBox.Show(
                "This object already has joint data.  This will clear any data that has already been set.",
                "Are you sure?",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning) == DialogResult.OK))
            {
                // Compute default joint data for this object, if any
                if (NativeMethods.Viewer_ComputeDefaultJointConstraints(backend))
                {
                    ViewJointsForm form = new ViewJointsForm(backend);
                    form.ShowDialog();
                    form.Dispose();
                }
            }
        }

        private void menuItemViewConstraints_Click(object sender, System.EventArgs e)
        {
            // When joints already exist, the prompt and the building steps are skipped and the
            // window opens straight away.
            if (NativeMethods.Viewer_GetPhysicsData(backend)->joint_count.get() == 0)
            {
                if (MessageBox.Show(
                    "This object does not have joint data.  Do you want to compute default joint data?",
                    "Let me know!",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return;
                }

                // If no rigid bodies exist, build them as well
                if (NativeMethods.Viewer_GetPhysicsData(backend)->rigid_body_count.get() == 0)
                {
                    // Rigid bodies and their properties are built before the joints, so the joint
                    // step runs after bodies exist.
                    NativeMethods.Viewer_GetPhysicsData(backend)->build_default_rigid_bodies();
                    NativeMethods.Viewer_ComputeDefaultRigidBodyProperties(backend);
                }

                // Build joints
                NativeMethods.Viewer_GetPhysicsData(backend)->build_joint_data();
            }

            ViewJointsForm form = new ViewJointsForm(backend);
            form.ShowDialog();
            form.Dispose();
        }


        private void menuItemBuildDefaultPhysicsData_Click(object sender, System.EventArgs e)
        {
            // The prompt appears only when rigid bodies already exist; with none, the build runs
            // at once.
            if ((NativeMethods.Viewer_GetPhysicsData(backend)->rigid_body_count.get() <= 0) || 
                (MessageBox.Show(
                "This object already has physics data.",
                "Are you sure?",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning) == DialogResult.OK))
            {
                // Clearing first makes the rebuild start from empty data; the default bodies,
                // joints and rigid body properties are then built in that order.
                NativeMethods.Viewer_GetPhysicsData(backend)->clear();

                NativeMethods.Viewer_GetPhysicsData(backend)->build_default_rigid_bodies();
                NativeMethods.Viewer_GetPhysicsData(backend)->build_joint_data();
                NativeMethods.Viewer_ComputeDefaultRigidBodyProperties(backend);
            }
        }


        private void menuItemFuseRigidBodies_Click(object sender, System.EventArgs e)
        {
            // Fusing needs at least one rigid body; otherwise only a warning is shown.
            if (NativeMethods.Viewer_GetPhysicsData(backend)->rigid_body_count.get() <= 0)
            {
                MessageBox.Show(
                    "This object doesn't have any rigid bodies (yet).",
                    "Punk.",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                RigidBodyFusionForm form = new RigidBodyFusionForm(backend);
                form.ShowDialog();
                form.Dispose();
            }
        }

        private void fileView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {

        }
    }
}
