/*
 * One component parameter: id, name, value, a mandatory flag, a Param1 string and a nullable data
 * type taken from the shared Vessel enumerations namespace.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class ComponentParameter
    {
        [DataMember]
        public string ParameterId { get; set; }
        [DataMember]
        public ComponentParameterDataType? ComponentParameterDatatype { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        /// <summary>
        /// Stored as a string whatever the data type is, so reading it as a number or a date is
        /// left to the consumer.
        /// </summary>
        [DataMember]
        public string ParameterValue { get; set; }
        [DataMember]
        public bool IsMandatory { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
    }
}
