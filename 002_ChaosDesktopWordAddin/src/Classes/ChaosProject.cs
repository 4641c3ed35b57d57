/*
 * Holds plain name/path records for projects, and a tab record that groups a list of them under
 * one tab name.
 */
using System;
using System.Collections.Generic;

namespace ChaosDesktopWordAddin.Classes
{
    public class ChaosProject
    {
        public ChaosProject()
        {
        }

        private string m_strName;
        public String Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        private string m_strPath;
        public String Path
        {
            get { return m_strPath; }
            set { m_strPath = value; }
        }
    }

    public class ChaosProjectsTabData
    {
        private string m_strTabName;
        public String TabName
        {
            get { return m_strTabName; }
            set { m_strTabName = value; }
        }

        /// <summary>
        /// Starts as an empty list, so Projects is not null on a new instance, but the setter can
        /// still replace it with null.
        /// </summary>
        private List<ChaosProject> m_colProjects = new List<ChaosProject>();
        public List<ChaosProject> Projects
        {
            get { return m_colProjects; }
            set { m_colProjects = value; }
        }
    }
}
