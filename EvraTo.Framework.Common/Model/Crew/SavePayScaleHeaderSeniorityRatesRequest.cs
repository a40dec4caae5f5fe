/*
 * Request holding one PhaId plus a list of PayScaleSeniorityRatesDetails rows. Each row also
 * carries its own PhaId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SavePayScaleHeaderSeniorityRatesRequest
    {
        [DataMember]
        public string PhaId { get; set; }
        [DataMember]
        public List<PayScaleSeniorityRatesDetails> PayScaleSeniorityRates { get; set; }
    }
}
