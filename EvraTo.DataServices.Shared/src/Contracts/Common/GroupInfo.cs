/*
 * Serializable description of a grouping field. The enum value travels as the enum's
 * assembly-qualified type name plus its integer value, and ToEnum rebuilds the enum from those two
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class GroupInfo
    {
        [DataMember]
        public string EnumType { get; set; }

        [DataMember]
        public int EnumIndex { get; set; }

        [DataMember]
        public string QueryAlias { get; set; }

        [DataMember]
        public string EntityName { get; set; }

        public GroupInfo()
        {
        }

        public GroupInfo(Enum fieldIndex)
        {
            EnumType = fieldIndex.GetType().AssemblyQualifiedName;
            EnumIndex = Convert.ToInt32(fieldIndex);
            // Set to an empty string rather than left null when no alias is given.
            QueryAlias = "";
        }

        public GroupInfo(Enum fieldIndex, string alias)
        {
            EnumType = fieldIndex.GetType().AssemblyQualifiedName;
            EnumIndex = Convert.ToInt32(fieldIndex);
            QueryAlias = alias;
        }

        /// <summary>
        /// Type.GetType resolves EnumType only if its assembly can be loaded. Enum.Parse on the
        /// numeric string also accepts values that have no named member.
        /// </summary>
        public Enum ToEnum()
        {
            var valueType = Type.GetType(EnumType);
            return (Enum)Enum.Parse(valueType, EnumIndex.ToString());
        }
    }
}
