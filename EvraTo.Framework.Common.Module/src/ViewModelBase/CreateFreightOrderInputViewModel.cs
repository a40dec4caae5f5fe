/*
 * Wraps a CreateFreightOrderInput entity as the shared, bindable state of a multi-step
 * freight-order wizard. Entity-backed properties read through to the wrapped entity and write back
 * only when one is present, while the selected orders, address models, vessel, freight code,
 * currencies and accrual amount live in fields on the view model itself. A selection in the
 * freight-code lookup feeds the entity's freight account id and the selected freight code
 * together. Validation is step-scoped: AddValidation clears every rule and then adds only the
 * rules for the given step, so the wizard calls it on entering a step and RemoveValidation on
 * leaving it. Cleanup tears down the child view models and collections before handing off to the
 * base class.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.Generated;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Resource.Purchasing;
using EvraTo.Contracts.Custom.Purchasing;
using WeakReferenceMessenger = GalaSoft.MvvmLight.Messaging.Messenger;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CreateFreightOrderInputViewModel : BaseEntityWrapper<CreateFreightOrderInput>, IWizardSharedData
    {
        #region Public Action
        /// <summary>
        /// Public delegate slot that holders of this view model can assign; it is a field, so
        /// assigning it raises no change notification.
        /// </summary>
        public Action RaiseCommandChanges;
        #endregion

        #region variables & Properties
        #region Private
        #region  members declaration
        private decimal? _freightLimit = null;
        private string _groupCurrency;
        private decimal _freightAccrualsConverted;
        /// <summary>
        /// Backing store for AccrualAmount, kept off the entity, so editing the accrual never goes
        /// through AddConditionalIsDirty.
        /// </summary>
        public decimal? _accrualAmount;
        /// <summary>
        /// Read each time the step 2 rule runs, not when the rule is added: while true, an empty
        /// DeliveryToCompanyId passes validation.
        /// </summary>
        public bool IsPositionList;
        /// <summary>
        /// Backing fields for the view-only properties near the end of the class; their setters
        /// raise PropertyChanged but never mark the entity dirty.
        /// </summary>
        private List<WarehouseOrderDetailsViewModel> _selectedOrders;
        private DeliveryAddressDetailsViewModel _deliveryTo;
        private DeliveryAddressDetailsViewModel _freightCarrier;
        private ManagementVesselDetail _selectedVessel;
        private Lookup _selectedFreightCode;
        private CmpCurrDetail _currency;
        private int? _totalOrders;
        private decimal? _weight;
        private decimal? _cbm;
        private int? _pieces;
        private List<CmpCurrDetail> _freightCarrierCurrencyList;
        private AccountCodeLookupControlViewModel _freightCodeLookup;
        /// <summary>
        /// Only touched in Cleanup here, where it is cleaned up and released through the field
        /// directly.
        /// </summary>
        private SpecialisedObservableCollection<PurchasingAttributeLookupCodeDetail> _issueOrderApplicableOffice;
        #endregion

        #endregion
        #region Public Property
        /// <summary>
        /// Every entity-backed property follows one pattern: the getter yields null, or the type's
        /// default, when no entity is wrapped, and the setter does nothing at all without an
        /// entity.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // AddConditionalIsDirty runs only on a real change, judged by Equals, so
                    // reassigning the same string leaves the dirty state alone.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bindings are told to refresh even when
                    // the value did not change.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderTitle
        {
            get
            {
                return Entity?.OrderTitle;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public string FreightAccountId
        {
            get
            {
                return Entity?.FreightAccountId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightAccountId, value))
                    {
                        Entity.FreightAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightAccountId);
                }
            }
        }
        public string DeliveryFromCompanyId
        {
            get
            {
                return Entity?.DeliveryFromCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryFromCompanyId, value))
                    {
                        Entity.DeliveryFromCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryFromCompanyId);
                }
            }
        }
        /// <summary>
        /// Without an entity this reports CompanyTypeEnum.Unknown, and assignments are dropped
        /// rather than stored anywhere.
        /// </summary>
        public CompanyTypeEnum DeliverToCompanyType
        {
            get
            {
                return Entity != null ? Entity.DeliverToCompanyType : CompanyTypeEnum.Unknown;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliverToCompanyType, value))
                    {
                        Entity.DeliverToCompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliverToCompanyType);
                }
            }
        }
        public CompanyTypeEnum DeliverFromCompanyType
        {
            get
            {
                return Entity != null ? Entity.DeliverFromCompanyType : CompanyTypeEnum.Unknown;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliverFromCompanyType, value))
                    {
                        Entity.DeliverFromCompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliverFromCompanyType);
                }
            }
        }
        public string DeliverToAddressId
        {
            get
            {
                return Entity?.DeliverToAddressId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliverToAddressId, value))
                    {
                        Entity.DeliverToAddressId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliverToAddressId);
                }
            }
        }
        /// <summary>
        /// With no entity the getter returns default(DateTime), that is DateTime.MinValue, which a
        /// bound date control will show as is.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                return Entity != null ? Entity.DeliveryDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }
        public string PortIdentifier
        {
            get
            {
                return Entity?.PortIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortIdentifier, value))
                    {
                        Entity.PortIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortIdentifier);
                }
            }
        }
        public string OrderNotes
        {
            get
            {
                return Entity?.OrderNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }
        public string FreightCarrierCompanyId
        {
            get
            {
                return Entity?.FreightCarrierCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightCarrierCompanyId, value))
                    {
                        Entity.FreightCarrierCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightCarrierCompanyId);
                }
            }
        }
        /// <summary>
        /// Equals on boxed decimals compares numeric value, so assigning 10.00m over a stored 10.0m
        /// counts as no change: the entity keeps 10.0m and nothing is marked dirty.
        /// </summary>
        public decimal FreightCarrierAccrualAmount
        {
            get
            {
                return Entity != null ? Entity.FreightCarrierAccrualAmount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightCarrierAccrualAmount, value))
                    {
                        Entity.FreightCarrierAccrualAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightCarrierAccrualAmount);
                }
            }
        }
        public string FreightCarrierCurrencyId
        {
            get
            {
                return Entity?.FreightCarrierCurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightCarrierCurrencyId, value))
                    {
                        Entity.FreightCarrierCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightCarrierCurrencyId);
                }
            }
        }
        public string DeliveryToCompanyId
        {
            get
            {
                return Entity?.DeliveryToCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryToCompanyId, value))
                    {
                        Entity.DeliveryToCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryToCompanyId);
                }
            }
        }
        /// <summary>
        /// Without an entity every bool property here reads false, which is indistinguishable from
        /// an entity whose flag is false.
        /// </summary>
        public bool IncludeOrderNotes
        {
            get
            {
                return Entity != null ? Entity.IncludeOrderNotes : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncludeOrderNotes, value))
                    {
                        Entity.IncludeOrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeOrderNotes);
                }
            }
        }
        public bool IsEmailCommunicationSelected
        {
            get
            {
                return Entity != null ? Entity.IsEmailCommunicationSelected : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEmailCommunicationSelected, value))
                    {
                        Entity.IsEmailCommunicationSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEmailCommunicationSelected);
                }
            }
        }
        public string TransportMode
        {
            get
            {
                return Entity?.TransportMode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransportMode, value))
                    {
                        Entity.TransportMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportMode);
                }
            }
        }
        public bool IncludeAgent
        {
            get
            {
                return Entity != null ? Entity.IncludeAgent : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncludeAgent, value))
                    {
                        Entity.IncludeAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeAgent);
                }
            }
        }
        /// <summary>
        /// Stored on the entity like any other input flag; nothing in this class sets it from an
        /// accrual or limit comparison.
        /// </summary>
        public bool IsFoLimitExceed
        {
            get
            {
                return Entity != null ? Entity.IsFoLimitExceed : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFoLimitExceed, value))
                    {
                        Entity.IsFoLimitExceed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFoLimitExceed);
                }
            }
        }
        /// <summary>
        /// Returns 0 with no entity; the setter stores whatever value it is given, and no
        /// conversion happens in this class.
        /// </summary>
        public decimal ConvertedFreightAccrualAmount
        {
            get
            {
                return Entity != null ? Entity.ConvertedFreightAccrualAmount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConvertedFreightAccrualAmount, value))
                    {
                        Entity.ConvertedFreightAccrualAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConvertedFreightAccrualAmount);
                }
            }
        }
        public bool IsFileDownload
        {
            get
            {
                return Entity != null ? Entity.IsFileDownload : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFileDownload, value))
                    {
                        Entity.IsFileDownload = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileDownload);
                }
            }
        }
        #endregion

        /// <summary>
        /// Not backed by the entity and not dirty-tracked; it is the value the step 3 accrual rule
        /// checks, not FreightCarrierAccrualAmount.
        /// </summary>
        public decimal? AccrualAmount
        {
            get
            {
                return _accrualAmount;
            }
            set
            {
                _accrualAmount = value;
                RaisePropertyChanged(() => AccrualAmount);
            }
        }

        #endregion

        #region Command Methods
        /// <summary>
        /// Works from FreightCodeLookup.SelectedItem rather than the argument, so FreightCodeLookup
        /// must be assigned before this handler fires, as it is dereferenced without a null check.
        /// </summary>
        public void FreightCodeLookup_SelectedItemChanged(BaseScrollItem<AccountLookupWrapper> selectedAccountCode)
        {
            if (Entity != null)
            {
                // Clearing the lookup sets FreightAccountId to null, which makes the step 3
                // freight code rule fail; without an entity this assignment is skipped entirely.
                FreightAccountId = FreightCodeLookup.SelectedItem == null || FreightCodeLookup.SelectedItem.Entity == null ? null : FreightCodeLookup.SelectedItem.Entity.Identifier;
            }

            // Unlike the line above, this runs even without an entity, and it takes the inner
            // Entity.Entity, two levels down, becoming null if the item or either wrapper level is
            // missing.
            SelectedFreightCode = FreightCodeLookup.SelectedItem == null || FreightCodeLookup.SelectedItem.Entity == null || FreightCodeLookup.SelectedItem.Entity.Entity == null ? null : FreightCodeLookup.SelectedItem.Entity.Entity;

        }
        #endregion

        #region Method
        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // stepIndex is not consulted, so leaving any step clears every rule alike.
            ResetValidation();
        }

        /// <summary>
        /// Steps other than 1, 2 and 3, for example 0 or 4, end up with no rules at all once
        /// ResetValidation has run.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            // Starting from an empty rule set keeps rules from an earlier step from lingering when
            // the wizard moves to a new step.
            ResetValidation();
            switch (stepIndex)
            {
                case 1:
                    // Each rule is keyed by the property name from MvvmLight's GetPropertyName and
                    // is a closure that reads the property's current value whenever validation
                    // runs; returning null means valid, and whitespace-only input counts as empty.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => VesselId), () =>
                    {
                        if (string.IsNullOrWhiteSpace(VesselId))
                        {
                            return "Vessel is mandatory.";
                        }
                        return null;
                    });
                    break;

                case 2:
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => DeliveryToCompanyId), () =>
                    {
                        // Example: with IsPositionList true and DeliveryToCompanyId null the rule
                        // returns null; with IsPositionList false the same null yields the
                        // message.
                        if (!IsPositionList && string.IsNullOrWhiteSpace(DeliveryToCompanyId))
                        {
                            return "Delivery company is mandatory.";
                        }
                        return null;
                    });
                    break;
                case 3:
                    // Step 3 registers four independent rules, so each failing field reports its
                    // own message.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => OrderTitle), () =>
                    {
                        if (string.IsNullOrWhiteSpace(OrderTitle))
                        {
                            return "Order title is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => AccrualAmount), () =>
                    {
                        // The int minimum is lifted to decimal? in the comparison below, so any
                        // accrual below 1 fails, not just zero: 0.5 fails, 1 and 1.25 pass.
                        var minimumValue = 1;
                        // A null GlobalSettings is treated as not allowing zero accruals; when the
                        // setting is on, every value passes, null included.
                        if (VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.AllowZeroFOAccrual)
                        {
                            return null;
                        }
                        // The explicit null test is needed because a lifted comparison against
                        // null is false, so without it a null accrual would slip through.
                        if (AccrualAmount == null || AccrualAmount < minimumValue)
                        {
                            return "Accruals must be greater then zero.";
                        }
                        return null;
                    });
                    // FreightCarrierCompanyId is only required from step 3 on; earlier steps never
                    // check it.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => FreightCarrierCompanyId), () =>
                    {
                        if (string.IsNullOrWhiteSpace(FreightCarrierCompanyId))
                        {
                            return "Carrier company is mandatory.";
                        }
                        return null;
                    });
                    // FreightAccountId is normally filled by
                    // FreightCodeLookup_SelectedItemChanged, so clearing the lookup turns this
                    // rule red.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => FreightAccountId), () =>
                    {
                        if (string.IsNullOrWhiteSpace(FreightAccountId))
                        {
                            return "Freight code is mandatory.";
                        }
                        return null;
                    });
                    break;
            }
        }
        #endregion

        #region Memory Management
        /// <summary>
        /// Child view models get their own Cleanup before the reference is dropped, and
        /// base.Cleanup runs last, after all local state is released; each null assignment through
        /// a property raises PropertyChanged.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedOrders != null)
            {
                // Clear empties the list object itself, so any other reference to the same list
                // also sees it empty afterwards.
                SelectedOrders.Clear();
                SelectedOrders = null;
            }
            if (DeliveryTo != null)
            {
                // DeliveryTo and FreightCarrier are torn down here, so this view model is treated
                // as the owner of those instances once they are assigned.
                DeliveryTo.Cleanup();
                DeliveryTo = null;
            }
            if (FreightCarrier != null)
            {
                FreightCarrier.Cleanup();
                FreightCarrier = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (SelectedFreightCode != null)
            {
                SelectedFreightCode = null;
            }
            if (Currency != null)
            {
                Currency = null;
            }
            if (FreightCarrierCurrencyList != null)
            {
                // The currency list is emptied before its reference is dropped, so any other
                // holder of the same list object also sees it empty.
                FreightCarrierCurrencyList.Clear();
                FreightCarrierCurrencyList = null;
            }
            if (FreightCodeLookup != null)
            {
                // FreightCodeLookup is cleaned up and set to null, so the selection handler must
                // not fire after Cleanup, as it dereferences the lookup.
                FreightCodeLookup.Cleanup();
                FreightCodeLookup = null;
            }
            if (_issueOrderApplicableOffice != null)
            {
                _issueOrderApplicableOffice.Cleanup();
                _issueOrderApplicableOffice = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Holds the orders chosen earlier in the wizard; replacing it swaps the reference and does
        /// not copy or merge items.
        /// </summary>
        public List<WarehouseOrderDetailsViewModel> SelectedOrders
        {
            get { return _selectedOrders; }
            set
            {
                _selectedOrders = value;
                RaisePropertyChanged(() => SelectedOrders);
            }
        }

        /// <summary>
        /// Separate address models for the destination and the carrier; Cleanup calls Cleanup on
        /// each.
        /// </summary>
        public DeliveryAddressDetailsViewModel DeliveryTo
        {
            get { return _deliveryTo; }
            set
            {
                _deliveryTo = value;
                RaisePropertyChanged(() => DeliveryTo);
            }
        }

        public DeliveryAddressDetailsViewModel FreightCarrier
        {
            get { return _freightCarrier; }
            set
            {
                _freightCarrier = value;
                RaisePropertyChanged(() => FreightCarrier);
            }
        }

        /// <summary>
        /// Set by the wizard alongside VesselId but kept in its own field, so changing one does not
        /// update the other.
        /// </summary>
        public ManagementVesselDetail SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        /// <summary>
        /// The inner lookup entity taken from the freight-code lookup selection, kept next to the
        /// FreightAccountId identifier that the entity stores.
        /// </summary>
        public Lookup SelectedFreightCode
        {
            get { return _selectedFreightCode; }
            set
            {
                _selectedFreightCode = value;
                RaisePropertyChanged(() => SelectedFreightCode);
            }
        }

        public CmpCurrDetail Currency
        {
            get { return _currency; }
            set
            {
                _currency = value;
                RaisePropertyChanged(() => Currency);
            }
        }

        /// <summary>
        /// Currencies offered for the carrier; FreightCarrierCurrencyId on the entity holds the
        /// chosen id, and the two are not synchronised here.
        /// </summary>
        public List<CmpCurrDetail> FreightCarrierCurrencyList
        {
            get { return _freightCarrierCurrencyList; }
            set
            {
                _freightCarrierCurrencyList = value;
                RaisePropertyChanged(() => FreightCarrierCurrencyList);
            }
        }

        /// <summary>
        /// FreightCodeLookup_SelectedItemChanged reads this instance's SelectedItem, so replacing
        /// it changes which selection the handler sees.
        /// </summary>
        public AccountCodeLookupControlViewModel FreightCodeLookup
        {
            get { return _freightCodeLookup; }
            set
            {
                _freightCodeLookup = value;
                RaisePropertyChanged(() => FreightCodeLookup);
            }
        }
    }
}
