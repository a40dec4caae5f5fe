/*
 * Wraps a CompanyPrimaryDetails in Data; Data is null when the response carries none.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyPrimaryDetailsResponse
    {
        [DataMember]
        public CompanyPrimaryDetails Data { get; set; }
    }
}
