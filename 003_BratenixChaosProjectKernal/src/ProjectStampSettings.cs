/*
 * Reads stamp and revision settings from an ini-style file whose path comes from a project
 * variable. If the file does not exist, every property keeps its default. Keys in [Settings]
 * overwrite single properties or add to the name lists. Keys in [Values] are read in consecutive
 * groups of three, and each group becomes one AttributeValue in MappingAttributeValues, whose size
 * Count reports.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;


namespace Bratenix.ChaosProjectKernal
{
    public class ProjectStampSettings
    {
        public List<string> StampNames { get; set; } = new List<string>();
        public List<string> RevNames { get; set; } = new List<string>();
        public string CellLibrary { get; set; } = "C:\\Program files (x86)\\Bratenix\\Chaos Desktop\\Symbols\\BH90\\chaos";
        public string RevConnect { get; set; } = "Revidering";
        public double StampWidth { get; set; } = 100.0;
        public double StampHeight { get; set; } = 130.0;
        public double RevHeight { get; set; } = 6.0;

        public List<AttributeValue> MappingAttributeValues { get; set; } = new List<AttributeValue>();
        public int Count
        {
            get { return MappingAttributeValues.Count; } 
        }

        public ProjectStampSettings(string inifile)
        {
            if (!File.Exists(inifile))
                return;

            IniFile mdf = new IniFile(inifile);
            var data = IniFile.LoadMetadataConfig(inifile);
            // Returns the key names of the section. Each name is then used to read its value with
            // IniReadValue.
            List<String> lines = mdf.IniReadAllMetadataValues(data, "[Settings]");

            for (int i = 0; i < lines.Count; i++)
            {
                String val = mdf.IniReadValue("Settings", lines[i]);

                switch (lines[i])
                {
                    case "StampName":
                        // Entries are split on ';' and duplicates are skipped, so "A;B;A" adds A
                        // and B.
                        string[] nameList = val.Split(';');
                        if (nameList.Length == 0)
                            continue;
                        for (int j = 0; j < nameList.Length; j++)
                        {
                            if (!StampNames.Contains(nameList[j]))
                                StampNames.Add(nameList[j]);
                        }
                        break;
                    case "RevName":
                        string[] nameList2 = val.Split(';');
                        // The first entry replaces CellLibrary, "rev" is always in the list, and
                        // the remaining entries are added, so "lib;R1;R2" gives CellLibrary "lib"
                        // and RevNames rev, R1, R2.
                        CellLibrary = nameList2.First();
                         if (!RevNames.Contains("rev"))
                             RevNames.Add("rev");
                        if (nameList2.Length <= 1)
                            continue;
                        for (int j = 1; j < nameList2.Length; j++)
                        {
                            if (!RevNames.Contains(nameList2[j]))
                                RevNames.Add(nameList2[j]);
                        }
                        break;
                    case "RevConnect":
                        RevConnect = val;
                        break;
                    case "StampWidth":
                        double dval;
                        // An unparsable value keeps the default width. Here continue moves to the
                        // next key, just as break would.
                        if (!double.TryParse(val, out dval))
                            continue;
                       StampWidth = dval;
                        break;
                    case "StampHeight":
                        double dval2;
                        if (!double.TryParse(val, out dval2))
                            continue;
                        StampHeight = dval2;
                        break;
                    case "RevHeight":
                        double temp;
                        if(double.TryParse(val, out temp))
                        {
                            RevHeight = temp;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The config is loaded again so that the [Values] key list can be read.
            var data2 = IniFile.LoadMetadataConfig(inifile);
            List<String> values = mdf.IniReadAllMetadataValues(data2, "[Values]");
            // Each pass takes three consecutive keys: i points at the first key, and the two ++i
            // steps reach the second and third. Six keys give two entries.
            for (int i = 0; i < values.Count; i++)
            {
                String valTAG = mdf.IniReadValue("Values", values[i]);
                String valAttrName = mdf.IniReadValue("Values", values[++i]);
                String valRev = mdf.IniReadValue("Values", values[++i]);

                // The first key's value goes to Attr, the second to Tag, and the third to Rev.
                AttributeValue mcra = new AttributeValue()
                {
                    Tag = valAttrName,
                    Attr = valTAG,
                    Rev = valRev
                };
                MappingAttributeValues.Add(mcra);
            }
        }
    }

    /// <summary>
    /// Holds one mapping row built from three consecutive [Values] keys.
    /// </summary>
    public class AttributeValue
    {
        public string Tag { get; set; }

        public string Attr { get; set; }

        public string Rev { get; set; }
    }
}
