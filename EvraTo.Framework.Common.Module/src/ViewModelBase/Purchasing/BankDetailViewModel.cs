/*
 * Tracks whether the IBAN still matches the last validated value, and sets up required-field
 * checks for the bank fields. OnInitialised runs first. It registers the rules and, when the
 * entity already has an IBAN request history id, stores the current IBAN as the validated
 * reference. Each later IBAN edit compares the new value with that reference to set
 * IsIbanValidated, then calls the optional refresh callback.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for BankDetail
    /// </summary>
    public partial class BankDetailViewModel : BaseEntityWrapper<BankDetail>
    {
        /// <summary>
        /// Edit refresh iban
        /// </summary>
        private Action _refreshIban;
        /// <summary>
        /// Edit validated iban
        /// </summary>
        private bool _isIbanValidated;

        /// <summary>
        /// Method that's called when the view model has finished being initialised.
        /// </summary>
        private void OnInitialised()
        {
            // add validation rules
            this.AddValidationRules();

            // check if iban is validated
            if (this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.IBANRequestHistoryId))
            {
                // init validated iban
                this._validatedIban = this.Iban;
                // A history id is taken as proof of an earlier validation, so the loaded IBAN
                // starts as validated without a new check.
                this.IsIbanValidated = true;
            }
        }

        /// <summary>
        /// Runs before the new value is stored. It never changes the value. Example: with reference
        /// "X", typing "X1" clears the flag and typing "X" again sets it back.
        /// </summary>
        private void OnIbanChanging(ref string value)
        {
            // A blank value on an unvalidated IBAN leaves the flag as it is. Once validated, even
            // blanking the field clears the flag, because blank differs from the reference.
            if (!string.IsNullOrWhiteSpace(value) || this.IsIbanValidated)
            {
                if (value != this._validatedIban)
                {
                    this.IsIbanValidated = false;
                }
                else
                {
                    this.IsIbanValidated = true;
                }
            }
        }

        /// <summary>
        /// Runs after the new IBAN is stored. The callback can then refresh using the updated
        /// validation state.
        /// </summary>
        private void OnIbanChanged()
        {
            // update refresh iban state
            if (this._refreshIban != null)
            {
                this._refreshIban();
            }
        }

        /// <summary>
        /// Each rule returns its message when the field is null or whitespace and an empty result
        /// otherwise. Description returns null instead of string.Empty for the valid case.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.BankName, () => string.IsNullOrWhiteSpace(this.BankName) ? "Bank name is missing." : string.Empty);
            this.AddPropertyValidation(() => this.Address, () => string.IsNullOrWhiteSpace(this.Address) ? "Address is missing." : string.Empty);
            this.AddPropertyValidation(() => this.Description, () => { return string.IsNullOrWhiteSpace(this.Description) ? "Description is missing." : null; });
            this.AddPropertyValidation(() => this.Beneficiary, () => string.IsNullOrWhiteSpace(this.Beneficiary) ? "Beneficiary is missing." : string.Empty);
            this.AddPropertyValidation(() => this.AccountNumber, () => string.IsNullOrWhiteSpace(this.AccountNumber) ? "Account number is missing." : string.Empty);
            this.AddPropertyValidation(() => this.SortCode, () => string.IsNullOrWhiteSpace(this.SortCode) ? "Sort code is missing." : string.Empty);
            this.AddPropertyValidation(() => this.SwiftCode, () => string.IsNullOrWhiteSpace(this.SwiftCode) ? "Swift code is missing." : string.Empty);
            this.AddPropertyValidation(() => this.CountryCode, () => string.IsNullOrWhiteSpace(this.CountryCode) ? "Country is missing." : string.Empty);
        }
    }
}
