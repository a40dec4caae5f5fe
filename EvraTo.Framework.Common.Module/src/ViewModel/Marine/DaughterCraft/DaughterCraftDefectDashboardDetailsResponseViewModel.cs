/*
 * Wraps a DaughterCraftDefectDashboardDetailsResponse entity so a view can bind to it. Each entity
 * field gets a pass-through property that writes to the entity, marks the wrapper dirty on a real
 * change and raises a change notice. At construction, OnInitialised reads the fields once to work
 * out the overdue flag, the reschedule gap in days, the CoC and flag KPIs with their tooltips,
 * whether the reopen comment shows and the risk colour, and then builds a port-call callout from
 * VesselId and PosId. Three lazily created commands read the same fields when they run: one opens
 * the reschedule history for DwoId, one loads the defect work order and opens the VOI rating
 * dialog, and one opens the linked hotel defect from HdwId and HotelDefectStatus. Cleanup drops
 * the cached commands and cleans up the callout before the base class cleans up.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    public partial class DaughterCraftDefectDashboardDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftDefectDashboardDetailsResponse>
    {
        #region Variables
        /// <summary>
        /// Backing field for IsOverDueVisible. Both date branches of OnInitialised assign it, so
        /// after construction it holds the result of one of the two overdue tests. It starts false
        /// and stays false whenever EstimatedCompleteDate is null, because both tests need an
        /// estimate.
        /// </summary>
        private bool _isOverDueVisible;
        /// <summary>
        /// Null means no reschedule gap could be worked out. It stays null when either date is
        /// missing, or when the two dates were equal and OriginalDueDate was cleared. In this class
        /// it is written only through the TotalRescheduleDays setter, so that setter's notice
        /// covers it.
        /// </summary>
        private int? _totalRescheduleDays;
        /// <summary>
        /// OnInitialised gives Blue for a Requested CoC status and Green for Issued. For any other
        /// status it leaves this at default(KPI).
        /// </summary>
        private KPI _cocStatusKPI;
        /// <summary>
        /// Only ever set to true, and only when the CoC status is Requested or Issued. Nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _isCocRequired;
        /// <summary>
        /// Stays null unless the CoC status is Requested or Issued, in which case one of two fixed
        /// texts is stored here.
        /// </summary>
        private string _cocStatusTooltip;
        /// <summary>
        /// Flag counterpart of the CoC KPI. It is written through FlagStatusKPI, whose Set call
        /// raises the notice, so OnInitialised raises none by hand for it.
        /// </summary>
        private KPI _flagStatusKPI;
        private string _flagStatusTooltip;
        /// <summary>
        /// Starts false and is switched on only when StatusId matches the Open key at construction.
        /// </summary>
        private bool _isShowReopenComment;
        /// <summary>
        /// Stays at default(KPI) when the risk rating id is blank or the risk factor is null.
        /// Otherwise OnInitialised fills it from GetRiskColor.
        /// </summary>
        private KPI _maxRiskColor;
        /// <summary>
        /// This view model owns the callout. InitialisePortCallout creates it once, and Cleanup
        /// cleans it up and releases it.
        /// </summary>
        private CommonPortCallHeaderCallout _portCallout;

        /// <summary>
        /// Each cached command is null until its getter is first read, and null again after
        /// Cleanup.
        /// </summary>
        private RelayCommand _navigateRescheduleHistoryCommand;
        /// <summary>
        /// RelayCommand takes an Action, so this command runs the void wrapper ViewVOIRatingDetails
        /// rather than the async method directly.
        /// </summary>
        private RelayCommand _viewVOIRatingDetailsCommand;
        /// <summary>
        /// Backs the command that opens the hotel defect linked through HdwId.
        /// </summary>
        private RelayCommand _hdmComponentDefectDetailsCommand;
        #endregion

        #region Properties

        /// <summary>
        /// This property has no backing field and is recomputed on each read from
        /// GuaranteeClaimRequired and GuaranteeClaimCode. Those two setters raise notices under
        /// their own names only. A binding on this property therefore refreshes only when a notice
        /// for GuaranteeClaimNumber itself is raised.
        /// </summary>
        public string GuaranteeClaimNumber
        {
            get
            {
                // The claim code is shown only when a claim is marked required. Null or false
                // gives null, even if a code is stored.
                return GuaranteeClaimRequired == true ? GuaranteeClaimCode : null;
            }
        }
        public bool IsOverDueVisible
        {
            // This value is set only in OnInitialised and has no setter or change notice, so it
            // reflects the state at construction.
            get { return _isOverDueVisible; }
        }
        /// <summary>
        /// OnInitialised assigns this once, through the setter, when both dates are present and
        /// differ. RescheduledDays is derived from it and raises no notice of its own when this
        /// value changes.
        /// </summary>
        public int? TotalRescheduleDays
        {
            get { return _totalRescheduleDays; }
            set
            {
                 // Set compares the old and new values and raises the notice only on a change.
                 // Unlike the entity setters, nothing here calls AddConditionalIsDirty, so
                 // changing this display value does not mark the wrapper dirty.
                 Set(() => TotalRescheduleDays, ref _totalRescheduleDays, value);
            }
        }
        /// <summary>
        /// Worked examples: 7 gives "7 Days", 1 gives "1 Days" and -3 gives "-3 Days", because the
        /// suffix is fixed and the sign is kept.
        /// </summary>
        public string RescheduledDays
        {
            // A null day count gives an empty string rather than " Days".
            get { return TotalRescheduleDays.HasValue ? TotalRescheduleDays.ToString() + " Days" : string.Empty; }
        }

        /// <summary>
        /// Read-only and recomputed on every read, like GuaranteeClaimNumber. For example,
        /// IncludeInDamageForm true with DamageFormNumber "DF-12" gives "DF-12". With false, the
        /// property gives null, while the number itself stays on the entity.
        /// </summary>
        public string DefectDamageFormNumber
        {
            get
            {
                // The damage form number is shown only when IncludeInDamageForm is true. Null is
                // treated the same as false.
                return IncludeInDamageForm == true ? DamageFormNumber : null;
            }
        }

       /// <summary>
       /// OnInitialised assigns this through the setter, so the Set call raises its notice. Of the
       /// CoC state, only the tooltip and IsCocRequired need notices raised by hand.
       /// </summary>
       public KPI CocStatusKPI
        {
            get { return _cocStatusKPI; }
            set { Set(() => CocStatusKPI, ref _cocStatusKPI, value); }
        }

        /// <summary>
        /// Read-only view of the field that OnInitialised sets for a Requested or Issued CoC
        /// status. Because there is no setter and no recompute, a later change of DalIdCocStatus
        /// leaves it as it was.
        /// </summary>
        public bool IsCocRequired
        {
            get { return _isCocRequired; }
        }

        /// <summary>
        /// This is read-only. Whatever writes the field must raise its change notice.
        /// </summary>
        public string CocStatusTooltip { get { return _cocStatusTooltip; } }

        /// <summary>
        /// Unlike the CoC pair, both FlagStatusKPI and FlagStatusTooltip go through Set, so the
        /// flag step in OnInitialised needs no manual notices.
        /// </summary>
        public KPI FlagStatusKPI
        {
            get { return _flagStatusKPI; }
            set { Set(() => FlagStatusKPI, ref _flagStatusKPI, value); }
        }

        /// <summary>
        /// Has a public setter, unlike CocStatusTooltip. OnInitialised fills it with one of two
        /// fixed texts for a Requested or Issued flag status and otherwise leaves it null.
        /// </summary>
        public string FlagStatusTooltip
        {
            get { return _flagStatusTooltip; }
            set { Set(() => FlagStatusTooltip, ref _flagStatusTooltip, value); }
        }

        /// <summary>
        /// True only when StatusId equalled the Open key at construction. A status change
        /// afterwards neither shows nor hides the comment.
        /// </summary>
        public bool IsShowReopenComment
        {
            get { return _isShowReopenComment; }
        }

        /// <summary>
        /// Public setter, so the colour can be replaced after construction. OnInitialised assigns
        /// it only when both risk inputs are present.
        /// </summary>
        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set { Set(() => MaxRiskColor, ref _maxRiskColor, value); }
        }

        #endregion

        #region Entity Properties
        /// <summary>
        /// The vesselId property of the underlying entity. 
        /// </summary>
        public System.String VesselId
        {
            // With no entity, reads return the type default and writes are ignored. Every entity
            // property below follows this pattern.
            get { return Entity != null ? Entity.VesselId : default(System.String); }
            // VesselId is also read at run time by InitialisePortCallout, by the VOI dialog
            // parameter and by the hotel defect navigation. Once the callout exists, a later
            // change here does not rebuild it.
            set
            {
                if(Entity != null)
                {
                    // The changing hook can replace the incoming value by ref, and the equality
                    // check uses that replaced value.
                    OnVesselIdChanging(ref value);
                    // Setting an equal value does not mark the wrapper dirty or call the changed
                    // hook.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // The entity is written before the dirty mark and the changed hook, so
                        // OnVesselIdChanged and anything reached through AddConditionalIsDirty
                        // read the new value.
                        Entity.VesselId = value;
                        // AddConditionalIsDirty is reached only inside the inequality check. A
                        // Changing hook can therefore turn a write into a no-op for dirty tracking
                        // by setting value back to the current one.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // The change notice is raised even when the value did not change, as long as
                    // an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// The vesselName property of the underlying entity. 
        /// </summary>
        public System.String VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    // object.Equals on strings compares ordinally and case-sensitively. Changing
                    // "Alpha" to "alpha" counts as a change: it marks the wrapper dirty and calls
                    // the changed hook.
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
        /// The assignedToId property of the underlying entity. 
        /// </summary>
        public System.String AssignedToId
        {
            get { return Entity != null ? Entity.AssignedToId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    // Null and the empty string are different values here. Writing "" over a null
                    // entity value counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }

        /// <summary>
        /// The dwoId property of the underlying entity. 
        /// </summary>
        public System.String DwoId
        {
            // DwoId is read when a command runs, not when the command is created.
            // NavigateRescheduleHistory and the VOI load therefore use whatever value is current
            // at that moment.
            get { return Entity != null ? Entity.DwoId : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The defectNumber property of the underlying entity. 
        /// </summary>
        public System.String DefectNumber
        {
            get { return Entity != null ? Entity.DefectNumber : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The defectName property of the underlying entity. 
        /// </summary>
        public System.String DefectName
        {
            get { return Entity != null ? Entity.DefectName : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The damageFormNumber property of the underlying entity. 
        /// </summary>
        public System.String DamageFormNumber
        {
            // DefectDamageFormNumber shows this value only while IncludeInDamageForm is true.
            // Writing it here raises a notice under DamageFormNumber only.
            get { return Entity != null ? Entity.DamageFormNumber : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The category property of the underlying entity. 
        /// </summary>
        public System.String Category
        {
            get { return Entity != null ? Entity.Category : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The siteTypeId property of the underlying entity. 
        /// </summary>
        public System.String SiteTypeId
        {
            get { return Entity != null ? Entity.SiteTypeId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnSiteTypeIdChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeId, value))
                    {
                        Entity.SiteTypeId = value;
                        AddConditionalIsDirty();
                        OnSiteTypeIdChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeId);
                }
            }
        }

        /// <summary>
        /// The siteTypeShortCode property of the underlying entity. 
        /// </summary>
        public System.String SiteTypeShortCode
        {
            get { return Entity != null ? Entity.SiteTypeShortCode : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnSiteTypeShortCodeChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeShortCode, value))
                    {
                        Entity.SiteTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnSiteTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeShortCode);
                }
            }
        }

        /// <summary>
        /// The siteTypeDescription property of the underlying entity. 
        /// </summary>
        public System.String SiteTypeDescription
        {
            get { return Entity != null ? Entity.SiteTypeDescription : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnSiteTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeDescription, value))
                    {
                        Entity.SiteTypeDescription = value;
                        AddConditionalIsDirty();
                        OnSiteTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeDescription);
                }
            }
        }

        /// <summary>
        /// The requisitionCount property of the underlying entity. 
        /// </summary>
        public System.Int32? RequisitionCount
        {
            // With no entity this reads null, the same as an entity whose count is unset, so
            // callers cannot tell the two cases apart from this property. Setting 0 over null
            // counts as a change.
            get { return Entity != null ? Entity.RequisitionCount : default(System.Int32?); }
            set
            {
                if(Entity != null)
                {
                    OnRequisitionCountChanging(ref value);
                    if (!object.Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                        OnRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => RequisitionCount);
                }
            }
        }

        /// <summary>
        /// The statusId property of the underlying entity. 
        /// </summary>
        public System.String StatusId
        {
            // StatusId feeds the overdue test and the reopen-comment check, but only once, during
            // OnInitialised. Those checks use string.Equals, which is ordinal and case-sensitive,
            // so a key that differs only in case from the EnumsHelper value does not match.
            get { return Entity != null ? Entity.StatusId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// The status property of the underlying entity. 
        /// </summary>
        public System.String Status
        {
            // The overdue and reopen checks look at StatusId, not at this text. Changing Status
            // alone affects no derived state.
            get { return Entity != null ? Entity.Status : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// The statusDescription property of the underlying entity. 
        /// </summary>
        public System.String StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// The priority property of the underlying entity. 
        /// </summary>
        public System.String Priority
        {
            get { return Entity != null ? Entity.Priority : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        /// <summary>
        /// The projectCode property of the underlying entity. 
        /// </summary>
        public System.String ProjectCode
        {
            get { return Entity != null ? Entity.ProjectCode : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnProjectCodeChanging(ref value);
                    if (!object.Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                        OnProjectCodeChanged();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        /// <summary>
        /// The projectDescription property of the underlying entity. 
        /// </summary>
        public System.String ProjectDescription
        {
            get { return Entity != null ? Entity.ProjectDescription : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnProjectDescriptionChanging(ref value);
                    if (!object.Equals(Entity.ProjectDescription, value))
                    {
                        Entity.ProjectDescription = value;
                        AddConditionalIsDirty();
                        OnProjectDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ProjectDescription);
                }
            }
        }

        /// <summary>
        /// The accountCode property of the underlying entity. 
        /// </summary>
        public System.String AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnAccountCodeChanging(ref value);
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                        OnAccountCodeChanged();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// The accountCodeDescription property of the underlying entity. 
        /// </summary>
        public System.String AccountCodeDescription
        {
            get { return Entity != null ? Entity.AccountCodeDescription : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnAccountCodeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                        OnAccountCodeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// The guaranteeClaimCode property of the underlying entity. 
        /// </summary>
        public System.String GuaranteeClaimCode
        {
            // GuaranteeClaimNumber passes this code through only while GuaranteeClaimRequired is
            // true. The code itself is kept on the entity either way.
            get { return Entity != null ? Entity.GuaranteeClaimCode : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The startDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? StartDate
        {
            // OnInitialised does not read this date. The reschedule gap and the overdue test
            // depend on OriginalDueDate and EstimatedCompleteDate only.
            get { return Entity != null ? Entity.StartDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnStartDateChanging(ref value);
                    // DateTime equality compares ticks and ignores Kind. Assigning the same tick
                    // count with a different Kind is treated as no change, and the entity keeps
                    // its earlier value and Kind.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// The estimatedCompleteDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? EstimatedCompleteDate
        {
            // This value serves as the due date. The overdue test compares it with today's date,
            // and it is the end point of the reschedule gap measured from OriginalDueDate.
            // Changing it after construction redoes neither calculation.
            get { return Entity != null ? Entity.EstimatedCompleteDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The actualCompleteDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? ActualCompleteDate
        {
            // The overdue test does not look at this date. A defect with an actual completion date
            // still counts as overdue if its estimate has passed and its StatusId is not one of
            // the excluded keys.
            get { return Entity != null ? Entity.ActualCompleteDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnActualCompleteDateChanging(ref value);
                    if (!object.Equals(Entity.ActualCompleteDate, value))
                    {
                        Entity.ActualCompleteDate = value;
                        AddConditionalIsDirty();
                        OnActualCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => ActualCompleteDate);
                }
            }
        }

        /// <summary>
        /// The isCritical property of the underlying entity. 
        /// </summary>
        public System.Boolean? IsCritical
        {
            // A three-state value: null, false and true are all distinct to object.Equals. Setting
            // false over null counts as a change and marks the wrapper dirty.
            get { return Entity != null ? Entity.IsCritical : default(System.Boolean?); }
            set
            {
                if(Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// The yardGuaranteeClaimNumber property of the underlying entity. 
        /// </summary>
        public System.String YardGuaranteeClaimNumber
        {
            get { return Entity != null ? Entity.YardGuaranteeClaimNumber : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnYardGuaranteeClaimNumberChanging(ref value);
                    if (!object.Equals(Entity.YardGuaranteeClaimNumber, value))
                    {
                        Entity.YardGuaranteeClaimNumber = value;
                        AddConditionalIsDirty();
                        OnYardGuaranteeClaimNumberChanged();
                    }
                    RaisePropertyChanged(() => YardGuaranteeClaimNumber);
                }
            }
        }

        /// <summary>
        /// The includeInDamageForm property of the underlying entity. 
        /// </summary>
        public System.Boolean? IncludeInDamageForm
        {
            get { return Entity != null ? Entity.IncludeInDamageForm : default(System.Boolean?); }
            set
            {
                if(Entity != null)
                {
                    OnIncludeInDamageFormChanging(ref value);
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

        /// <summary>
        /// The guaranteeClaimRequired property of the underlying entity. 
        /// </summary>
        public System.Boolean? GuaranteeClaimRequired
        {
            get { return Entity != null ? Entity.GuaranteeClaimRequired : default(System.Boolean?); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The defectNumberSortIndex property of the underlying entity. 
        /// </summary>
        public System.Decimal? DefectNumberSortIndex
        {
            get { return Entity != null ? Entity.DefectNumberSortIndex : default(System.Decimal?); }
            set
            {
                if(Entity != null)
                {
                    OnDefectNumberSortIndexChanging(ref value);
                    // Decimal equality is numeric, so 1.0 and 1.00 compare equal. Assigning one
                    // over the other is treated as no change, and the entity keeps the scale it
                    // already had.
                    if (!object.Equals(Entity.DefectNumberSortIndex, value))
                    {
                        Entity.DefectNumberSortIndex = value;
                        AddConditionalIsDirty();
                        OnDefectNumberSortIndexChanged();
                    }
                    RaisePropertyChanged(() => DefectNumberSortIndex);
                }
            }
        }

        /// <summary>
        /// The damageNumberSortIndex property of the underlying entity. 
        /// </summary>
        public System.Decimal? DamageNumberSortIndex
        {
            get { return Entity != null ? Entity.DamageNumberSortIndex : default(System.Decimal?); }
            set
            {
                if(Entity != null)
                {
                    OnDamageNumberSortIndexChanging(ref value);
                    if (!object.Equals(Entity.DamageNumberSortIndex, value))
                    {
                        Entity.DamageNumberSortIndex = value;
                        AddConditionalIsDirty();
                        OnDamageNumberSortIndexChanged();
                    }
                    RaisePropertyChanged(() => DamageNumberSortIndex);
                }
            }
        }

        /// <summary>
        /// The guaranteeNumberSortIndex property of the underlying entity. 
        /// </summary>
        public System.Decimal? GuaranteeNumberSortIndex
        {
            get { return Entity != null ? Entity.GuaranteeNumberSortIndex : default(System.Decimal?); }
            set
            {
                if(Entity != null)
                {
                    OnGuaranteeNumberSortIndexChanging(ref value);
                    if (!object.Equals(Entity.GuaranteeNumberSortIndex, value))
                    {
                        Entity.GuaranteeNumberSortIndex = value;
                        AddConditionalIsDirty();
                        OnGuaranteeNumberSortIndexChanged();
                    }
                    RaisePropertyChanged(() => GuaranteeNumberSortIndex);
                }
            }
        }

        /// <summary>
        /// The rescheduleCount property of the underlying entity. 
        /// </summary>
        public System.Int32? RescheduleCount
        {
            // This stored count is separate from TotalRescheduleDays, which OnInitialised works
            // out from the dates. Neither value updates the other.
            get { return Entity != null ? Entity.RescheduleCount : default(System.Int32?); }
            set
            {
                if(Entity != null)
                {
                    OnRescheduleCountChanging(ref value);
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                        OnRescheduleCountChanged();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        /// <summary>
        /// The originalDueDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? OriginalDueDate
        {
            // When this equals EstimatedCompleteDate, OnInitialised clears it through the setter,
            // and that writes null into the wrapped entity itself. Anything reading the entity
            // afterwards sees no original due date, not the value that was loaded.
            get { return Entity != null ? Entity.OriginalDueDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnOriginalDueDateChanging(ref value);
                    if (!object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                        OnOriginalDueDateChanged();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        /// <summary>
        /// The isOffHire property of the underlying entity. 
        /// </summary>
        public System.Boolean IsOffHire
        {
            // This property is non-nullable, so with no entity it reads false, the same as an
            // entity that is not off hire. The equality check boxes both booleans and compares
            // their values.
            get { return Entity != null ? Entity.IsOffHire : default(System.Boolean); }
            set
            {
                if(Entity != null)
                {
                    OnIsOffHireChanging(ref value);
                    if (!object.Equals(Entity.IsOffHire, value))
                    {
                        Entity.IsOffHire = value;
                        AddConditionalIsDirty();
                        OnIsOffHireChanged();
                    }
                    RaisePropertyChanged(() => IsOffHire);
                }
            }
        }

        /// <summary>
        /// The offHirePeriod property of the underlying entity. 
        /// </summary>
        public System.String OffHirePeriod
        {
            get { return Entity != null ? Entity.OffHirePeriod : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnOffHirePeriodChanging(ref value);
                    if (!object.Equals(Entity.OffHirePeriod, value))
                    {
                        Entity.OffHirePeriod = value;
                        AddConditionalIsDirty();
                        OnOffHirePeriodChanged();
                    }
                    RaisePropertyChanged(() => OffHirePeriod);
                }
            }
        }

        /// <summary>
        /// The offHireTime property of the underlying entity. 
        /// </summary>
        public System.Int32? OffHireTime
        {
            get { return Entity != null ? Entity.OffHireTime : default(System.Int32?); }
            set
            {
                if(Entity != null)
                {
                    OnOffHireTimeChanging(ref value);
                    if (!object.Equals(Entity.OffHireTime, value))
                    {
                        Entity.OffHireTime = value;
                        AddConditionalIsDirty();
                        OnOffHireTimeChanged();
                    }
                    RaisePropertyChanged(() => OffHireTime);
                }
            }
        }

        /// <summary>
        /// The systemArea property of the underlying entity. 
        /// </summary>
        public System.String SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// The subSystemArea property of the underlying entity. 
        /// </summary>
        public System.String SubSystemArea
        {
            get { return Entity != null ? Entity.SubSystemArea : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnSubSystemAreaChanging(ref value);
                    if (!object.Equals(Entity.SubSystemArea, value))
                    {
                        Entity.SubSystemArea = value;
                        AddConditionalIsDirty();
                        OnSubSystemAreaChanged();
                    }
                    RaisePropertyChanged(() => SubSystemArea);
                }
            }
        }

        /// <summary>
        /// The impactId property of the underlying entity. 
        /// </summary>
        public System.String ImpactId
        {
            get { return Entity != null ? Entity.ImpactId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnImpactIdChanging(ref value);
                    if (!object.Equals(Entity.ImpactId, value))
                    {
                        Entity.ImpactId = value;
                        AddConditionalIsDirty();
                        OnImpactIdChanged();
                    }
                    RaisePropertyChanged(() => ImpactId);
                }
            }
        }

        /// <summary>
        /// The impact property of the underlying entity. 
        /// </summary>
        public System.String Impact
        {
            get { return Entity != null ? Entity.Impact : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnImpactChanging(ref value);
                    if (!object.Equals(Entity.Impact, value))
                    {
                        Entity.Impact = value;
                        AddConditionalIsDirty();
                        OnImpactChanged();
                    }
                    RaisePropertyChanged(() => Impact);
                }
            }
        }

        /// <summary>
        /// The isJSARequired property of the underlying entity. 
        /// </summary>
        public System.Boolean IsJSARequired
        {
            get { return Entity != null ? Entity.IsJSARequired : default(System.Boolean); }
            set
            {
                if(Entity != null)
                {
                    OnIsJSARequiredChanging(ref value);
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

        /// <summary>
        /// The isMOCRequired property of the underlying entity. 
        /// </summary>
        public System.Boolean IsMOCRequired
        {
            get { return Entity != null ? Entity.IsMOCRequired : default(System.Boolean); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The ownerSpecific property of the underlying entity. 
        /// </summary>
        public System.String OwnerSpecific
        {
            get { return Entity != null ? Entity.OwnerSpecific : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnOwnerSpecificChanging(ref value);
                    if (!object.Equals(Entity.OwnerSpecific, value))
                    {
                        Entity.OwnerSpecific = value;
                        AddConditionalIsDirty();
                        OnOwnerSpecificChanged();
                    }
                    RaisePropertyChanged(() => OwnerSpecific);
                }
            }
        }

        /// <summary>
        /// The ownerSpecificValue property of the underlying entity. 
        /// </summary>
        public System.String OwnerSpecificValue
        {
            get { return Entity != null ? Entity.OwnerSpecificValue : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnOwnerSpecificValueChanging(ref value);
                    if (!object.Equals(Entity.OwnerSpecificValue, value))
                    {
                        Entity.OwnerSpecificValue = value;
                        AddConditionalIsDirty();
                        OnOwnerSpecificValueChanged();
                    }
                    RaisePropertyChanged(() => OwnerSpecificValue);
                }
            }
        }

        /// <summary>
        /// The pgrId property of the underlying entity. 
        /// </summary>
        public System.String PgrId
        {
            get { return Entity != null ? Entity.PgrId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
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
        /// The ptrId property of the underlying entity. 
        /// </summary>
        public System.String PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// The requestedDueDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? RequestedDueDate
        {
            // Neither this date nor RescheduledDueDate enters the reschedule gap.
            // TotalRescheduleDays comes from OriginalDueDate and EstimatedCompleteDate.
            get { return Entity != null ? Entity.RequestedDueDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnRequestedDueDateChanging(ref value);
                    if (!object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDueDateChanged();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        /// <summary>
        /// The rescheduledDueDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? RescheduledDueDate
        {
            get { return Entity != null ? Entity.RescheduledDueDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnRescheduledDueDateChanging(ref value);
                    if (!object.Equals(Entity.RescheduledDueDate, value))
                    {
                        Entity.RescheduledDueDate = value;
                        AddConditionalIsDirty();
                        OnRescheduledDueDateChanged();
                    }
                    RaisePropertyChanged(() => RescheduledDueDate);
                }
            }
        }

        /// <summary>
        /// The isRobLessThanReq property of the underlying entity. 
        /// </summary>
        public System.Boolean IsRobLessThanReq
        {
            get { return Entity != null ? Entity.IsRobLessThanReq : default(System.Boolean); }
            set
            {
                if(Entity != null)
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
        /// The hasAllocatedSpare property of the underlying entity. 
        /// </summary>
        public System.Boolean HasAllocatedSpare
        {
            get { return Entity != null ? Entity.HasAllocatedSpare : default(System.Boolean); }
            set
            {
                if(Entity != null)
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
        /// The isROBLessThanAllocatedQty property of the underlying entity. 
        /// </summary>
        public System.Boolean IsROBLessThanAllocatedQty
        {
            get { return Entity != null ? Entity.IsROBLessThanAllocatedQty : default(System.Boolean); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The posId property of the underlying entity. 
        /// </summary>
        public System.String PosId
        {
            // InitialisePortCallout passes PosId, together with VesselId, into the callout it
            // builds. Because the callout is built only once, a PosId change after construction
            // does not reach it.
            get { return Entity != null ? Entity.PosId : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The portName property of the underlying entity. 
        /// </summary>
        public System.String PortName
        {
            get { return Entity != null ? Entity.PortName : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnPortNameChanging(ref value);
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                        OnPortNameChanged();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// The portId property of the underlying entity. 
        /// </summary>
        public System.String PortId
        {
            // The callout is keyed on PosId, not on this port id.
            get { return Entity != null ? Entity.PortId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnPortIdChanging(ref value);
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                        OnPortIdChanged();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        /// <summary>
        /// The hasPortAlert property of the underlying entity. 
        /// </summary>
        public System.Boolean HasPortAlert
        {
            get { return Entity != null ? Entity.HasPortAlert : default(System.Boolean); }
            set
            {
                if(Entity != null)
                {
                    OnHasPortAlertChanging(ref value);
                    if (!object.Equals(Entity.HasPortAlert, value))
                    {
                        Entity.HasPortAlert = value;
                        AddConditionalIsDirty();
                        OnHasPortAlertChanged();
                    }
                    RaisePropertyChanged(() => HasPortAlert);
                }
            }
        }

        /// <summary>
        /// The countryCode property of the underlying entity. 
        /// </summary>
        public System.String CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                        OnCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        /// <summary>
        /// The posStartDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? PosStartDate
        {
            // The callout receives PosId only. PosStartDate and PosEndDate are not passed to it.
            get { return Entity != null ? Entity.PosStartDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnPosStartDateChanging(ref value);
                    if (!object.Equals(Entity.PosStartDate, value))
                    {
                        Entity.PosStartDate = value;
                        AddConditionalIsDirty();
                        OnPosStartDateChanged();
                    }
                    RaisePropertyChanged(() => PosStartDate);
                }
            }
        }

        /// <summary>
        /// The posEndDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? PosEndDate
        {
            get { return Entity != null ? Entity.PosEndDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnPosEndDateChanging(ref value);
                    if (!object.Equals(Entity.PosEndDate, value))
                    {
                        Entity.PosEndDate = value;
                        AddConditionalIsDirty();
                        OnPosEndDateChanged();
                    }
                    RaisePropertyChanged(() => PosEndDate);
                }
            }
        }

        /// <summary>
        /// The ppaId property of the underlying entity. 
        /// </summary>
        public System.String PpaId
        {
            get { return Entity != null ? Entity.PpaId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnPpaIdChanging(ref value);
                    if (!object.Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                        OnPpaIdChanged();
                    }
                    RaisePropertyChanged(() => PpaId);
                }
            }
        }

        /// <summary>
        /// The vmaId property of the underlying entity. 
        /// </summary>
        public System.String VmaId
        {
            get { return Entity != null ? Entity.VmaId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnVmaIdChanging(ref value);
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }

        /// <summary>
        /// The offHireType property of the underlying entity. 
        /// </summary>
        public System.String OffHireType
        {
            get { return Entity != null ? Entity.OffHireType : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnOffHireTypeChanging(ref value);
                    if (!object.Equals(Entity.OffHireType, value))
                    {
                        Entity.OffHireType = value;
                        AddConditionalIsDirty();
                        OnOffHireTypeChanged();
                    }
                    RaisePropertyChanged(() => OffHireType);
                }
            }
        }

        /// <summary>
        /// The isDefectOnCriticalComponent property of the underlying entity. 
        /// </summary>
        public System.Boolean IsDefectOnCriticalComponent
        {
            get { return Entity != null ? Entity.IsDefectOnCriticalComponent : default(System.Boolean); }
            set
            {
                if(Entity != null)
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
        /// The offHireTimeHours property of the underlying entity. 
        /// </summary>
        public System.Int32? OffHireTimeHours
        {
            // Hours, minutes and OffHireTime are stored independently. Nothing in this class
            // converts between them or keeps them in step.
            get { return Entity != null ? Entity.OffHireTimeHours : default(System.Int32?); }
            set
            {
                if(Entity != null)
                {
                    OnOffHireTimeHoursChanging(ref value);
                    if (!object.Equals(Entity.OffHireTimeHours, value))
                    {
                        Entity.OffHireTimeHours = value;
                        AddConditionalIsDirty();
                        OnOffHireTimeHoursChanged();
                    }
                    RaisePropertyChanged(() => OffHireTimeHours);
                }
            }
        }

        /// <summary>
        /// The offHireTimeMinutes property of the underlying entity. 
        /// </summary>
        public System.Int32? OffHireTimeMinutes
        {
            get { return Entity != null ? Entity.OffHireTimeMinutes : default(System.Int32?); }
            set
            {
                if(Entity != null)
                {
                    OnOffHireTimeMinutesChanging(ref value);
                    if (!object.Equals(Entity.OffHireTimeMinutes, value))
                    {
                        Entity.OffHireTimeMinutes = value;
                        AddConditionalIsDirty();
                        OnOffHireTimeMinutesChanged();
                    }
                    RaisePropertyChanged(() => OffHireTimeMinutes);
                }
            }
        }

        /// <summary>
        /// The offHireDesc property of the underlying entity. 
        /// </summary>
        public System.String OffHireDesc
        {
            get { return Entity != null ? Entity.OffHireDesc : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnOffHireDescChanging(ref value);
                    if (!object.Equals(Entity.OffHireDesc, value))
                    {
                        Entity.OffHireDesc = value;
                        AddConditionalIsDirty();
                        OnOffHireDescChanged();
                    }
                    RaisePropertyChanged(() => OffHireDesc);
                }
            }
        }

        /// <summary>
        /// The dwcId property of the underlying entity. 
        /// </summary>
        public System.String DwcId
        {
            get { return Entity != null ? Entity.DwcId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnDwcIdChanging(ref value);
                    if (!object.Equals(Entity.DwcId, value))
                    {
                        Entity.DwcId = value;
                        AddConditionalIsDirty();
                        OnDwcIdChanged();
                    }
                    RaisePropertyChanged(() => DwcId);
                }
            }
        }

        /// <summary>
        /// The dalIdCocStatus property of the underlying entity. 
        /// </summary>
        public System.String DalIdCocStatus
        {
            // The CoC KPI, its tooltip and IsCocRequired come from this key, compared with the
            // Requested and Issued keys by string equality. CocStatus and CocStatusShortCode play
            // no part in that step.
            get { return Entity != null ? Entity.DalIdCocStatus : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The cocStatus property of the underlying entity. 
        /// </summary>
        public System.String CocStatus
        {
            get { return Entity != null ? Entity.CocStatus : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnCocStatusChanging(ref value);
                    if (!object.Equals(Entity.CocStatus, value))
                    {
                        Entity.CocStatus = value;
                        AddConditionalIsDirty();
                        OnCocStatusChanged();
                    }
                    RaisePropertyChanged(() => CocStatus);
                }
            }
        }

        /// <summary>
        /// The cocStatusShortCode property of the underlying entity. 
        /// </summary>
        public System.String CocStatusShortCode
        {
            get { return Entity != null ? Entity.CocStatusShortCode : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnCocStatusShortCodeChanging(ref value);
                    if (!object.Equals(Entity.CocStatusShortCode, value))
                    {
                        Entity.CocStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnCocStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => CocStatusShortCode);
                }
            }
        }

        /// <summary>
        /// The hdwId property of the underlying entity. 
        /// </summary>
        public System.String HdwId
        {
            get { return Entity != null ? Entity.HdwId : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The hotelDefectNumber property of the underlying entity. 
        /// </summary>
        public System.String HotelDefectNumber
        {
            get { return Entity != null ? Entity.HotelDefectNumber : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The hotelDefectStatus property of the underlying entity. 
        /// </summary>
        public System.String HotelDefectStatus
        {
            get { return Entity != null ? Entity.HotelDefectStatus : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The voiRatingId property of the underlying entity. 
        /// </summary>
        public System.String VoiRatingId
        {
            get { return Entity != null ? Entity.VoiRatingId : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The voiRatingValue property of the underlying entity. 
        /// </summary>
        public System.Int32? VoiRatingValue
        {
            // ViewVOIRatingDetailsAsync does not pass this value, VoiRatingId or VoiRatingColor to
            // the dialog. It loads the defect work order by DwoId and builds the dialog's view
            // model from that result.
            get { return Entity != null ? Entity.VoiRatingValue : default(System.Int32?); }
            set
            {
                if(Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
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
        /// The voiRatingColor property of the underlying entity. 
        /// </summary>
        public System.String VoiRatingColor
        {
            get { return Entity != null ? Entity.VoiRatingColor : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The reportedDate property of the underlying entity. 
        /// </summary>
        public System.DateTime? ReportedDate
        {
            get { return Entity != null ? Entity.ReportedDate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    OnReportedDateChanging(ref value);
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

        /// <summary>
        /// The isDispensationInPlace property of the underlying entity. 
        /// </summary>
        public System.Boolean IsDispensationInPlace
        {
            get { return Entity != null ? Entity.IsDispensationInPlace : default(System.Boolean); }
            set
            {
                if(Entity != null)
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
        /// The dalIdFlagStatus property of the underlying entity. 
        /// </summary>
        public System.String DalIdFlagStatus
        {
            // OnInitialised compares this key with the DefectCocStatus keys: Requested gives a
            // blue flag KPI and Issued a green one. It is read only at construction.
            get { return Entity != null ? Entity.DalIdFlagStatus : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The rnkId property of the underlying entity. 
        /// </summary>
        public System.String RnkId
        {
            get { return Entity != null ? Entity.RnkId : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// The responsibility property of the underlying entity. 
        /// </summary>
        public System.String Responsibility
        {
            get { return Entity != null ? Entity.Responsibility : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnResponsibilityChanging(ref value);
                    if (!object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                        OnResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        /// <summary>
        /// The componentName property of the underlying entity. 
        /// </summary>
        public System.String ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(System.String); }
            set
            {
                if(Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// The maxRiskFactorRatId property of the underlying entity. 
        /// </summary>
        public System.String MaxRiskFactorRatId
        {
            // Only its presence matters to OnInitialised. A blank or whitespace id stops the risk
            // colour from being set, even when MaxRiskFactor has a value, and the id's content is
            // not otherwise read.
            get { return Entity != null ? Entity.MaxRiskFactorRatId : default(System.String); }
            set
            {
                if(Entity != null)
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
        /// The maxRiskFactor property of the underlying entity. 
        /// </summary>
        public System.Int32? MaxRiskFactor
        {
            // This is the value passed to GetRiskColor. For example, a factor of 4 with a rating
            // id present gives Blue, and a factor of 9 falls through to the default Green.
            get { return Entity != null ? Entity.MaxRiskFactor : default(System.Int32?); }
            set
            {
                if(Entity != null)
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
        /// The maxRiskFactorDesc property of the underlying entity. 
        /// </summary>
        public System.String MaxRiskFactorDesc
        {
            // This description is not used for the colour. Only MaxRiskFactor and the rating id
            // decide it.
            get { return Entity != null ? Entity.MaxRiskFactorDesc : default(System.String); }
            set
            {
                if(Entity != null)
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

        /// <summary>
        /// The isOffHireLinked property of the underlying entity. 
        /// </summary>
        public System.Boolean? IsOffHireLinked
        {
            // Nullable, unlike IsOffHire, so with no entity it reads null rather than false.
            get { return Entity != null ? Entity.IsOffHireLinked : default(System.Boolean?); }
            set
            {
                if(Entity != null)
                {
                    OnIsOffHireLinkedChanging(ref value);
                    if (!object.Equals(Entity.IsOffHireLinked, value))
                    {
                        Entity.IsOffHireLinked = value;
                        AddConditionalIsDirty();
                        OnIsOffHireLinkedChanged();
                    }
                    RaisePropertyChanged(() => IsOffHireLinked);
                }
            }
        }

        /// <summary>
        /// Cleanup calls Cleanup on whatever instance is held at that moment. InitialisePortCallout
        /// builds a callout only while this is null, so assigning null here lets its next call
        /// build a fresh one.
        /// </summary>
        public CommonPortCallHeaderCallout PortCallout
        {
            get { return _portCallout; }
            set { Set(() => PortCallout, ref _portCallout, value); }
        }

        /// <summary>
        /// The command is created without a can-execute predicate, so RelayCommand reports it as
        /// always executable.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get
            {
                // The command is created lazily and cached until Cleanup clears it.
                return _navigateRescheduleHistoryCommand ??
                    (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory));
            }
        }
        /// <summary>
        /// The action is the void wrapper ViewVOIRatingDetails, which starts the async load without
        /// awaiting it. Execute therefore returns before the load finishes.
        /// </summary>
        public RelayCommand ViewVOIRatingDetailsCommand
        {
            get
            {
                // Like the other commands, this one is cached on first access and cleared in
                // Cleanup.
                return _viewVOIRatingDetailsCommand ?? (_viewVOIRatingDetailsCommand = new RelayCommand(ViewVOIRatingDetails));
            }
        }

        /// <summary>
        /// Also created without a can-execute predicate, so it runs whether or not HdwId is set.
        /// </summary>
        public RelayCommand HdmComponentDefectDetailsCommand
        {
            get
            {
                // The command is cached on first access and cleared in Cleanup.
                return _hdmComponentDefectDetailsCommand ??
                       (_hdmComponentDefectDetailsCommand = new RelayCommand(HdmComponentDefectDetails));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The wrapper starts on a new empty response entity. The derived states in OnInitialised
        /// are computed once, here, and are not recomputed when entity properties change later.
        /// </summary>
        public DaughterCraftDefectDashboardDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DaughterCraftDefectDashboardDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any values it sets are in place before the
            // derived overdue, reschedule, CoC, flag and risk states are worked out.
            OnCreated();
            // On this path OnInitialised works from whatever values the freshly created entity and
            // OnCreated have left in place, not from data loaded elsewhere.
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Works in a fixed order: dates and overdue first, then CoC and flag status, then the
        /// reopen comment, then the risk colour, and the callout last. Each constructor calls it
        /// once. The overdue test compares the estimate with midnight today: an estimate of 9 Mar
        /// 23:00 read on 10 Mar is overdue, but 10 Mar 08:00 read on 10 Mar is not, because it is
        /// not earlier than 10 Mar 00:00. DateTime comparison ignores Kind, so a UTC estimate is
        /// compared as if it were local.
        /// </summary>
        private void OnInitialised()
        {
            // This branch is taken only when both dates are set and equal. Its result is that the
            // record counts as never rescheduled.
            if (OriginalDueDate != null && EstimatedCompleteDate != null && OriginalDueDate == EstimatedCompleteDate)
            {
                // Clearing the date goes through the property setter. That runs the change hooks,
                // can mark the wrapper dirty and raises a change notice, so the callout and
                // bindings see no original date from here on.
                OriginalDueDate = null;
                // When the two dates match, the original due date is cleared, so no reschedule gap
                // is shown and TotalRescheduleDays stays null. Overdue is set only when the due
                // date is before today's date (time of day is ignored) and the status is not Closed,
                // Completed or Reopened; those three are never flagged overdue.
                _isOverDueVisible = EstimatedCompleteDate < DateTime.Now.Date && !string.IsNullOrWhiteSpace(StatusId)
                             && ((!StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Closed))
                                 && !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Completed))
                                 && !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Reopened)))
                                 || StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.New)));
            }
            else
            {
                // If either date is missing, TotalRescheduleDays stays null and RescheduledDays
                // shows an empty string.
                if (OriginalDueDate != null && EstimatedCompleteDate != null)
                {
                    // The TimeSpan includes the time of day. An original date of 10 Mar 18:00 and
                    // an estimate of 17 Mar 06:00 are 6.5 days apart, which Convert.ToInt32 turns
                    // into 6. The .Value read cannot throw, because both dates were just checked
                    // for null.
                    var difference = EstimatedCompleteDate - OriginalDueDate;
                    // Convert.ToInt32 rounds to the nearest whole number and sends exact halves to
                    // the even one. For example, due 10 Mar and estimated 17 Mar gives 7, shown as
                    // "7 Days". A gap of 2.5 days gives 2 and 3.5 gives 4. An estimate earlier
                    // than the original date gives a negative count.
                    TotalRescheduleDays = Convert.ToInt32(difference.Value.TotalDays);
                }
                // The same status rule as the matching-dates branch applies here. This branch also
                // needs a null check on the estimate, because one or both dates may be missing
                // here.
                _isOverDueVisible = EstimatedCompleteDate != null && EstimatedCompleteDate < DateTime.Now.Date && !string.IsNullOrWhiteSpace(StatusId)
                            && ((!StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Closed))
                                && !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Completed))
                                && !StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Reopened)))
                                || StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.New)));
            }


            //Defect COC and Flag status
            if (!string.IsNullOrWhiteSpace(DalIdCocStatus) && (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Requested) || DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Issued)))
            {
                // CoC is treated as required only for Requested or Issued. Any other value,
                // including null or blank, leaves the CoC KPI and tooltip at their defaults.
                _isCocRequired = true;
                // The field is set directly, and IsCocRequired has no setter, so the change notice
                // has to be raised by hand.
                RaisePropertyChanged(() => IsCocRequired);
                // The outer test already limited the key to Requested or Issued, so the else
                // branch below handles Issued alone.
                if (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Requested))
                {
                    // CocStatusKPI goes through its setter, which raises its own notice. Only the
                    // tooltip field next to it is written directly.
                    CocStatusKPI = KPI.Blue;
                    _cocStatusTooltip = "Awaiting Class Notification/Update";
                }
                else
                {
                    CocStatusKPI = KPI.Green;
                    _cocStatusTooltip = "CoC Issued";
                }
                // The tooltip field is also written directly, so its notice must follow both
                // branches.
                RaisePropertyChanged(() => CocStatusTooltip);
            }
            // The flag status is checked against the same DefectCocStatus keys as the CoC status.
            // A value outside Requested or Issued leaves the flag KPI and tooltip unset.
            if (!string.IsNullOrWhiteSpace(DalIdFlagStatus) && (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Requested) || DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Issued)))
            {
                // The same two-way split as for CoC: Requested here, and Issued in the else
                // branch, because the outer test admits nothing else.
                if (DalIdFlagStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Requested))
                {
                    FlagStatusKPI = KPI.Blue;
                    FlagStatusTooltip = "Awaiting Flag Notification/Update";
                }
                else
                {
                    FlagStatusKPI = KPI.Green;
                    FlagStatusTooltip = "Dispensation / Equivalence Issued";
                }
            }

            // The reopen comment is shown only for the Open status key. It is raised by hand
            // because the property is read-only.
            if (!string.IsNullOrWhiteSpace(StatusId) && StatusId.Equals(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open)))
            {
                // Once true it stays true for the life of the view model, because nothing sets it
                // back.
                _isShowReopenComment = true;
                RaisePropertyChanged(()=>IsShowReopenComment);
            }
            // A colour is set only when both the rating id and the factor are present. Otherwise
            // MaxRiskColor stays at its default.
            if (!string.IsNullOrWhiteSpace(MaxRiskFactorRatId) && MaxRiskFactor != null)
            {
                // MaxRiskFactor.Value cannot throw here, because the condition just checked it for
                // null. The colour goes through the MaxRiskColor setter, so that setter raises the
                // notice.
                MaxRiskColor = GetRiskColor(MaxRiskFactor.Value);
            }

            // This runs last, after OriginalDueDate may have been cleared above, so the callout is
            // built from the final vessel and port call ids.
            InitialisePortCallout();
        }

        /// <summary>
        /// Runs through NavigateRescheduleHistoryCommand. It takes no command parameter and reads
        /// DwoId and NavigationContext at the moment it runs.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            // The reschedule history is keyed on the defect work order id, and the call is made as
            // is, even when that id is null.
            VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(NavigationContext, DwoId);
        }

        /// <summary>
        /// Loads the full defect work order for DwoId. When one comes back, it opens the VOI rating
        /// dialog around a DefectWorkOrderViewModel built from that work order. The synchronous
        /// part, up to the first await, takes the token, sets the busy state and starts the service
        /// call.
        /// </summary>
        private async Task ViewVOIRatingDetailsAsync()
        {
            DefectWorkOrder defectDetails = null;
            // Releasing the previous token first means only the newest request keeps a live token.
            ReleaseCurrentCancelationToken();
            // Get new cancellation token
            CancellationToken currentToken = GetCurrentCancellationToken();

            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy indicator is
            // cleared on success, on cancel and on any other exception.
            AddIsBusy();
            // A cancellation that reaches this await as OperationCanceledException is swallowed by
            // the catch below. This includes TaskCanceledException, which derives from it.
            try
            {
                // Any exception other than a cancel passes through after the busy state is
                // removed. In that case no dialog is opened.
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(DwoId, currentToken);
            }
            catch (OperationCanceledException)
            {
                // Operation is cancelled, do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty load leaves defectDetails null, and no dialog opens.
            if (defectDetails != null)
            {
                // The dialog parameter carries VesselId, DwoId and the DefectManager module key.
                // Its view model is built from the freshly loaded details, with false as the last
                // argument, not from this wrapper's entity.
                CommonViewNavigationParameter param = new CommonViewNavigationParameter
                {
                    VesselId = VesselId,
                    SourcePrimaryKeyId = DwoId,
                    ModuleId = EnumsHelper.GetKeyValue(VOISource.DefectManager),
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext, false)
                };
                // This runs after the await and resumes on the context captured there, because no
                // ConfigureAwait(false) is used. When the command starts on the UI thread, the
                // dialog is opened from that thread.
                VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Public, so the callout can be rebuilt after Cleanup has released it. OnInitialised calls
        /// it last, after the date step may have cleared OriginalDueDate.
        /// </summary>
        public void InitialisePortCallout()
        {
            // The callout is built only once. Later calls keep the existing instance even if
            // VesselId or PosId has changed.
            if (_portCallout == null)
            {
                // The setter is used so that the binding is notified when the callout first
                // appears.
                PortCallout = new CommonPortCallHeaderCallout(NavigationContext, VesselId, PosId);
            }       

           
        }

        /// <summary>
        /// A pure mapping with no state. In this class it is called only from OnInitialised.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            // Risk factors map in pairs: 1–2 is Green, 3–4 is Blue and 5–6 is Orange. Any other
            // value, such as 0, a negative or 7 and above, falls back to Green.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Blue;
                case 5:
                case 6:
                    return KPI.Orange;
                default:
                    return KPI.Green;


            }
        }
        /// <summary>
        /// Runs through HdmComponentDefectDetailsCommand with no command parameter. VesselId, HdwId
        /// and HotelDefectStatus are read when it runs, so values set after construction are used.
        /// </summary>
        private void HdmComponentDefectDetails()
        {
            // This opens the linked hotel defect, passing the hotel defect status as the start
            // status. When HdwId is null, the linked id passed on is null as well.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, VesselId, null,
                ID,
                new HotelDefectManagerStartParameter
                {
                    HdwId = HdwId,
                    StatusId = HotelDefectStatus,
                    IsFromCrewTask = false,
                }, true, false);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Each step either checks or simply nulls its field, so Cleanup can run when no command
        /// was ever created and when the callout is already gone.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached commands makes the getters create fresh ones if the view model
            // is used again after cleanup.
            _navigateRescheduleHistoryCommand = null;
            _viewVOIRatingDetailsCommand = null;
            _hdmComponentDefectDetailsCommand = null;

            // The callout owns its own resources, so it is cleaned up before the reference is
            // dropped. After that, InitialisePortCallout would build a new one.
            if (_portCallout != null)
            {
                _portCallout.Cleanup();
                _portCallout = null;
            }

            // The base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each property setter calls a Changing hook with the incoming value by ref and, on a real
        /// change, a Changed hook. These are partial void methods. Where no implementing
        /// declaration exists, the language removes the calls, including the evaluation of their
        /// arguments, and the setter then behaves as if the hooks were absent.
        /// </summary>
        partial void OnVesselIdChanging(ref System.String value);
        /// <summary>
        /// A Changed hook runs after the entity holds the new value and the dirty mark is applied,
        /// and before the notice is raised. Handlers listening for the notice therefore see any
        /// follow-up work the hook did.
        /// </summary>
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref System.String value);
        partial void OnVesselNameChanged();
        partial void OnAssignedToIdChanging(ref System.String value);
        partial void OnAssignedToIdChanged();
        partial void OnDwoIdChanging(ref System.String value);
        partial void OnDwoIdChanged();
        partial void OnDefectNumberChanging(ref System.String value);
        partial void OnDefectNumberChanged();
        partial void OnDefectNameChanging(ref System.String value);
        partial void OnDefectNameChanged();
        partial void OnDamageFormNumberChanging(ref System.String value);
        partial void OnDamageFormNumberChanged();
        partial void OnCategoryChanging(ref System.String value);
        partial void OnCategoryChanged();
        partial void OnSiteTypeIdChanging(ref System.String value);
        partial void OnSiteTypeIdChanged();
        partial void OnSiteTypeShortCodeChanging(ref System.String value);
        partial void OnSiteTypeShortCodeChanged();
        partial void OnSiteTypeDescriptionChanging(ref System.String value);
        partial void OnSiteTypeDescriptionChanged();
        partial void OnRequisitionCountChanging(ref System.Int32? value);
        partial void OnRequisitionCountChanged();
        partial void OnStatusIdChanging(ref System.String value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref System.String value);
        partial void OnStatusChanged();
        partial void OnStatusDescriptionChanging(ref System.String value);
        partial void OnStatusDescriptionChanged();
        partial void OnPriorityChanging(ref System.String value);
        partial void OnPriorityChanged();
        partial void OnProjectCodeChanging(ref System.String value);
        partial void OnProjectCodeChanged();
        partial void OnProjectDescriptionChanging(ref System.String value);
        partial void OnProjectDescriptionChanged();
        partial void OnAccountCodeChanging(ref System.String value);
        partial void OnAccountCodeChanged();
        partial void OnAccountCodeDescriptionChanging(ref System.String value);
        partial void OnAccountCodeDescriptionChanged();
        partial void OnGuaranteeClaimCodeChanging(ref System.String value);
        partial void OnGuaranteeClaimCodeChanged();
        partial void OnStartDateChanging(ref System.DateTime? value);
        partial void OnStartDateChanged();
        /// <summary>
        /// These hooks fire only on writes. OnInitialised reads the estimate but never assigns it,
        /// so, unlike the OriginalDueDate hooks, they are not reached during construction.
        /// </summary>
        partial void OnEstimatedCompleteDateChanging(ref System.DateTime? value);
        partial void OnEstimatedCompleteDateChanged();
        partial void OnActualCompleteDateChanging(ref System.DateTime? value);
        partial void OnActualCompleteDateChanged();
        partial void OnIsCriticalChanging(ref System.Boolean? value);
        partial void OnIsCriticalChanged();
        partial void OnYardGuaranteeClaimNumberChanging(ref System.String value);
        partial void OnYardGuaranteeClaimNumberChanged();
        partial void OnIncludeInDamageFormChanging(ref System.Boolean? value);
        partial void OnIncludeInDamageFormChanged();
        partial void OnGuaranteeClaimRequiredChanging(ref System.Boolean? value);
        partial void OnGuaranteeClaimRequiredChanged();
        partial void OnDefectNumberSortIndexChanging(ref System.Decimal? value);
        partial void OnDefectNumberSortIndexChanged();
        partial void OnDamageNumberSortIndexChanging(ref System.Decimal? value);
        partial void OnDamageNumberSortIndexChanged();
        partial void OnGuaranteeNumberSortIndexChanging(ref System.Decimal? value);
        partial void OnGuaranteeNumberSortIndexChanged();
        partial void OnRescheduleCountChanging(ref System.Int32? value);
        partial void OnRescheduleCountChanged();
        /// <summary>
        /// This hook also runs during construction when OnInitialised clears a date that equals the
        /// estimate. Because value is by ref, an implementation could replace that null, and
        /// OriginalDueDate would then stay set.
        /// </summary>
        partial void OnOriginalDueDateChanging(ref System.DateTime? value);
        /// <summary>
        /// When the date is cleared during construction, this runs before the CoC, flag and risk
        /// steps and before the callout is built.
        /// </summary>
        partial void OnOriginalDueDateChanged();
        /// <summary>
        /// For non-nullable flags such as IsOffHire, the by-ref value is a plain bool, so a hook
        /// can flip it but cannot make it null.
        /// </summary>
        partial void OnIsOffHireChanging(ref System.Boolean value);
        partial void OnIsOffHireChanged();
        partial void OnOffHirePeriodChanging(ref System.String value);
        partial void OnOffHirePeriodChanged();
        partial void OnOffHireTimeChanging(ref System.Int32? value);
        partial void OnOffHireTimeChanged();
        partial void OnSystemAreaChanging(ref System.String value);
        partial void OnSystemAreaChanged();
        partial void OnSubSystemAreaChanging(ref System.String value);
        partial void OnSubSystemAreaChanged();
        partial void OnImpactIdChanging(ref System.String value);
        partial void OnImpactIdChanged();
        partial void OnImpactChanging(ref System.String value);
        partial void OnImpactChanged();
        partial void OnIsJSARequiredChanging(ref System.Boolean value);
        partial void OnIsJSARequiredChanged();
        partial void OnIsMOCRequiredChanging(ref System.Boolean value);
        partial void OnIsMOCRequiredChanged();
        partial void OnOwnerSpecificChanging(ref System.String value);
        partial void OnOwnerSpecificChanged();
        partial void OnOwnerSpecificValueChanging(ref System.String value);
        partial void OnOwnerSpecificValueChanged();
        partial void OnPgrIdChanging(ref System.String value);
        partial void OnPgrIdChanged();
        partial void OnPtrIdChanging(ref System.String value);
        partial void OnPtrIdChanged();
        partial void OnRequestedDueDateChanging(ref System.DateTime? value);
        partial void OnRequestedDueDateChanged();
        partial void OnRescheduledDueDateChanging(ref System.DateTime? value);
        partial void OnRescheduledDueDateChanged();
        partial void OnIsRobLessThanReqChanging(ref System.Boolean value);
        partial void OnIsRobLessThanReqChanged();
        partial void OnHasAllocatedSpareChanging(ref System.Boolean value);
        partial void OnHasAllocatedSpareChanged();
        partial void OnIsROBLessThanAllocatedQtyChanging(ref System.Boolean value);
        partial void OnIsROBLessThanAllocatedQtyChanged();
        partial void OnPosIdChanging(ref System.String value);
        partial void OnPosIdChanged();
        partial void OnPortNameChanging(ref System.String value);
        partial void OnPortNameChanged();
        partial void OnPortIdChanging(ref System.String value);
        partial void OnPortIdChanged();
        partial void OnHasPortAlertChanging(ref System.Boolean value);
        partial void OnHasPortAlertChanged();
        partial void OnCountryCodeChanging(ref System.String value);
        partial void OnCountryCodeChanged();
        partial void OnPosStartDateChanging(ref System.DateTime? value);
        partial void OnPosStartDateChanged();
        partial void OnPosEndDateChanging(ref System.DateTime? value);
        partial void OnPosEndDateChanged();
        partial void OnPpaIdChanging(ref System.String value);
        partial void OnPpaIdChanged();
        partial void OnVmaIdChanging(ref System.String value);
        partial void OnVmaIdChanged();
        partial void OnOffHireTypeChanging(ref System.String value);
        partial void OnOffHireTypeChanged();
        partial void OnIsDefectOnCriticalComponentChanging(ref System.Boolean value);
        partial void OnIsDefectOnCriticalComponentChanged();
        partial void OnOffHireTimeHoursChanging(ref System.Int32? value);
        partial void OnOffHireTimeHoursChanged();
        partial void OnOffHireTimeMinutesChanging(ref System.Int32? value);
        partial void OnOffHireTimeMinutesChanged();
        partial void OnOffHireDescChanging(ref System.String value);
        partial void OnOffHireDescChanged();
        partial void OnDwcIdChanging(ref System.String value);
        partial void OnDwcIdChanged();
        partial void OnDalIdCocStatusChanging(ref System.String value);
        partial void OnDalIdCocStatusChanged();
        partial void OnCocStatusChanging(ref System.String value);
        partial void OnCocStatusChanged();
        partial void OnCocStatusShortCodeChanging(ref System.String value);
        partial void OnCocStatusShortCodeChanged();
        partial void OnHdwIdChanging(ref System.String value);
        partial void OnHdwIdChanged();
        partial void OnHotelDefectNumberChanging(ref System.String value);
        partial void OnHotelDefectNumberChanged();
        partial void OnHotelDefectStatusChanging(ref System.String value);
        partial void OnHotelDefectStatusChanged();
        partial void OnVoiRatingIdChanging(ref System.String value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingValueChanging(ref System.Int32? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref System.String value);
        partial void OnVoiRatingColorChanged();
        partial void OnReportedDateChanging(ref System.DateTime? value);
        partial void OnReportedDateChanged();
        partial void OnIsDispensationInPlaceChanging(ref System.Boolean value);
        partial void OnIsDispensationInPlaceChanged();
        partial void OnDalIdFlagStatusChanging(ref System.String value);
        partial void OnDalIdFlagStatusChanged();
        partial void OnRnkIdChanging(ref System.String value);
        partial void OnRnkIdChanged();
        partial void OnResponsibilityChanging(ref System.String value);
        partial void OnResponsibilityChanged();
        partial void OnComponentNameChanging(ref System.String value);
        partial void OnComponentNameChanged();
        partial void OnMaxRiskFactorRatIdChanging(ref System.String value);
        partial void OnMaxRiskFactorRatIdChanged();
        partial void OnMaxRiskFactorChanging(ref System.Int32? value);
        partial void OnMaxRiskFactorChanged();
        partial void OnMaxRiskFactorDescChanging(ref System.String value);
        partial void OnMaxRiskFactorDescChanged();
        partial void OnIsOffHireLinkedChanging(ref System.Boolean? value);
        /// <summary>
        /// IsOffHireLinked is nullable, so its Changing hook receives a bool? and can set it to
        /// null.
        /// </summary>
        partial void OnIsOffHireLinkedChanged();

        /// <summary>
        /// RelayCommand needs an Action, so this wrapper starts ViewVOIRatingDetailsAsync and keeps
        /// the returned task only in a local. The command's Execute returns once the async method
        /// reaches its first await. The load, the busy-state removal and the dialog carry on from
        /// there.
        /// </summary>
        private void ViewVOIRatingDetails()
        {
            var task = ViewVOIRatingDetailsAsync();
        }

        /// <summary>
        /// Shorthand for the empty-entity constructor with isStartMarkingDirty set to true. It
        /// therefore also runs OnCreated and then OnInitialised.
        /// </summary>
        public DaughterCraftDefectDashboardDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Shorthand for wrapping an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public DaughterCraftDefectDashboardDetailsResponseViewModel(DaughterCraftDefectDashboardDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a loaded entity instead of a new one, and passes false where the empty-entity
        /// constructor passes true as the third base argument. OnCreated is not called on this
        /// path, so OnInitialised works directly from the entity's loaded values.
        /// </summary>
        public DaughterCraftDefectDashboardDetailsResponseViewModel(DaughterCraftDefectDashboardDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
