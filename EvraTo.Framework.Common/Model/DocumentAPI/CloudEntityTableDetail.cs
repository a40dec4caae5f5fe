/*
 * Response holding only EtxCloudFolder, a string that stays null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudEntityTableDetail
    {
        [DataMember]
        public string EtxCloudFolder { get; set; }
    }
}
