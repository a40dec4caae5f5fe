using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Choices of the company maintainer's detail and account views.
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// How a company wants its documents sent. The Name is what is stored on the company.
        /// </summary>
        public enum PreferredCommunication
        {
            [EnumValueData(Name = "Email", KeyValue = "Email")]
            Email,
            [EnumValueData(Name = "Fax", KeyValue = "Fax")]
            Fax
        }

        /// <summary>
        /// Why a company was taken into the maintainer; the key is compared without case.
        /// </summary>
        public enum ReasonForInclusion
        {
            Other,
            INV,
            PURCH
        }

        /// <summary>
        /// The review state of a service a company offers; the key is the stored status id.
        /// </summary>
        public enum CompanyServiceStatus
        {
            UnderReview,
            Approved
        }

        /// <summary>
        /// How a company's purchases are made; the company's ProcurementType holds the member's key.
        /// The members and their keys come with the procurement lookups, which the code doesn't list.
        /// </summary>
        public enum ProcurementMethod
        {
        }
    }
}
