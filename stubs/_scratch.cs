namespace GAME {
}
namespace Viewer { public partial class SelectAttachPointForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class ViewBonesForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class ViewRigidBodiesForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class RigidBodyFusionForm : System.Windows.Forms.Form {} }
namespace Viewer { public partial class AttachPointForm : System.Windows.Forms.Form {} }
