namespace ChaosDesktopExcelAddin
{
    /// <summary>
    /// The part the VSTO tools generate: the host hands over its application through the factory,
    /// and Globals gives the add-in and the factory to the ribbon and the engine.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Excel.Application Application;

        public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, System.IServiceProvider serviceProvider) : base(factory, serviceProvider)
        {
            Application = factory.Application;
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            InternalStartup();
        }

        protected override Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new RibbonChaosDesktop() };
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn;
        internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory;
    }
}
