/*
 * Holds a bank name, a combined address line and a vetting-request flag for views to bind to. Each
 * setter passes the new value to Set, which stores it in the backing field and raises change
 * notification for the named property, so bound controls refresh.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class CompanyBankDetailGroupData : BaseViewModel
    {

        #region Fields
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

        /// <summary>
        /// Being a bool, this starts as false until something assigns it.
        /// </summary>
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
        #endregion
    }
}
