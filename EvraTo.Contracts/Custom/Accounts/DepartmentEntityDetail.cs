/*
 * Serializable department entry holding its id and its name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class DepartmentEntityDetail
    {
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepName { get; set; }
    }
}
