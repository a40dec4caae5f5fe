/*
 * Carries an optional PageNumber; null means no page number was given.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class BaseNodeJsApiPagedRequest
    {
        [DataMember]
        public int? PageNumber { get; set; }
    }
}
