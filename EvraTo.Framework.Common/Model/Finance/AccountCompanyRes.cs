/*
 * Serializable pair of a chart id and a functional currency, both held as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountCompanyRes
    {
        [DataMember]
        public string ChartId { get; set; }
        [DataMember]
        public string FunctionalCur { get; set; }
    }
}
