/*
 * Converts between a packaged Open XML document and its flat XML form, a single pkg:package
 * element with one pkg:part child per part. OpcToFlatOpc turns each part of an already open
 * Package into a pkg:part element through CreateXmlElementForPackagePart.
 * GetPackageStreamFromRange goes the other way: it parses a Word range's WordOpenXML and rebuilds
 * a zip package in a MemoryStream. Parts whose content type ends in "xml" travel as inline XML,
 * and all other parts travel as base64 text. The rebuild creates ordinary parts first and adds
 * relationships in a second pass, because part-level relationships can only be attached to parts
 * that already exist.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Word;

namespace ChaosDesktopWordAddin
{
    public static class OpcHelper
    {
        /// <summary>
        /// Builds one pkg:part element with the part's URI and content type as attributes; the
        /// content-type suffix test picks the body form, either an xmlData child or a binaryData
        /// child.
        /// </summary>
        private static XElement CreateXmlElementForPackagePart(PackagePart e)
        {
            // Same package namespace as in the other two methods, so pkg:part, pkg:name and
            // pkg:contentType match on both sides of the conversion.
            var xmlns = (XNamespace)@"http://schemas.microsoft.com/office/2006/xmlPackage";

            // For example,
            // "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"
            // takes this branch, while "image/png" goes to the base64 branch.
            if (e.ContentType.EndsWith(@"xml"))
            {
                // XElement.Parse needs the whole part text to be one well-formed element and
                // throws otherwise.
                using (var stream = e.GetStream())
                using (var streamReader = new StreamReader(stream))
                    return new XElement(xmlns + "part",
                        new XAttribute(xmlns + "name", e.Uri),
                        new XAttribute(xmlns + "contentType", e.ContentType),
                        new XElement(xmlns + "xmlData",
                            XElement.Parse(streamReader.ReadToEnd())));
            }
            else
            {
                using (var stream = e.GetStream())
                using (var binaryReader = new BinaryReader(stream))
                {
                    // The stream length is cast to int and the whole part is read into memory at
                    // once.
                    var len = (int)binaryReader.BaseStream.Length;
                    // Splits the base64 text into lines of 76 characters, each ending in "\r\n".
                    // For example, a 100-byte part gives 136 characters: characters 0–75 form
                    // chunk 0 and 76–135 form chunk 1, so the result is two lines.
                    var base64StringChunks = Convert
                        .ToBase64String(binaryReader.ReadBytes(len))
                        .Select((c, i) => new { Char = c, Chunk = i / 76 })
                        .GroupBy(c => c.Chunk)
                        .Aggregate(new StringBuilder(),
                            (s, i) =>
                                s.Append(i.Aggregate(new StringBuilder(),
                                    (ss, ii) => ss.Append(ii.Char), ss => ss.ToString())).Append("\r\n"),
                            s => s.ToString());
                    // Marks the binary part with compression "store"; the reverse conversion
                    // ignores this attribute.
                    return new XElement(xmlns + "part",
                        new XAttribute(xmlns + "name", e.Uri),
                        new XAttribute(xmlns + "contentType", e.ContentType),
                        new XAttribute(xmlns + "compression", "store"),
                        new XElement(xmlns + "binaryData", base64StringChunks));
                }
            }
        }

        /// <summary>
        /// The mso-application processing instruction names Word as the application for the
        /// resulting XML file. The caller keeps ownership of the package, which must be readable.
        /// </summary>
        public static XDocument OpcToFlatOpc(Package package)
        {
            var xmlns = (XNamespace)@"http://schemas.microsoft.com/office/2006/xmlPackage";

            // The explicit xmlns:pkg attribute makes every element and attribute serialize with
            // the "pkg:" prefix.
            return new XDocument(
                new XDeclaration("1.0", "UTF-8", "yes"),
                new XProcessingInstruction("mso-application", "progid=\"Word.Document\""),
                new XElement(xmlns + "package",
                    new XAttribute(XNamespace.Xmlns + "pkg", xmlns.ToString()),
                    package.GetParts().Select(CreateXmlElementForPackagePart)));
        }

        /// <summary>
        /// Extension method on a Word Range. The caller owns the returned MemoryStream, and this
        /// method does not reset its Position.
        /// </summary>
        public static Stream GetPackageStreamFromRange(this Range range)
        {
            // WordOpenXML holds the range as a flat package in the pkg namespace, which is the
            // same shape that OpcToFlatOpc produces.
            var flatPackage = XDocument.Parse(range.WordOpenXML);
            var xmlns = (XNamespace)@"http://schemas.microsoft.com/office/2006/xmlPackage";

            var ms = new MemoryStream();
            // FileMode.Create starts an empty package inside the memory stream.
            using (var wordDoc = Package.Open(ms, FileMode.Create))
            {
                // If the parsed document has no root, the package is flushed with no parts.
                if (flatPackage.Root != null)
                {
                    // The .rels parts are not created as parts. Their relationships are added
                    // through CreateRelationship in the second pass.
                    foreach (var part in flatPackage.Root.Elements().Where(e => (string)e.Attribute(xmlns + "contentType") != @"application/vnd.openxmlformats-package.relationships+xml"))
                    {
                        // The pkg:name value, such as "/word/document.xml", becomes the relative
                        // part URI.
                        var path = (string)part.Attribute(xmlns + "name");
                        var contentType = (string)part.Attribute(xmlns + "contentType");
                        if (contentType.EndsWith(@"xml"))
                        {
                            var ptUri = new Uri(path, UriKind.Relative);
                            // Every part is created with SuperFast compression, whatever the flat
                            // source specified.
                            var ptPart = wordDoc.CreatePart(ptUri, contentType, CompressionOption.SuperFast);
                            if (ptPart != null)
                                using (var partStream = ptPart.GetStream(FileMode.Create))
                                using (var partXmlWriter = XmlWriter.Create(partStream))
                                {
                                    var xmlData = part.Element(xmlns + "xmlData");
                                    // The part already exists at this point, so when xmlData is
                                    // missing the part is left with no content.
                                    if (xmlData == null) continue;
                                    // Only the first child element of xmlData is written, because
                                    // a part holds one root element.
                                    xmlData.Elements().First().WriteTo(partXmlWriter);
                                }
                        }
                        else
                        {
                            var ptUri = new Uri(path, UriKind.Relative);
                            var ptPart = wordDoc.CreatePart(ptUri, contentType, CompressionOption.SuperFast);
                            if (ptPart != null)
                                using (var partStream = ptPart.GetStream(FileMode.Create))
                                using (var partBinaryWriter = new BinaryWriter(partStream))
                                {
                                    var base64StringInChunks = (string)part.Element(xmlns + "binaryData");
                                    // Removes the line breaks that the 76-character chunking
                                    // added, since the decoder is given the bare base64
                                    // characters.
                                    var base64string = base64StringInChunks.Where(c => c != '\r' && c != '\n')
                                        .ToArray();
                                    var bytes = Convert.FromBase64CharArray(base64string,
                                        0, base64string.Length);
                                    partBinaryWriter.Write(bytes);
                                }
                        }
                    }

                    // Second pass: it handles only the relationship parts skipped in the first
                    // pass, so every source part already exists by now.
                    foreach (var xElement in flatPackage.Root.Elements())
                    {
                        var path = (string)xElement.Attribute(xmlns + "name");
                        var contentType = (string)xElement.Attribute(xmlns + "contentType");
                        if (contentType != @"application/vnd.openxmlformats-package.relationships+xml") continue;
                        // "/_rels/.rels" holds the package-level relationships, so these are
                        // created on the package itself rather than on a part.
                        if (path == @"/_rels/.rels")
                        {
                            foreach (var relElement in xElement.Descendants(XNamespace.Get(@"http://schemas.openxmlformats.org/package/2006/relationships") + "Relationship"))
                            {
                                var id = (string)relElement.Attribute("Id");
                                var type = (string)relElement.Attribute("Type");
                                var target = (string)relElement.Attribute("Target");
                                // External targets such as web addresses are parsed as absolute
                                // URIs; internal targets are parsed as relative part paths.
                                if ((string)relElement.Attribute("TargetMode") == "External")
                                {
                                    wordDoc.CreateRelationship(
                                        new Uri(target, UriKind.Absolute),
                                        TargetMode.External,
                                        type, id);
                                }
                                else
                                {
                                    wordDoc.CreateRelationship(
                                        new Uri(target, UriKind.Relative),
                                        TargetMode.Internal,
                                        type, id);
                                }
                            }
                        }
                        else
                        {
                            // Derives the source part from the rels path. For example,
                            // "/word/_rels/document.xml.rels" gives "/word", then
                            // "/document.xml.rels", then "/document.xml", so the source part is
                            // "/word/document.xml". GetPart requires that part to have been
                            // created in the first pass.
                            var documentRootXmlName = path.Substring(0, path.IndexOf(@"/_rels", StringComparison.Ordinal));
                            var partName = path.Substring(path.LastIndexOf('/'));
                            var documentPartXmlName = partName.Substring(0, partName.IndexOf(@".rels", StringComparison.Ordinal));
                            var pkPart = wordDoc.GetPart(new Uri(documentRootXmlName + documentPartXmlName, UriKind.Relative));
                            foreach (var relElement in xElement.Descendants(XNamespace.Get(@"http://schemas.openxmlformats.org/package/2006/relationships") + "Relationship"))
                            {
                                var id = (string)relElement.Attribute("Id");
                                var type = (string)relElement.Attribute("Type");
                                var target = (string)relElement.Attribute("Target");
                                if ((string)relElement.Attribute("TargetMode") == "External")
                                {
                                    pkPart.CreateRelationship(
                                        new Uri(target, UriKind.Absolute),
                                        TargetMode.External,
                                        type, id);
                                }
                                else
                                {
                                    pkPart.CreateRelationship(
                                        new Uri(target, UriKind.Relative),
                                        TargetMode.Internal,
                                        type, id);
                                }
                            }
                        }
                    }
                }

                // Flush writes all pending parts and relationships into the memory stream before
                // the package is disposed.
                wordDoc.Flush();
            }

            return ms;
        }
    }
}
