/*
 * Wraps crew allotment bank details to add a combined bank address and validation for the
 * beneficiary account number and currency. BankFullAddress joins the four address lines of Entity
 * with newlines, so it always holds three line breaks even when some lines are empty. It returns
 * an empty string when there is no entity, and assigning to it changes nothing.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewAllotmentBankDetailsWrapperViewModel : CrewAllotmentBankDetailsViewModel
    {
        /// <summary>
        /// The Bank Full Address
        /// </summary>
        public string BankFullAddress
        {
            get
            {
                if (Entity != null)
                    return Entity.BankAddressLine1 + "\n" + Entity.BankAddressLine2 + "\n" + Entity.BankAddressLine3 + "\n" + Entity.BankAddressLine4;
                else return String.Empty;
            } set
            {

            }
        }


        public CrewAllotmentBankDetailsWrapperViewModel(CrewAllotmentBankDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
            // Rules are added after the base constructor has set up the entity.
            CreateValidtionRules();
        }

        /// <summary>
        /// Each rule returns an empty string when the value passes and a message when it is null,
        /// empty or whitespace.
        /// </summary>
        private void CreateValidtionRules()
        {
            // Check for the Account Number.
            AddPropertyValidation(() => BnfAccountNumber, () =>
            {
                var message = string.Empty;
                if (string.IsNullOrWhiteSpace(BnfAccountNumber) && string.IsNullOrWhiteSpace(BnfAccountNumber))
                {
                    message = "Account number cannot be blank.";
                }
                return message;
            });

            // Set up validation for Beneficiary Currency
            AddPropertyValidation(() => BnfCurId, () =>
            {
                string message = string.Empty;
                if (string.IsNullOrWhiteSpace(BnfCurId))
                {
                    message = "Beneficiary currency cannot be blank.";
                }

                return message;
            });
        }
    }
}
