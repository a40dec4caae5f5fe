/*
 * One invoice list entry: whether its supplier is selected, its pay run number and the date chosen
 * for payment.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GTCInvListResponse
    {
        [DataMember]
        public bool IsSuplierSelected { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        /// <summary>
        /// Not nullable, so an absent value arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime SelectedForPaymentDate { get; set; }
    }
}
