using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    /// <summary>
    /// How an order stands against the authorisation limits.
    /// </summary>
    [DataContract]
    public class OrderAuthorisationLimitDetail
    {
        [DataMember]
        public bool IsCrossAnyLimitCurrently { get; set; }
    }
}
