/*
 * Writes objects to XML files and reads them back. Each call builds a new XmlSerializer from the
 * object's runtime type or the requested type and stores it in a shared field.
 */
namespace CreditScoring.Services
{
    using System.IO;
    using System.Xml.Serialization;

    public class SerializeService : ISerializeService
    {
        private XmlSerializer _xmlSerializer;

        public void Serialize(object o, string fileName, string path)
        {
            _xmlSerializer = new XmlSerializer(o.GetType());

            // The name gets an .xml extension and goes in the given folder, e.g. folder data and
            // name model give data\model.xml; an existing file is overwritten.
            using (var fs = File.Create(Path.Combine(path, string.Format("{0}.xml", fileName))))
            {
                _xmlSerializer.Serialize(fs, o);
            }
        }

        public T Deserialize<T>(string path)
        {
            _xmlSerializer = new XmlSerializer(typeof(T));

            // Unlike Serialize, path here is the full file path, and the whole file is read into
            // memory before parsing.
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
            {
                var result = _xmlSerializer.Deserialize(stream);
                var result1 = (T)result;

                return result1;
            }
        }
    }
}
