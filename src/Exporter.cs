/*
 * Turns any object into text in one of two formats chosen by name: SimpleJson for JSON, the
 * framework XmlSerializer for XML.
 */
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

using SimpleJson;

namespace BB2StatsLib
{
    public class Exporter
    {
        public Exporter()
        {
        }

        public static string Export(object o, string format)
        {
            if (format == "json")
            {
                return SimpleJson.SimpleJson.SerializeObject(o);
            }
            else if (format == "xml")
            {
                // The object's runtime type picks the XML serializer, so a null object throws
                // here.
                XmlSerializer serializer = new XmlSerializer(o.GetType());

                MemoryStream ms = new MemoryStream();
                serializer.Serialize(ms, o);
                string s = Encoding.UTF8.GetString(ms.ToArray());

                return s;
            }
            
            // Any other format, including "JSON" in capitals or null, returns this marker.
            return "ERROR";
        }
    }
}
