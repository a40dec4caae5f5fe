/*
 * Presents one landing form item detail entity to bound views. Each entity-backed property
 * forwards to the wrapped Entity, and the class adds view-only state such as selection, the
 * callout and the source flags. Both constructors end in OnInitialised, which reads MlaIdSource,
 * VivId and PtrId to set the source flags, IsCallOutVisible, IsInventory and IsComponent, then
 * registers the validation rules and calls the OnItemInitialised hook. Later edits go through the
 * setters: a ReceivedQuantity change recomputes RemainingQuantity, and a SelectedLandingReason
 * change copies its id and name onto the entity. The two commands navigate to the vessel order or
 * to a spare or component editor, and Cleanup drops the callbacks, the commands and the selected
 * reason before the base cleanup runs.
 */
#region Using Namespaces
using GalaSoft.MvvmLight.Command;
using System;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using LandingFormItemDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormItemDetail;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.LandingForm
{
    public partial class LandingFormItemDetailViewModel : BaseEntityWrapper<LandingFormItemDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormItemDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. A set is ignored while Entity is
        /// null. The changing hook may replace the value. Dirty marking and the changed hook run
        /// only on a real change, but PropertyChanged is raised on every set.
        /// </summary>
        public string VesId
        {
            // Reads go straight to the entity with no cached copy, so the next read shows a value
            // changed on the entity. With no entity, the type's default comes back, which is null
            // for strings and nullables and false for bools.
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook runs before the comparison, so equality is tested against
                    // the possibly rewritten value. If the hook turns the input back into the
                    // stored value, the set does nothing except raise the notification.
                    OnVesIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and otherwise uses the value's own
                    // Equals. Assigning a different string instance with the same characters is
                    // therefore not a change and leaves the dirty state alone.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // Dirty marking runs before the changed hook. If that hook sets other
                        // properties, their own dirty marking follows this one.
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // Raising even without a change lets a bound control that sent a value the
                    // changing hook rewrote read back the value actually stored.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// String comparison here is ordinal and case-sensitive, so changing only the letter case
        /// of an id is a real change and marks the entity dirty.
        /// </summary>
        public string LfiId
        {
            get { return Entity == null ? default(string) : Entity.LfiId; }
            set
            {
                if (Entity != null)
                {
                    OnLfiIdChanging(ref value);
                    if (!Object.Equals(Entity.LfiId, value))
                    {
                        Entity.LfiId = value;
                        AddConditionalIsDirty();
                        OnLfiIdChanged();
                    }
                    RaisePropertyChanged(() => LfiId);
                }
            }
        }
        public string LfdId
        {
            get { return Entity == null ? default(string) : Entity.LfdId; }
            set
            {
                if (Entity != null)
                {
                    OnLfdIdChanging(ref value);
                    if (!Object.Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                        OnLfdIdChanged();
                    }
                    RaisePropertyChanged(() => LfdId);
                }
            }
        }
        public string PilId
        {
            get { return Entity == null ? default(string) : Entity.PilId; }
            set
            {
                if (Entity != null)
                {
                    OnPilIdChanging(ref value);
                    if (!Object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                        OnPilIdChanged();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }

        /// <summary>
        /// Computed in OnInitialised from VivId and PtrId. The public setter lets an owner override
        /// it afterwards.
        /// </summary>
        private bool _isCallOutVisible;
        public bool IsCallOutVisible
        {
            get { return _isCallOutVisible; }
            set { Set(() => IsCallOutVisible, ref _isCallOutVisible, value); }
        }

        /// <summary>
        /// True when MlaIdSource matched the Components key at construction. ViewDetail falls back
        /// to the component editor on this flag when VivId is blank.
        /// </summary>
        private bool _isComponent;
        public bool IsComponent
        {
            get { return _isComponent; }
            set { Set(() => IsComponent, ref _isComponent, value); }
        }

        /// <summary>
        /// This view-side selection is kept in a field, not on the entity. A real change copies its
        /// AttributeId and AttributeName into MlaIdLandingReason and LandingReason through their
        /// setters, and those setters do the dirty marking.
        /// </summary>
        private MaintenanceAttributeLookup _selectedLandingReason;
        public MaintenanceAttributeLookup SelectedLandingReason
        {
            get { return _selectedLandingReason; }
            set
            {
                if (Set(() => SelectedLandingReason, ref _selectedLandingReason, value))
                {
                    OnSelectedLandingReasonChanged();
                }
            }
        }

        /// <summary>
        /// This is separate from IsCallOutVisible. ViewOrder forces it to false before navigating
        /// and leaves visibility untouched.
        /// </summary>
        private bool _isCalloutOpen;
        public bool IsCalloutOpen
        {
            get { return _isCalloutOpen; }
            set { Set(() => IsCalloutOpen, ref _isCalloutOpen, value); }
        }

        /// <summary>
        /// Starts true, so a new item allows selection until something sets it to false.
        /// </summary>
        private bool _isSelectionEnabled = true;
        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            set { Set(() => IsSelectionEnabled, ref _isSelectionEnabled, value); }
        }

        /// <summary>
        /// The LandingQuantity validation rule reads it, and so does the RemainingQuantity
        /// calculation that runs when ReceivedQuantity changes. That calculation uses whatever
        /// LandingQuantity holds at that moment.
        /// </summary>
        public System.Nullable<int> LandingQuantity
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.LandingQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnLandingQuantityChanging(ref value);
                    if (!Object.Equals(Entity.LandingQuantity, value))
                    {
                        Entity.LandingQuantity = value;
                        AddConditionalIsDirty();
                        OnLandingQuantityChanged();
                    }
                    RaisePropertyChanged(() => LandingQuantity);
                }
            }
        }
        /// <summary>
        /// Boxed decimals compare by numeric value, not by scale, so replacing 2.5 with 2.50 is not
        /// a change and nothing is marked dirty.
        /// </summary>
        public System.Nullable<decimal> Weight
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Weight; }
            set
            {
                if (Entity != null)
                {
                    OnWeightChanging(ref value);
                    if (!Object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                        OnWeightChanged();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }
        public System.Nullable<decimal> Volume
        {
            get { return Entity == null ? default(System.Nullable<decimal>) : Entity.Volume; }
            set
            {
                if (Entity != null)
                {
                    OnVolumeChanging(ref value);
                    if (!Object.Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                        OnVolumeChanged();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }
        /// <summary>
        /// The setter stores text as given unless the changing hook rewrites it. A whitespace-only
        /// name is therefore stored, and the ItemName rule then reports it as blank.
        /// </summary>
        public string ItemName
        {
            get { return Entity == null ? default(string) : Entity.ItemName; }
            set
            {
                if (Entity != null)
                {
                    OnItemNameChanging(ref value);
                    if (!Object.Equals(Entity.ItemName, value))
                    {
                        Entity.ItemName = value;
                        AddConditionalIsDirty();
                        OnItemNameChanged();
                    }
                    RaisePropertyChanged(() => ItemName);
                }
            }
        }
        /// <summary>
        /// SelectedLandingReason writes this id when the selection changes. The lookup object
        /// itself is held in a separate field, not derived from this id.
        /// </summary>
        public string MlaIdLandingReason
        {
            get { return Entity == null ? default(string) : Entity.MlaIdLandingReason; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdLandingReasonChanging(ref value);
                    if (!Object.Equals(Entity.MlaIdLandingReason, value))
                    {
                        Entity.MlaIdLandingReason = value;
                        AddConditionalIsDirty();
                        OnMlaIdLandingReasonChanged();
                    }
                    RaisePropertyChanged(() => MlaIdLandingReason);
                }
            }
        }
        public string LandingReason
        {
            get { return Entity == null ? default(string) : Entity.LandingReason; }
            set
            {
                if (Entity != null)
                {
                    OnLandingReasonChanging(ref value);
                    if (!Object.Equals(Entity.LandingReason, value))
                    {
                        Entity.LandingReason = value;
                        AddConditionalIsDirty();
                        OnLandingReasonChanged();
                    }
                    RaisePropertyChanged(() => LandingReason);
                }
            }
        }
        /// <summary>
        /// Three states are possible: true, false and null. Moving from null to false is a real
        /// change, because Object.Equals(null, false) is false.
        /// </summary>
        public System.Nullable<bool> ReturnBackToVessel
        {
            get { return Entity == null ? default(System.Nullable<bool>) : Entity.ReturnBackToVessel; }
            set
            {
                if (Entity != null)
                {
                    OnReturnBackToVesselChanging(ref value);
                    if (!Object.Equals(Entity.ReturnBackToVessel, value))
                    {
                        Entity.ReturnBackToVessel = value;
                        AddConditionalIsDirty();
                        OnReturnBackToVesselChanged();
                    }
                    RaisePropertyChanged(() => ReturnBackToVessel);
                }
            }
        }
        /// <summary>
        /// MlaIdSource is read at construction to fix the source flags, IsInventory and
        /// IsComponent. ValidateLandingQuantity reads it live, so a later change alters which
        /// quantity limits apply while those flags keep their first values.
        /// </summary>
        public string MlaIdSource
        {
            get { return Entity == null ? default(string) : Entity.MlaIdSource; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdSourceChanging(ref value);
                    if (!Object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                        OnMlaIdSourceChanged();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }
        public string SourceId
        {
            get { return Entity == null ? default(string) : Entity.SourceId; }
            set
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!Object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        /// <summary>
        /// Bools are boxed for the comparison and compared by value, so setting true over true is
        /// not a change.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string StatusId
        {
            get { return Entity == null ? default(string) : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string StatusShortCode
        {
            get { return Entity == null ? default(string) : Entity.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnStatusShortCodeChanging(ref value);
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                        OnStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StausDescription
        {
            get { return Entity == null ? default(string) : Entity.StausDescription; }
            set
            {
                if (Entity != null)
                {
                    OnStausDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.StausDescription, value))
                    {
                        Entity.StausDescription = value;
                        AddConditionalIsDirty();
                        OnStausDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StausDescription);
                }
            }
        }
        /// <summary>
        /// The PackageNumber rule rejects only null, so a package number of 0 passes validation.
        /// </summary>
        public System.Nullable<int> PackageNumber
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.PackageNumber; }
            set
            {
                if (Entity != null)
                {
                    OnPackageNumberChanging(ref value);
                    if (!Object.Equals(Entity.PackageNumber, value))
                    {
                        Entity.PackageNumber = value;
                        AddConditionalIsDirty();
                        OnPackageNumberChanged();
                    }
                    RaisePropertyChanged(() => PackageNumber);
                }
            }
        }
        public string SourceDescription
        {
            get { return Entity == null ? default(string) : Entity.SourceDescription; }
            set
            {
                if (Entity != null)
                {
                    OnSourceDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                        OnSourceDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SourceDescription);
                }
            }
        }
        public string OrderLineId
        {
            get { return Entity == null ? default(string) : Entity.OrderLineId; }
            set
            {
                if (Entity != null)
                {
                    OnOrderLineIdChanging(ref value);
                    if (!Object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                        OnOrderLineIdChanged();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }
        public bool IsDangerousGoods
        {
            get { return Entity == null ? default(bool) : Entity.IsDangerousGoods; }
            set
            {
                if (Entity != null)
                {
                    OnIsDangerousGoodsChanging(ref value);
                    if (!Object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                        OnIsDangerousGoodsChanged();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
        /// <summary>
        /// The changed hook for this property is the private OnReceivedQuantityChanged method
        /// below, not a partial stub. Each real change recomputes RemainingQuantity and then calls
        /// the virtual OnReceivedQtyChanged; setting the same value does neither.
        /// </summary>
        public System.Nullable<int> ReceivedQuantity
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.ReceivedQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnReceivedQuantityChanging(ref value);
                    if (!Object.Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;
                        AddConditionalIsDirty();
                        OnReceivedQuantityChanged();
                    }
                    RaisePropertyChanged(() => ReceivedQuantity);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only. Two values that differ only in Kind, local
        /// against UTC with the same ticks, count as no change.
        /// </summary>
        public System.Nullable<DateTime> ReceivedOn
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.ReceivedOn; }
            set
            {
                if (Entity != null)
                {
                    OnReceivedOnChanging(ref value);
                    if (!Object.Equals(Entity.ReceivedOn, value))
                    {
                        Entity.ReceivedOn = value;
                        AddConditionalIsDirty();
                        OnReceivedOnChanged();
                    }
                    RaisePropertyChanged(() => ReceivedOn);
                }
            }
        }
        public string ReceiveStatusId
        {
            get { return Entity == null ? default(string) : Entity.ReceiveStatusId; }
            set
            {
                if (Entity != null)
                {
                    OnReceiveStatusIdChanging(ref value);
                    if (!Object.Equals(Entity.ReceiveStatusId, value))
                    {
                        Entity.ReceiveStatusId = value;
                        AddConditionalIsDirty();
                        OnReceiveStatusIdChanged();
                    }
                    RaisePropertyChanged(() => ReceiveStatusId);
                }
            }
        }
        public string ReceiveStatusShortCode
        {
            get { return Entity == null ? default(string) : Entity.ReceiveStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnReceiveStatusShortCodeChanging(ref value);
                    if (!Object.Equals(Entity.ReceiveStatusShortCode, value))
                    {
                        Entity.ReceiveStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnReceiveStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => ReceiveStatusShortCode);
                }
            }
        }
        public string ReceiveStatus
        {
            get { return Entity == null ? default(string) : Entity.ReceiveStatus; }
            set
            {
                if (Entity != null)
                {
                    OnReceiveStatusChanging(ref value);
                    if (!Object.Equals(Entity.ReceiveStatus, value))
                    {
                        Entity.ReceiveStatus = value;
                        AddConditionalIsDirty();
                        OnReceiveStatusChanged();
                    }
                    RaisePropertyChanged(() => ReceiveStatus);
                }
            }
        }
        public string LfiIdInward
        {
            get { return Entity == null ? default(string) : Entity.LfiIdInward; }
            set
            {
                if (Entity != null)
                {
                    OnLfiIdInwardChanging(ref value);
                    if (!Object.Equals(Entity.LfiIdInward, value))
                    {
                        Entity.LfiIdInward = value;
                        AddConditionalIsDirty();
                        OnLfiIdInwardChanged();
                    }
                    RaisePropertyChanged(() => LfiIdInward);
                }
            }
        }

        public string LandingFormReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.LandingFormReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    OnLandingFormReferenceNumberChanging(ref value);
                    if (!Object.Equals(Entity.LandingFormReferenceNumber, value))
                    {
                        Entity.LandingFormReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnLandingFormReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => LandingFormReferenceNumber);
                }
            }
        }

        public string LandingFormId
        {
            get { return Entity == null ? default(string) : Entity.LandingFormId; }
            set
            {
                if (Entity != null)
                {
                    OnLandingFormIdChanging(ref value);
                    if (!Object.Equals(Entity.LandingFormId, value))
                    {
                        Entity.LandingFormId = value;
                        AddConditionalIsDirty();
                        OnLandingFormIdChanged();
                    }
                    RaisePropertyChanged(() => LandingFormId);
                }
            }
        }

        /// <summary>
        /// Guid values compare by their contents, so a new Guid instance with the same value is not
        /// a change.
        /// </summary>
        public System.Nullable<Guid> RowIdentifier
        {
            get { return Entity == null ? default(System.Nullable<Guid>) : Entity.RowIdentifier; }
            set
            {
                if (Entity != null)
                {
                    OnRowIdentifierChanging(ref value);
                    if (!Object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                        OnRowIdentifierChanged();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }
        /// <summary>
        /// The order navigation passes CoyId along with VesId and OrderNumber, reading all three
        /// when the command runs.
        /// </summary>
        public string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string OrderNumber
        {
            get { return Entity == null ? default(string) : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    OnOrderNumberChanging(ref value);
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    OnMakerReferenceNumberChanging(ref value);
                    if (!Object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnMakerReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get { return Entity == null ? default(string) : Entity.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    OnDrawingPositionChanging(ref value);
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                        OnDrawingPositionChanged();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public string MeasurementUnit
        {
            get { return Entity == null ? default(string) : Entity.MeasurementUnit; }
            set
            {
                if (Entity != null)
                {
                    OnMeasurementUnitChanging(ref value);
                    if (!Object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                        OnMeasurementUnitChanged();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }
        /// <summary>
        /// This is the upper limit for LandingQuantity when the source is DamagedQuantity. When it
        /// is null, the comparison is false, so the limit does not apply.
        /// </summary>
        public System.Nullable<int> DamagedQuantity
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.DamagedQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnDamagedQuantityChanging(ref value);
                    if (!Object.Equals(Entity.DamagedQuantity, value))
                    {
                        Entity.DamagedQuantity = value;
                        AddConditionalIsDirty();
                        OnDamagedQuantityChanged();
                    }
                    RaisePropertyChanged(() => DamagedQuantity);
                }
            }
        }
        public System.Nullable<DateTime> ReceivedDate
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.ReceivedDate; }
            set
            {
                if (Entity != null)
                {
                    OnReceivedDateChanging(ref value);
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                        OnReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
        /// <summary>
        /// A non-blank PtrId makes the callout visible at construction. Both navigation commands
        /// pass the current PtrId.
        /// </summary>
        public string PtrId
        {
            get { return Entity == null ? default(string) : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity == null ? default(string) : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string SupplierName
        {
            get { return Entity == null ? default(string) : Entity.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    OnSupplierNameChanging(ref value);
                    if (!Object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                        OnSupplierNameChanged();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// A non-blank VivId makes the callout visible and is required for IsInventory; both are
        /// settled at construction. ViewDetail reads VivId when it runs and opens the spare editor
        /// whenever VivId is non-blank.
        /// </summary>
        public string VivId
        {
            get { return Entity == null ? default(string) : Entity.VivId; }
            set
            {
                if (Entity != null)
                {
                    OnVivIdChanging(ref value);
                    if (!Object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                        OnVivIdChanged();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public string PgrId
        {
            get { return Entity == null ? default(string) : Entity.PgrId; }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        /// <summary>
        /// This value is stored on the entity separately from IsIncorrectItemSource, which comes
        /// from MlaIdSource. The setter does not touch that flag.
        /// </summary>
        public bool IsIncorrectItem
        {
            get { return Entity == null ? default(bool) : Entity.IsIncorrectItem; }
            set
            {
                if (Entity != null)
                {
                    OnIsIncorrectItemChanging(ref value);
                    if (!Object.Equals(Entity.IsIncorrectItem, value))
                    {
                        Entity.IsIncorrectItem = value;
                        AddConditionalIsDirty();
                        OnIsIncorrectItemChanged();
                    }
                    RaisePropertyChanged(() => IsIncorrectItem);
                }
            }
        }
        public string Location
        {
            get { return Entity == null ? default(string) : Entity.Location; }
            set
            {
                if (Entity != null)
                {
                    OnLocationChanging(ref value);
                    if (!Object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                        OnLocationChanged();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        public string Condition
        {
            get { return Entity == null ? default(string) : Entity.Condition; }
            set
            {
                if (Entity != null)
                {
                    OnConditionChanging(ref value);
                    if (!Object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                        OnConditionChanged();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }
        /// <summary>
        /// This is the upper limit for LandingQuantity when the source is Spares, SerialNumber or
        /// IncorrectItemReceived. A null value makes every comparison against it false, so the
        /// limit is skipped.
        /// </summary>
        public System.Nullable<int> AvailableStock
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.AvailableStock; }
            set
            {
                if (Entity != null)
                {
                    OnAvailableStockChanging(ref value);
                    if (!Object.Equals(Entity.AvailableStock, value))
                    {
                        Entity.AvailableStock = value;
                        AddConditionalIsDirty();
                        OnAvailableStockChanged();
                    }
                    RaisePropertyChanged(() => AvailableStock);
                }
            }
        }
        public string LocationId
        {
            get { return Entity == null ? default(string) : Entity.LocationId; }
            set
            {
                if (Entity != null)
                {
                    OnLocationIdChanging(ref value);
                    if (!Object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                        OnLocationIdChanged();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }
        public string ConditionId
        {
            get { return Entity == null ? default(string) : Entity.ConditionId; }
            set
            {
                if (Entity != null)
                {
                    OnConditionIdChanging(ref value);
                    if (!Object.Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                        OnConditionIdChanged();
                    }
                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }
        public string MlaIdAdjustmentReason
        {
            get { return Entity == null ? default(string) : Entity.MlaIdAdjustmentReason; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdAdjustmentReasonChanging(ref value);
                    if (!Object.Equals(Entity.MlaIdAdjustmentReason, value))
                    {
                        Entity.MlaIdAdjustmentReason = value;
                        AddConditionalIsDirty();
                        OnMlaIdAdjustmentReasonChanged();
                    }
                    RaisePropertyChanged(() => MlaIdAdjustmentReason);
                }
            }
        }
        public string AdjustmentRemark
        {
            get { return Entity == null ? default(string) : Entity.AdjustmentRemark; }
            set
            {
                if (Entity != null)
                {
                    OnAdjustmentRemarkChanging(ref value);
                    if (!Object.Equals(Entity.AdjustmentRemark, value))
                    {
                        Entity.AdjustmentRemark = value;
                        AddConditionalIsDirty();
                        OnAdjustmentRemarkChanged();
                    }
                    RaisePropertyChanged(() => AdjustmentRemark);
                }
            }
        }
        /// <summary>
        /// Only the IncorrectItemReceived source checks LandingQuantity against this value, alone
        /// or together with AvailableStock.
        /// </summary>
        public System.Nullable<int> OrderReceivedQuantity
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.OrderReceivedQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnOrderReceivedQuantityChanging(ref value);
                    if (!Object.Equals(Entity.OrderReceivedQuantity, value))
                    {
                        Entity.OrderReceivedQuantity = value;
                        AddConditionalIsDirty();
                        OnOrderReceivedQuantityChanged();
                    }
                    RaisePropertyChanged(() => OrderReceivedQuantity);
                }
            }
        }
        public string SsnId
        {
            get { return Entity == null ? default(string) : Entity.SsnId; }
            set
            {
                if (Entity != null)
                {
                    OnSsnIdChanging(ref value);
                    if (!Object.Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                        OnSsnIdChanged();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }
        public string SerialNumber
        {
            get { return Entity == null ? default(string) : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    OnSerialNumberChanging(ref value);
                    if (!Object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                        OnSerialNumberChanged();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        public string PlateSheetNumber
        {
            get { return Entity == null ? default(string) : Entity.PlateSheetNumber; }
            set
            {
                if (Entity != null)
                {
                    OnPlateSheetNumberChanging(ref value);
                    if (!Object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                        OnPlateSheetNumberChanged();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public string MlaIdLandingBasketSource
        {
            get { return Entity == null ? default(string) : Entity.MlaIdLandingBasketSource; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdLandingBasketSourceChanging(ref value);
                    if (!Object.Equals(Entity.MlaIdLandingBasketSource, value))
                    {
                        Entity.MlaIdLandingBasketSource = value;
                        AddConditionalIsDirty();
                        OnMlaIdLandingBasketSourceChanged();
                    }
                    RaisePropertyChanged(() => MlaIdLandingBasketSource);
                }
            }
        }
        public string LandingBasketSourceId
        {
            get { return Entity == null ? default(string) : Entity.LandingBasketSourceId; }
            set
            {
                if (Entity != null)
                {
                    OnLandingBasketSourceIdChanging(ref value);
                    if (!Object.Equals(Entity.LandingBasketSourceId, value))
                    {
                        Entity.LandingBasketSourceId = value;
                        AddConditionalIsDirty();
                        OnLandingBasketSourceIdChanged();
                    }
                    RaisePropertyChanged(() => LandingBasketSourceId);
                }
            }
        }
        public string MlaIdLandingBasketReason
        {
            get { return Entity == null ? default(string) : Entity.MlaIdLandingBasketReason; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdLandingBasketReasonChanging(ref value);
                    if (!Object.Equals(Entity.MlaIdLandingBasketReason, value))
                    {
                        Entity.MlaIdLandingBasketReason = value;
                        AddConditionalIsDirty();
                        OnMlaIdLandingBasketReasonChanged();
                    }
                    RaisePropertyChanged(() => MlaIdLandingBasketReason);
                }
            }
        }
        /// <summary>
        /// The ReceivedQuantity change path normally writes this. A direct set is stored as given
        /// and is replaced by the next real ReceivedQuantity change.
        /// </summary>
        public System.Nullable<int> RemainingQuantity
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.RemainingQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnRemainingQuantityChanging(ref value);
                    if (!Object.Equals(Entity.RemainingQuantity, value))
                    {
                        Entity.RemainingQuantity = value;
                        AddConditionalIsDirty();
                        OnRemainingQuantityChanged();
                    }
                    RaisePropertyChanged(() => RemainingQuantity);
                }
            }
        }
        public System.Nullable<int> ScrappedQuantity
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.ScrappedQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnScrappedQuantityChanging(ref value);
                    if (!Object.Equals(Entity.ScrappedQuantity, value))
                    {
                        Entity.ScrappedQuantity = value;
                        AddConditionalIsDirty();
                        OnScrappedQuantityChanged();
                    }
                    RaisePropertyChanged(() => ScrappedQuantity);
                }
            }
        }
        public string ItemType
        {
            get { return Entity == null ? default(string) : Entity.ItemType; }
            set
            {
                if (Entity != null)
                {
                    OnItemTypeChanging(ref value);
                    if (!Object.Equals(Entity.ItemType, value))
                    {
                        Entity.ItemType = value;
                        AddConditionalIsDirty();
                        OnItemTypeChanged();
                    }
                    RaisePropertyChanged(() => ItemType);
                }
            }
        }
        public string ComponentPosition
        {
            get { return Entity == null ? default(string) : Entity.ComponentPosition; }
            set
            {
                if (Entity != null)
                {
                    OnComponentPositionChanging(ref value);
                    if (!Object.Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                        OnComponentPositionChanged();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }
        public string ComponentMaker
        {
            get { return Entity == null ? default(string) : Entity.ComponentMaker; }
            set
            {
                if (Entity != null)
                {
                    OnComponentMakerChanging(ref value);
                    if (!Object.Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                        OnComponentMakerChanged();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }
        public string ComponentModel
        {
            get { return Entity == null ? default(string) : Entity.ComponentModel; }
            set
            {
                if (Entity != null)
                {
                    OnComponentModelChanging(ref value);
                    if (!Object.Equals(Entity.ComponentModel, value))
                    {
                        Entity.ComponentModel = value;
                        AddConditionalIsDirty();
                        OnComponentModelChanged();
                    }
                    RaisePropertyChanged(() => ComponentModel);
                }
            }
        }
        public System.Nullable<DateTime> ComponentWarrantyDate
        {
            get { return Entity == null ? default(System.Nullable<DateTime>) : Entity.ComponentWarrantyDate; }
            set
            {
                if (Entity != null)
                {
                    OnComponentWarrantyDateChanging(ref value);
                    if (!Object.Equals(Entity.ComponentWarrantyDate, value))
                    {
                        Entity.ComponentWarrantyDate = value;
                        AddConditionalIsDirty();
                        OnComponentWarrantyDateChanged();
                    }
                    RaisePropertyChanged(() => ComponentWarrantyDate);
                }
            }
        }
        public string ComponentClassCode
        {
            get { return Entity == null ? default(string) : Entity.ComponentClassCode; }
            set
            {
                if (Entity != null)
                {
                    OnComponentClassCodeChanging(ref value);
                    if (!Object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                        OnComponentClassCodeChanged();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
        public bool IsComponentActive
        {
            get { return Entity == null ? default(bool) : Entity.IsComponentActive; }
            set
            {
                if (Entity != null)
                {
                    OnIsComponentActiveChanging(ref value);
                    if (!Object.Equals(Entity.IsComponentActive, value))
                    {
                        Entity.IsComponentActive = value;
                        AddConditionalIsDirty();
                        OnIsComponentActiveChanged();
                    }
                    RaisePropertyChanged(() => IsComponentActive);
                }
            }
        }
        public bool IsReplacementComponent
        {
            get { return Entity == null ? default(bool) : Entity.IsReplacementComponent; }
            set
            {
                if (Entity != null)
                {
                    OnIsReplacementComponentChanging(ref value);
                    if (!Object.Equals(Entity.IsReplacementComponent, value))
                    {
                        Entity.IsReplacementComponent = value;
                        AddConditionalIsDirty();
                        OnIsReplacementComponentChanged();
                    }
                    RaisePropertyChanged(() => IsReplacementComponent);
                }
            }
        }
        public string ReplacementRemarks
        {
            get { return Entity == null ? default(string) : Entity.ReplacementRemarks; }
            set
            {
                if (Entity != null)
                {
                    OnReplacementRemarksChanging(ref value);
                    if (!Object.Equals(Entity.ReplacementRemarks, value))
                    {
                        Entity.ReplacementRemarks = value;
                        AddConditionalIsDirty();
                        OnReplacementRemarksChanged();
                    }
                    RaisePropertyChanged(() => ReplacementRemarks);
                }
            }
        }
        public string SupplierId
        {
            get { return Entity == null ? default(string) : Entity.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    OnSupplierIdChanging(ref value);
                    if (!Object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                        OnSupplierIdChanged();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Two routes write this field. The setter calls OnIsSelectedChanged only on a real change,
        /// while SetIsSelected writes the field and raises the notification without that hook.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Read-only. It is assigned only in OnInitialised.
        /// </summary>
        private bool _isNewLandingItemSource;
        /// <summary>
        /// Set by comparing MlaIdSource with the NewLandingItem key. Unlike the other four source
        /// flags, it plays no part in the IsInventory test.
        /// </summary>
        public bool IsNewLandingItemSource
        {
            get { return _isNewLandingItemSource; }
        }

        private bool _isIncorrectItemSource;
        /// <summary>
        /// Its source also gets the separate stock and received-quantity checks in
        /// ValidateLandingQuantity, which compares MlaIdSource itself rather than reading this
        /// flag.
        /// </summary>
        public bool IsIncorrectItemSource
        {
            get { return _isIncorrectItemSource; }
        }

        /// <summary>
        /// ValidateLandingQuantity compares MlaIdSource with the DamagedQuantity key directly
        /// instead of reading this flag. The two can disagree once MlaIdSource changes after
        /// construction.
        /// </summary>
        private bool _isDamagedGoodSource;
        public bool IsDamagedGoodSource
        {
            get { return _isDamagedGoodSource; }
        }

        /// <summary>
        /// This flag, together with the serial-number, incorrect-item and damaged-good flags,
        /// decides whether IsInventory can be true.
        /// </summary>
        private bool _isSpareSource;
        public bool IsSpareSource
        {
            get { return _isSpareSource; }
        }

        /// <summary>
        /// Counts toward IsInventory. ValidateLandingQuantity applies the available-stock limit to
        /// this source just as it does for Spares.
        /// </summary>
        private bool _isSerialNumberSource;
        public bool IsSerialNumberSource
        {
            get { return _isSerialNumberSource; }
        }

        /// <summary>
        /// Computed in OnInitialised: for example, a Spares source with VivId V1 gives true, the
        /// same source with a blank VivId gives false, and a Components source gives false whatever
        /// VivId holds. The public setter allows an override later.
        /// </summary>
        private bool _isInventory;
        public bool IsInventory
        {
            get { return _isInventory; }
            set { Set(() => IsInventory, ref _isInventory, value); }
        }

        /// <summary>
        /// The command is built without a can-execute predicate, so it is always enabled.
        /// </summary>
        private RelayCommand _viewOrderCommand;
        public RelayCommand ViewOrderCommand
        {
            // Created on first use. This also means it is created again after Cleanup.
            get { return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder)); }
        }

        /// <summary>
        /// Same lazy pattern. ViewDetail decides when it runs whether anything opens, so the
        /// command stays enabled even when it does nothing.
        /// </summary>
        private RelayCommand _viewDetailCommand;
        public RelayCommand ViewDetailCommand
        {
            get { return _viewDetailCommand ?? (_viewDetailCommand = new RelayCommand(ViewDetail)); }
        }

        /// <summary>
        /// These are public delegate fields, not events. Any holder can assign them, a plain
        /// assignment overwrites an earlier callback, and += combines callbacks.
        /// RaiseExternalChanges invokes this one.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// RaiseSelectionChanged invokes this callback, and Cleanup sets it back to null along with
        /// ExternalChanges.
        /// </summary>
        public Action SelectionChanged;
        #endregion

        #region Ctor

        /// <summary>
        /// Wraps an existing entity. The base receives false here, and OnCreated is not called.
        /// </summary>
        public LandingFormItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
    : base(entity, context, false, isStartMarkingDirty)
        {
            // The base constructor has already run, so the getters that OnInitialised uses read
            // the values of the wrapped entity.
            OnInitialised();
        }
        /// <summary>
        /// Builds a new, empty entity. The base receives true, and OnCreated runs before the shared
        /// initialisation.
        /// </summary>
        public LandingFormItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
    : base(new LandingFormItemDetail(), context, true, isStartMarkingDirty)
        {
            // Any values OnCreated places on the new entity, such as a source id, are in place
            // before OnInitialised derives the flags from them.
            OnCreated();
            OnInitialised();
        }
        #endregion
        #region Methods
        /// <summary>
        /// With a null entity, MlaIdSource, VivId and PtrId all read as null, so IsCallOutVisible
        /// and IsInventory come out false.
        /// </summary>
        private void OnInitialised()
        {
            // The source flags are worked out once, from MlaIdSource at construction. They have no
            // setters, so a later change of MlaIdSource does not update them.
            _isNewLandingItemSource = MlaIdSource == LandingItemSource.NewLandingItem.GetKeyValue();
            // Each flag is assigned to its field and then announced, because a property without a
            // setter has no other way to notify bindings.
            RaisePropertyChanged(() => IsNewLandingItemSource);
            _isIncorrectItemSource = MlaIdSource == LandingItemSource.IncorrectItemReceived.GetKeyValue();
            RaisePropertyChanged(() => IsIncorrectItemSource);
            _isDamagedGoodSource = MlaIdSource == LandingItemSource.DamagedQuantity.GetKeyValue();
            RaisePropertyChanged(() => IsDamagedGoodSource);
            _isSpareSource = MlaIdSource == LandingItemSource.Spares.GetKeyValue();
            RaisePropertyChanged(() => IsSpareSource);
            _isSerialNumberSource = MlaIdSource == LandingItemSource.SerialNumber.GetKeyValue();
            RaisePropertyChanged(() => IsNewLandingItemSource);

            // The callout shows when the item is linked to a spare (VivId) or has a PtrId.
            IsCallOutVisible = !string.IsNullOrWhiteSpace(VivId) || !string.IsNullOrWhiteSpace(PtrId);
            // An inventory item must come from a stock-type source and must also carry a VivId.
            IsInventory = (_isSpareSource || _isSerialNumberSource || _isIncorrectItemSource || _isDamagedGoodSource)
                            && !string.IsNullOrWhiteSpace(VivId);
            // IsComponent compares MlaIdSource directly rather than reading a stored source flag,
            // and it has a public setter, unlike the five source flags.
            IsComponent = MlaIdSource == LandingItemSource.Components.GetKeyValue();
            // Validations are registered after the flags are set and before the item hook runs, so
            // the hook sees both.
            CreateValidations();
            OnItemInitialised();
        }

        /// <summary>
        /// The ReceivedQuantity setter calls this only after the entity holds the new value, so the
        /// subtraction reads the updated ReceivedQuantity.
        /// </summary>
        private void OnReceivedQuantityChanged()
        {
            // Remaining is landed minus received, e.g. landed 10 and received 4 gives 6. It is
            // null when nothing is received, and also when LandingQuantity is null, because
            // nullable subtraction yields null. Setting it goes through its own setter, so it can
            // mark the entity dirty.
            RemainingQuantity = ReceivedQuantity == null ? default(int?) :
                    (LandingQuantity - ReceivedQuantity);
            // The virtual hook runs after RemainingQuantity is updated, so an override sees both
            // quantities in their new state.
            OnReceivedQtyChanged();
        }

        /// <summary>
        /// Each rule pairs a property with a function that returns an error text, or string.Empty
        /// when the value passes. The method is virtual, so an override that does not call the base
        /// version drops all four rules.
        /// </summary>
        protected virtual void CreateValidations()
        {
            // IsNullOrWhiteSpace rejects null, empty and whitespace-only names, for example three
            // spaces.
            AddPropertyValidation(() => ItemName,
                                        () =>
                                        {
                                            if (string.IsNullOrWhiteSpace(ItemName))
                                            {
                                                return "Item name cannot be blank.";
                                            }
                                            return string.Empty;
                                        });

            // A blank quantity is reported before the source-specific limits are checked.
            AddPropertyValidation(() => LandingQuantity,
                                        () =>
                                        {
                                            if (LandingQuantity == null)
                                            {
                                                return "Landed qty. cannot be blank.";
                                            }
                                            // ValidateLandingQuantity would let a null pass,
                                            // because every nullable comparison with null is
                                            // false, so the blank check has to stay in front of
                                            // it.
                                            return ValidateLandingQuantity();
                                        });

            AddPropertyValidation(() => PackageNumber,
                                        () =>
                                        {
                                            if (PackageNumber == null)
                                            {
                                                return "Package no. cannot be blank.";
                                            }
                                            return string.Empty;
                                        });

            // This rule checks the view-side selection, not MlaIdLandingReason on the entity. An
            // item whose entity already holds a reason id still fails until SelectedLandingReason
            // is set, for example through SetLandingReason.
            AddPropertyValidation(() => SelectedLandingReason,
                                        () =>
                                        {
                                            if (SelectedLandingReason == null)
                                            {
                                                return "Reason for landing cannot be blank.";
                                            }
                                            return string.Empty;
                                        });
        }

        /// <summary>
        /// A null reason clears both the id and the name on the entity.
        /// </summary>
        private void OnSelectedLandingReasonChanged()
        {
            // The null-conditional operator turns a null selection into null for both fields. The
            // id is written before the name, so each setter's hooks and dirty marking run in that
            // order.
            MlaIdLandingReason = SelectedLandingReason?.AttributeId;
            LandingReason = SelectedLandingReason?.AttributeName;
        }

        /// <summary>
        /// Sets the field directly and so skips the setter. MlaIdLandingReason and LandingReason
        /// are not rewritten, and the entity is not marked dirty. A null argument is ignored, so
        /// the current selection stays.
        /// </summary>
        public void SetLandingReason(MaintenanceAttributeLookup selectedLandingReason)
        {
            if (selectedLandingReason != null)
            {
                _selectedLandingReason = selectedLandingReason;
                // The field is assigned before the notification so handlers that read
                // SelectedLandingReason see the new lookup. Since Set is not used here, the
                // notification fires even for the lookup already selected.
                RaisePropertyChanged(() => SelectedLandingReason);
            }
        }

        /// <summary>
        /// The callback is optional, and nothing happens when none is assigned.
        /// </summary>
        protected void RaiseExternalChanges()
        {
            // Protected, so derived classes decide when outside listeners hear about changes.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// The callback takes no arguments, so a listener must read IsSelected itself to learn the
        /// new state.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private void ViewOrder()
        {
            // The callout is closed before navigating away.
            IsCalloutOpen = false;
            // VesId, OrderNumber, CoyId, ID, PtrId and PgrId are read when the command runs, so
            // edits made after construction are used. Most of these arguments are plain strings,
            // so the order must match the navigation method's parameters; a swap would still
            // compile.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesId, OrderNumber, CoyId, ID, PtrId, PgrId);
        }

        private void ViewDetail()
        {
            // The menu item carries the vessel id with the OrderItem type, and both editor
            // branches below receive it.
            var menuItem = new UserMenuItem()
            {
                Identifier = VesId,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.OrderItem
            };

            // A spare link takes precedence over the component flag. When neither applies, nothing
            // opens.
            if (!string.IsNullOrWhiteSpace(VivId))
            {
                // Opens the spare editor for the current VivId, with the current PtrId.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, menuItem, VivId,
                                                                                                PtrId, null, true);
            }
            else if (IsComponent)
            {
                // Reached only when VivId is blank and IsComponent is true. For example, a
                // Components-source item with an empty VivId opens the component editor with ID,
                // PgrId and PtrId.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, PgrId, PtrId, null, menuItem,
                                                                                                null, true);
            }
        }
        #endregion
        #region Locals

        /// <summary>
        /// Only the first failing rule is reported, so the order of these checks decides the
        /// message. Nullable comparisons with a null on either side are false, so a missing
        /// DamagedQuantity, AvailableStock or OrderReceivedQuantity lets that rule pass.
        /// </summary>
        private string ValidateLandingQuantity()
        {
            // Zero is checked first, so a zero quantity gets this message whatever the source.
            if (LandingQuantity == 0)
            {
                return "Landing qty. should be greater than zero.";
            }
            else if (MlaIdSource == LandingItemSource.DamagedQuantity.GetKeyValue() && LandingQuantity > DamagedQuantity)
            {
                // For example, landed 4 against damaged 3 fails here, while landed 3 against
                // damaged 3 passes because equal values are allowed.
                return "Landing qty. should be less than or equal to damaged quantity.";
            }
            else if ((MlaIdSource == LandingItemSource.Spares.GetKeyValue() || MlaIdSource == LandingItemSource.SerialNumber.GetKeyValue()) 
                && LandingQuantity > AvailableStock)
            {
                // Spares and SerialNumber share this limit: landed 7 with stock 7 passes, and
                // landed 8 with stock 7 fails.
                return "Landing qty. should be less than or equal to available stock.";
            }
            else if (MlaIdSource == LandingItemSource.IncorrectItemReceived.GetKeyValue()
                && (LandingQuantity > AvailableStock && LandingQuantity > OrderReceivedQuantity))
            {
                // The IncorrectItemReceived checks go from the widest message down. Landed 8,
                // stock 5 and received 6 exceed both limits and stop here.
                return "Landing qty. should be less than or equal to available stock and received incorrect quantity.";
            }
            else if (MlaIdSource == LandingItemSource.IncorrectItemReceived.GetKeyValue()
                && (LandingQuantity > AvailableStock))
            {
                // Reached when only the stock limit is exceeded, for example landed 6, stock 5 and
                // received 10.
                return "Landing qty. should be less than or equal to available stock.";
            }
            else if (MlaIdSource == LandingItemSource.IncorrectItemReceived.GetKeyValue()
                && (LandingQuantity > OrderReceivedQuantity))
            {
                // Reached when only the received limit is exceeded, for example landed 6, stock 10
                // and received 5. With stock null and received 5, landed 8 also ends here, because
                // the null comparisons in the two earlier branches are false.
                return "Landing qty. should be less than or equal to received incorrect quantity.";
            }
            else
            {
                // Sources other than the four checked above reach this branch once the quantity is
                // non-null and non-zero. Checked sources whose limits hold reach it too.
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the field directly, so OnIsSelectedChanged is not called.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            _isSelected = isSelected;
            // Raised every time, even when the field already held the same value.
            RaisePropertyChanged(() => IsSelected);
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// Drops the callbacks and commands so owners of this item are no longer referenced. The
        /// commands are recreated lazily if they are read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedLandingReason != null)
            {
                // Cleared through the field, so OnSelectedLandingReasonChanged does not run and
                // MlaIdLandingReason and LandingReason stay on the entity.
                _selectedLandingReason = null;
            }

            // With the delegates set to null, RaiseExternalChanges and RaiseSelectionChanged do
            // nothing afterwards.
            ExternalChanges = null;
            SelectionChanged = null;
            _viewOrderCommand = null;
            _viewDetailCommand = null;

            // The base call comes last, so this object's own references are released before the
            // base cleanup runs.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Each pair is a changing hook, which may rewrite the incoming value through its ref
        /// parameter, and a changed hook, which runs after the entity is updated. Under C# rules, a
        /// partial method with no implementing declaration is removed together with every call to
        /// it.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnLfiIdChanging(ref string value);
        partial void OnLfiIdChanged();
        partial void OnLfdIdChanging(ref string value);
        partial void OnLfdIdChanged();
        partial void OnPilIdChanging(ref string value);
        partial void OnPilIdChanged();
        partial void OnLandingQuantityChanging(ref System.Nullable<int> value);
        partial void OnLandingQuantityChanged();
        partial void OnWeightChanging(ref System.Nullable<decimal> value);
        partial void OnWeightChanged();
        partial void OnVolumeChanging(ref System.Nullable<decimal> value);
        partial void OnVolumeChanged();
        partial void OnItemNameChanging(ref string value);
        partial void OnItemNameChanged();
        partial void OnMlaIdLandingReasonChanging(ref string value);
        partial void OnMlaIdLandingReasonChanged();
        partial void OnLandingReasonChanging(ref string value);
        partial void OnLandingReasonChanged();
        partial void OnReturnBackToVesselChanging(ref System.Nullable<bool> value);
        partial void OnReturnBackToVesselChanged();
        partial void OnMlaIdSourceChanging(ref string value);
        partial void OnMlaIdSourceChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();
        partial void OnStausDescriptionChanging(ref string value);
        partial void OnStausDescriptionChanged();
        partial void OnPackageNumberChanging(ref System.Nullable<int> value);
        partial void OnPackageNumberChanged();
        partial void OnSourceDescriptionChanging(ref string value);
        partial void OnSourceDescriptionChanged();
        partial void OnOrderLineIdChanging(ref string value);
        partial void OnOrderLineIdChanged();
        partial void OnIsDangerousGoodsChanging(ref bool value);
        partial void OnIsDangerousGoodsChanged();
        /// <summary>
        /// ReceivedQuantity has only a changing hook among these declarations. Its changed hook is
        /// the ordinary private method that recomputes RemainingQuantity.
        /// </summary>
        partial void OnReceivedQuantityChanging(ref System.Nullable<int> value);
        partial void OnReceivedOnChanging(ref System.Nullable<DateTime> value);
        partial void OnReceivedOnChanged();
        partial void OnReceiveStatusIdChanging(ref string value);
        partial void OnReceiveStatusIdChanged();
        partial void OnReceiveStatusShortCodeChanging(ref string value);
        partial void OnReceiveStatusShortCodeChanged();
        partial void OnReceiveStatusChanging(ref string value);
        partial void OnReceiveStatusChanged();
        partial void OnLfiIdInwardChanging(ref string value);
        partial void OnLfiIdInwardChanged();
        partial void OnLandingFormReferenceNumberChanging(ref string value);
        partial void OnLandingFormReferenceNumberChanged();
        partial void OnLandingFormIdChanging(ref string value);
        partial void OnLandingFormIdChanged();
        partial void OnRowIdentifierChanging(ref System.Nullable<Guid> value);
        partial void OnRowIdentifierChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        partial void OnMakerReferenceNumberChanging(ref string value);
        partial void OnMakerReferenceNumberChanged();
        partial void OnDrawingPositionChanging(ref string value);
        partial void OnDrawingPositionChanged();
        partial void OnMeasurementUnitChanging(ref string value);
        partial void OnMeasurementUnitChanged();
        partial void OnDamagedQuantityChanging(ref System.Nullable<int> value);
        partial void OnDamagedQuantityChanged();
        partial void OnReceivedDateChanging(ref System.Nullable<DateTime> value);
        partial void OnReceivedDateChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnSupplierNameChanging(ref string value);
        partial void OnSupplierNameChanged();
        partial void OnVivIdChanging(ref string value);
        partial void OnVivIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnIsIncorrectItemChanging(ref bool value);
        partial void OnIsIncorrectItemChanged();
        partial void OnLocationChanging(ref string value);
        partial void OnLocationChanged();
        partial void OnConditionChanging(ref string value);
        partial void OnConditionChanged();
        partial void OnAvailableStockChanging(ref System.Nullable<int> value);
        partial void OnAvailableStockChanged();
        partial void OnLocationIdChanging(ref string value);
        partial void OnLocationIdChanged();
        partial void OnConditionIdChanging(ref string value);
        partial void OnConditionIdChanged();
        partial void OnMlaIdAdjustmentReasonChanging(ref string value);
        partial void OnMlaIdAdjustmentReasonChanged();
        partial void OnAdjustmentRemarkChanging(ref string value);
        partial void OnAdjustmentRemarkChanged();
        partial void OnOrderReceivedQuantityChanging(ref System.Nullable<int> value);
        partial void OnOrderReceivedQuantityChanged();
        partial void OnSsnIdChanging(ref string value);
        partial void OnSsnIdChanged();
        partial void OnSerialNumberChanging(ref string value);
        partial void OnSerialNumberChanged();
        partial void OnPlateSheetNumberChanging(ref string value);
        partial void OnPlateSheetNumberChanged();
        partial void OnMlaIdLandingBasketSourceChanging(ref string value);
        partial void OnMlaIdLandingBasketSourceChanged();
        partial void OnLandingBasketSourceIdChanging(ref string value);
        partial void OnLandingBasketSourceIdChanged();
        partial void OnMlaIdLandingBasketReasonChanging(ref string value);
        partial void OnMlaIdLandingBasketReasonChanged();
        partial void OnRemainingQuantityChanging(ref System.Nullable<int> value);
        partial void OnRemainingQuantityChanged();
        partial void OnScrappedQuantityChanging(ref System.Nullable<int> value);
        partial void OnScrappedQuantityChanged();
        partial void OnItemTypeChanging(ref string value);
        partial void OnItemTypeChanged();
        partial void OnComponentPositionChanging(ref string value);
        partial void OnComponentPositionChanged();
        partial void OnComponentMakerChanging(ref string value);
        partial void OnComponentMakerChanged();
        partial void OnComponentModelChanging(ref string value);
        partial void OnComponentModelChanged();
        partial void OnComponentWarrantyDateChanging(ref System.Nullable<DateTime> value);
        partial void OnComponentWarrantyDateChanged();
        partial void OnComponentClassCodeChanging(ref string value);
        partial void OnComponentClassCodeChanged();
        partial void OnIsComponentActiveChanging(ref bool value);
        partial void OnIsComponentActiveChanged();
        partial void OnIsReplacementComponentChanging(ref bool value);
        partial void OnIsReplacementComponentChanged();
        partial void OnReplacementRemarksChanging(ref string value);
        partial void OnReplacementRemarksChanged();
        partial void OnSupplierIdChanging(ref string value);
        partial void OnSupplierIdChanged();
        /// <summary>
        /// This virtual hook is empty by default. It runs after each real ReceivedQuantity change,
        /// once RemainingQuantity has been updated.
        /// </summary>
        protected virtual void OnReceivedQtyChanged() { }
        /// <summary>
        /// This virtual hook is empty by default. It runs last in OnInitialised, after the flags
        /// are set and the validation rules are registered.
        /// </summary>
        protected virtual void OnItemInitialised() { }
    }
}
