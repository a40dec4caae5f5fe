using GalaSoft.MvvmLight;
using EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Display data for a grouped bank detail, built from either a BankDetail or a VixBankDetail.
    /// Later edits to the source object are not reflected here.
    /// </summary>
    public class CompanyBankDetailGroupData : BaseViewModel
    {
        #region Fields
        private string _bankName;
        private string _addressTownPostCodeCountry;
        private bool _isVettingRequestCreated;
        #endregion
        #region Properties
        public string BankName
        {
            get
            {
                return _bankName;
            }

            set
            {
                Set(() => BankName, ref _bankName, value);
            }
        }

        public string AddressTownPostCodeCountry
        {
            get
            {
                return _addressTownPostCodeCountry;
            }

            set
            {
                Set(() => AddressTownPostCodeCountry, ref _addressTownPostCodeCountry, value);
            }
        }

        public bool IsVettingRequestCreated
        {
            get
            {
                return _isVettingRequestCreated;
            }

            set
            {
                Set(() => IsVettingRequestCreated, ref _isVettingRequestCreated, value);
            }
        }
        #endregion

        #region Constructors
        public CompanyBankDetailGroupData(BankDetail bankDetail)
        {
            BankName = bankDetail.BankName;
            // Blank Town and PostCode are skipped, but Address and the country name are always
            // appended. For example, "1 Quay St" with no town, post code "AB1" and country "X"
            // gives "1 Quay St, AB1, X". Country must be set, because CountryName is read from it.
            AddressTownPostCodeCountry = bankDetail.Address + (!string.IsNullOrWhiteSpace(bankDetail.Town) ? ", " + bankDetail.Town : "") + (!string.IsNullOrWhiteSpace(bankDetail.PostCode) ? ", " + bankDetail.PostCode : "") + ", " + bankDetail.Country.CountryName;
        }

        public CompanyBankDetailGroupData(VixBankDetail bankDetail)
        {
            BankName = bankDetail.BankName;
            // Same layout as the BankDetail overload, except that Country is appended directly.
            AddressTownPostCodeCountry = bankDetail.Address + (!string.IsNullOrWhiteSpace(bankDetail.Town) ? ", " + bankDetail.Town : "") + (!string.IsNullOrWhiteSpace(bankDetail.PostCode) ? ", " + bankDetail.PostCode : "") + ", " + bankDetail.Country;
        }
        #endregion
    }
}
