/*
 * Data contract pairing a pay scale item id with its name, as PsnId and PsnName.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewPayscaleItemNamesResponse
    {
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PsnName { get; set; }
    }
}
