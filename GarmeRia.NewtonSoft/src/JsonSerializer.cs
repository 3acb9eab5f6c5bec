/*
 * Wraps Newtonsoft.Json with default settings, deserializing from a string, a TextReader or a byte
 * array, and serializing any object to JSON text; SerializeToString and SerializeObject give the
 * same output.
 */
using System.IO;
using Newtonsoft.Json;

namespace GarmeRia.NewtonSoft
{
    public static class JsonSerializer
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T Deserialize<T>(TextReader reader)
        {
            // Disposing the JSON reader also closes the given reader by Newtonsoft's default, so
            // callers must not reuse it afterwards.
            using (var jsonReader = new JsonTextReader(reader))
            {
                return Newtonsoft.Json.JsonSerializer.CreateDefault().Deserialize<T>(jsonReader);
            }
        }

        public static T Deserialize<T>(byte[] json)
        {
            return Deserialize<T>(new StreamReader(new MemoryStream(json)));
        }

        public static string SerializeToString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
