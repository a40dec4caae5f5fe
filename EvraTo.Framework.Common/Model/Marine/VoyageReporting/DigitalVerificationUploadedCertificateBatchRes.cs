/*
 * Holds the same eighteen members, with the same types, as
 * DigitalVerificationPendingCertificateRes, plus isCertificateUploaded. Names are lower camel case
 * and serve as the serialized names, since no DataMember Name is set. Members are declared in a
 * different order than in that class. Under DataContractSerializer this makes no difference,
 * because members without an Order are written alphabetically.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationUploadedCertificateBatchRes
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string dvbId { get; set; }
        [DataMember]
        public DateTime? fromDate { get; set; }
        [DataMember]
        public DateTime? toDate { get; set; }
        [DataMember]
        public string fromPortId { get; set; }
        [DataMember]
        public string toPortId { get; set; }
        [DataMember]
        public DateTime? submittedOn { get; set; }
        [DataMember]
        public string usrIdSubmittedBy { get; set; }
        [DataMember]
        public string roleIdSubmittedBy { get; set; }
        [DataMember]
        public int totalRecordCount { get; set; }
        [DataMember]
        public string fromPortName { get; set; }
        [DataMember]
        public string fromPortCountryCode { get; set; }
        [DataMember]
        public bool? fromPortAlertAdded { get; set; }
        [DataMember]
        public bool? fromPortServiceMapped { get; set; }
        [DataMember]
        public string toPortName { get; set; }
        [DataMember]
        public string toPortCountryCode { get; set; }
        [DataMember]
        public bool? toPortAlertAdded { get; set; }
        [DataMember]
        public bool? toPortServiceMapped { get; set; }
        /// <summary>
        /// Nullable, so a reader sees three states: true, false, or null when no upload state was
        /// supplied.
        /// </summary>
        [DataMember]
        public bool? isCertificateUploaded { get; set; }
    }
}
