using System;
using System.CodeDom.Compiler;
using System.Dynamic;

namespace SimpleJson
{
    /// <summary>
    /// Represent a custom serializer/deserializer
    /// </summary>
    [GeneratedCode("simple-json", "1.0.0")]
    public interface IJsonSerializerStrategy
    {
        bool TrySerializeNonPrimitiveObject(object input, out object output);
        object DeserializeObject(object value, Type type);
    }
}
