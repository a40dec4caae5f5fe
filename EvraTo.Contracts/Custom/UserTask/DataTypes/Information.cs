/*
 * Wraps a single Text string, which UTAdditionalData carries as its Information payload.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    [DataContract]
    public class Information
    {
        [DataMember]
        public string Text { get; set; }
    }
}
