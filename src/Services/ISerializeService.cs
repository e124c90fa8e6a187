/*
 * Writes an object to a named file in a folder, and reads a typed object back from a path.
 */
namespace CreditScoring.Services
{
  public interface ISerializeService
  {
    void Serialize(object o, string fileName, string path);
    T Deserialize<T>(string path);
  }
}
