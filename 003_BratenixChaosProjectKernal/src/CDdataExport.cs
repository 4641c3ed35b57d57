/*
 * Persists a tree of FolderInfo records, each holding MainFile entries, as XML through one
 * XmlSerializer for CDdataExport that is built on first use and cached in a static field.
 * Serialize and Deserialize convert between an instance and an XML string. Save writes that string
 * to disk, and LoadFromFile reads a file back through Deserialize. Clone copies an instance by
 * round-tripping it through XML. The bool-returning overloads wrap the throwing ones and hand back
 * any exception through an out parameter instead of throwing it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Bratenix.ChaosProjectKernal
{
    public class CDdataExport : ICDdataExport
    {
        /// <summary>
        /// Shared by every instance. It stays null while construction fails, so each later access
        /// tries again.
        /// </summary>
        private static XmlSerializer serializer;



        /// <summary>
        /// XmlSerializer builds instances through a public parameterless constructor, so this one
        /// is needed. FilesAndFolders stays null here until deserialization or a caller sets it.
        /// </summary>
        public CDdataExport()
        {
        }

        public CDdataExport(string chaosDesktopPath, string path)
        {
            this.ChaosDesktopPath = chaosDesktopPath;
            this.Path = path;
            this.FilesAndFolders = new BindingList<FolderInfo>();
        }

        public string ChaosDesktopPath { get; set; }

        public string Path { get; set; }

        private BindingList<FolderInfo> _filesAndFolders;

        /// <summary>
        /// Each list element is written as an element named FilesAndFolders inside the
        /// FilesAndFolders wrapper element.
        /// </summary>
        [XmlArrayItem("FilesAndFolders", IsNullable = false)]
        public BindingList<FolderInfo> FilesAndFolders
        {
            get => _filesAndFolders;
            set => _filesAndFolders = value;
        }

        /// <summary>
        /// Only what XmlSerializer writes survives the copy. Members marked XmlIgnore, such as
        /// FolderInfo.LogResults or MainFile.ValidNamingCodePartsValue, come back as the
        /// parameterless constructors leave them. An empty string means the serializer could not be
        /// built, and then a blank instance is returned.
        /// </summary>
        public CDdataExport Clone()
        {
            var ser = Serialize();

            return string.IsNullOrEmpty(ser)
                ? new CDdataExport()
                : Deserialize(ser);
        }

        /// <summary>
        /// Returns null rather than throwing when XmlSerializer cannot be constructed for the type;
        /// every caller checks for that.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer != null)
                    return serializer;

                try
                {
                    serializer = new XmlSerializer(typeof(CDdataExport));
                }
                catch
                {
                    return null;
                }

                return serializer;
            }

        }

        /// <summary>
        /// Returns an empty string when no serializer is available.
        /// </summary>
        public virtual string Serialize()
        {
            StreamReader reader = null;
            MemoryStream memStream = null;

            try
            {
                memStream = new MemoryStream();

                var serializer = Serializer;

                if (serializer == null)
                    return string.Empty;

                serializer.Serialize(memStream, this);

                // Serializing leaves the position at the end of the stream; without rewinding,
                // ReadToEnd would return an empty string.
                memStream.Seek(0, SeekOrigin.Begin);

                reader = new StreamReader(memStream);

                var xmlString = reader.ReadToEnd();

                return xmlString;
            }
            finally
            {
                reader?.Dispose();
                memStream?.Dispose();
            }
        }

        /// <summary>
        /// Does not throw from deserialization. On failure obj is null, exception holds the cause
        /// and false is returned. A missing serializer is not a failure here, so true can come back
        /// with obj still null.
        /// </summary>
        public static bool Deserialize(string xml, out CDdataExport obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out CDdataExport obj)
        {
            Exception exception;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throws on malformed XML or a mismatched root element, and returns null only when the
        /// serializer could not be built.
        /// </summary>
        public static CDdataExport Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                var serializer = Serializer;
                if (serializer == null)
                    return null;
                return (CDdataExport)serializer.Deserialize(XmlReader.Create(stringReader));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }

        /// <summary>
        /// CreateText creates the file or overwrites an existing one and writes UTF-8, with a line
        /// break after the XML.
        /// </summary>
        public virtual void Save(string fileName)
        {
            StreamWriter streamWriter = null;

            try
            {
                string xmlString = Serialize();
                FileInfo fileInfo = new FileInfo(fileName);

                streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }

        public virtual bool Save(string fileName, out Exception exception)
        {
            exception = null;
            try
            {
                Save(fileName);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        /// <summary>
        /// With no Path set, the save is tried against an empty file name through the non-throwing
        /// overload, and the exception captured there is then thrown. The caller therefore gets the
        /// file API's error for the empty name.
        /// </summary>
        public virtual void Save()
        {
            if (!string.IsNullOrEmpty(Path))
            {
                Save(Path);
            }
            else
            {
                Exception exception = null;
                Save("", out exception);
                throw exception;
            }
        }

        public static bool LoadFromFile(string fileName, out CDdataExport obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out CDdataExport obj)
        {
            Exception exception;
            return LoadFromFile(fileName, out obj, out exception);
        }

        /// <summary>
        /// The whole file is read into memory before parsing. Both streams are closed before
        /// Deserialize runs, so the file is not held open during parsing.
        /// </summary>
        public static CDdataExport LoadFromFile(string fileName)
        {
            FileStream file = null;
            StreamReader sr = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(file);

                string fileContents = sr.ReadToEnd();

                // 'close the stream
                sr.Close();
                file.Close();
                return Deserialize(fileContents);
            }
            finally
            {
                if (file != null)
                    file.Dispose();
                if (sr != null)
                    sr.Dispose();
            }
        }
    }
}
