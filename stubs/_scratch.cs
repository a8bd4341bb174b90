namespace GAME {
 public unsafe partial struct ABBox {  }
 public unsafe partial struct AttachPoint {  }
 public unsafe partial struct AttachedEntity {  }
 public unsafe partial struct Camera {  }
 public unsafe partial struct Color {  }
 public unsafe partial struct Coords {  }
 public unsafe partial struct CreateEntity {  }
 public unsafe partial struct Entity {  }
 public unsafe partial struct FFDGizmo {  }
 public unsafe partial struct FMat43 {  }
 public unsafe partial struct FileSystem {  }
 public unsafe partial struct Frustum {  }
 public unsafe partial struct FusedBone {  }
 public unsafe partial struct GraphicsAnim { public partial struct CallbackPoint{} }
 public unsafe partial struct GraphicsCanvas {  }
 public unsafe partial struct GraphicsLight {  }
 public unsafe partial struct GraphicsMesh { public partial struct FaceSet{} public partial struct Bone{} }
 public unsafe partial struct GraphicsNormalRenderer {  }
 public unsafe partial struct GraphicsRenderable {  }
 public unsafe partial struct GraphicsSceneRenderer { public partial struct RenderableEntry{} }
 public unsafe partial struct GraphicsShader2 {  }
 public unsafe partial struct GraphicsSystem {  }
 public unsafe partial struct GraphicsTexture {  }
 public unsafe partial struct JointDescription {  }
 public unsafe partial struct MIFManager { public partial struct EditorAttachPoint{} }
 public unsafe partial struct Mat4 {  }
 public unsafe partial struct Name {  }
 public unsafe partial struct Object {  }
 public unsafe partial struct Ray {  }
 public unsafe partial struct Region {  }
 public unsafe partial struct RigidBodyDescription {  }
 public unsafe partial struct SkeletalPose {  }
 public unsafe partial struct SoundDescriptor {  }
 public unsafe partial struct Timer {  }
 public unsafe partial struct TransformGizmo {  }
 public unsafe partial struct Vec2 {  }
 public unsafe partial struct Vec3 {  }
 public unsafe partial struct ViewerEntity {  }
 public unsafe partial struct ViewerEntityRenderInterface {  }
 public unsafe partial struct ViewerScene {  }
 public unsafe partial struct Viewport {  }
 public unsafe partial struct ea {  }
}
namespace Viewer { public unsafe partial struct ViewerBackend{} public unsafe partial struct ViewerFrontend{} public unsafe partial struct FFDManager{} }
public unsafe partial struct ie{} public unsafe partial struct HINSTANCE__{}namespace Viewer { public partial class AttachPointForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class SelectAttachPointForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class ViewBonesForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class ViewRigidBodiesForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class RigidBodyFusionForm : System.Windows.Forms.Form {} }
