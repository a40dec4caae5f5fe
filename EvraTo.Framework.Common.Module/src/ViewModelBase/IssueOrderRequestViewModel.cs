/*
 * Wraps an IssueOrderRequest for a multi-step wizard. It exposes the order's fields as bindable
 * properties and keeps wizard-only state: warehouse receipt details, the selected company,
 * supplier details, departure time and delivery address. Entity-backed setters write through to
 * the wrapped entity, pass real changes to the base's AddConditionalIsDirty and raise
 * PropertyChanged; they do nothing when no entity is wrapped. A changed DeliveryDate runs
 * OnDeliveryDateChanged, which may clear a past date and recomputes the lead-time and departure
 * flags. These checks depend on state the constructor sets first. AddValidation rebuilds rules per
 * step, and Cleanup releases the held selections.
 */
using System;
using System.Linq.Expressions;
using System.Timers;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Fleet;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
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
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Resource.Enum;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IssueOrderRequestViewModel : BaseEntityWrapper<IssueOrderRequest>, IWizardSharedData
    {
        private bool _isWarehouseReceipt;
        private DateTime? _receivedDate;
        private decimal? _orderWeight;
        private int? _orderPieces;
        private decimal? _orderCBM;
        private string _portName;
        private string _selectedCompanyId;
        /// <summary>
        /// True when the view model was built from an existing order detail; it stops
        /// OnDeliveryDateChanged from clearing past delivery dates.
        /// </summary>
        private bool _isChangeOrderStatus;
        /// <summary>
        /// Set by OnDeliveryDateChanged, and only when an agent is the delivery target.
        /// </summary>
        private bool _isDeliveryDateExceedFromDeparture;
        private bool _isDeliveryDateLessThanLeadTime;
        /// <summary>
        /// Gates the departure comparison in OnDeliveryDateChanged; the second constructor sets it
        /// from the entity's DeliverToCompanyType.
        /// </summary>
        private bool _isAgentSelected;
        private bool _isPositionList;
        private DateTime _suggestedDeliveryDate;
        private DateTime? _arrivalDateTime;
        private DateTime? _departureDateTime;
        private DeliveryAddressDetailsViewModel _selectedDeliveryAddress;
        private Lookup _selectedTransportMode;


        private SupplierOrderInfoDetail _authorisedSupplierDetails;
        private OrderDetailsForIssueOrderViewModel _selectedIssueOrderDetail;



        /// <summary>
        /// Each entity-backed property returns null or a default when no entity is wrapped, marks
        /// dirty only on a real change, and always raises PropertyChanged when an entity exists.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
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

        public CompanyTypeEnum DeliverToCompanyType
        {
            // Falls back to the enum's default value when no entity is wrapped.
            get => Entity?.DeliverToCompanyType ?? default(CompanyTypeEnum);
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
        /// Nullable so that an unset date, or one cleared for being in the past, can be told apart;
        /// step 2 validation requires a value.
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

                       // Runs only after a real change, and it can assign DeliveryDate again from
                       // inside this setter.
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



        public string PortIdentifier
        {
            get => Entity?.PortIdentifier;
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

        public bool IsDispatchDirect
        {
            get => Entity?.IsDispatchDirect ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDispatchDirect, value))
                    {
                        Entity.IsDispatchDirect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDispatchDirect);
                }
            }
        }

        public bool IsIncludePrice
        {
            get => Entity?.IsIncludePrice ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIncludePrice, value))
                    {
                        Entity.IsIncludePrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludePrice);
                }
            }
        }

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


        /// <summary>
        /// Normalises the new date and recomputes both warning flags. When the past-date rule nulls
        /// the value, the nested setter call runs this method again with null and only then does
        /// the outer call finish; re-assigning a valid date is a no-op apart from PropertyChanged.
        /// </summary>
        private void OnDeliveryDateChanged()
        {
            // New orders may not use a past date; orders built from an existing order detail keep
            // whatever date they had.
            if(!_isChangeOrderStatus)
            {
                // Compares whole days. With today the 10th, a date on the 9th becomes null, while
                // any time on the 10th is kept.
                DeliveryDate = (DeliveryDate.HasValue && DeliveryDate.Value.Date >= DateTime.Now.Date) ? DeliveryDate : null;
            }

            // Both flags reset first, so any missing input (no entity, date, supplier, lead time
            // or departure) leaves them false.
            IsDeliveryDateExceedFromDeparture = false;
            IsDeliveryDateLessThanLeadTime = false;
            if (Entity != null)
            {
                // Same lead-time rule as the entity order, using RspExWorks. For example, today
                // the 10th with 3 days flags any date before the 13th; a date at midnight on the
                // 13th is not flagged.
                IsDeliveryDateLessThanLeadTime = (DeliveryDate.HasValue && AuthorisedSupplierDetails != null && AuthorisedSupplierDetails.RspExWorks.HasValue ? DateTime.Now.AddDays(AuthorisedSupplierDetails.RspExWorks.Value).Date > DeliveryDate : false);
                if (IsAgentSelected)
                {
                    // Strictly later by day. With departure on the 18th, delivery on the 20th is
                    // flagged, while the 18th is not; DepartureDateTime is read as it stands at
                    // this moment.
                    IsDeliveryDateExceedFromDeparture = (DepartureDateTime.HasValue && DeliveryDate.HasValue ? DeliveryDate.Value.Date > DepartureDateTime.Value.Date : false);
                }
            }
        }

        /// <summary>
        /// Wraps a loaded IssueOrderRequest; isStartMarkingDirty says whether changes mark the row dirty from
        /// the start.
        /// </summary>
        public IssueOrderRequestViewModel(IssueOrderRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds the wizard's working view model from an optional existing order detail and
        /// supplier. It sets up agent state, the past-date rule and the initial and suggested
        /// delivery dates.
        /// </summary>
        public IssueOrderRequestViewModel(OrderDetailsForIssueOrderViewModel selectedIssueOrderDetail, SupplierOrderInfoDetail selectedSupplier, IssueOrderRequest entity, INavigationContext context)
         : this(entity, context, false)
        {
            SelectedIssueOrderDetail = selectedIssueOrderDetail;
            AuthorisedSupplierDetails = selectedSupplier;
            // Set before DeliveryDate is assigned so that the departure check in
            // OnDeliveryDateChanged uses the correct delivery target.
            IsAgentSelected = entity != null && entity.DeliverToCompanyType == CompanyTypeEnum.DrydocksAgent;
            // Also set before the date assignment; otherwise an existing order's past date would
            // be cleared by OnDeliveryDateChanged.
            _isChangeOrderStatus = selectedIssueOrderDetail != null;
            if (selectedIssueOrderDetail != null)
            {
                // An existing detail's date wins over any date computed from the supplier.
                DeliveryDate = selectedIssueOrderDetail.DeliveryDate;
            }
            else if (AuthorisedSupplierDetails != null)
            {
                // Only Entity-type delivery targets get a default of today plus RspExWorks days
                // (zero if absent), with the time kept; agents and other types start with null.
                DeliveryDate = (entity != null && entity.DeliverToCompanyType == CompanyTypeEnum.Entity) ? DateTime.Now.AddDays(AuthorisedSupplierDetails != null && AuthorisedSupplierDetails.RspExWorks.HasValue ? AuthorisedSupplierDetails.RspExWorks.Value : 0) : null;
            }
            // Always computed; with no supplier or lead time it is the current time.
            SuggestedDeliveryDate = DateTime.Now.AddDays(AuthorisedSupplierDetails != null && AuthorisedSupplierDetails.RspExWorks.HasValue ? AuthorisedSupplierDetails.RspExWorks.Value : 0);
          
        }

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            ResetValidation();
        }

        /// <summary>
        /// Rebuilds the rules for one step: step 2 needs a delivery date and, for warehouse
        /// receipts, a received date; step 4 needs a company; steps 1 and 3 and any other index
        /// have none.
        /// </summary>
        public void AddValidation(int stepIndex)
        {

            // Clearing first ensures that only the current step's rules are active.
            this.ResetValidation();
            {
                switch (stepIndex)
                {
                    case 1:
                        break;

                    case 2:
                        this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => this.DeliveryDate), () =>
                        {
                            return !DeliveryDate.HasValue ? "Delivery date is mandatory." : null;
                        });

                        // The received-date rule is added only if IsWarehouseReceipt is true when
                        // the step's rules are built.
                        if (IsWarehouseReceipt)
                        {
                            this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => this.ReceivedDate), () =>
                            {
                                // The rule re-checks IsWarehouseReceipt, so unticking it later
                                // stops the error without rebuilding the rules.
                                return IsWarehouseReceipt && !ReceivedDate.HasValue ? "Date received is mandatory." : null;
                            });

                        }
                        break;
                    case 3:
                        break;
                    case 4:
                        this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SelectedCompanyId), () =>
                        {
                            return string.IsNullOrWhiteSpace(SelectedCompanyId) ? "Select company." : null;
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Each field is released through its property, so bindings receive PropertyChanged for
        /// each null; base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedDeliveryAddress != null)
            {
                SelectedDeliveryAddress.Cleanup();
                SelectedDeliveryAddress = null;
            }
            if (SelectedTransportMode != null)
            {
                SelectedTransportMode = null;
            }
            // Supplier details are dropped without a cleanup call.
            if (AuthorisedSupplierDetails != null)
            {
                AuthorisedSupplierDetails = null;
            }
            if (SelectedTransportMode != null)
            {
                SelectedTransportMode =null;
            }
            if (SelectedIssueOrderDetail != null)
            {
                SelectedIssueOrderDetail.Cleanup();
                SelectedIssueOrderDetail = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Read by step 2 validation when the rules are built and again when the received-date rule
        /// runs.
        /// </summary>
        public bool IsWarehouseReceipt
        {
            get { return _isWarehouseReceipt; }
            set
            {
                _isWarehouseReceipt = value;
                RaisePropertyChanged(() => IsWarehouseReceipt);
            }
        }

        public DateTime? ReceivedDate
        {
            get { return _receivedDate; }
            set
            {
                _receivedDate = value;
                RaisePropertyChanged(() => ReceivedDate);
            }
        }

        public string SelectedCompanyId
        {
            get { return _selectedCompanyId; }
            set
            {
                _selectedCompanyId = value;
                RaisePropertyChanged(() => SelectedCompanyId);
            }
        }

        public bool IsDeliveryDateExceedFromDeparture
        {
            get { return _isDeliveryDateExceedFromDeparture; }
            set
            {
                _isDeliveryDateExceedFromDeparture = value;
                RaisePropertyChanged(() => IsDeliveryDateExceedFromDeparture);
            }
        }

        public bool IsDeliveryDateLessThanLeadTime
        {
            get { return _isDeliveryDateLessThanLeadTime; }
            set
            {
                _isDeliveryDateLessThanLeadTime = value;
                RaisePropertyChanged(() => IsDeliveryDateLessThanLeadTime);
            }
        }

        /// <summary>
        /// Bindable copy of the agent check; OnDeliveryDateChanged reads it to decide whether to
        /// compare against departure.
        /// </summary>
        public bool IsAgentSelected
        {
            get { return _isAgentSelected; }
            set
            {
                _isAgentSelected = value;
                RaisePropertyChanged(() => IsAgentSelected);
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

        /// <summary>
        /// Used only by the departure comparison in OnDeliveryDateChanged.
        /// </summary>
        public DateTime? DepartureDateTime
        {
            get { return _departureDateTime; }
            set
            {
                _departureDateTime = value;
                RaisePropertyChanged(() => DepartureDateTime);
            }
        }

        public DeliveryAddressDetailsViewModel SelectedDeliveryAddress
        {
            get { return _selectedDeliveryAddress; }
            set
            {
                _selectedDeliveryAddress = value;
                RaisePropertyChanged(() => SelectedDeliveryAddress);
            }
        }

        public Lookup SelectedTransportMode
        {
            get { return _selectedTransportMode; }
            set
            {
                _selectedTransportMode = value;
                RaisePropertyChanged(() => SelectedTransportMode);
            }
        }

        public SupplierOrderInfoDetail AuthorisedSupplierDetails
        {
            get { return _authorisedSupplierDetails; }
            set
            {
                _authorisedSupplierDetails = value;
                RaisePropertyChanged(() => AuthorisedSupplierDetails);
            }
        }

        public OrderDetailsForIssueOrderViewModel SelectedIssueOrderDetail
        {
            get { return _selectedIssueOrderDetail; }
            set
            {
                _selectedIssueOrderDetail = value;
                RaisePropertyChanged(() => SelectedIssueOrderDetail);
            }
        }
    }
}
