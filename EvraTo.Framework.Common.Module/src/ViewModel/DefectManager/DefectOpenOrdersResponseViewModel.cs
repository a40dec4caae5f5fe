/*
 * Wraps a DefectOpenOrdersResponse entity as a bindable row that pairs a defect with its open
 * purchase order, exposing the entity's fields as change-notifying properties next to a few values
 * kept only on the view model. Each entity-backed setter passes the value through a Changing hook,
 * writes it to Entity, marks the record dirty on a real change, runs a Changed hook and raises
 * PropertyChanged. The constructor that creates its own entity calls OnInitialised, which reads
 * OrdStatus, the CoC and flag status keys and the risk fields once to set Status, the KPIs, the
 * tooltips and MaxRiskColor, and then builds the port callout. Lazily created RelayCommands open
 * vessel, incident, defect, order, hotel defect and VOI rating screens through
 * VMService.ModuleNavigationService, and three of them do nothing when a needed id is blank.
 * Cleanup drops the cached commands and the callout before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectOpenOrdersResponseViewModel : BaseEntityWrapper<DefectOpenOrdersResponse>
    {
        #region Generated Properties
        /// <summary>
        /// Backing fields for state held on the view model itself rather than on Entity, so none of
        /// these values is written into the wrapped DefectOpenOrdersResponse by this class.
        /// </summary>
        private string _technicalOffice;
        /// <summary>
        /// Holds the enum parsed from OrdStatus in OnInitialised; when OrdStatus is blank, no parse
        /// happens and the field keeps the enum's default value.
        /// </summary>
        private PurchaseOrderStatus _status;
        private string _orderNumber;
        /// <summary>
        /// Created by InitialisePortCallout and released in Cleanup; both of them test this field
        /// for null to decide whether a callout already exists.
        /// </summary>
        private CommonPortCallHeaderCallout _portCallout;
        /// <summary>
        /// Written only inside OnInitialised's CoC branch; the IsCocRequired property exposes it
        /// without a setter.
        /// </summary>
        private bool _isCocRequired;
        private KPI _cocStatusKPI;
        private string _cocStatusTooltip;
        private string _flagStatusTooltip;
        private KPI _flagStatusKPI;
        private KPI _maxRiskColor;
        /// <summary>
        /// Bound like the entity fields but stored only in _technicalOffice; OnInitialised, the
        /// commands and Cleanup neither read nor reset it.
        /// </summary>
        public string TechnicalOffice
        {
            get { return _technicalOffice; }
            // Set compares the new value with the current field and raises PropertyChanged only
            // when they differ, so assigning the same text again is silent.
            set { this.Set(() => TechnicalOffice, ref _technicalOffice, value); }
        }

        /// <summary>
        /// OrderStatusColor does not read this property; it works from the raw OrdStatus and
        /// OrdPriority strings, so Status and the colour can disagree once OrdStatus is changed
        /// after construction.
        /// </summary>
        public PurchaseOrderStatus Status
        {
            get { return _status; }
            set { this.Set(() => Status, ref _status, value); }
        }

        /// <summary>
        /// Severity Color based on OrdStatus and OrdPriority
        /// </summary>
        public KPI OrderStatusColor
        {
            // This value is computed on every read and has no setter or notification of its own. A
            // binding sees a new colour only if something raises a change for OrderStatusColor.
            get
            {
                //Default -Green
                if (OrdStatus != null)
                {
                    //Handle Urgent
                    if (OrdPriority != null && OrdPriority == EnumsHelper.GetKeyValue(PurchaseOrderPriority.Urgent))
                    {
                        // An urgent priority wins over any status value; it only applies when
                        // OrdStatus is non-null.
                        return KPI.ExceededThreshold;
                    }

                    // Any non-null OrdStatus that is not urgent shows Good, whatever the actual
                    // status is.
                    return KPI.Good;
                }
                else
                {
                    //No status- Grey
                    return KPI.None;
                }
            }
        }
        /// <summary>
        /// Separate from the entity-backed OrdNumber. NavigateOrderDetails uses OrdNumber, so
        /// setting this value alone does not change which order the order command opens.
        /// </summary>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { this.Set(() => OrderNumber, ref _orderNumber, value); }
        }
        public string DefectDamageFormNumber
        {
            // Gives the damage form number only when IncludeInDamageForm is true. A null or false
            // flag returns null even if a number is stored. No change notification is raised for
            // this property when either source changes.
            get { return IncludeInDamageForm == true ? DamageFormNumber : null; }
        }
        public string GuaranteeClaimNumber
        {
            // Same rule as DefectDamageFormNumber: the code appears only when
            // GuaranteeClaimRequired is true, so null or false hides it.
            get { return GuaranteeClaimRequired == true ? GuaranteeClaimCode : null; }
        }
        public bool HasPosId
        {
            // Treats null, empty and whitespace-only PosId alike as having no id.
            get { return !string.IsNullOrWhiteSpace(PosId); }
        }
        /// <summary>
        /// InitialisePortCallout assigns the new callout through this setter, so bindings are told
        /// when the callout first appears.
        /// </summary>
        public CommonPortCallHeaderCallout PortCallout
        {
            get { return _portCallout; }
            set { this.Set(() => PortCallout, ref _portCallout, value); }
        }
        /// <summary>
        /// Set once in OnInitialised and true only for the Required or Issued CoC keys.
        /// </summary>
        public bool IsCocRequired
        {
            get { return _isCocRequired; }
        }
        /// <summary>
        /// The public setter lets other code replace the value OnInitialised picked; nothing in
        /// this class recalculates it afterwards, so such a change sticks until the row is rebuilt.
        /// </summary>
        public KPI CocStatusKPI
        {
            get { return _cocStatusKPI; }
            set { this.Set(() => CocStatusKPI, ref _cocStatusKPI, value); }
        }
        /// <summary>
        /// Read-only. It stays null unless OnInitialised matched one of the two CoC keys.
        /// </summary>
        public string CocStatusTooltip
        {
            get { return _cocStatusTooltip; }
        }
        /// <summary>
        /// Stays null when DalIdFlagStatus is blank or matches neither of the two keys, so a
        /// binding on it must cope with a null tooltip.
        /// </summary>
        public string FlagStatusTooltip
        {
            get { return _flagStatusTooltip; }
            set { this.Set(() => FlagStatusTooltip, ref _flagStatusTooltip, value); }
        }
        public KPI FlagStatusKPI
        {
            get { return _flagStatusKPI; }
            set { this.Set(() => FlagStatusKPI, ref _flagStatusKPI, value); }
        }
        /// <summary>
        /// Example: with a MaxRiskFactorRatId present and MaxRiskFactor 3 this becomes
        /// ConsiderReview; with MaxRiskFactor null it keeps the field default whatever the rating
        /// id is.
        /// </summary>
        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set { this.Set(() => MaxRiskColor, ref _maxRiskColor, value); }
        }

        #endregion

        #region Old Generated Properties

        /// <summary>
        /// Every vessel-related navigation reads this value and the port callout is built from it;
        /// NavigateVessel and NavigateShipRefIncidentReporting do nothing while it is blank.
        /// </summary>
        public string VesselId
        {
            // All entity-backed properties follow this pattern. Reads give the type default when
            // Entity is null, and writes are ignored entirely in that case.
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref, so it may replace the incoming
                    // value before the equality check and the store.
                    OnVesselIdChanging(ref value);

                    // The value is stored, and the object marked dirty, only on a real change.
                    // This keeps re-setting an equal value from dirtying the record.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs after the store and the dirty mark, so an
                        // implementation already sees the new value on Entity.
                        OnVesselIdChanged();
                    }

                    // Notification fires even when the value was unchanged, but never when Entity
                    // is null.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Passed only to the defect details navigation; unlike VesselId, no command checks it
        /// before navigating.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);

                    // object.Equals on two strings compares their characters case-sensitively, so
                    // changing "abc" to "ABC" counts as a change and dirties the record, and null
                    // and an empty string are treated as different values.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Identifies the defect work order: NavigateDefectDetails passes it, and
        /// ViewVOIRatingDetailsAsync sends it to GetDefectWorkOrderDetail and uses it as
        /// SourcePrimaryKeyId of the dialog parameter.
        /// </summary>
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);

                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        /// <summary>
        /// Plain entity text; no derived property or command in this class reads it.
        /// </summary>
        public string DefectName
        {
            get { return Entity != null ? Entity.DefectName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDefectNameChanging(ref value);

                    if (!object.Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                        OnDefectNameChanged();
                    }

                    RaisePropertyChanged(() => DefectName);
                }
            }
        }

        /// <summary>
        /// Distinct from HotelDefectNumber; the two are stored in separate entity fields and
        /// setting one leaves the other unchanged.
        /// </summary>
        public string DefectNumber
        {
            get { return Entity != null ? Entity.DefectNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDefectNumberChanging(ref value);

                    if (!object.Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                        OnDefectNumberChanged();
                    }

                    RaisePropertyChanged(() => DefectNumber);
                }
            }
        }

        public string DefectStatusId
        {
            get { return Entity != null ? Entity.DefectStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusIdChanging(ref value);

                    if (!object.Equals(Entity.DefectStatusId, value))
                    {
                        Entity.DefectStatusId = value;
                        AddConditionalIsDirty();
                        OnDefectStatusIdChanged();
                    }

                    RaisePropertyChanged(() => DefectStatusId);
                }
            }
        }

        /// <summary>
        /// Kept as text beside DefectStatusId and DefectStatusShortCode. Each of the three is
        /// stored, compared and dirtied on its own, so setting one does not update the other two.
        /// </summary>
        public string DefectStatus
        {
            get { return Entity != null ? Entity.DefectStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusChanging(ref value);

                    if (!object.Equals(Entity.DefectStatus, value))
                    {
                        Entity.DefectStatus = value;
                        AddConditionalIsDirty();
                        OnDefectStatusChanged();
                    }

                    RaisePropertyChanged(() => DefectStatus);
                }
            }
        }

        public string DefectStatusShortCode
        {
            get { return Entity != null ? Entity.DefectStatusShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusShortCodeChanging(ref value);

                    if (!object.Equals(Entity.DefectStatusShortCode, value))
                    {
                        Entity.DefectStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnDefectStatusShortCodeChanged();
                    }

                    RaisePropertyChanged(() => DefectStatusShortCode);
                }
            }
        }

        /// <summary>
        /// Nullable dates read as null both when Entity is null and when the entity holds no date,
        /// so the two cases cannot be told apart here.
        /// </summary>
        public DateTime? ReportedDate
        {
            get { return (Entity == null ? default(System.DateTime?) : Entity.ReportedDate); }
            set
            {
                if (Entity != null)
                {
                    OnReportedDateChanging(ref value);

                    // DateTime equality compares ticks only and ignores Kind, so assigning the
                    // same instant with a different Kind is not treated as a change and leaves the
                    // stored value and the dirty state as they were.
                    if (!object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                        OnReportedDateChanged();
                    }

                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        public DateTime? EstimatedCompleteDate
        {
            get { return (Entity == null ? default(System.DateTime?) : Entity.EstimatedCompleteDate); }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCompleteDateChanging(ref value);

                    if (!object.Equals(Entity.EstimatedCompleteDate, value))
                    {
                        Entity.EstimatedCompleteDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedCompleteDateChanged();
                    }

                    RaisePropertyChanged(() => EstimatedCompleteDate);
                }
            }
        }

        public string Category
        {
            get { return Entity != null ? Entity.Category : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);

                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// Not used by any command; NavigateOrderDetails locates the order by OrdNumber and CoyId
        /// instead.
        /// </summary>
        public string OrdId
        {
            get { return Entity != null ? Entity.OrdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrdIdChanging(ref value);

                    if (!object.Equals(Entity.OrdId, value))
                    {
                        Entity.OrdId = value;
                        AddConditionalIsDirty();
                        OnOrdIdChanged();
                    }

                    RaisePropertyChanged(() => OrdId);
                }
            }
        }

        /// <summary>
        /// Required by both branches of NavigateOrderDetails; while it is blank, the order command
        /// does nothing on either path.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);

                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// The order number the order command sends to both the vessel order view and the
        /// purchasing item navigation.
        /// </summary>
        public string OrdNumber
        {
            get { return Entity != null ? Entity.OrdNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrdNumberChanging(ref value);

                    if (!object.Equals(Entity.OrdNumber, value))
                    {
                        Entity.OrdNumber = value;
                        AddConditionalIsDirty();
                        OnOrdNumberChanged();
                    }

                    RaisePropertyChanged(() => OrdNumber);
                }
            }
        }

        public string OrdName
        {
            get { return Entity != null ? Entity.OrdName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrdNameChanging(ref value);

                    if (!object.Equals(Entity.OrdName, value))
                    {
                        Entity.OrdName = value;
                        AddConditionalIsDirty();
                        OnOrdNameChanged();
                    }

                    RaisePropertyChanged(() => OrdName);
                }
            }
        }

        /// <summary>
        /// Stored as free text; neither OrderStatusColor nor OnInitialised looks at the order type.
        /// </summary>
        public string OrdType
        {
            get { return Entity != null ? Entity.OrdType : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrdTypeChanging(ref value);

                    if (!object.Equals(Entity.OrdType, value))
                    {
                        Entity.OrdType = value;
                        AddConditionalIsDirty();
                        OnOrdTypeChanged();
                    }

                    RaisePropertyChanged(() => OrdType);
                }
            }
        }

        /// <summary>
        /// Read for two purposes: OrderStatusColor checks it on every get, while OnInitialised
        /// parses it into Status once. A later write raises PropertyChanged for OrdStatus only, not
        /// for Status or OrderStatusColor.
        /// </summary>
        public string OrdStatus
        {
            get { return Entity != null ? Entity.OrdStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrdStatusChanging(ref value);

                    if (!object.Equals(Entity.OrdStatus, value))
                    {
                        Entity.OrdStatus = value;
                        AddConditionalIsDirty();
                        OnOrdStatusChanged();
                    }

                    RaisePropertyChanged(() => OrdStatus);
                }
            }
        }

        /// <summary>
        /// OrderStatusColor compares this string with the Urgent key using ==, which is exact and
        /// case-sensitive, so a value differing only in letter case is treated as not urgent.
        /// </summary>
        public string OrdPriority
        {
            get { return Entity != null ? Entity.OrdPriority : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrdPriorityChanging(ref value);

                    if (!object.Equals(Entity.OrdPriority, value))
                    {
                        Entity.OrdPriority = value;
                        AddConditionalIsDirty();
                        OnOrdPriorityChanged();
                    }

                    RaisePropertyChanged(() => OrdPriority);
                }
            }
        }

        public DateTime? RequestedDate
        {
            get { return (Entity == null ? default(System.DateTime?) : Entity.RequestedDate); }
            set
            {
                if (Entity != null)
                {
                    OnRequestedDateChanging(ref value);

                    if (!object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDateChanged();
                    }

                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        public DateTime? ExpectedDeliveryDate
        {
            get { return (Entity == null ? default(System.DateTime?) : Entity.ExpectedDeliveryDate); }
            set
            {
                if (Entity != null)
                {
                    OnExpectedDeliveryDateChanging(ref value);

                    if (!object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                        OnExpectedDeliveryDateChanged();
                    }

                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Forwarded only in the vessel-view branch of NavigateOrderDetails and not checked there,
        /// so it may reach the navigation call blank; only VesselId, OrdNumber and CoyId are
        /// tested.
        /// </summary>
        public string OrderPtrId
        {
            get { return Entity != null ? Entity.OrderPtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrderPtrIdChanging(ref value);

                    if (!object.Equals(Entity.OrderPtrId, value))
                    {
                        Entity.OrderPtrId = value;
                        AddConditionalIsDirty();
                        OnOrderPtrIdChanged();
                    }

                    RaisePropertyChanged(() => OrderPtrId);
                }
            }
        }

        /// <summary>
        /// Handled like OrderPtrId: passed unchecked on the vessel-view order path and ignored on
        /// the purchasing path.
        /// </summary>
        public string OrderPgrId
        {
            get { return Entity != null ? Entity.OrderPgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOrderPgrIdChanging(ref value);

                    if (!object.Equals(Entity.OrderPgrId, value))
                    {
                        Entity.OrderPgrId = value;
                        AddConditionalIsDirty();
                        OnOrderPgrIdChanged();
                    }

                    RaisePropertyChanged(() => OrderPgrId);
                }
            }
        }

        /// <summary>
        /// ViewVOIRatingDetailsAsync does not read this id; the rating dialog is keyed by DwoId and
        /// VesselId.
        /// </summary>
        public string VoiRatingId
        {
            get { return Entity != null ? Entity.VoiRatingId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);

                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }
        public int? VoiRatingValue
        { 
            // Nullable, so a missing rating stays null instead of becoming 0.
            get { return (Entity == null ? default(int?) : Entity.VoiRatingValue); }            
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);

                    // Boxed int? values compare by number, and null differs from 0, so clearing a
                    // rating of 0 to null is a real change that stores null and dirties the
                    // record.
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        /// <summary>
        /// Held as a string, unlike the KPI-typed indicators, and not mapped through GetRiskColor.
        /// </summary>
        public string VoiRatingColor
        {
            get { return Entity != null ? Entity.VoiRatingColor : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);

                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }

        public bool? IncludeInDamageForm
        {
            get { return (Entity == null ? default(bool?) : Entity.IncludeInDamageForm); }
            set
            {
                if (Entity != null)
                {
                    OnIncludeInDamageFormChanging(ref value);

                    // Because the flag is nullable, moving from null to false counts as a change
                    // and dirties the record, even though DefectDamageFormNumber returns null in
                    // both states.
                    if (!object.Equals(Entity.IncludeInDamageForm, value))
                    {
                        Entity.IncludeInDamageForm = value;
                        AddConditionalIsDirty();
                        OnIncludeInDamageFormChanged();
                    }

                    RaisePropertyChanged(() => IncludeInDamageForm);
                }
            }
        }

        public string DamageFormNumber
        {
            get { return Entity != null ? Entity.DamageFormNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDamageFormNumberChanging(ref value);

                    if (!object.Equals(Entity.DamageFormNumber, value))
                    {
                        Entity.DamageFormNumber = value;
                        AddConditionalIsDirty();
                        OnDamageFormNumberChanged();
                    }

                    RaisePropertyChanged(() => DamageFormNumber);
                }
            }
        }

        public bool? GuaranteeClaimRequired
        {
            get { return (Entity == null ? default(bool?) : Entity.GuaranteeClaimRequired); }
            set
            {
                if (Entity != null)
                {
                    OnGuaranteeClaimRequiredChanging(ref value);

                    if (!object.Equals(Entity.GuaranteeClaimRequired, value))
                    {
                        Entity.GuaranteeClaimRequired = value;
                        AddConditionalIsDirty();
                        OnGuaranteeClaimRequiredChanged();
                    }

                    RaisePropertyChanged(() => GuaranteeClaimRequired);
                }
            }
        }

        public string GuaranteeClaimCode
        {
            get { return Entity != null ? Entity.GuaranteeClaimCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnGuaranteeClaimCodeChanging(ref value);

                    if (!object.Equals(Entity.GuaranteeClaimCode, value))
                    {
                        Entity.GuaranteeClaimCode = value;
                        AddConditionalIsDirty();
                        OnGuaranteeClaimCodeChanged();
                    }

                    RaisePropertyChanged(() => GuaranteeClaimCode);
                }
            }
        }

        public bool IsJSARequired
        {
            // Non-nullable flags read as false when Entity is null, which cannot be told apart
            // from a stored false.
            get { return Entity != null ? Entity.IsJSARequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsJSARequiredChanging(ref value);

                    // For a non-nullable bool the boxed comparison is a plain true/false test, so
                    // only a flip from one value to the other stores the value and marks the
                    // record dirty.
                    if (!object.Equals(Entity.IsJSARequired, value))
                    {
                        Entity.IsJSARequired = value;
                        AddConditionalIsDirty();
                        OnIsJSARequiredChanged();
                    }

                    RaisePropertyChanged(() => IsJSARequired);
                }
            }
        }

        public bool IsMOCRequired
        {
            get { return Entity != null ? Entity.IsMOCRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsMOCRequiredChanging(ref value);

                    if (!object.Equals(Entity.IsMOCRequired, value))
                    {
                        Entity.IsMOCRequired = value;
                        AddConditionalIsDirty();
                        OnIsMOCRequiredChanged();
                    }

                    RaisePropertyChanged(() => IsMOCRequired);
                }
            }
        }

        public bool HasAllocatedSpare
        {
            get { return Entity != null ? Entity.HasAllocatedSpare : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnHasAllocatedSpareChanging(ref value);

                    if (!object.Equals(Entity.HasAllocatedSpare, value))
                    {
                        Entity.HasAllocatedSpare = value;
                        AddConditionalIsDirty();
                        OnHasAllocatedSpareChanged();
                    }

                    RaisePropertyChanged(() => HasAllocatedSpare);
                }
            }
        }

        /// <summary>
        /// One of two separate shortage flags with IsRobLessThanReq; each is stored and dirtied on
        /// its own, and neither is combined with HasAllocatedSpare in this class.
        /// </summary>
        public bool IsROBLessThanAllocatedQty
        {
            get { return Entity != null ? Entity.IsROBLessThanAllocatedQty : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsROBLessThanAllocatedQtyChanging(ref value);

                    if (!object.Equals(Entity.IsROBLessThanAllocatedQty, value))
                    {
                        Entity.IsROBLessThanAllocatedQty = value;
                        AddConditionalIsDirty();
                        OnIsROBLessThanAllocatedQtyChanged();
                    }

                    RaisePropertyChanged(() => IsROBLessThanAllocatedQty);
                }
            }
        }

        public bool IsRobLessThanReq
        {
            get { return Entity != null ? Entity.IsRobLessThanReq : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsRobLessThanReqChanging(ref value);

                    if (!object.Equals(Entity.IsRobLessThanReq, value))
                    {
                        Entity.IsRobLessThanReq = value;
                        AddConditionalIsDirty();
                        OnIsRobLessThanReqChanged();
                    }

                    RaisePropertyChanged(() => IsRobLessThanReq);
                }
            }
        }

        /// <summary>
        /// Stored only; no KPI or colour in this class is derived from it.
        /// </summary>
        public bool IsDefectOnCriticalComponent
        {
            get { return Entity != null ? Entity.IsDefectOnCriticalComponent : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDefectOnCriticalComponentChanging(ref value);

                    if (!object.Equals(Entity.IsDefectOnCriticalComponent, value))
                    {
                        Entity.IsDefectOnCriticalComponent = value;
                        AddConditionalIsDirty();
                        OnIsDefectOnCriticalComponentChanged();
                    }

                    RaisePropertyChanged(() => IsDefectOnCriticalComponent);
                }
            }
        }

        /// <summary>
        /// Feeds HasPosId on every read and is handed to the port callout when it is first built.
        /// Changing it later changes what HasPosId returns but raises no notification for HasPosId
        /// and does not rebuild the callout.
        /// </summary>
        public string PosId
        {
            get { return Entity != null ? Entity.PosId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);

                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }

                    RaisePropertyChanged(() => PosId); 
                }
            }
        }

        /// <summary>
        /// Compared in OnInitialised with the Required and Issued keys of DefectCocStatus; later
        /// writes update only this property and leave IsCocRequired, CocStatusKPI and
        /// CocStatusTooltip as they are.
        /// </summary>
        public string DalIdCocStatus
        {
            get { return Entity != null ? Entity.DalIdCocStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDalIdCocStatusChanging(ref value);

                    if (!object.Equals(Entity.DalIdCocStatus, value))
                    {
                        Entity.DalIdCocStatus = value;
                        AddConditionalIsDirty();
                        OnDalIdCocStatusChanged();
                    }

                    RaisePropertyChanged(() => DalIdCocStatus);
                }
            }
        }

        /// <summary>
        /// Read once by OnInitialised to choose FlagStatusKPI and FlagStatusTooltip; a later write
        /// does not refresh either of them.
        /// </summary>
        public string DalIdFlagStatus
        {
            get { return Entity != null ? Entity.DalIdFlagStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnDalIdFlagStatusChanging(ref value);

                    if (!object.Equals(Entity.DalIdFlagStatus, value))
                    {
                        Entity.DalIdFlagStatus = value;
                        AddConditionalIsDirty();
                        OnDalIdFlagStatusChanged();
                    }

                    RaisePropertyChanged(() => DalIdFlagStatus);
                }
            }
        }

        /// <summary>
        /// Stored independently of the flag tooltip, whose text OnInitialised derives from
        /// DalIdFlagStatus alone.
        /// </summary>
        public bool IsDispensationInPlace
        {
            get { return Entity != null ? Entity.IsDispensationInPlace : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDispensationInPlaceChanging(ref value);

                    if (!object.Equals(Entity.IsDispensationInPlace, value))
                    {
                        Entity.IsDispensationInPlace = value;
                        AddConditionalIsDirty();
                        OnIsDispensationInPlaceChanged();
                    }

                    RaisePropertyChanged(() => IsDispensationInPlace);
                }
            }
        }

        /// <summary>
        /// Sent as HdwId in the hotel defect start parameter; HdmComponentDefectDetails navigates
        /// whether or not it is blank.
        /// </summary>
        public string HdwId
        {
            get { return Entity != null ? Entity.HdwId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnHdwIdChanging(ref value);

                    if (!object.Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                        OnHdwIdChanged();
                    }

                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public string HotelDefectNumber
        {
            get { return Entity != null ? Entity.HotelDefectNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnHotelDefectNumberChanging(ref value);

                    if (!object.Equals(Entity.HotelDefectNumber, value))
                    {
                        Entity.HotelDefectNumber = value;
                        AddConditionalIsDirty();
                        OnHotelDefectNumberChanged();
                    }

                    RaisePropertyChanged(() => HotelDefectNumber);
                }
            }
        }

        /// <summary>
        /// Sent as StatusId in the hotel defect start parameter built by HdmComponentDefectDetails.
        /// </summary>
        public string HotelDefectStatus
        {
            get { return Entity != null ? Entity.HotelDefectStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnHotelDefectStatusChanging(ref value);

                    if (!object.Equals(Entity.HotelDefectStatus, value))
                    {
                        Entity.HotelDefectStatus = value;
                        AddConditionalIsDirty();
                        OnHotelDefectStatusChanged();
                    }

                    RaisePropertyChanged(() => HotelDefectStatus);
                }
            }
        }

        /// <summary>
        /// OnInitialised only tests this value for blank; its content does not affect the colour,
        /// which comes from MaxRiskFactor alone.
        /// </summary>
        public string MaxRiskFactorRatId
        {
            get { return Entity != null ? Entity.MaxRiskFactorRatId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorRatIdChanging(ref value);

                    if (!object.Equals(Entity.MaxRiskFactorRatId, value))
                    {
                        Entity.MaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorRatIdChanged();
                    }

                    RaisePropertyChanged(() => MaxRiskFactorRatId);
                }
            }
        }

        /// <summary>
        /// Example: a factor of 6 maps to ExceededThreshold, while 7 falls through GetRiskColor's
        /// default branch to Good.
        /// </summary>
        public int? MaxRiskFactor
        {
            get { return (Entity == null ? default(int?) : Entity.MaxRiskFactor); }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorChanging(ref value);

                    if (!object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorChanged();
                    }

                    RaisePropertyChanged(() => MaxRiskFactor);
                }
            }
        }

        /// <summary>
        /// Descriptive text kept beside the factor; GetRiskColor and OnInitialised do not read it.
        /// </summary>
        public string MaxRiskFactorDesc
        {
            get { return Entity != null ? Entity.MaxRiskFactorDesc : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorDescChanging(ref value);

                    if (!object.Equals(Entity.MaxRiskFactorDesc, value))
                    {
                        Entity.MaxRiskFactorDesc = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorDescChanged();
                    }

                    RaisePropertyChanged(() => MaxRiskFactorDesc);
                }
            }
        }
        #endregion

        #region "Commands"
        /// <summary>
        /// Cached command instances; Cleanup resets all six of them to null.
        /// </summary>
        RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Commands are created lazily on first access and reused afterwards. Cleanup nulls
                // the fields, so a later access would build a new instance.
                return _navigateVesselCommand
                    ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        /// <summary>
        /// No CanExecute delegate is given, so the command reports that it can run at any time; the
        /// handler's own VesselId check decides whether anything happens.
        /// </summary>
        RelayCommand _navigateShipRefIncidentReportingCommand;
        public RelayCommand NavigateShipRefIncidentReportingCommand
        {
            get
            {
                return _navigateShipRefIncidentReportingCommand
                ?? (_navigateShipRefIncidentReportingCommand = new RelayCommand(NavigateShipRefIncidentReporting));
            }
        }

        /// <summary>
        /// Runs NavigateDefectDetails, which has no guard, so each execution issues a navigation
        /// call whatever the row's ids hold.
        /// </summary>
        RelayCommand _navigateDefectDetailsCommand;
        public RelayCommand NavigateDefectDetailsCommand
        {
            get
            {
                return _navigateDefectDetailsCommand
                ?? (_navigateDefectDetailsCommand = new RelayCommand(NavigateDefectDetails));
            }
        }
        /// <summary>
        /// Whether the vessel order view or the purchasing item opens is decided from IsVesselView
        /// each time the command runs, not when the command is created.
        /// </summary>
        RelayCommand _navigateOrderDetailsCommand;
        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                return _navigateOrderDetailsCommand
                    ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetails));
            }
        }

        /// <summary>
        /// Wraps the async void ViewVOIRatingDetails, so executing the command returns once the
        /// lookup starts awaiting and does not wait for the dialog.
        /// </summary>
        RelayCommand _viewVOIRatingDetailsCommand;
        public RelayCommand ViewVOIRatingDetailsCommand
        {
            get
            {
                return _viewVOIRatingDetailsCommand
                    ?? (_viewVOIRatingDetailsCommand = new RelayCommand(ViewVOIRatingDetails));
            }
        }
        /// <summary>
        /// Opens the hotel defect screen through HdmComponentDefectDetails, with no check on HdwId
        /// or VesselId.
        /// </summary>
        RelayCommand _hdmComponentDefectDetailsCommand;
        public RelayCommand HdmComponentDefectDetailsCommand
        {
            get
            {
                return _hdmComponentDefectDetailsCommand
                    ?? (_hdmComponentDefectDetailsCommand = new RelayCommand(HdmComponentDefectDetails));
            }
        }
        #endregion

        /// <summary>
        /// Wraps a new, empty DefectOpenOrdersResponse. OnCreated runs before OnInitialised, so any
        /// partial setup done in OnCreated is already in place when the indicators are derived.
        /// </summary>
        public DefectOpenOrdersResponseViewModel(DefectOpenOrdersResponse entity, INavigationContext context) : base(entity, context)
        {
        }

        /// <summary>
        /// Creates its own empty DefectOpenOrdersResponse and forwards isStartMarkingDirty to the
        /// base along with fixed flags. OnInitialised is private and is called from this body,
        /// while the entity-taking constructor has an empty body, so the derived indicators and the
        /// callout are set up through this constructor.
        /// </summary>
        public DefectOpenOrdersResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectOpenOrdersResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }


        /// <summary>
        /// Derives every indicator from the entity values in one pass. It runs only once, from the
        /// constructor, so changing OrdStatus, DalIdCocStatus, DalIdFlagStatus or the risk fields
        /// afterwards does not recompute Status, the KPIs, the tooltips or MaxRiskColor.
        /// </summary>
        private void OnInitialised()
        {
            
            if (!string.IsNullOrWhiteSpace(OrdStatus))
            {
                // Turns the stored key into an enum item name and parses it. Enum.Parse throws if
                // the name it gets is null or is not a member of PurchaseOrderStatus, so OrdStatus
                // must hold a key that maps onto that enum.
                Status = (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), OrdStatus));
            }

            // Only the Required and Issued keys count. Any other non-blank value leaves
            // IsCocRequired false and both the CoC KPI and the tooltip at their defaults.
            if (!string.IsNullOrWhiteSpace(DalIdCocStatus) && (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Required) 
                || DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Issued)))
            {
                // IsCocRequired has no setter, so the field is written directly and the change
                // notification is raised by hand.
                _isCocRequired = true;
                RaisePropertyChanged(() => IsCocRequired);
                // The outer condition already limits the key to Required or Issued, so the else
                // branch below always means Issued.
                if(DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Required))
                {
                    //amendment
                    CocStatusKPI = KPI.ConsiderReview;
                    // The tooltip is written to the backing field because the property is
                    // read-only. The RaisePropertyChanged after this if/else is what refreshes
                    // bindings for both branches.
                    _cocStatusTooltip = "Awaiting Class Notification/Update";
                }
                else
                {
                    //Issuance
                    CocStatusKPI = KPI.Good;
                    _cocStatusTooltip = "CoC Issued";
                }
                RaisePropertyChanged(() => CocStatusTooltip);
            }

            // Flag status is compared against the DefectCocStatus keys, the same set used for CoC.
            // Any other value leaves FlagStatusKPI and FlagStatusTooltip untouched.
            if (!string.IsNullOrWhiteSpace(DalIdFlagStatus) && (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Required)
                || DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Issued)))
            {
                // Unlike CoC, flag status sets no separate "required" flag. Both branches go
                // through the notifying setters, so no manual RaisePropertyChanged is needed here.
                if (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Required))
                {
                    FlagStatusKPI = KPI.ConsiderReview;
                    FlagStatusTooltip = "Awaiting Flag Notification/Update";
                }
                else
                {
                    // Reached only for the Issued key, because the outer test admits just the two
                    // DefectCocStatus keys.
                    FlagStatusKPI = KPI.Good;
                    FlagStatusTooltip = "Dispensation / Equivalence Issued";
                }
            }

            // The colour is set only when both a rating id and a numeric factor are present.
            // Otherwise MaxRiskColor keeps its field default and GetRiskColor is never called.
            if (!string.IsNullOrWhiteSpace(MaxRiskFactorRatId) && MaxRiskFactor.HasValue)
            {
                // Example: a MaxRiskFactor of 5 gives ExceededThreshold, while a factor of 0 with
                // a rating id present still gets Good through GetRiskColor's default branch.
                MaxRiskColor = GetRiskColor(MaxRiskFactor.Value);
            }
            // This runs last so the callout is built with whatever VesselId and PosId the entity
            // holds at this point.
            InitialisePortCallout();
        }



        #region "Command Handling"
        /// <summary>
        /// Sends VesselId alone to the vessel listing navigation; no other value from the row is
        /// passed.
        /// </summary>
        private void NavigateVessel()
        {
            // Navigation is skipped silently when there is no vessel id.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselId);
            }
        }

        private void NavigateShipRefIncidentReporting()
        {
            // Opens the incident reporting of this row's vessel; skipped when there is no vessel id.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // The vessel id goes both onto the parameter and, as a one-element list, into its
                // incident filter, so both of them name this row's vessel.
                var param = new HazOcsParameter { VesselId = VesselId };
                param.IncidentFilter.VesselIds = new List<string> { VesselId };
                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(param);
            }
        }

        /// <summary>
        /// ID comes from the base wrapper and is passed ahead of the vessel and defect work order
        /// values; the row's defect name and number are not sent.
        /// </summary>
        private void NavigateDefectDetails()
        {
            // Opens the defect screen for this row's ID and defect work order. The positional
            // defaults and flags are passed through to the defect manager navigation as they
            // stand.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, default(string), default(string), VesselId, VesselName, DwoId, default(string), default(string), false, true,
                default(string), default(VesModuleAssociationDetail), false, false, false);
        }

        private void NavigateOrderDetails()
        {
            // Vessel view needs VesselId, OrdNumber and CoyId, and also passes ID and the order
            // pointer ids. The other path needs only CoyId and OrdNumber. If any required value is
            // blank, nothing happens.
            if (IsVesselView)
            {
                // Example: with VesselId and OrdNumber set but CoyId blank, nothing opens, and no
                // fallback to the purchasing path is tried.
                if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(OrdNumber) && !string.IsNullOrWhiteSpace(CoyId))
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrdNumber, CoyId, ID, OrderPtrId, OrderPgrId);
                }
            }
            else
            {
                // VesselId is not needed here; the purchasing item is located by OrdNumber and
                // CoyId alone.
                if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrdNumber))
                    VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrdNumber, CoyId);
            }
        }

        /// <summary>
        /// Fetches the defect work order for DwoId and, when it arrives, opens the VOI rating
        /// dialog with a DefectWorkOrderViewModel built from the result. It is reached through the
        /// async void ViewVOIRatingDetails, so no caller awaits its completion.
        /// </summary>
        private async Task ViewVOIRatingDetailsAsync()
        {
            // Starts null so that a cancelled request falls through to the null check below and
            // opens no dialog.
            DefectWorkOrder defectDetails = null;

            // The previous token is released before the current one is taken, so this request runs
            // under its own token.
            ReleaseCurrentCancelationToken();
            // The token is handed to the service call so the request can be cancelled;
            // cancellation shows up as the OperationCanceledException caught below.
            var token = GetCurrentCancellationToken();
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // cleared whether the call completes, is cancelled or throws.
            AddIsBusy();
            // Only OperationCanceledException is swallowed; any other exception passes through the
            // finally block, which still clears the busy state, and leaves this method.
            try
            {
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(DwoId, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The dialog opens only when details came back. A null result, or a cancelled call,
            // ends the action quietly.
            if (defectDetails != null)
            {
                //Create Nav Param
                CommonViewNavigationParameter param = new CommonViewNavigationParameter()
                {
                    VesselId = VesselId,
                    SourcePrimaryKeyId = DwoId,
                    ModuleId = EnumsHelper.GetKeyValue(VOISource.DefectManager),
                    TemplateViewModel = new Module.ViewModelBase.DefectWorkOrderViewModel(defectDetails, NavigationContext, false),
                };

                // The template view model wraps the fetched work order with its last argument
                // false, and ModuleId carries the DefectManager key of VOISource.
                VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, param);
            }
        }

        #endregion
        /// <summary>
        /// Builds the callout only once. Later calls keep the existing instance, even if VesselId
        /// or PosId have changed since.
        /// </summary>
        public void InitialisePortCallout()
        {
            // Testing the backing field means a callout assigned earlier through the PortCallout
            // setter also blocks a rebuild.
            if (_portCallout == null)
            {
                // VesselId and PosId are used as they stand, so a null VesselId or a blank PosId
                // reaches the callout unchanged.
                PortCallout = new EvraTo.Framework.Common.Module.ViewModel.Data.CommonPortCallHeaderCallout(NavigationContext, VesselId, PosId);
            }
        }

        /// <summary>
        /// Passes ID after VesselId and a null object argument; the trailing true and false are
        /// handed to the hotel defect navigation as they stand.
        /// </summary>
        private void HdmComponentDefectDetails()
        {
            // Opens the hotel defect screen using HdwId and HotelDefectStatus as the start
            // parameter, with IsFromCrewTask false.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, VesselId, default(object),
                ID, new HotelDefectManagerStartParameter()
                {
                    HdwId = HdwId,
                    StatusId = HotelDefectStatus,
                    IsFromCrewTask = false,
                }, true, false);
        }

        /// <summary>
        /// Maps a risk factor to a colour: 1–2 give Good, 3–4 give ConsiderReview and 5–6 give
        /// ExceededThreshold. For example, a MaxRiskFactor of 4 shows as ConsiderReview.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            // Only the six listed values get an explicit colour; each pair of consecutive values
            // shares one KPI.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Good;
                case 3:
                case 4:
                    return KPI.ConsiderReview;
                case 5:
                case 6:
                    return KPI.ExceededThreshold;
                // Any value outside 1–6, including 0, negatives and anything above 6, falls back
                // to Good rather than None. A missing rating therefore looks the same as a low
                // one.
                default:
                    return KPI.Good;
            }
        }

        /// <summary>
        /// Drops the cached commands and cleans up the callout before the base cleanup runs.
        /// Nulling _portCallout lets InitialisePortCallout build a fresh callout if it is called
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            // All six command fields are cleared, one for each lazily created command property
            // above.
            _navigateVesselCommand = null;
            _navigateShipRefIncidentReportingCommand = null;
            _navigateDefectDetailsCommand = null;
            _viewVOIRatingDetailsCommand = null;
            _navigateOrderDetailsCommand = null;
            _hdmComponentDefectDetailsCommand = null;
            // The callout is only cleaned up if it was created, so Cleanup can run on an instance
            // whose callout was never built.
            if (_portCallout != null)
            {
                // The callout's own Cleanup runs before the reference is dropped, and the field is
                // cleared directly, so no PropertyChanged is raised for PortCallout.
                _portCallout.Cleanup();
                _portCallout = null;
            }
            // Base cleanup runs last, after this class has released the commands and the callout
            // it owns.
            base.Cleanup();
        }
        /// <summary>
        /// By C# rules, a call to a partial void method with no implementing declaration has no
        /// effect and its arguments are not evaluated, so each setter's hooks do nothing unless
        /// another part of the class implements them.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnDwoIdChanging(ref string value);
        partial void OnDwoIdChanged();
        partial void OnDefectNameChanging(ref string value);
        partial void OnDefectNameChanged();
        partial void OnDefectNumberChanging(ref string value);
        partial void OnDefectNumberChanged();
        partial void OnDefectStatusIdChanging(ref string value);
        partial void OnDefectStatusIdChanged();
        partial void OnDefectStatusChanging(ref string value);
        partial void OnDefectStatusChanged();
        partial void OnDefectStatusShortCodeChanging(ref string value);
        partial void OnDefectStatusShortCodeChanged();
        partial void OnReportedDateChanging(ref DateTime? value);
        partial void OnReportedDateChanged();
        partial void OnEstimatedCompleteDateChanging(ref DateTime? value);
        partial void OnEstimatedCompleteDateChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnOrdIdChanging(ref string value);
        partial void OnOrdIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrdNumberChanging(ref string value);
        partial void OnOrdNumberChanged();
        partial void OnOrdNameChanging(ref string value);
        partial void OnOrdNameChanged();
        partial void OnOrdTypeChanging(ref string value);
        partial void OnOrdTypeChanged();
        partial void OnOrdStatusChanging(ref string value);
        partial void OnOrdStatusChanged();
        partial void OnOrdPriorityChanging(ref string value);
        partial void OnOrdPriorityChanged();
        partial void OnRequestedDateChanging(ref DateTime? value);
        partial void OnRequestedDateChanged();
        partial void OnExpectedDeliveryDateChanging(ref DateTime? value);
        partial void OnExpectedDeliveryDateChanged();
        partial void OnOrderPtrIdChanging(ref string value);
        partial void OnOrderPtrIdChanged();
        partial void OnOrderPgrIdChanging(ref string value);
        partial void OnOrderPgrIdChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnIncludeInDamageFormChanging(ref bool? value);
        partial void OnIncludeInDamageFormChanged();
        partial void OnDamageFormNumberChanging(ref string value);
        partial void OnDamageFormNumberChanged();
        partial void OnGuaranteeClaimRequiredChanging(ref bool? value);
        partial void OnGuaranteeClaimRequiredChanged();
        partial void OnGuaranteeClaimCodeChanging(ref string value);
        partial void OnGuaranteeClaimCodeChanged();
        partial void OnIsJSARequiredChanging(ref bool value);
        partial void OnIsJSARequiredChanged();
        partial void OnIsMOCRequiredChanging(ref bool value);
        partial void OnIsMOCRequiredChanged();
        partial void OnHasAllocatedSpareChanging(ref bool value);
        partial void OnHasAllocatedSpareChanged();
        partial void OnIsROBLessThanAllocatedQtyChanging(ref bool value);
        partial void OnIsROBLessThanAllocatedQtyChanged();
        partial void OnIsRobLessThanReqChanging(ref bool value);
        partial void OnIsRobLessThanReqChanged();
        partial void OnIsDefectOnCriticalComponentChanging(ref bool value);
        partial void OnIsDefectOnCriticalComponentChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnDalIdCocStatusChanging(ref string value);
        partial void OnDalIdCocStatusChanged();
        partial void OnDalIdFlagStatusChanging(ref string value);
        partial void OnDalIdFlagStatusChanged();
        partial void OnIsDispensationInPlaceChanging(ref bool value);
        partial void OnIsDispensationInPlaceChanged();
        partial void OnHdwIdChanging(ref string value);
        partial void OnHdwIdChanged();
        partial void OnHotelDefectNumberChanging(ref string value);
        partial void OnHotelDefectNumberChanged();
        partial void OnHotelDefectStatusChanging(ref string value);
        partial void OnHotelDefectStatusChanged();
        partial void OnMaxRiskFactorRatIdChanging(ref string value);
        partial void OnMaxRiskFactorRatIdChanged();
        partial void OnMaxRiskFactorChanging(ref int? value);
        partial void OnMaxRiskFactorChanged();
        partial void OnMaxRiskFactorDescChanging(ref string value);
        partial void OnMaxRiskFactorDescChanged();

        /// <summary>
        /// As an async void method it gives control back to the RelayCommand at the first await,
        /// and an exception other than cancellation from ViewVOIRatingDetailsAsync surfaces on the
        /// synchronization context instead of reaching the command.
        /// </summary>
        private async void ViewVOIRatingDetails()
        {
            await ViewVOIRatingDetailsAsync();
        }
    }
}
