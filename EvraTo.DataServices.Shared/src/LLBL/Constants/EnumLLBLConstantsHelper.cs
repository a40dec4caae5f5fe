using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.LLBL.Constants
{
    /// <summary>
    /// Constants for the stored codes of the data layer, grouped by the field they belong to.
    /// </summary>
    public static class EnumLLBLConstantsHelper
    {
        /// <summary>
        /// Values of an accounting company's company type.
        /// </summary>
        public static class CompanyType
        {
            public const AccountingCompanyType Vessel = AccountingCompanyType.Vessel;
        }
    }
}
