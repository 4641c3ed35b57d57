/*
 * Builds a list of column header names from a settings file in one of two formats. For an XSL file
 * it walks every element in the xsl namespace and takes the text after attribute::Tag= in each
 * select attribute. For a TXT file each non-empty line is a header. A missing file or any other
 * file type gives an empty list.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.XPath;

namespace PWwrapper.FunctionCalls.Export
{
    public class ExportSettings
    {
        public static List<string> ReadHeaders(string file, FileTypeExportSettings fileType)
        {
            var xPathNavigator = default(XPathNavigator);
            var line = default(string);
            var excelHeaders = new List<string>();

            if (File.Exists(file))
            {
                switch (fileType)
                {
                    case FileTypeExportSettings.XSL:
                        var doc = new XPathDocument(file);
                        var nav = doc.CreateNavigator();
                        // The cloned navigator is moved to the root element so that, passed to
                        // Select as the namespace resolver, its in-scope declarations supply the
                        // xsl prefix used in the query.
                        var _nav = nav.Clone();
                        xPathNavigator = _nav;
                        xPathNavigator.MoveToChild(XPathNodeType.Element);
                        XPathNodeIterator nodeIterator = nav.Select("//xsl:*", xPathNavigator);
                        while (nodeIterator.MoveNext())
                        {
                            var attrNav = nodeIterator.Current.Clone();
                            // On the first pass MoveToFirstAttribute lands on the first attribute.
                            // After that, an attribute node has no attributes of its own, so
                            // MoveToNextAttribute steps on. Each attribute is visited once, and
                            // the loop ends when none are left.
                            while (attrNav.MoveToFirstAttribute() || attrNav.MoveToNextAttribute())
                            {
                                if (attrNav.Name.ToUpper() == "SELECT" && attrNav.Value.Contains("attribute::Tag="))
                                {
                                    var tagValue = default(string);
                                    int index = attrNav.Value.IndexOf("attribute::Tag=");
                                    // The 15 skipped characters are exactly "attribute::Tag=". For
                                    // select="row[attribute::Tag='Title']" the rest is "'Title']",
                                    // and removing quotes and brackets leaves "Title".
                                    tagValue = attrNav.Value.Substring(index + 15).Replace("'", "").Replace("]", "");
                                    if (!excelHeaders.Contains(tagValue))
                                    {
                                        excelHeaders.Add(tagValue.Trim());
                                    }
                                }
                            }
                        }
                        break;

                    case FileTypeExportSettings.TXT:
                        // The text file is decoded with Encoding.Default rather than a fixed
                        // encoding, and the using block closes the reader.
                        var fileInfo = new StreamReader(file, Encoding.Default);
                        using (StreamReader sr = fileInfo)
                        {
                            line = string.Empty;
                            while ((line = sr.ReadLine()) != null)
                            {
                                // Blank lines before the first header are skipped. The first
                                // non-empty line is added without a duplicate check. The inner
                                // loop then reads to the end of the file, so the outer loop stops
                                // after it.
                                if (!string.IsNullOrEmpty(line))
                                {
                                    excelHeaders.Add(line.Trim());

                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        if (!string.IsNullOrEmpty(line))
                                        {
                                            if (!excelHeaders.Contains(line))
                                            {
                                                excelHeaders.Add(line.Trim());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
            return excelHeaders;
        }
    }
}
