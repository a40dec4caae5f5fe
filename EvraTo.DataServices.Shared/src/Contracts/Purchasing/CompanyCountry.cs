using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// The country a company is registered in.
    /// </summary>
    [DataContract]
    public class CompanyCountry
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CntDesc { get; set; }
    }
}
