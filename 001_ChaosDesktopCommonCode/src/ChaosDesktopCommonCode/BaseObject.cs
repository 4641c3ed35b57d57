/*
 * Base class whose virtual Update and Insert only show a "not implemented" message box until an
 * override replaces them.
 */
using System.Windows.Forms;

namespace ChaosDesktopCommonCode
{
    public class BaseObject
    {
        public virtual void Update()
        {
            MessageBox.Show("BaseObject.Update not implemented");
        }

        public virtual void Insert(string tag, string value, string desc)
        {
            MessageBox.Show("BaseObject.Insert not implemented");
        }
    }
}
