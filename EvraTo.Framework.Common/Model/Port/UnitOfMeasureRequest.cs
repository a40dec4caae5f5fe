/*
 * Request carrying one UseInModule string, which stays null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class UnitOfMeasureRequest
    {
        [DataMember]
        public string UseInModule { get; set; }
    }
}
