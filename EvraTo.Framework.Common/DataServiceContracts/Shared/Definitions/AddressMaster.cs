/*
 * Adds three address lines, a postcode and a town to BaseViewModel. Each member serializes under
 * its property name, so the differing casing of AddAddline1 and AddAddLine2 is part of the wire
 * format.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.DataServices.Shared.Definitions
{
    [DataContract]
    public class AddressMaster : BaseViewModel
    {
        [DataMember]
        public string AddAddline1 { get; set; }
        [DataMember]
        public string AddAddLine2 { get; set; }
        [DataMember]
        public string AddAddLine3 { get; set; }
        [DataMember]
        public string AddPostCode { get; set; }
        [DataMember]
        public string AddTown { get; set; }
    }
}
