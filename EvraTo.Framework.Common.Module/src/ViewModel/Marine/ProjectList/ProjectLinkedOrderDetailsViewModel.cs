/*
 * Wraps a purchase order linked to a project for display and editing. The order's fields are
 * exposed as bindable properties, alongside display-only names kept outside the record. Each
 * wrapped setter first runs a changing hook that may rewrite the value. It writes to Entity and
 * marks dirty only when the value differs, then runs a changed hook and raises notification even
 * when nothing changed. The constructor wraps an empty record and derives OrderStatus from the
 * OrdStatus key, while OrderStatusColor is recomputed on every read. Two lazily built commands
 * open the linked order or vessel, and Cleanup drops them.
 */
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ProjectList;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
    public partial class ProjectLinkedOrderDetailsViewModel : BaseEntityWrapper<ProjectLinkedOrderDetails>
    {
        #region Variables
        /// <summary>
        /// Display values held here rather than in Entity, so setting them does not go through
        /// AddConditionalIsDirty as the wrapped properties do.
        /// </summary>
        string _vesselName;
        string _cmpId;
        string _technicalOffice;
        string _depName;
        string _expectedPortLocation;
        /// <summary>
        /// Parsed form of the OrdStatus key, filled only by OnInitialised; the OrdStatus setter
        /// does not update it.
        /// </summary>
        PurchaseOrderStatus _orderStatus;

        /// <summary>
        /// Cached command instances, built on the first read of their properties and cleared in
        /// Cleanup.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateToOrderLinkCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateVesselCommand;
        #endregion

        #region Wrapped Properties
        public string VesId
        {
            // Reads fall back to null when no entity is wrapped, so bindings get an empty value
            // instead of an exception.
            get { return Entity != null ? this.Entity.vesId : null; }
            set
            {
                // With no entity the assignment is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // The hook gets the value by reference and can replace it before the
                    // comparison; if no part of the class implements it, the call does nothing.
                    this.OnvesIdChanging(ref value);

                    // object.Equals treats two nulls as equal, so assigning null over null neither
                    // writes, marks dirty nor runs the changed hook.
                    if (!object.Equals(this.Entity.vesId, value))
                    {
                        this.Entity.vesId = value;

                        // Dirty marking happens only on a real change, after the new value is
                        // stored and before the changed hook runs.
                        this.AddConditionalIsDirty();

                        this.OnvesIdChanged();
                    }

                    // Raised outside the equality check, so bindings are notified even when the
                    // value was unchanged or was rewritten by the hook.
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? this.Entity.coyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OncoyIdChanging(ref value);

                    if (!object.Equals(this.Entity.coyId, value))
                    {
                        this.Entity.coyId = value;

                        this.AddConditionalIsDirty();

                        this.OncoyIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string OrdId
        {
            get { return Entity != null ? this.Entity.ordId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnordIdChanging(ref value);

                    if (!object.Equals(this.Entity.ordId, value))
                    {
                        this.Entity.ordId = value;

                        this.AddConditionalIsDirty();

                        this.OnordIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrdId);
                }
            }
        }

        public string OrdNumber
        {
            get { return Entity != null ? this.Entity.ordNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnordNumberChanging(ref value);

                    if (!object.Equals(this.Entity.ordNumber, value))
                    {
                        this.Entity.ordNumber = value;

                        this.AddConditionalIsDirty();

                        this.OnordNumberChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrdNumber);
                }
            }
        }

        public string OrdName
        {
            get { return Entity != null ? this.Entity.ordName : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnordNameChanging(ref value);

                    if (!object.Equals(this.Entity.ordName, value))
                    {
                        this.Entity.ordName = value;

                        this.AddConditionalIsDirty();

                        this.OnordNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrdName);
                }
            }
        }

        public string OrdType
        {
            get { return Entity != null ? this.Entity.ordType : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnordTypeChanging(ref value);

                    if (!object.Equals(this.Entity.ordType, value))
                    {
                        this.Entity.ordType = value;

                        this.AddConditionalIsDirty();

                        this.OnordTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrdType);
                }
            }
        }

        public string OrdStatus
        {
            get { return Entity != null ? this.Entity.ordStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Changing OrdStatus here neither recomputes OrderStatus nor raises
                    // notification for OrderStatusColor, which reads it.
                    this.OnordStatusChanging(ref value);

                    if (!object.Equals(this.Entity.ordStatus, value))
                    {
                        this.Entity.ordStatus = value;

                        this.AddConditionalIsDirty();

                        this.OnordStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrdStatus);
                }
            }
        }

        public string DepId
        {
            get { return Entity != null ? this.Entity.depId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OndepIdChanging(ref value);

                    if (!object.Equals(this.Entity.depId, value))
                    {
                        this.Entity.depId = value;

                        this.AddConditionalIsDirty();

                        this.OndepIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.DepId);
                }
            }
        }

        public string AccId
        {
            get { return Entity != null ? this.Entity.accId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnaccIdChanging(ref value);

                    if (!object.Equals(this.Entity.accId, value))
                    {
                        this.Entity.accId = value;

                        this.AddConditionalIsDirty();

                        this.OnaccIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.AccId);
                }
            }
        }

        public DateTime? RequestedDate
        {
            // Nullable dates read as null with no entity; object.Equals compares the boxed values,
            // so setting the same date again counts as unchanged.
            get { return Entity != null ? this.Entity.requestedDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    this.OnrequestedDateChanging(ref value);

                    if (!object.Equals(this.Entity.requestedDate, value))
                    {
                        this.Entity.requestedDate = value;

                        this.AddConditionalIsDirty();

                        this.OnrequestedDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.RequestedDate);
                }
            }
        }

        public DateTime? OrderedDate
        {
            get { return Entity != null ? this.Entity.orderedDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    this.OnorderedDateChanging(ref value);

                    if (!object.Equals(this.Entity.orderedDate, value))
                    {
                        this.Entity.orderedDate = value;

                        this.AddConditionalIsDirty();

                        this.OnorderedDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrderedDate);
                }
            }
        }

        /// <summary>
        /// The id lives in the entity and is dirty-tracked; the readable ExpectedPortLocation
        /// further down is a separate field that nothing here keeps aligned with it.
        /// </summary>
        public string ExpectedPortLocationId
        {
            get { return Entity != null ? this.Entity.expectedPortLocationId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnexpectedPortLocationIdChanging(ref value);

                    if (!object.Equals(this.Entity.expectedPortLocationId, value))
                    {
                        this.Entity.expectedPortLocationId = value;

                        this.AddConditionalIsDirty();

                        this.OnexpectedPortLocationIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedPortLocationId);
                }
            }
        }

        public DateTime? ExpectedDeliveryDate
        {
            get { return Entity != null ? this.Entity.expectedDeliveryDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    this.OnexpectedDeliveryDateChanging(ref value);

                    if (!object.Equals(this.Entity.expectedDeliveryDate, value))
                    {
                        this.Entity.expectedDeliveryDate = value;

                        this.AddConditionalIsDirty();

                        this.OnexpectedDeliveryDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedDeliveryDate);
                }
            }
        }

        public string OrdPriority
        {
            get { return Entity != null ? this.Entity.ordPriority : null; }
            set
            {
                if (this.Entity != null)
                {
                    // OrderStatusColor depends on this value, but this setter only notifies for
                    // OrdPriority itself.
                    this.OnordPriorityChanging(ref value);

                    if (!object.Equals(this.Entity.ordPriority, value))
                    {
                        this.Entity.ordPriority = value;

                        this.AddConditionalIsDirty();

                        this.OnordPriorityChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrdPriority);
                }
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { this.Set(() => this.VesselName, ref _vesselName, value); }
        }
        public string CmpId
        {
            get { return _cmpId; }
            set { this.Set(() => this.CmpId, ref _cmpId, value); }
        }
        public string TechnicalOffice
        {
            get { return _technicalOffice; }
            set { this.Set(() => this.TechnicalOffice, ref _technicalOffice, value); }
        }
        public string DepName
        {
            get { return _depName; }
            set { this.Set(() => this.DepName, ref _depName, value); }
        }

        public string ExpectedPortLocation
        {
            get { return _expectedPortLocation; }
            set { this.Set(() => this.ExpectedPortLocation, ref _expectedPortLocation, value); }
        }
        #endregion

        #region Derive Properties

        /// <summary>
        /// Stays at the enum's default value unless OnInitialised finds a non-blank OrdStatus.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            get { return _orderStatus; }
            set { this.Set(() => OrderStatus, ref _orderStatus, value); }
        }

        public KPI OrderStatusColor
        {
            // Computed on every read with no backing field, so it always reflects the current
            // OrdStatus and OrdPriority.
            get
            {
                // With no status the result is NoColor whatever the priority; for example, a null
                // OrdStatus with an urgent priority still gives NoColor.
                if (OrdStatus != null)
                {
                    if (OrdPriority != null) {
                        // Urgency is matched by comparing the stored priority string with the key
                        // value EnumsHelper returns for Urgent.
                        if (OrdPriority == EnumsHelper.GetKeyValue(PurchaseOrderPriority.Urgent))
                        {
                            return KPI.UrgentOrderStatus;
                        }
                    }
                    // Any non-null status whose priority is null or anything other than the Urgent
                    // key lands here.
                    return KPI.Normal;
                    
                }
                return KPI.NoColor;
            }
        }

        #endregion

        #region Commands

        public GalaSoft.MvvmLight.Command.RelayCommand NavigateToOrderLinkCommand
        {
            get
            {
                // The ?? assignment builds the command on the first read and returns the same
                // instance afterwards, until Cleanup clears the field.
                return this._navigateToOrderLinkCommand ?? (this._navigateToOrderLinkCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.NavigateToOrderLink));
            }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateVesselCommand
        {
            get
            {
                return this._navigateVesselCommand ?? (this._navigateVesselCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.NavigateVessel));
            }
        }
        #endregion
        public ProjectLinkedOrderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ProjectLinkedOrderDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it sets is already in place when
            // OrderStatus is derived.
            this.OnCreated();
            this.OnInitialised();
        }

        void OnInitialised()
        {
            // Blank or whitespace statuses are skipped, leaving OrderStatus at its default.
            // Otherwise the key is mapped to an enum member name and parsed. Enum.Parse throws if
            // that name is null or is not a member of PurchaseOrderStatus.
            if (!string.IsNullOrWhiteSpace(OrdStatus))
                OrderStatus = (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), OrdStatus));
        }

        #region Navigation
        void NavigateToOrderLink()
        {
            // Both the company id and the order number must be non-blank; if either is missing,
            // the command does nothing.
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrdNumber))
            {
                // The order number is passed first, then the company id.
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrdNumber, CoyId);
            }
        }

        void NavigateVessel()
        {
            // A blank VesId makes the command a no-op.
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesId, false, false);
            }
        }
        #endregion
        public override void Cleanup()
        {
            // Clearing the cached commands releases their delegates that point back at this
            // instance; a later property read would build fresh ones.
            _navigateVesselCommand = null;
            _navigateToOrderLinkCommand = null;

            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations used by the wrapped setters: each Changing hook takes the incoming
        /// value by reference, and any hook without an implementation is dropped together with its
        /// calls.
        /// </summary>
        partial void OnvesIdChanging(ref string value);
        partial void OnvesIdChanged();
        partial void OncoyIdChanging(ref string value);
        partial void OncoyIdChanged();
        partial void OnordIdChanging(ref string value);
        partial void OnordIdChanged();
        partial void OnordNumberChanging(ref string value);
        partial void OnordNumberChanged();
        partial void OnordNameChanging(ref string value);
        partial void OnordNameChanged();
        partial void OnordTypeChanging(ref string value);
        partial void OnordTypeChanged();
        partial void OnordStatusChanging(ref string value);
        partial void OnordStatusChanged();
        partial void OndepIdChanging(ref string value);
        partial void OndepIdChanged();
        partial void OnaccIdChanging(ref string value);
        partial void OnaccIdChanged();
        partial void OnrequestedDateChanging(ref DateTime? value);
        partial void OnrequestedDateChanged();
        partial void OnorderedDateChanging(ref DateTime? value);
        partial void OnorderedDateChanged();
        partial void OnexpectedPortLocationIdChanging(ref string value);
        partial void OnexpectedPortLocationIdChanged();
        partial void OnexpectedDeliveryDateChanging(ref DateTime? value);
        partial void OnexpectedDeliveryDateChanged();
        partial void OnordPriorityChanging(ref string value);
        partial void OnordPriorityChanged();
    }
}
