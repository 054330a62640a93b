/*
 * Turns the add-in's three feature switches into XML text and back, using one XmlSerializer built
 * once for the type, so text from Save loads into an equal object.
 */
using System.IO;
using System.Xml.Serialization;

namespace UC.Common.Addin.Graph
{
    /// <summary>
    /// The add-in's settings, saved by ConfigControl and read by GraphAddin.Load as XML text.
    /// </summary>
    public class Configuration
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Configuration));

        public bool FetchAvailability { get; set; }
        public bool AllowCalls { get; set; }
        public bool PublishOnACall { get; set; }

        public string Save()
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Text that is not a Configuration document makes Deserialize throw
        /// InvalidOperationException, and null makes StringReader throw ArgumentNullException. A
        /// switch whose element is missing stays false.
        /// </summary>
        public static Configuration Load(string strCfg)
        {
            using (var reader = new StringReader(strCfg))
                return (Configuration)Serializer.Deserialize(reader);
        }
    }
}
