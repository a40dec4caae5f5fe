using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Definitions
{
    /// <summary>
    /// The country of a contact number, carrying the dialling prefix shown before the number.
    /// </summary>
    [DataContract]
    public class ContactCountry
    {
        [DataMember]
        public string CntTelexPrefix { get; set; }
    }
}
