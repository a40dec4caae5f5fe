using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ModuleNavigation.Ledger
{
    /// <summary>
    /// The values a view of the Ledger area is opened with.
    /// </summary>
    public class LedgerStartParameter
    {
        /// <summary>
        /// Gets or sets Filter.
        /// </summary>
        public BaseFilter Filter { get; set; }

        /// <summary>
        /// Gets or sets ChhId.
        /// </summary>
        public object ChhId { get; set; }

        /// <summary>
        /// Creates an empty parameter.
        /// </summary>
        public LedgerStartParameter()
        {
        }

        /// <summary>
        /// Creates the parameter of an accounting company.
        /// </summary>
        public LedgerStartParameter(string accountingCompanyId, string accountingCompanyName)
        {
            AccountingCompanyId = accountingCompanyId;
            AccountingCompanyName = accountingCompanyName;
        }

        /// <summary>
        /// Gets the accounting company.
        /// </summary>
        public string AccountingCompanyId { get; private set; }

        /// <summary>
        /// Gets the accounting company's name.
        /// </summary>
        public string AccountingCompanyName { get; private set; }
    }
}
