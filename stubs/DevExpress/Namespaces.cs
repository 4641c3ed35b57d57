// Stand-in for the DevExpress UI library: namespaces this project names only in using lines (a namespace needs a type to exist in an assembly).
namespace DevExpress.XtraBars { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDialogs { internal static class NamespaceMarker { } }
namespace DevExpress.XtraSplashScreen { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Win { public interface IPopupControl { System.Windows.Forms.Control PopupWindow { get; } } }
namespace DevExpress.Utils.Extensions { internal static class NamespaceMarker { } }
namespace DevExpress.XtraLayout.Customization { internal static class NamespaceMarker { } }
