/*
 * Wraps a SearchJobMapComponentResponse contract as a bindable view model for one row of component
 * search results. Most properties read and write the wrapped Entity directly, and they all follow
 * one pattern. A read falls back to null, or to false for IsActive, when there is no Entity. A
 * write is dropped when there is no Entity. A changed value is stored and AddConditionalIsDirty is
 * called. A change notification is raised on every write that reaches an Entity. A second group of
 * properties keeps its values in private fields of this view model, and Cleanup releases whatever
 * is attached to SelectionChanged.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Only the Entity-backed properties change the wrapped contract. The field-backed ones further
    /// down live on this wrapper alone, so code that reads just Entity will not see their values.
    /// </summary>
    public class SearchJobMapComponentResponseViewModel : BaseEntityWrapper<SearchJobMapComponentResponse>
    {
        public string ComponentId
        {
            // With no Entity the getter returns null instead of throwing, so a binding to an empty
            // wrapper shows a blank value.
            get { return (this.Entity != null) ? this.Entity.ComponentId : null; }
            set
            {
                // A write with no Entity is ignored completely: nothing is stored,
                // AddConditionalIsDirty is not called and no notification is raised.
                if (this.Entity != null)
                {
                    // Object.Equals compares strings by value and case-sensitively. Changing
                    // "pump" to "Pump" counts as a change and is stored, while re-entering
                    // identical text skips both the store and the AddConditionalIsDirty call.
                    if (!Object.Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so it fires even when the
                    // value was unchanged; only the store and the dirty call are skipped.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return (this.Entity != null) ? this.Entity.ComponentName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string Position
        {
            get { return (this.Entity != null) ? this.Entity.Position : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Position, value))
                    {
                        this.Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string ClassId
        {
            get { return (this.Entity != null) ? this.Entity.ClassId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ClassId, value))
                    {
                        this.Entity.ClassId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClassId);
                }
            }
        }

        public string ComponentType
        {
            get { return (this.Entity != null) ? this.Entity.ComponentType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ComponentType, value))
                    {
                        this.Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        public string Maker
        {
            get { return (this.Entity != null) ? this.Entity.Maker : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Maker, value))
                    {
                        this.Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        /// Held as a nullable byte rather than a flag; IsCriticalBoolValue further down turns it
        /// into a bool for display.
        /// </summary>
        public byte? IsCritical
        {
            get { return (this.Entity != null) ? this.Entity.IsCritical : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals boxes both nullable bytes and compares them by value. Null
                    // against null and 1 against 1 count as equal and skip the store, while null
                    // against 0 counts as a change and is written.
                    if (!Object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Three-state value: null, true and false are all distinct. Clearing a ticked value to
        /// null is therefore a change, just as setting it to false is, and both reach
        /// AddConditionalIsDirty.
        /// </summary>
        public bool? RunningHourCounter
        {
            get { return (this.Entity != null) ? this.Entity.RunningHourCounter : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RunningHourCounter, value))
                    {
                        this.Entity.RunningHourCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningHourCounter);
                }
            }
        }

        public bool? RevolutionCounter
        {
            get { return (this.Entity != null) ? this.Entity.RevolutionCounter : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RevolutionCounter, value))
                    {
                        this.Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RevolutionCounter);
                }
            }
        }

        public bool? EventCounter
        {
            get { return (this.Entity != null) ? this.Entity.EventCounter : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EventCounter, value))
                    {
                        this.Entity.EventCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }

        /// <summary>
        /// SystemAreaId is written to the contract. The SystemArea property further down is a
        /// separate field on this wrapper, and neither property updates the other.
        /// </summary>
        public string SystemAreaId
        {
            get { return (this.Entity != null) ? this.Entity.SystemAreaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaName
        {
            get { return (this.Entity != null) ? this.Entity.SystemAreaName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SystemAreaName, value))
                    {
                        this.Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        public string Designer
        {
            get { return (this.Entity != null) ? this.Entity.Designer : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Designer, value))
                    {
                        this.Entity.Designer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string SerialNumber
        {
            get { return (this.Entity != null) ? this.Entity.SerialNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SerialNumber, value))
                    {
                        this.Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        /// <summary>
        /// Object.Equals on DateTime compares only the tick count and ignores DateTimeKind. A value
        /// with the same ticks but a different Kind counts as unchanged, so it is not written and
        /// the Entity keeps its old Kind.
        /// </summary>
        public DateTime? LastServiceDate
        {
            get { return (this.Entity != null) ? this.Entity.LastServiceDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LastServiceDate, value))
                    {
                        this.Entity.LastServiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastServiceDate);
                }
            }
        }

        public string DepartmentId
        {
            get { return (this.Entity != null) ? this.Entity.DepartmentId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DepartmentId, value))
                    {
                        this.Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        /// <summary>
        /// A string reference to another component, stored as given. No check here that the
        /// referenced component exists or differs from ComponentId.
        /// </summary>
        public string ParentComponentId
        {
            get { return (this.Entity != null) ? this.Entity.ParentComponentId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ParentComponentId, value))
                    {
                        this.Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        /// <summary>
        /// Unlike the nullable flags, IsActive is a plain bool and reads as false when there is no
        /// Entity, so an empty wrapper looks inactive rather than unknown.
        /// </summary>
        public bool IsActive
        {
            get { return (this.Entity != null) ? this.Entity.IsActive : false; }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed bools here, so only a real true/false flip is stored
                    // and passed to AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public DateTime? WarrantyDate
        {
            get { return (this.Entity != null) ? this.Entity.WarrantyDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WarrantyDate, value))
                    {
                        this.Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }

        /// <summary>
        /// Nullable like the other landing flags. A null value stays distinct from false through
        /// the getter and the equality check.
        /// </summary>
        public bool? IsAddedToLandingBasket
        {
            get { return (this.Entity != null) ? this.Entity.IsAddedToLandingBasket : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsAddedToLandingBasket, value))
                    {
                        this.Entity.IsAddedToLandingBasket = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAddedToLandingBasket);
                }
            }
        }

        public bool? IsLanded
        {
            get { return (this.Entity != null) ? this.Entity.IsLanded : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsLanded, value))
                    {
                        this.Entity.IsLanded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLanded);
                }
            }
        }

        public string LfdId
        {
            get { return (this.Entity != null) ? this.Entity.LfdId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LfdId, value))
                    {
                        this.Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfdId);
                }
            }
        }

        public string LandingFormNumber
        {
            get { return (this.Entity != null) ? this.Entity.LandingFormNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LandingFormNumber, value))
                    {
                        this.Entity.LandingFormNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingFormNumber);
                }
            }
        }

        public string LandingPortName
        {
            get { return (this.Entity != null) ? this.Entity.LandingPortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LandingPortName, value))
                    {
                        this.Entity.LandingPortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingPortName);
                }
            }
        }

        public string LandingCountryName
        {
            get { return (this.Entity != null) ? this.Entity.LandingCountryName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LandingCountryName, value))
                    {
                        this.Entity.LandingCountryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingCountryName);
                }
            }
        }

        public DateTime? LandingDate
        {
            get { return (this.Entity != null) ? this.Entity.LandingDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LandingDate, value))
                    {
                        this.Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }

        public bool? IsMarketPlace
        {
            // default(bool?) is null, so this getter behaves the same as the other nullable
            // getters.
            get { return (this.Entity != null) ? this.Entity.IsMarketPlace : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsMarketPlace, value))
                    {
                        this.Entity.IsMarketPlace = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMarketPlace);
                }
            }
        }

        private bool _isCriticalBoolValue;
        /// <summary>
        /// Derived read-only flag that has no setter. It raises no notification of its own, and its
        /// value is recomputed from IsCritical on every read.
        /// </summary>
        public bool IsCriticalBoolValue
        {
            // True only when IsCritical is exactly 1; null, 0 and any other byte such as 2 all
            // give false. The result is also written into _isCriticalBoolValue on each read.
            get { return _isCriticalBoolValue = IsCritical == 1; }
        }

        private string _orderId;
        private bool _isDeleted;
        private bool _isSelected;
        private string _serviceName;
        private bool _isServiceComponent;
        private string _makerReferenceNumber;
        private string _systemArea;
        private int? _numberFitted;
        /// <summary>
        /// A public delegate field rather than an event, so any holder can replace or clear it with
        /// a plain assignment instead of adding a handler.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Starts true, so a freshly built wrapper can be picked until something sets it to false.
        /// </summary>
        private bool _isComponentSelectable = true;

        /// <summary>
        /// Gets or sets whether the component can be picked; one already mapped cannot.
        /// </summary>
        public bool IsComponentSelectable
        {
            get { return _isComponentSelectable; }
            set { Set(() => IsComponentSelectable, ref _isComponentSelectable, value); }
        }

        /// <summary>
        /// The null check keeps a call made with nothing attached from throwing
        /// NullReferenceException.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Drops the SelectionChanged delegate before base.Cleanup, so this wrapper stops holding a
        /// reference to the handler's target after teardown. Any later RaiseSelectionChanged call
        /// then does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Field-backed: the value is held on this wrapper, not written to Entity, and
        /// AddConditionalIsDirty is not called. Edits here therefore take none of the dirty path
        /// that the Entity-backed setters use.
        /// </summary>
        public int? NumberFitted
        {
            get { return _numberFitted; }
            set { Set(() => NumberFitted, ref _numberFitted, value); }
        }

        /// <summary>
        /// Separate from SystemAreaId and SystemAreaName, which live on the contract. Setting one
        /// of them does not change this value.
        /// </summary>
        public string SystemArea
        {
            get { return _systemArea; }
            set { Set(() => SystemArea, ref _systemArea, value); }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public SearchJobMapComponentResponseViewModel(SearchJobMapComponentResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing contract instance. The third base argument is false here and true in
        /// the constructor that builds a fresh contract; that argument is the only difference in
        /// how the two paths call the base.
        /// </summary>
        public SearchJobMapComponentResponseViewModel(SearchJobMapComponentResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true. It builds on a new empty
        /// SearchJobMapComponentResponse, so Entity starts non-null and every Entity-backed setter
        /// takes effect at once.
        /// </summary>
        public SearchJobMapComponentResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        public SearchJobMapComponentResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchJobMapComponentResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// IsDeleted, IsServiceComponent, OrderId and ServiceName read and write the fields ending
        /// in Value. The similarly named fields declared above the constructors are not the ones
        /// these properties use.
        /// </summary>
        private bool _isDeletedValue;

        public bool IsDeleted
        {
            get { return _isDeletedValue; }
            set { Set(() => IsDeleted, ref _isDeletedValue, value); }
        }

        private bool _isServiceComponentValue;

        public bool IsServiceComponent
        {
            get { return _isServiceComponentValue; }
            set { Set(() => IsServiceComponent, ref _isServiceComponentValue, value); }
        }

        private string _orderIdValue;

        /// <summary>
        /// Like the other field-backed properties, OrderId is kept on this wrapper only and never
        /// copied into Entity.
        /// </summary>
        public string OrderId
        {
            get { return _orderIdValue; }
            set { Set(() => OrderId, ref _orderIdValue, value); }
        }

        private string _serviceNameValue;

        public string ServiceName
        {
            get { return _serviceNameValue; }
            set { Set(() => ServiceName, ref _serviceNameValue, value); }
        }
    }
}
