/*
 * Request naming one company ID, and the response shape for one of its vetting requests, with
 * status name, code, colour, creator and type.
 */
using System;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class CompanyVettingSearchRequest
    {
        public string CompanyId { get; set; }
    }

    public class CompanyVettingSearchResponse
    {
        public string VR_ID { get; set; }  //--Vetting request Id

        public string VettingCurrStatusId { get; set; }

        public string VettingStatusName { get; set; }
        public string VettingStatusShortCode { get; set; }

        public string VettingStatusColor { get; set; }

        /// <summary>
        /// Nullable, so a response may carry no creation time.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        public string CreatedBy { get; set; }

        public string RequestType { get; set; }
    }

}
