/*
 * Returns a general auxiliary code with its id, code type id and description, short code,
 * description and notes. Unlike GeneralAuxiliaryRequest, it includes Id and Notes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralAuxiliaryResponse
    {
        [DataMember]
        public string CodeTypeDescription { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string AuxiliaryDescription { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string CodeTypeId { get; set; }
    }
}
