using System;
using System.Runtime.Serialization;

namespace TORRILOR.Util
{
    /// <summary>
    /// Lets a BinaryFormatter build only the types that the program's own stored files hold:
    /// this library's types, primitives, strings, dates and decimals, arrays of them and
    /// mscorlib's generic collections of them. Any other type in a file stops the read.
    /// </summary>
    public sealed class StoredTypesBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the named type, or throws SerializationException when it is not allowed.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed in a stored file: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal) || type.Assembly == typeof(StoredTypesBinder).Assembly)
            {
                return true;
            }
            return type.IsGenericType && type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic"
                && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
        }
    }
}
