/*
 * Handles edit-time behaviour for a bank detail: registers field validation, tracks whether the
 * current IBAN is the one already validated, and forwards country and IBAN changes to callbacks
 * held in fields. On load, a stored IBAN request history marks the loaded IBAN as validated, and a
 * known country is passed to the country callback with the existing purpose code. A later country
 * change clears the purpose code and passes null instead.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    /// <summary>
    /// VixBankDetailViewModel ViewModel
    /// </summary>
    public partial class VixBankDetailViewModel : BaseEntityWrapper<VixBankDetail>
    {
        #region Methods
        #region Event Codes
        private Action _refreshIban;
        /// <summary>
        /// Called with a country code and a purpose code id; the id is the loaded PpcId on
        /// initialisation and null after a country change.
        /// </summary>
        private Action<string,string> _onCountryChanged;
        private bool _isIbanValidated;
        private bool _isPurposeCodeAvailable;
        private void OnInitialised()
        {
            AddValidationRules();
            if(Entity != null)
            {
                if(!string.IsNullOrWhiteSpace(Entity.IBANRequestHistoryId))
                {
                    _validatedIban = Iban;
                    IsIbanValidated = true;
                }
                if (!string.IsNullOrWhiteSpace(Entity.CountryCode) && _onCountryChanged != null)
                {
                    _onCountryChanged(Entity.CountryCode, Entity.PpcId);
                }
            }
           

        }

        private void OnCountryCodeChanged()
        {
            PpcId = null;
            if (_onCountryChanged != null)
            {
                _onCountryChanged(CountryCode,null);
            }
        }

        /// <summary>
        /// Runs with the incoming value before it is stored. A blank value while not validated
        /// changes nothing; otherwise the flag becomes true only on an exact, case-sensitive match
        /// with _validatedIban, so typing back the validated IBAN restores the flag without
        /// revalidating.
        /// </summary>
        private void OnIbanChanging(ref string value)
        {
            if((!string.IsNullOrWhiteSpace(value) || IsIbanValidated))
            {
                if (value != _validatedIban)
                {
                    IsIbanValidated = false;
                }
                else
                {
                    IsIbanValidated = true;
                }
            }
        }

        private void OnIbanChanged()
        {
            if (_refreshIban != null)
            {
                _refreshIban();
            }
        }

        #endregion

        #region ValidationRules

        private void AddValidationRules()
        {
            AddPropertyValidation(() => BankName, () => string.IsNullOrWhiteSpace(BankName) ? "Bank name is missing." : string.Empty);
            AddPropertyValidation(() => Address, () => string.IsNullOrWhiteSpace(Address) ? "Address is missing." : string.Empty);
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description is missing." : null);
            AddPropertyValidation(() => Beneficiary, () => string.IsNullOrWhiteSpace(Beneficiary) ? "Beneficiary is missing." : string.Empty);
            AddPropertyValidation(() => SortCode, () => string.IsNullOrWhiteSpace(SortCode) ? "Sort code is missing." : string.Empty);
            AddPropertyValidation(() => SwiftCode, () => string.IsNullOrWhiteSpace(SwiftCode) ? "Swift code is missing." : string.Empty);
            AddPropertyValidation(() => CountryCode, () => string.IsNullOrWhiteSpace(CountryCode) ? "Country is missing." : string.Empty);
             // Purpose code is required only while IsPurposeCodeAvailable is true; otherwise this
             // rule never reports an error.
             AddPropertyValidation(() => PpcId, () => !IsPurposeCodeAvailable ? string.Empty:string.IsNullOrWhiteSpace(PpcId) ? "Purpose Code is missing." : string.Empty );
            
        }


        #endregion
        #endregion
    }
}
