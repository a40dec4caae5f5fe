/*
 * Holds a single flag, IsTask, which reads false whenever it is not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class MOCLinksDetail
    {
        [DataMember]
        public bool IsTask { get; set; }
    }
}
