/*
 * Writes objects to binary files and reads them back. A BinaryFormatter honours [Serializable],
 * so objects with private state and no parameterless constructor round-trip whole.
 */
namespace CreditScoring.Services
{
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    public class SerializeService : ISerializeService
    {
        private readonly BinaryFormatter _binaryFormatter = new BinaryFormatter();

        public void Serialize(object o, string fileName, string path)
        {
            // The name gets a .bin extension and goes in the given folder, e.g. folder data and
            // name model give data\model.bin; an existing file is overwritten.
            using (var fs = File.Create(Path.Combine(path, string.Format("{0}.bin", fileName))))
            {
                _binaryFormatter.Serialize(fs, o);
            }
        }

        public T Deserialize<T>(string path)
        {
            // Unlike Serialize, path here is the full file path, and the whole file is read into
            // memory before parsing.
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
            {
                return (T)_binaryFormatter.Deserialize(stream);
            }
        }
    }
}
