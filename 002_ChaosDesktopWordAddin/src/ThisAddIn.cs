/*
 * Wires the add-in into Word. InternalStartup runs from the constructor and registers Startup and
 * Shutdown. Startup forwards each opened document to the ribbon and each double-click to
 * AddInEngine.UpdateMetafieldFromCursor, and Shutdown closes the engine instance.
 */
using System.Resources;
using Word = Microsoft.Office.Interop.Word;

namespace ChaosDesktopWordAddin
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// The messages WordObject shows, by key.
        /// </summary>
        internal ResourceManager LangResHelper => Properties.Resources.ResourceManager;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            Application.DocumentOpen += doc => ribbon.OnDocumentOpen();
            Application.WindowBeforeDoubleClick += Application_WindowBeforeDoubleClick;
        }

        /// <summary>
        /// cancel is left false, so Word still carries out its own double-click action after the
        /// update.
        /// </summary>
        private void Application_WindowBeforeDoubleClick(Word.Selection sel, ref bool cancel)
        {
            AddInEngine.UpdateMetafieldFromCursor();
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            AddInEngine.CloseInstance();
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }
}
