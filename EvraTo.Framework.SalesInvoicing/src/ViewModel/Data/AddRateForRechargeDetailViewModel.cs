/*
 * Edit view model for a recharge schedule rate detail, adding checks for receivable, payable and
 * recovery accounts, the multiplier and HFM C3 to the rate-details wrapper. The constructor
 * registers no rules, so they exist only after AddValidation is called. IsHFMC3AuxReadOnly decides
 * whether HFM C3 is required. Most rules rebuild an attribute manager from the current Attribute,
 * so which fields are mandatory follows the row's Rate, Multiplier and HiredMachineryC3 flags.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;

#endregion Using Directives

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// All the view model attribute and methods related to 
    /// Schedule Rate for recharge goes here
    /// </summary>
    public class AddRateForRechargeDetailViewModel : InvoiceSchRateDetailsWrapperViewModel
    {
        private AttributeManager<InvoiceScheduleRateDetailsAttribute> _attributeManager;

        /// <summary>
        /// When true, the HFM C3 value is exempt from the required check in AddValidation.
        /// </summary>
        bool _isHFMC3AuxReadOnly;
        public bool IsHFMC3AuxReadOnly
        {
            get { return _isHFMC3AuxReadOnly; }
            set { Set(() => IsHFMC3AuxReadOnly, ref _isHFMC3AuxReadOnly, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AddRateForRechargeDetailViewModel(INavigationContext context, InvoiceScheduleRateDetailsMain entity, List<TableAttribute> attributeDefinitionsForInvSRDetails, bool startDirtyMark)
            : base(entity, context, attributeDefinitionsForInvSRDetails, startDirtyMark)
        {
            
        }
        /// <summary>
        /// The owner must call this for any validation to exist, because the constructor does not.
        /// ResetValidation runs before the rules are added.
        /// </summary>
        public void AddValidation()
        {
            ResetValidation();
            AddPropertyValidation(() => ArAccId, () => { return string.IsNullOrWhiteSpace(ArAccId) ? "Receivable account is missing." : string.Empty; });
            AddPropertyValidation(() => ApAccId, () => { return string.IsNullOrWhiteSpace(ApAccId) ? "Payable account is missing." : string.Empty; });
            AddPropertyValidation(() => CurId, () =>
            {
                _attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);

                // Currency is required only when the Rate attribute is set.
                return _attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && string.IsNullOrWhiteSpace(CurId) ? "Currency is missing." : string.Empty;
            });
            AddPropertyValidation(() => RcAccId, () => 
            {
                _attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);

                // The recovery account is required when any of the HiredMachineryC3, Multiplier or
                // Rate flags is set. When none of them is set, a blank RcAccId passes.
                return (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.HiredMachineryC3) || _attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Multiplier) || _attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate)) && string.IsNullOrWhiteSpace(RcAccId) ? "Recovery account is missing." : string.Empty;
            });
            AddPropertyValidation(() => Rate, () =>
            {
                _attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);
          
                if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && !Rate.HasValue)
                    return "Item rate is missing.";
                else if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && Rate.HasValue && Rate.Value <= decimal.Zero)
                    return "Rate should be greater than 0.";

                return string.Empty;
            });
            AddPropertyValidation(() => LineItemRateMultiplier, () =>
            {
                _attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);

                // This follows the same pattern as the Rate rule, keyed on the Multiplier flag.
                // With that flag set, a null multiplier is missing, 0 or -1 fails, and 1.5 passes.
                if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Multiplier) && !LineItemRateMultiplier.HasValue)
                    return "Item multiplier is missing.";
                else if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Multiplier) && LineItemRateMultiplier.HasValue && LineItemRateMultiplier.Value <= decimal.Zero)
                    return "Item multiplier should be greater than 0.";

                return string.Empty;
            });
            AddPropertyValidation(() => IsrHfmc3, () =>
            {
                // A read-only HFM C3 skips the check entirely, so a blank value passes.
                if (!IsHFMC3AuxReadOnly)
                {
                    if (string.IsNullOrWhiteSpace(IsrHfmc3))
                        return "HFM C3 is missing.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Overriding cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The last manager built by the rules is dropped before the base cleanup.
            if (_attributeManager != null)
                _attributeManager = null;

            base.Cleanup();
        }
    }
}
