namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// Entries written as "key:value" (the form TextList replies use).
    /// </summary>
    public static class KeyValueHelper
    {
        public static bool IsKeyValue(string entry)
        {
            var separator = entry?.IndexOf(':') ?? -1;
            return separator > 0 && separator < entry.Length - 1;
        }

        public static string GetValue(string entry)
        {
            return entry.Substring(entry.IndexOf(':') + 1);
        }
    }
}
