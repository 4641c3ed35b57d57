/*
 * Root of the metadata lookup configuration: a list of property sets that round-trips through
 * XmlSerializer to and from strings and files. File saving runs Serialize and then writes the text
 * out. File loading reads the whole file into a string and then runs Deserialize. The Try-style
 * overloads wrap the plain ones and return success as a bool, with the caught exception in an out
 * parameter.
 */
using System.Xml.Serialization;

namespace ChaosDesktopWordAddin.Classes
{

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class MetadataLookup
    {
        /// <summary>
        /// Null until it is assigned or filled by deserialization; callers iterating PropertySets
        /// must allow for that.
        /// </summary>
        private System.ComponentModel.BindingList<PropertySet> propertySetsField;
        
        [XmlArrayItem("PropertySet", IsNullable=false)]
        public System.ComponentModel.BindingList<PropertySet> PropertySets
        {
            get
            {
                return this.propertySetsField;
            }
            set
            {
                this.propertySetsField = value;
            }
        }

        #region Serialize/Deserialize

        /// <summary>
        /// A single serializer shared by all instances, because building an XmlSerializer for a
        /// type is costly.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;
        private static System.Xml.Serialization.XmlSerializer Serializer()
        {
            // Built on first use. If construction fails, the field stays null, so every later call
            // tries again.
            if (serializer == null)
            {
                try
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(MetadataLookup));
                }
                catch (System.Exception)
                {
                    // Null here tells Serialize and Deserialize that no serializer is available,
                    // and they return an empty string and null instead of throwing.
                    return null;
                }
            }

            return serializer;
        }

        /// <summary>
        /// Serializes current MetadataLookup object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            // Serializes into memory and reads the bytes back as text, so the returned string is
            // the XML exactly as the serializer wrote it, including its declaration.
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                if (Serializer() == null)
                {
                    // With no serializer available, the result is an empty string, and Save would
                    // then write a file containing only a line break.
                    return string.Empty;
                }

                Serializer().Serialize(memoryStream, this);
                // Writing leaves the stream position at its end, so without this rewind ReadToEnd
                // would return an empty string.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                // Disposing the reader also closes the memory stream it wraps. Disposing the
                // stream a second time does no harm.
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Deserializes an xml string into an object.
        /// </summary>
        /// <param name="xml">string XML value</param>
        /// <param name="obj">MetadataLookup object that was deserialized</param>
        /// <param name="exception">out Exception value, if any occurred</param>
        /// <returns>bool</returns>
        public static bool Deserialize(string xml, out MetadataLookup obj, out System.Exception exception)
        {
            // Both out values are set first so that they are defined on every return path; obj
            // stays null when parsing throws.
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// The same call as above, with the exception discarded; the caller only learns success or
        /// failure.
        /// </summary>
        public static bool Deserialize(string xml, out MetadataLookup obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Throws on malformed XML; the serializer reports such errors as
        /// InvalidOperationException. Returns null, without throwing, when no serializer could be
        /// built.
        /// </summary>
        public static MetadataLookup Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                if (Serializer() == null)
                {
                    return null;
                }

                // The cast is always to MetadataLookup, because the shared serializer is built for
                // that type alone.
                return ((MetadataLookup)(Serializer().Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }


        /// <summary>
        /// Saves the current MetadataLookup object into an XML document
        /// </summary>
        /// <param name="fileName">string XML Filename to which the object will be saved</param>
        /// <param name="exception">out Exception value, if any occurred</param>
        /// <returns>bool</returns>
        public virtual bool Save(string fileName, out System.Exception exception)
        {
            // The exception is cleared first, so on success the caller sees null rather than an
            // unset value.
            exception = null;
            try
            {
                Save(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Saves the current MetadataLookup object into an XML document
        /// </summary>
        /// <param name="fileName">string XML Filename to which the object will be saved</param>
        public virtual void Save(string fileName)
        {
            // CreateText creates the file or truncates an existing one, so a failed Serialize
            // before this point leaves any old file untouched.
            System.IO.StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);

                // The writer writes UTF-8, and WriteLine adds a trailing line break after the XML.
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();

            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }

        /// <summary>
        /// Reports a missing file, a read error or bad XML as false plus the exception, instead of
        /// throwing.
        /// </summary>
        public static bool LoadFromFile(string fileName, out MetadataLookup obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out MetadataLookup obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        /// <summary>
        /// Opening with FileMode.Open throws FileNotFoundException when the file is absent. Both
        /// handles are closed before parsing, so a parse error does not keep the file open.
        /// </summary>
        public static MetadataLookup LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();

                return MetadataLookup.Deserialize(xmlString);
            }
            finally
            {
                if (file != null)
                    file.Dispose();
                if (sr != null)
                    sr.Dispose();
            }
        }
        #endregion
    }
}
