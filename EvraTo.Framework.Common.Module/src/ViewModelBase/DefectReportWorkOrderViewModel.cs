/*
 * Wraps one DefectReportWorkOrder, splitting its state between entity-backed and wrapper-only
 * properties. Entity-backed setters write through to Entity and call AddConditionalIsDirty only
 * when Equals sees a real change. While an entity is present, they raise the notice on every
 * assignment. Wrapper-only properties go through Set and hold collections, lookups and navigation
 * data. Three callbacks tell the owner about changes: ValueChanged from the staff collections
 * built in SetRankHours, WorkDoneDateChanged from ReportWorkDoneDate, and
 * LinkOriginalHazoccOnOffhireRequired when IsOffHireRequired turns true. No rules are added at
 * construction; the caller picks one of the four validation methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps the report of work done on a defect work order: what was done, the staff hours, the
    /// parts used, the off-hire, the risk and safety review and the guarantee claim. The report
    /// wizard's steps and the close dialog share one instance.
    /// </summary>
    public class DefectReportWorkOrderViewModel : BaseEntityWrapper<DefectReportWorkOrder>
    {
        /// <summary>
        /// Cleaned and released in Cleanup, as are the other child collections that Cleanup checks.
        /// </summary>
        private DefectSparePartCollectionViewModel _partsUsed;
        /// <summary>
        /// Rebuilt by SetRankHours from RankHourList, holding the rows whose ShoreStaffRank is
        /// blank.
        /// </summary>
        private DefectRankHourCollectionViewModel _shipStaff;
        /// <summary>
        /// Rebuilt by SetRankHours from RankHourList, holding the rows whose ShipStaffRank is
        /// blank.
        /// </summary>
        private DefectRankHourCollectionViewModel _shoreStaff;
        /// <summary>
        /// The source rows for SetRankHours; rows whose Entity is null are skipped there.
        /// </summary>
        private SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel> _rankHourList;
        private SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel> _staffList;
        private SpecialisedObservableCollection<DefectAttachmentDetailViewModel> _attachments;
        private DefectHSECollectionViewModel _hseAssessmentList;
        private SpecialisedObservableCollection<SafetyPrecautionWrapper> _selectedSafetyPrecautions;
        /// <summary>
        /// Holds raw part entities, kept apart from the PartsUsed collection wrapper.
        /// </summary>
        private SpecialisedObservableCollection<DefectReportWorkOrderPartsUsed> _sparePartsUsed;
        private List<RelatedJobsDetailResponseViewModel> _additionalJobs;
        private HazoccLinkResponseViewModel _linkedOffhireIncident;
        private SaveRiskAssessmentDetailRequest _riskAssessmentForNavigation;
        private string _symptoms;
        private bool _isOtherSafetyPrecautionEnabled;
        private int _mappedHseCount;
        private KPI _maxRiskColor;
        private string _maxRiskFactorDesc;
        private bool _isFromBreakInPassage;
        private List<EvraTo.Framework.Common.Module.ViewModel.Voyage.BreakInHeaderResponseViewModel> _linkedBreakInList;
        private EvraTo.Framework.Common.Module.ViewModel.Voyage.SeaPassageHeaderDetailResponseViewModel _seaPassageHeader;
        private string _findingId;
        private bool _clearCocDefectLinkedFinding;
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.JSALookupControlViewModel _jsaLookup;
        private bool _isAdditionalJobVisible;
        private bool _isGasFree;
        private string _curId;
        private string _hotelDefectWorkOrderId;
        private HazoccLinkResponseViewModel _offhireIncidentForDelete;

        /// <summary>
        /// Called when a staff row's values change, so the owner can total the hours again.
        /// </summary>
        public Action ValueChanged;

        /// <summary>
        /// Called when the work done date of the report changes, so the additional jobs take it.
        /// </summary>
        public Action WorkDoneDateChanged;

        /// <summary>
        /// Called when the report turns off-hire required, so the owner links the original
        /// off-hire incident.
        /// </summary>
        public Action LinkOriginalHazoccOnOffhireRequired;

        /// <summary>
        /// Forwards with isStartMarkingDirty set to true.
        /// </summary>
        public DefectReportWorkOrderViewModel(DefectReportWorkOrder entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-entity constructors pass true.
        /// Unlike the rank row wrapper, nothing is initialised here and no rules are added, so the
        /// caller must add whichever rule set its step needs.
        /// </summary>
        public DefectReportWorkOrderViewModel(DefectReportWorkOrder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// VesselId is assigned through its setter after the base has attached the entity. A
        /// vesselId that differs from the entity's, including null over a set id, is stored and
        /// passed to AddConditionalIsDirty.
        /// </summary>
        public DefectReportWorkOrderViewModel(DefectReportWorkOrder entity, INavigationContext context, string vesselId, bool isStartMarkingDirty)
            : this(entity, context, isStartMarkingDirty)
        {
            VesselId = vesselId;
        }

        /// <summary>
        /// Starts from a new DefectReportWorkOrder and passes true as the base's third argument.
        /// </summary>
        public DefectReportWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefectReportWorkOrder(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Forwards with isStartMarkingDirty set to true.
        /// </summary>
        public DefectReportWorkOrderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty report, as the wizard's shared data type requires.
        /// </summary>
        public DefectReportWorkOrderViewModel()
        {
        }

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// returns null, false or an empty nullable, and the setter neither stores nor notifies.
        /// With an Entity, Equals decides whether to store the value and call
        /// AddConditionalIsDirty, and the change notice is raised either way.
        /// </summary>
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals on strings compares text, so an equal string built elsewhere leaves
                    // the wrapper clean. Null and an empty string differ, so a cleared box going
                    // from null to empty marks it dirty.
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed, so bound controls re-read the value after
                    // any assignment.
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        public string DrwId
        {
            get { return Entity != null ? Entity.DrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrwId, value))
                    {
                        Entity.DrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DrwId);
                }
            }
        }

        /// <summary>
        /// Also assigned by the constructor that takes a vessel id.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string JjdId
        {
            get { return Entity != null ? Entity.JjdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JjdId, value))
                    {
                        Entity.JjdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JjdId);
                }
            }
        }

        public string ModId
        {
            get { return Entity != null ? Entity.ModId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        /// <summary>
        /// ReportWorkDoneDate and IsOffHireRequired are the only entity-backed properties whose
        /// setter calls a follow-up method.
        /// </summary>
        public DateTime? ReportWorkDoneDate
        {
            get { return Entity != null ? Entity.ReportWorkDoneDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so 10:00 marked as UTC
                    // replacing 10:00 marked as local counts as unchanged. In that case the entity
                    // keeps the old value and no callback fires.
                    if (!Equals(Entity.ReportWorkDoneDate, value))
                    {
                        Entity.ReportWorkDoneDate = value;
                        AddConditionalIsDirty();
                        // Called after the store, so the WorkDoneDateChanged handler reads the new
                        // date. It fires only on a real change, not on a repeated assignment or
                        // while no entity is attached.
                        OnReportWorkDoneDateChanged();
                    }

                    RaisePropertyChanged(() => ReportWorkDoneDate);
                }
            }
        }

        /// <summary>
        /// Separate from ReportWorkDoneDate, and changing it raises no WorkDoneDateChanged.
        /// CreateValidation and AddCloseWOValidations require it, while CreateRWDValidation
        /// requires ReportWorkDoneDate instead.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return Entity != null ? Entity.WorkDoneDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get { return Entity != null ? Entity.ClosedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        /// <summary>
        /// Stored as given; none of the rule sets here checks it, so zero or a negative value is
        /// kept.
        /// </summary>
        public int? ActualTime
        {
            get { return Entity != null ? Entity.ActualTime : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualTime, value))
                    {
                        Entity.ActualTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActualTime);
                }
            }
        }

        /// <summary>
        /// Both CreateRWDValidation and AddCloseWOValidations require at least four characters
        /// after trimming. For example, "  ab  " trims to "ab" and fails, while "ab c" keeps its
        /// inner space, counts four and passes.
        /// </summary>
        public string Remark
        {
            get { return Entity != null ? Entity.Remark : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// The id and its text are separate entity fields; setting one leaves the other as it was,
        /// so callers set both.
        /// </summary>
        public string ImpactId
        {
            get { return Entity != null ? Entity.ImpactId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImpactId, value))
                    {
                        Entity.ImpactId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImpactId);
                }
            }
        }

        public string Impact
        {
            get { return Entity != null ? Entity.Impact : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Impact, value))
                    {
                        Entity.Impact = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Impact);
                }
            }
        }

        /// <summary>
        /// A plain stored flag; only IsOffHireRequired drives the off-hire callback and the
        /// off-hire type rule.
        /// </summary>
        public bool IsOffHire
        {
            get { return Entity != null ? Entity.IsOffHire : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOffHire, value))
                    {
                        Entity.IsOffHire = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOffHire);
                }
            }
        }

        /// <summary>
        /// Turning this on makes PlkIdOffHireType required in CreateRWDValidation and may ask the
        /// owner to link an incident.
        /// </summary>
        public bool IsOffHireRequired
        {
            get { return Entity != null ? Entity.IsOffHireRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOffHireRequired, value))
                    {
                        Entity.IsOffHireRequired = value;
                        AddConditionalIsDirty();
                        // Called after the store, so OnIsOffHireRequiredChanged reads the new
                        // value. It invokes the callback only on a change to true; changing to
                        // false calls nothing.
                        OnIsOffHireRequiredChanged();
                    }

                    RaisePropertyChanged(() => IsOffHireRequired);
                }
            }
        }

        /// <summary>
        /// Id and text pair, like ImpactId and Impact; each is stored on its own.
        /// </summary>
        public string OffHirePeriodId
        {
            get { return Entity != null ? Entity.OffHirePeriodId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHirePeriodId, value))
                    {
                        Entity.OffHirePeriodId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHirePeriodId);
                }
            }
        }

        public string OffHirePeriod
        {
            get { return Entity != null ? Entity.OffHirePeriod : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHirePeriod, value))
                    {
                        Entity.OffHirePeriod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHirePeriod);
                }
            }
        }

        /// <summary>
        /// Hours and minutes are stored independently, with no bounds and no carrying: 90 in
        /// OffHireMins stays 90 and OffHireHours is not raised.
        /// </summary>
        public int? OffHireHours
        {
            get { return Entity != null ? Entity.OffHireHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireHours, value))
                    {
                        Entity.OffHireHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHireHours);
                }
            }
        }

        public int? OffHireMins
        {
            get { return Entity != null ? Entity.OffHireMins : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireMins, value))
                    {
                        Entity.OffHireMins = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHireMins);
                }
            }
        }

        public string OffHireReason
        {
            get { return Entity != null ? Entity.OffHireReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireReason, value))
                    {
                        Entity.OffHireReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHireReason);
                }
            }
        }

        /// <summary>
        /// Required by CreateRWDValidation only while IsOffHireRequired is true. The display text
        /// OffHireType is a separate field and no rule checks it.
        /// </summary>
        public string PlkIdOffHireType
        {
            get { return Entity != null ? Entity.PlkIdOffHireType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlkIdOffHireType, value))
                    {
                        Entity.PlkIdOffHireType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlkIdOffHireType);
                }
            }
        }

        public string OffHireType
        {
            get { return Entity != null ? Entity.OffHireType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireType, value))
                    {
                        Entity.OffHireType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffHireType);
                }
            }
        }

        public bool IsRegulatoryAuthority
        {
            get { return Entity != null ? Entity.IsRegulatoryAuthority : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRegulatoryAuthority, value))
                    {
                        Entity.IsRegulatoryAuthority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRegulatoryAuthority);
                }
            }
        }

        public bool IsJSARequired
        {
            get { return Entity != null ? Entity.IsJSARequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsJSARequired, value))
                    {
                        Entity.IsJSARequired = value;
                        AddConditionalIsDirty();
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
                    if (!Equals(Entity.IsMOCRequired, value))
                    {
                        Entity.IsMOCRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMOCRequired);
                }
            }
        }

        /// <summary>
        /// SetRankHours reads this flag when it builds ShoreStaff, so a change made afterwards
        /// reaches that collection only when SetRankHours runs again.
        /// </summary>
        public bool IsShoreStaff
        {
            get { return Entity != null ? Entity.IsShoreStaff : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsShoreStaff, value))
                    {
                        Entity.IsShoreStaff = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsShoreStaff);
                }
            }
        }

        public bool DispensationInPlace
        {
            get { return Entity != null ? Entity.DispensationInPlace : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DispensationInPlace, value))
                    {
                        Entity.DispensationInPlace = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DispensationInPlace);
                }
            }
        }

        /// <summary>
        /// Condition before and after are each an id and text pair, set independently.
        /// </summary>
        public string ConditionBeforeId
        {
            get { return Entity != null ? Entity.ConditionBeforeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionBeforeId, value))
                    {
                        Entity.ConditionBeforeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionBeforeId);
                }
            }
        }

        public string ConditionBefore
        {
            get { return Entity != null ? Entity.ConditionBefore : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionBefore, value))
                    {
                        Entity.ConditionBefore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionBefore);
                }
            }
        }

        public string ConditionAfterId
        {
            get { return Entity != null ? Entity.ConditionAfterId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionAfterId, value))
                    {
                        Entity.ConditionAfterId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionAfterId);
                }
            }
        }

        public string ConditionAfter
        {
            get { return Entity != null ? Entity.ConditionAfter : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionAfter, value))
                    {
                        Entity.ConditionAfter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionAfter);
                }
            }
        }

        /// <summary>
        /// Stored on the entity, unlike Symptoms, which lives only on the wrapper.
        /// </summary>
        public string OtherSymptoms
        {
            get { return Entity != null ? Entity.OtherSymptoms : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherSymptoms, value))
                    {
                        Entity.OtherSymptoms = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OtherSymptoms);
                }
            }
        }

        /// <summary>
        /// Equals on decimals ignores scale, so assigning 12.5 over 12.50 leaves the wrapper clean
        /// and the entity keeps 12.50.
        /// </summary>
        public decimal? EstimatedCost
        {
            get { return Entity != null ? Entity.EstimatedCost : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedCost, value))
                    {
                        Entity.EstimatedCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedCost);
                }
            }
        }

        /// <summary>
        /// While true, CreateValidation's rule requires YardGuaranteeNumber.
        /// </summary>
        public bool IsGuaranteeClaimRequired
        {
            get { return Entity != null ? Entity.IsGuaranteeClaimRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsGuaranteeClaimRequired, value))
                    {
                        Entity.IsGuaranteeClaimRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsGuaranteeClaimRequired);
                }
            }
        }

        public DateTime? SparesReceivedDate
        {
            get { return Entity != null ? Entity.SparesReceivedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SparesReceivedDate, value))
                    {
                        Entity.SparesReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SparesReceivedDate);
                }
            }
        }

        public DateTime? ServiceReceivedDate
        {
            get { return Entity != null ? Entity.ServiceReceivedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceReceivedDate, value))
                    {
                        Entity.ServiceReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceReceivedDate);
                }
            }
        }

        /// <summary>
        /// ClaimApproved and IsClaimApproved are two separate entity fields; setting one does not
        /// change the other.
        /// </summary>
        public bool ClaimApproved
        {
            get { return Entity != null ? Entity.ClaimApproved : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimApproved, value))
                    {
                        Entity.ClaimApproved = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClaimApproved);
                }
            }
        }

        public bool IsClaimApproved
        {
            get { return Entity != null ? Entity.IsClaimApproved : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsClaimApproved, value))
                    {
                        Entity.IsClaimApproved = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsClaimApproved);
                }
            }
        }

        public string YardGuaranteeNumber
        {
            get { return Entity != null ? Entity.YardGuaranteeNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YardGuaranteeNumber, value))
                    {
                        Entity.YardGuaranteeNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => YardGuaranteeNumber);
                }
            }
        }

        /// <summary>
        /// Accepted and rejected are separate flags, and nothing in these setters keeps them
        /// exclusive. Only IsRiskAndSafetyRejected feeds the reason rule.
        /// </summary>
        public bool IsRiskAndSafetyAccepted
        {
            get { return Entity != null ? Entity.IsRiskAndSafetyAccepted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRiskAndSafetyAccepted, value))
                    {
                        Entity.IsRiskAndSafetyAccepted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRiskAndSafetyAccepted);
                }
            }
        }

        public bool IsRiskAndSafetyRejected
        {
            get { return Entity != null ? Entity.IsRiskAndSafetyRejected : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRiskAndSafetyRejected, value))
                    {
                        Entity.IsRiskAndSafetyRejected = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRiskAndSafetyRejected);
                }
            }
        }

        /// <summary>
        /// CreateRiskAndSafetyValidations requires this text only while IsRiskAndSafetyRejected is
        /// true.
        /// </summary>
        public string RiskAndSafetyAcknowledgementReason
        {
            get { return Entity != null ? Entity.RiskAndSafetyAcknowledgementReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAndSafetyAcknowledgementReason, value))
                    {
                        Entity.RiskAndSafetyAcknowledgementReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RiskAndSafetyAcknowledgementReason);
                }
            }
        }

        /// <summary>
        /// Required while the wrapper-only IsOffHireSafetyPrecautionEnabled flag,
        /// IsOtherSafetyPrecautionEnabled, is true; the rule reads that flag each time it is
        /// evaluated.
        /// </summary>
        public string OtherSafetyPrecaution
        {
            get { return Entity != null ? Entity.OtherSafetyPrecaution : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherSafetyPrecaution, value))
                    {
                        Entity.OtherSafetyPrecaution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OtherSafetyPrecaution);
                }
            }
        }

        public string InvestigationAnalysis
        {
            get { return Entity != null ? Entity.InvestigationAnalysis : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigationAnalysis, value))
                    {
                        Entity.InvestigationAnalysis = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvestigationAnalysis);
                }
            }
        }

        public string InvestigationConclusion
        {
            get { return Entity != null ? Entity.InvestigationConclusion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigationConclusion, value))
                    {
                        Entity.InvestigationConclusion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvestigationConclusion);
                }
            }
        }

        /// <summary>
        /// These totals are only stored here; SetRankHours does not sum the rank hours into them.
        /// The owner learns of hour changes through ValueChanged.
        /// </summary>
        public float? TotalShipStaffHour
        {
            get { return Entity != null ? Entity.TotalShipStaffHour : default(float?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalShipStaffHour, value))
                    {
                        Entity.TotalShipStaffHour = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalShipStaffHour);
                }
            }
        }

        public float? TotalShoreStaffHour
        {
            get { return Entity != null ? Entity.TotalShoreStaffHour : default(float?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalShoreStaffHour, value))
                    {
                        Entity.TotalShoreStaffHour = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalShoreStaffHour);
                }
            }
        }

        public DefectSparePartCollectionViewModel PartsUsed
        {
            get { return _partsUsed; }
            set { Set(() => PartsUsed, ref _partsUsed, value); }
        }

        /// <summary>
        /// Replaced by a new collection on each SetRankHours call.
        /// </summary>
        public DefectRankHourCollectionViewModel ShipStaff
        {
            get { return _shipStaff; }
            set { Set(() => ShipStaff, ref _shipStaff, value); }
        }

        public DefectRankHourCollectionViewModel ShoreStaff
        {
            get { return _shoreStaff; }
            set { Set(() => ShoreStaff, ref _shoreStaff, value); }
        }

        /// <summary>
        /// Changing this list does not rebuild ShipStaff or ShoreStaff; SetRankHours must run again
        /// for the split to follow.
        /// </summary>
        public SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel> RankHourList
        {
            get { return _rankHourList; }
            set { Set(() => RankHourList, ref _rankHourList, value); }
        }

        public SpecialisedObservableCollection<DefectReportWorkOrderRankViewModel> StaffList
        {
            get { return _staffList; }
            set { Set(() => StaffList, ref _staffList, value); }
        }

        public SpecialisedObservableCollection<DefectAttachmentDetailViewModel> Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public DefectHSECollectionViewModel HSEAssessmentList
        {
            get { return _hseAssessmentList; }
            set { Set(() => HSEAssessmentList, ref _hseAssessmentList, value); }
        }

        public SpecialisedObservableCollection<SafetyPrecautionWrapper> SelectedSafetyPrecautions
        {
            get { return _selectedSafetyPrecautions; }
            set { Set(() => SelectedSafetyPrecautions, ref _selectedSafetyPrecautions, value); }
        }

        public SpecialisedObservableCollection<DefectReportWorkOrderPartsUsed> SparePartsUsed
        {
            get { return _sparePartsUsed; }
            set { Set(() => SparePartsUsed, ref _sparePartsUsed, value); }
        }

        public List<RelatedJobsDetailResponseViewModel> AdditionalJobs
        {
            get { return _additionalJobs; }
            set { Set(() => AdditionalJobs, ref _additionalJobs, value); }
        }

        public HazoccLinkResponseViewModel LinkedOffhireIncident
        {
            get { return _linkedOffhireIncident; }
            set { Set(() => LinkedOffhireIncident, ref _linkedOffhireIncident, value); }
        }

        /// <summary>
        /// Whether the report was opened from a break-in passage of the voyage.
        /// </summary>
        public bool IsFromBreakInPassage
        {
            get { return _isFromBreakInPassage; }
            set { Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value); }
        }

        /// <summary>
        /// The break-in passages the report is linked to.
        /// </summary>
        public List<EvraTo.Framework.Common.Module.ViewModel.Voyage.BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set { Set(() => LinkedBreakInList, ref _linkedBreakInList, value); }
        }

        /// <summary>
        /// The sea passage the report was opened from.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Voyage.SeaPassageHeaderDetailResponseViewModel SeaPassageHeader
        {
            get { return _seaPassageHeader; }
            set { Set(() => SeaPassageHeader, ref _seaPassageHeader, value); }
        }

        /// <summary>
        /// The inspection finding the defect is linked to.
        /// </summary>
        public string FindingId
        {
            get { return _findingId; }
            set { Set(() => FindingId, ref _findingId, value); }
        }

        /// <summary>
        /// Whether saving the report clears the finding linked to the defect's condition of class.
        /// </summary>
        public bool ClearCocDefectLinkedFinding
        {
            get { return _clearCocDefectLinkedFinding; }
            set { Set(() => ClearCocDefectLinkedFinding, ref _clearCocDefectLinkedFinding, value); }
        }

        /// <summary>
        /// The lookup of the job safety analysis the work was done under.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.JSALookupControlViewModel JsaLookup
        {
            get { return _jsaLookup; }
            set { Set(() => JsaLookup, ref _jsaLookup, value); }
        }

        /// <summary>
        /// Whether the defect has additional jobs to show.
        /// </summary>
        public bool IsAdditionalJobVisible
        {
            get { return _isAdditionalJobVisible; }
            set { Set(() => IsAdditionalJobVisible, ref _isAdditionalJobVisible, value); }
        }

        /// <summary>
        /// Whether the work needs a gas-free space.
        /// </summary>
        public bool IsGasFree
        {
            get { return _isGasFree; }
            set { Set(() => IsGasFree, ref _isGasFree, value); }
        }

        /// <summary>
        /// The currency of the defect's costs.
        /// </summary>
        public string CurId
        {
            get { return _curId; }
            set { Set(() => CurId, ref _curId, value); }
        }

        /// <summary>
        /// The hotel defect work order the defect came from.
        /// </summary>
        public string HotelDefectWorkOrderId
        {
            get { return _hotelDefectWorkOrderId; }
            set { Set(() => HotelDefectWorkOrderId, ref _hotelDefectWorkOrderId, value); }
        }

        /// <summary>
        /// The off-hire incident link to remove when the report is saved.
        /// </summary>
        public HazoccLinkResponseViewModel OffhireIncidentForDelete
        {
            get { return _offhireIncidentForDelete; }
            set { Set(() => OffhireIncidentForDelete, ref _offhireIncidentForDelete, value); }
        }

        /// <summary>
        /// From here down, the Set-backed properties hold wrapper-only state that is not written to
        /// Entity.
        /// </summary>
        public SaveRiskAssessmentDetailRequest RiskAssessmentForNavigation
        {
            get { return _riskAssessmentForNavigation; }
            set { Set(() => RiskAssessmentForNavigation, ref _riskAssessmentForNavigation, value); }
        }

        /// <summary>
        /// Lives only on the wrapper, unlike OtherSymptoms, which is stored on the entity.
        /// </summary>
        public string Symptoms
        {
            get { return _symptoms; }
            set { Set(() => Symptoms, ref _symptoms, value); }
        }

        /// <summary>
        /// Switches on the OtherSafetyPrecaution rule added by CreateRiskAndSafetyValidations.
        /// </summary>
        public bool IsOtherSafetyPrecautionEnabled
        {
            get { return _isOtherSafetyPrecautionEnabled; }
            set { Set(() => IsOtherSafetyPrecautionEnabled, ref _isOtherSafetyPrecautionEnabled, value); }
        }

        /// <summary>
        /// MappedHseCount, MaxRiskColor and MaxRiskFactorDesc are stored only; nothing in this
        /// class computes them.
        /// </summary>
        public int MappedHseCount
        {
            get { return _mappedHseCount; }
            set { Set(() => MappedHseCount, ref _mappedHseCount, value); }
        }

        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set { Set(() => MaxRiskColor, ref _maxRiskColor, value); }
        }

        public string MaxRiskFactorDesc
        {
            get { return _maxRiskFactorDesc; }
            set { Set(() => MaxRiskFactorDesc, ref _maxRiskFactorDesc, value); }
        }

        /// <summary>
        /// Splits the rank hours into ship staff (rows without a shore rank) and shore staff (rows
        /// without a ship rank); a change in either list is passed on through ValueChanged.
        /// </summary>
        public void SetRankHours()
        {
            // A null RankHourList gives an empty list, so both staff collections are still built,
            // empty. Rows without an Entity are dropped before the split.
            List<DefectReportWorkOrderRank> ranks = RankHourList != null
                ? RankHourList.Where(rank => rank.Entity != null).Select(rank => rank.Entity).ToList()
                : new List<DefectReportWorkOrderRank>();
            // A row goes to ShipStaff when its ShoreStaffRank is blank. For example, a row with
            // ShipStaffRank "A" and no shore rank lands here and not in ShoreStaff.
            ShipStaff = new DefectRankHourCollectionViewModel(NavigationContext, RaiseValueChanged,
                ranks.Where(rank => string.IsNullOrWhiteSpace(rank.ShoreStaffRank)).ToList(), false, true);
            // IsShoreStaff is read now, at build time, and passed in. Both collections call
            // RaiseValueChanged, so the owner hears about edits in either list.
            ShoreStaff = new DefectRankHourCollectionViewModel(NavigationContext, RaiseValueChanged,
                ranks.Where(rank => string.IsNullOrWhiteSpace(rank.ShipStaffRank)).ToList(), IsShoreStaff, false);
        }

        /// <summary>
        /// Rules of the report work done step.
        /// </summary>
        public void CreateRWDValidation()
        {
            // Needs only a value; no range or ordering against other dates is checked.
            AddPropertyValidation(() => ReportWorkDoneDate, () => !ReportWorkDoneDate.HasValue ? "Work done date cannot be blank." : string.Empty);
            // Whitespace-only text fails the blank check first. Otherwise the trimmed length must
            // reach 4, so "abc" fails and "abcd" passes.
            AddPropertyValidation(() => Remark, () => string.IsNullOrWhiteSpace(Remark) ? "Remarks and findings cannot be blank." : (Remark.Trim().Length < 4 ? "Remarks and findings should be of atleast 4 characters." : string.Empty));
            // For example, IsOffHireRequired false with a blank type passes, while
            // IsOffHireRequired true with "  " fails with the off-hire type message.
            AddPropertyValidation(() => PlkIdOffHireType, () => IsOffHireRequired && string.IsNullOrWhiteSpace(PlkIdOffHireType) ? "Off-hire type cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Rules of the risk and safety step: a rejected review needs its reason, and an other
        /// safety precaution needs its text.
        /// </summary>
        public void CreateRiskAndSafetyValidations()
        {
            // A rejected review with a whitespace-only reason fails; an accepted or unreviewed one
            // passes whatever the reason holds.
            AddPropertyValidation(() => RiskAndSafetyAcknowledgementReason, () => IsRiskAndSafetyRejected && string.IsNullOrWhiteSpace(RiskAndSafetyAcknowledgementReason) ? "Reason cannot be blank." : string.Empty);
            // The enable flag is wrapper-only, so this rule follows IsOtherSafetyPrecautionEnabled
            // rather than any entity field.
            AddPropertyValidation(() => OtherSafetyPrecaution, () => IsOtherSafetyPrecautionEnabled && string.IsNullOrWhiteSpace(OtherSafetyPrecaution) ? "Other safety precaution cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Rules of the guarantee claim report.
        /// </summary>
        public void CreateValidation()
        {
            // Checks WorkDoneDate, not ReportWorkDoneDate, unlike the report work done step.
            AddPropertyValidation(() => WorkDoneDate, () => !WorkDoneDate.HasValue ? "Work done date cannot be blank." : string.Empty);
            // With IsGuaranteeClaimRequired false, a blank yard guarantee number passes.
            AddPropertyValidation(() => YardGuaranteeNumber, () => IsGuaranteeClaimRequired && string.IsNullOrWhiteSpace(YardGuaranteeNumber) ? "Yard guarantee number cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Rules of closing the work order.
        /// </summary>
        public void AddCloseWOValidations()
        {
            // Uses the same Remark rule as CreateRWDValidation, but pairs it with WorkDoneDate
            // instead of ReportWorkDoneDate.
            AddPropertyValidation(() => WorkDoneDate, () => !WorkDoneDate.HasValue ? "Work done date cannot be blank." : string.Empty);
            AddPropertyValidation(() => Remark, () => string.IsNullOrWhiteSpace(Remark) ? "Remarks and findings cannot be blank." : (Remark.Trim().Length < 4 ? "Remarks and findings should be of atleast 4 characters." : string.Empty));
        }

        /// <summary>
        /// Handed to both staff collections by SetRankHours; the null check lets them report edits
        /// before the owner subscribes or after Cleanup.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Reached only from the ReportWorkDoneDate setter on a real change.
        /// </summary>
        private void OnReportWorkDoneDateChanged()
        {
            if (WorkDoneDateChanged != null)
            {
                WorkDoneDateChanged();
            }
        }

        /// <summary>
        /// Checks IsOffHireRequired again, so the callback fires only when the flag has turned
        /// true.
        /// </summary>
        private void OnIsOffHireRequiredChanged()
        {
            if (IsOffHireRequired && LinkOriginalHazoccOnOffhireRequired != null)
            {
                LinkOriginalHazoccOnOffhireRequired();
            }
        }

        /// <summary>
        /// The callbacks are dropped first, so the owner's delegates are no longer held and any
        /// later RaiseValueChanged finds nothing to call.
        /// </summary>
        public override void Cleanup()
        {
            ValueChanged = null;
            WorkDoneDateChanged = null;
            LinkOriginalHazoccOnOffhireRequired = null;
            if (_partsUsed != null)
            {
                // Each child is cleaned and its field nulled, so a second Cleanup call skips the
                // children that are already released.
                _partsUsed.Cleanup();
                _partsUsed = null;
            }
            if (_shipStaff != null)
            {
                _shipStaff.Cleanup();
                _shipStaff = null;
            }
            if (_shoreStaff != null)
            {
                _shoreStaff.Cleanup();
                _shoreStaff = null;
            }
            if (_rankHourList != null)
            {
                // The rank list is cleaned through its own Cleanup rather than cleared item by
                // item here.
                _rankHourList.Cleanup();
                _rankHourList = null;
            }
            if (_staffList != null)
            {
                _staffList.Cleanup();
                _staffList = null;
            }
            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }
            if (_hseAssessmentList != null)
            {
                _hseAssessmentList.Cleanup();
                _hseAssessmentList = null;
            }
            // The base teardown runs last, after every child has been released.
            base.Cleanup();
        }
    }
}
