/*
 * Turns either a BankDetail or a VixBankDetail into a display row holding the bank name and one
 * comma-joined address line.
 */
using EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class CompanyBankDetailGroupData : BaseViewModel
    {
        private string _bankName;
        private string _addressTownPostCodeCountry;
        private bool _isVettingRequestCreated;

        public CompanyBankDetailGroupData(BankDetail bankDetail)
        {
            BankName = bankDetail.BankName;
            // Town and post code are added only when they hold non-blank text, but the country is
            // always appended. For example, address A with a blank town, post code P and country C
            // gives "A, P, C".
            AddressTownPostCodeCountry = bankDetail.Address + (!string.IsNullOrWhiteSpace(bankDetail.Town) ? ", " + bankDetail.Town : "") + (!string.IsNullOrWhiteSpace(bankDetail.PostCode) ? ", " + bankDetail.PostCode : "") + ", " + bankDetail.Country.CountryName;
        }
        public CompanyBankDetailGroupData(VixBankDetail bankDetail)
        {
            BankName = bankDetail.BankName;
            // Uses the same joining rule, except that the country is appended directly from
            // VixBankDetail rather than through a nested name.
            AddressTownPostCodeCountry = bankDetail.Address + (!string.IsNullOrWhiteSpace(bankDetail.Town) ? ", " + bankDetail.Town : "") + (!string.IsNullOrWhiteSpace(bankDetail.PostCode) ? ", " + bankDetail.PostCode : "") + ", " + bankDetail.Country;
        }
    }
}
