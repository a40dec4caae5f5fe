/*
 * Wraps an IssueEntityOrderRequest for a wizard. It exposes the entity's fields as bindable
 * properties and adds wizard-only state: the selected company, the chosen order detail, the
 * authorised supplier and a suggested delivery date. Entity-backed setters write through to the
 * wrapped entity, pass real changes to the base's AddConditionalIsDirty and raise PropertyChanged;
 * they do nothing when no entity is wrapped. Changing DeliveryDate recomputes
 * IsDeliveryDateLessThanLeadTime from the supplier's EsoExWorkDays, so the supplier has to be in
 * place before a date is assigned. AddValidation and RemoveValidation swap the rule set per wizard
 * step, and Cleanup releases the held child view models.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using System.Timers;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Fleet;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.Generated;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource.Enum;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IssueEntityOrderRequestViewModel : BaseEntityWrapper<IssueEntityOrderRequest>, IWizardSharedData
    {

        /// <summary>
        /// Company picked in the wizard, held outside the entity; step 1 validation requires it to
        /// be non-blank.
        /// </summary>
        private string _selectedCompanyId;
        /// <summary>
        /// Set only by OnDeliveryDateChanged, so it reflects the last delivery date change, not
        /// later supplier changes.
        /// </summary>
        private bool _isDeliveryDateLessThanLeadTime;
        private DeliveryAddressDetailsViewModel _selectedDeliveryAddress;
        private Lookup _selectedTransportMode;
        /// <summary>
        /// Today plus the supplier's EsoExWorkDays, set once in the second constructor; it includes
        /// the current time of day.
        /// </summary>
        private DateTime _suggestedDeliveryDate;
        private OrderDetailsForEntityIssueOrderViewModel _selectedIssueOrderDetail;


        /// <summary>
        /// Read by OnDeliveryDateChanged and the constructor for the lead-time days; either may be
        /// null, which means zero days or no lead-time flag.
        /// </summary>
        private AuthorisedEntitySupplierViewModel _authorisedSupplierDetails;
        private string _copmanyType;





        /// <summary>
        /// Each entity-backed property follows the same pattern: the getter returns null when no
        /// entity is wrapped, and the setter is a no-op in that case.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    // Only a real change is written and marked dirty, so assigning the current
                    // value leaves the dirty state untouched.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, which lets bindings refresh after a
                    // rejected or identical assignment.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string CompanyTypeId
        {
            get => Entity?.CompanyTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyTypeId, value))
                    {
                        Entity.CompanyTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyTypeId);
                }
            }
        }

        public string DeliveryAddressId
        {
            get => Entity?.DeliveryAddressId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryAddressId, value))
                    {
                        Entity.DeliveryAddressId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryAddressId);
                }
            }
        }

        /// <summary>
        /// Nullable because no delivery date may be set yet; step 2 validation reports it as
        /// mandatory when empty.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get => Entity?.DeliveryDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();

                        // Runs only when the value actually changed, after the entity holds the
                        // new date, so the lead-time check reads the new value.
                        OnDeliveryDateChanged();
                    }
                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }

        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string TransportMode
        {
            get => Entity?.TransportMode;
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

        /// <summary>
        /// Boolean wrappers report false when no entity is wrapped, and the setter then does
        /// nothing.
        /// </summary>
        public bool IsEmailCommunication
        {
            get => Entity?.IsEmailCommunication ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEmailCommunication, value))
                    {
                        Entity.IsEmailCommunication = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEmailCommunication);
                }
            }
        }

        public bool IsManualDelivery
        {
            get => Entity?.IsManualDelivery ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsManualDelivery, value))
                    {
                        Entity.IsManualDelivery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsManualDelivery);
                }
            }
        }

        public string ManualDeliveryFAO
        {
            get => Entity?.ManualDeliveryFAO;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManualDeliveryFAO, value))
                    {
                        Entity.ManualDeliveryFAO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManualDeliveryFAO);
                }
            }
        }

        public string ManualDeliveryAddress
        {
            get => Entity?.ManualDeliveryAddress;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManualDeliveryAddress, value))
                    {
                        Entity.ManualDeliveryAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManualDeliveryAddress);
                }
            }
        }

        public string ManualDeliveryTown
        {
            get => Entity?.ManualDeliveryTown;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManualDeliveryTown, value))
                    {
                        Entity.ManualDeliveryTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManualDeliveryTown);
                }
            }
        }

        public string ManualDeliveryPostCode
        {
            get => Entity?.ManualDeliveryPostCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManualDeliveryPostCode, value))
                    {
                        Entity.ManualDeliveryPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManualDeliveryPostCode);
                }
            }
        }

        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        /// <summary>
        /// Flags a delivery date earlier than today plus the supplier's EsoExWorkDays. For example,
        /// today the 10th with 5 days gives the 15th; a date on the 14th sets the flag, while any
        /// time on the 15th does not.
        /// </summary>
        private void OnDeliveryDateChanged()
        {
            // Cleared first, so the flag stays false when no entity, date, supplier or lead-time
            // value is present.
            IsDeliveryDateLessThanLeadTime = false;
            if (Entity != null)
            {
                // The threshold is truncated to midnight but the delivery date keeps its time, so
                // a delivery on the threshold day itself is never flagged.
                IsDeliveryDateLessThanLeadTime = (DeliveryDate.HasValue && AuthorisedSupplierDetails != null && AuthorisedSupplierDetails.EsoExWorkDays.HasValue ? DateTime.Now.AddDays(AuthorisedSupplierDetails.EsoExWorkDays.Value).Date > DeliveryDate : false);
            }
        }

        /// <summary>
        /// Wraps a loaded IssueEntityOrderRequest; isStartMarkingDirty says whether changes mark the row dirty from
        /// the start.
        /// </summary>
        public IssueEntityOrderRequestViewModel(IssueEntityOrderRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds the wizard's working view model. It reuses an existing order detail's date when
        /// one is given; otherwise, for Entity-type companies with a supplier, it proposes today
        /// plus the supplier's lead time.
        /// </summary>
        public IssueEntityOrderRequestViewModel(OrderDetailsForEntityIssueOrderViewModel selectedIssueOrderDetail, AuthorisedEntitySupplierViewModel selectedSupplier, IssueEntityOrderRequest entity, INavigationContext context)
            : this(entity, context, false)
        {
            // Both are assigned before DeliveryDate so that the lead-time check run by the
            // DeliveryDate setter sees the supplier.
            SelectedIssueOrderDetail = selectedIssueOrderDetail;
            AuthorisedSupplierDetails = selectedSupplier;
            // An existing order detail's date takes precedence over any date computed from the
            // supplier, even when that date is null.
            if (selectedIssueOrderDetail != null)
            {
                DeliveryDate = selectedIssueOrderDetail.DeliveryDate;
            }
            else if (AuthorisedSupplierDetails != null)
            {

                // Only Entity-type companies get a default date, and it is today plus
                // EsoExWorkDays (zero if absent), keeping the time of day; all other types get
                // null.
                DeliveryDate = (entity != null && entity.CompanyTypeId == EnumsHelper.GetKeyValue(CompanyTypeEnum.Entity)) ? DateTime.Now.AddDays(AuthorisedSupplierDetails != null && AuthorisedSupplierDetails.EsoExWorkDays.HasValue ? AuthorisedSupplierDetails.EsoExWorkDays.Value : 0) : null;
            }
            // Always set, whether or not a supplier was given; with no supplier or no lead time it
            // is simply the current time.
            SuggestedDeliveryDate = DateTime.Now.AddDays(AuthorisedSupplierDetails != null && AuthorisedSupplierDetails.EsoExWorkDays.HasValue ? AuthorisedSupplierDetails.EsoExWorkDays.Value : 0);
            // The display text comes from the enum description found for the entity's
            // CompanyTypeId.
            CompanyType = EnumsHelper.GetDescription(EnumsHelper.GetEnumById<CompanyTypeEnum>(entity.CompanyTypeId));

        }

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            ResetValidation();
        }

        /// <summary>
        /// Replaces the whole rule set with the rules for one step: step 1 requires a company, step
        /// 2 requires a delivery date, and step 3 or any other index leaves no rules.
        /// </summary>
        public void AddValidation(int stepIndex)
        {

            // Starting from an empty set means rules from a previous step never carry over into
            // the current one.
            this.ResetValidation();
            {
                switch (stepIndex)
                {
                    case 2:

                        // The rule is keyed by property name and re-evaluated against the current
                        // DeliveryDate, so it stops failing once a date is set.
                        this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => this.DeliveryDate), () =>
                        {
                            return !DeliveryDate.HasValue ? "Delivery date is mandatory." : null;
                        });
                        break;
                    case 3:
                        break;
                    case 1:
                        this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SelectedCompanyId), () =>
                        {
                            return string.IsNullOrWhiteSpace(SelectedCompanyId) ? "Select company." : null;
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Child view models are cleaned up before their references are dropped; base cleanup runs
        /// last, after this class has released its own state.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedDeliveryAddress != null)
            {
                _selectedDeliveryAddress.Cleanup();
                _selectedDeliveryAddress = null;
            }
            if (_selectedIssueOrderDetail != null)
            {
                _selectedIssueOrderDetail.Cleanup();
                _selectedIssueOrderDetail = null;
            }

            if (_authorisedSupplierDetails != null)
            {
                _authorisedSupplierDetails.Cleanup();
                _authorisedSupplierDetails = null;
            }
            // The transport mode lookup is only released, not cleaned up.
            if (_selectedTransportMode != null)
            {
                _selectedTransportMode = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Plain wizard state that is not written to the entity and does not affect dirty tracking.
        /// </summary>
        public string SelectedCompanyId
        {
            get { return _selectedCompanyId; }
            set
            {
                _selectedCompanyId = value;
                RaisePropertyChanged(() => SelectedCompanyId);
            }
        }

        /// <summary>
        /// Bindable so the view can warn about a date inside the lead time; OnDeliveryDateChanged
        /// is what normally sets it.
        /// </summary>
        public bool IsDeliveryDateLessThanLeadTime
        {
            get { return _isDeliveryDateLessThanLeadTime; }
            set
            {
                _isDeliveryDateLessThanLeadTime = value;
                RaisePropertyChanged(() => IsDeliveryDateLessThanLeadTime);
            }
        }

        public DateTime SuggestedDeliveryDate
        {
            get { return _suggestedDeliveryDate; }
            set
            {
                _suggestedDeliveryDate = value;
                RaisePropertyChanged(() => SuggestedDeliveryDate);
            }
        }

        private string _companyType;

        public string CompanyType
        {
            get { return _companyType; }
            set
            {
                _companyType = value;
                RaisePropertyChanged(() => CompanyType);
            }
        }

        /// <summary>
        /// Stored without cleanup of any previous value; Cleanup disposes whichever detail is held
        /// at the end.
        /// </summary>
        public OrderDetailsForEntityIssueOrderViewModel SelectedIssueOrderDetail
        {
            get { return _selectedIssueOrderDetail; }
            set
            {
                _selectedIssueOrderDetail = value;
                RaisePropertyChanged(() => SelectedIssueOrderDetail);
            }
        }

        public AuthorisedEntitySupplierViewModel AuthorisedSupplierDetails
        {
            get { return _authorisedSupplierDetails; }
            set
            {
                _authorisedSupplierDetails = value;
                RaisePropertyChanged(() => AuthorisedSupplierDetails);
            }
        }
    }
}
