// Stand-in for the SimpleJson source library, which no registry here serves: only the two members
// that the library calls, handing on to Newtonsoft.Json (public properties and fields).
using System;
using Newtonsoft.Json;

namespace SimpleJson
{
    public static class SimpleJson
    {
        public static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        public static object DeserializeObject(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
