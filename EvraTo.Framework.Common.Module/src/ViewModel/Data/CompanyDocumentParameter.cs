using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Provides parameter for Company Document view model .
    /// </summary>
    public class CompanyDocumentParameter
    {
        public string CompanyId { get; set; }

        public string VettingRequestId { get; set; }

        public string VixId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this CompanyDocumentParameter is from MDM 
        /// validator.
        /// </summary>
        /// <value>True if this CompanyDocumentParameter is from MDM validator, false if not.</value>
        public bool IsFromMDMValidator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this CompanyDocumentParameter is from Company 
        /// Maintainer validator.
        /// </summary>
        /// <value>True if this CompanyDocumentParameter is from Company Maintainer validator, 
        /// false if not.</value>
        public bool IsFromCompanyMaintainer { get; set; }

        }
}
