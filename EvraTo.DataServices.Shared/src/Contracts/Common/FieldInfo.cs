/*
 * Stores an enum value as its type's assembly-qualified name plus its integer value, so the value
 * can be serialized and rebuilt.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class FieldInfo
    {
        [DataMember]
        public string EnumType { get; set; }

        [DataMember]
        public int EnumIndex { get; set; }

        public FieldInfo() { }

        public FieldInfo(Enum fieldIndex)
        {
            //Must be the Assembly Qualified Name
            this.EnumType = fieldIndex.GetType().AssemblyQualifiedName;
            this.EnumIndex = Convert.ToInt32(fieldIndex);
        }

        public System.Enum ToEnum()
        {
            // Type.GetType returns null for a name it cannot resolve, and Enum.Parse then throws.
            Type enumType = Type.GetType(this.EnumType);
            // The integer is parsed as a numeric string, so 2 yields value 2 even without a named
            // member.
            return (System.Enum)Enum.Parse(enumType, this.EnumIndex.ToString());
        }
    }
}
