/*
 * Converts JSON text, or any object, into a protobuf Struct. ConvertToStruct reads an object's
 * public instance properties and passes each non-null value to ConvertToValue. ConvertToValue maps
 * plain scalars directly. It sends dictionaries, other generic types and arrays through JSON text,
 * and it calls back into ConvertToStruct for any other reference type, so nested objects become
 * nested Structs.
 */
using System.Collections;
using System.Collections.Generic;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Survey.Extensions
{
    public static class ProtoExtensions
    {
        public static Google.Protobuf.WellKnownTypes.Struct ConvertJsonStringToStruct(this string str)
        {
            // Struct.ParseJson expects a JSON object at the top level, so an array, a bare value
            // or malformed text throws instead of returning a Struct.
            var obj = Google.Protobuf.WellKnownTypes.Struct.Parser.ParseJson(str);
            return obj;
        }

        public static Google.Protobuf.WellKnownTypes.Struct ConvertToStruct(this object obj)
        {
            Google.Protobuf.WellKnownTypes.Struct output = new Google.Protobuf.WellKnownTypes.Struct();
            if (obj == null)
            {
                // A null object gives an empty Struct, not null, so callers can always read
                // Fields.
                return output;
            }

            // Only public instance properties are read; fields and static members never appear in
            // the output.
            var props = obj.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            foreach (var p in props)
            {
                var val = p.GetValue(obj);
                var name = p.Name;
                // A property holding null is left out of the Struct entirely rather than written
                // as a JSON null.
                if (val != null)
                {
                    var value = ConvertToValue(val);
                    output.Fields.Add(name, value);
                }
            }
            return output;
        }

        private static Google.Protobuf.WellKnownTypes.Value ConvertToValue(object value)
        {
            var type = value.GetType();
            // Value types are tested first, so a generic struct such as KeyValuePair<,> is handled
            // here and becomes null rather than going through the JSON path below.
            if (type.IsValueType || type == typeof(string))
            {
                if (type == typeof(string))
                {
                    return Google.Protobuf.WellKnownTypes.Value.ForString((string)value);
                }
                else if (type == typeof(bool))
                {
                    return Google.Protobuf.WellKnownTypes.Value.ForBool((bool)value);
                }
                else if (type == typeof(int))
                {
                    return Google.Protobuf.WellKnownTypes.Value.ForNumber((int)value);
                }
                else if (type == typeof(double))
                {
                    return Google.Protobuf.WellKnownTypes.Value.ForNumber((double)value);
                }
                else if (type == typeof(float))
                {
                    return Google.Protobuf.WellKnownTypes.Value.ForNumber((float)value);
                }
                else if (type == typeof(char))
                {
                    return Google.Protobuf.WellKnownTypes.Value.ForString(value.ToString());
                }

                // Any other value type, such as long, decimal, DateTime or an enum, is not mapped
                // and comes out as a JSON null; for example, a long property holding 5 yields
                // null.
                return Google.Protobuf.WellKnownTypes.Value.ForNull();
            }
            else if (type.IsGenericType)
            {
                var typeDef = type.GetGenericTypeDefinition();
                if (typeDef == typeof(Dictionary<,>))
                {
                    var dict = (IDictionary)value;
                    // The dictionary is serialized to JSON text and parsed back as a Value, so its
                    // content follows the serializer's output rather than this reflection walk.
                    var str = JsonSerializer.SerializeObject(dict);
                    return Google.Protobuf.WellKnownTypes.Value.Parser.ParseJson(str);
                }
                else if (typeDef == typeof(IList))
                {
                    var objList = (IList)value;
                    var str = JsonSerializer.SerializeObject(objList);
                    return Google.Protobuf.WellKnownTypes.Value.Parser.ParseJson(str);
                }

                // Any other generic type, for example List<string>, takes the same route through
                // JSON text.
                var genStr = JsonSerializer.SerializeObject(value);
                return Google.Protobuf.WellKnownTypes.Value.Parser.ParseJson(genStr);
            }
            else if (type.IsArray)
            {
                // Arrays are also serialized to JSON and parsed back, which yields a protobuf list
                // value.
                var arrStr = JsonSerializer.SerializeObject(value);
                return Google.Protobuf.WellKnownTypes.Value.Parser.ParseJson(arrStr);
            }

            // Other reference types recurse as nested Structs of their public
            // properties. A self-referencing object would not end.
            return Google.Protobuf.WellKnownTypes.Value.ForStruct(ConvertToStruct(value));

        }
    }
}
