/*
 * Carries a file's last-modified time and version ID as WCF message headers that receivers must
 * understand.
 */
using System;
using System.ServiceModel;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [MessageContract]
    public class CloudFileVersionResponse
    {
        [MessageHeader(MustUnderstand = true)]
        public DateTime LastModifiedDate { get; set; }
        [MessageHeader(MustUnderstand = true)]
        public string VersionId { get; set; }
    }
}
