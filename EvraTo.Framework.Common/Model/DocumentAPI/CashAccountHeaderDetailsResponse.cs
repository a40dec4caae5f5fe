/*
 * Response with a single nullable date, OahFromDate, which stays null when the value is absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CashAccountHeaderDetailsResponse
    {
        [DataMember]
        public DateTime? OahFromDate { get; set; }
    }
}
