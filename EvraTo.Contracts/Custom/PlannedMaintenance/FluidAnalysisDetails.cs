/*
 * Groups the parameter values of a fluid analysis with the company that analysed it and the fuel
 * oil grade and source.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class FluidAnalysisDetails
    {
        /// <summary>
        /// Parameters reuses CBMTaskParameterValue, so that type must also be a serializable data
        /// contract.
        /// </summary>
        [DataMember]
        public List<CBMTaskParameterValue> Parameters { get; set; }
        [DataMember]
        public string AnalysedByCompany { get; set; }
        [DataMember]
        public string FuelOilGrade { get; set; }
        [DataMember]
        public string FuelOilSource { get; set; }
        [DataMember]
        public string FuelOilSourceId { get; set; }
    }
}
