/*
 * Describes one certificate linked to an order as a data contract. It holds the certificate's
 * name, number, type and impact, the order number, and the port name with CntId and CntName. It
 * also carries nullable issue and expiry dates, a nullable validity, and the CRT_ID, SCR_ID,
 * VES_ID and Coy_Id keys.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificateLinkedOrderListDetail
    {
        /// <summary>
        /// Names mix underscored forms such as CRT_Default and SCR_ExpiryDate with plain ones such
        /// as CntId, and each serializes under its name as written.
        /// </summary>
        [DataMember]
        public bool? CRT_Default { get; set; }
        [DataMember]
        public string CRT_ID { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CntName { get; set; }
        [DataMember]
        public string Coy_Id { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? SCR_ExpiryDate { get; set; }
        [DataMember]
        public string SCR_ID { get; set; }
        [DataMember]
        public DateTime? SCR_IssuedDate { get; set; }
        [DataMember]
        public string SCR_Type { get; set; }
        [DataMember]
        public string VES_ID { get; set; }
        [DataMember]
        public int? Validity { get; set; }
    }
}
