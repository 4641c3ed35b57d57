/*
 * Subscribes to Shutdown at startup, so the AddInEngine instance is closed when Excel unloads the
 * add-in.
 */
using ChaosDesktopCommonCode;

namespace ChaosDesktopExcelAddin
{
    public partial class ThisAddIn
    {
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            AddInEngine.CloseInstance();
        }

        private void InternalStartup()
        {
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }
}
