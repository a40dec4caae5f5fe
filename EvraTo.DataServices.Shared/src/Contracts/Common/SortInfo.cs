/*
 * Serializable sort key that uses the same enum encoding as GroupInfo: an assembly-qualified type
 * name and integer value, plus a SortDirection. ToEnum resolves the type and parses the number
 * back.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class SortInfo
    {
        [DataMember]
        public string EnumType { get; set; }

        [DataMember]
        public int EnumIndex { get; set; }

        [DataMember]
        public SortDirection SortDirection { get; set; }

        [DataMember]
        public string EntityName { get; set; }

        public SortInfo()
        {
        }

        /// <summary>
        /// EntityName is not set here and stays null unless assigned.
        /// </summary>
        public SortInfo(Enum fieldIndex, SortDirection sortDirection)
        {
            EnumType = fieldIndex.GetType().AssemblyQualifiedName;
            EnumIndex = Convert.ToInt32(fieldIndex);
            SortDirection = sortDirection;
        }

        public Enum ToEnum()
        {
            var valueType = Type.GetType(EnumType);
            return (Enum)Enum.Parse(valueType, EnumIndex.ToString());
        }
    }
}
