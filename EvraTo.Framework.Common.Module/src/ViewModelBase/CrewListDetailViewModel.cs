/*
 * Presents one crew list detail entity to the UI as a bindable view model that also implements
 * IDragData. The first block of properties reads and writes the wrapped entity's fields directly.
 * Each getter falls back to null, zero or false when no entity is wrapped. Each setter acts only
 * when an entity is present: it compares old and new with object.Equals, writes the entity and
 * calls AddConditionalIsDirty on a real change, then raises a change notice either way. CrewSignOn
 * and CrewDueRelief add one step, calling their own change handler after the dirty mark, and the
 * properties after that block keep display values in private fields of this object, never touch
 * the entity and notify on every set.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {

        #region Private Fields
        /// <summary>
        /// Like every field in this region, this has no initializer, so reference fields start as
        /// null, numbers as zero and flags as false until some code assigns them.
        /// </summary>
        private string _incompatibleSlots;
        /// <summary>
        /// Public delegate field that other code may assign; it is null until then and is not
        /// called by any property setter here.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Null until assigned rather than empty, so code that enumerates it has to check for null
        /// first.
        /// </summary>
        private List<CrewTraingBookingDetails> _trainingBookingList;
        /// <summary>
        /// A plain DateTime, not nullable like the entity's dates, so before assignment it holds
        /// DateTime.MinValue instead of null and cannot express an unknown joining date.
        /// </summary>
        private DateTime _joiningDate;
        private string _relieverIdForNanStatus;

        private string _contractDuration;

        /// <summary>
        /// Backs PcnForegroundColor below; it lives on this object, so changing the colour never
        /// touches the entity or the dirty state, and nothing here recomputes it when
        /// OnboardCrewPCN changes.
        /// </summary>
        private KPI _pcnForegroundColor;
        private string _crewFullName;
        private int _serialNumber;

        private bool _isCrewSelected;
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private bool _isOnsigner;
        private bool _isOffsigner;
        /// <summary>
        /// Nullable, so an unknown berth count reads as null and stays distinct from a count of
        /// zero.
        /// </summary>
        private Int32? _berthCount;
        /// <summary>
        /// Same element type as _crewPlanningPreviewList further down, but a separate reference;
        /// filling or replacing one leaves the other as it was.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningDetailList;
        private List<MenuItem> _contenxtMenuOfPlanning;
        private SpecialisedObservableCollection<CrewRecruitmentDetailsViewModel> _crewRequirementList;
        /// <summary>
        /// A plain int, so zero serves both as the default and as a real overlap of zero days.
        /// </summary>
        private int _overlapDays;
        private string _responseStatusDescription;
        private string _relieverFullName;
        private List<UserTaskDetailsViewModel> _crewTasksList;
        private string _requirementStatus;
        private string _requirementStatusShortCode;
        private KPI _planningSearchTypeBackground;
        private string _planningSearchTypeShortCode;
        private string _planningSearchTypeDescription;
        private bool _isSubStatusRequired;
        private Lookup _crewContractStatus;
        private KPI _crewMobileDetailsIconForegroundColor;
        private CrewMobileDetailViewModel _crewMobileDetails;
        private string _nationaityTypeBudgeted;
        private string _nationalitySubTypeBudgeted;
        /// <summary>
        /// The visibility and open flags that follow are independent bools that all start false;
        /// setting one does not change any other.
        /// </summary>
        private bool _isPlanningDetailsVisible;
        private bool _isPlanningStatusShortCodeVisible;
        private bool _isPlanningSearchTypeShortCodeVisible;
        private bool _isOverlapStatusVisible;
        private bool _isRecruitmentStatusVisible;
        private bool _isRelieverNameVisible;
        private bool _isRelieverSeperatorVisible;
        private bool _isEndorsedRecruitmentStatusVisible;
        /// <summary>
        /// Each entry pairs a start and an end date, either of which may be null, with a count.
        /// </summary>
        private List<Tuple<DateTime?, DateTime?, int>> _previouslyOnboardDates;
        /// <summary>
        /// Held apart from _previouslyOnboardDates; nothing in the code here derives it from that
        /// list's Count, so the two must be kept in step by whoever sets them.
        /// </summary>
        private int _previouslyOnboardCount;
        private bool _isShowSuggestedRecruitment;
        private string _office;
        private string _tbaSlotName;
        private bool _isAllPolicySigned;

        private bool _isOpenPlanningDetails;
        private bool _isOpenEndorsedCandidates;
        private string _recruitmentStatusColor;
        private bool _showOnboadCrewTPAIcon;
        private bool _showRelieverCrewTPAIcon;
        private string _onboardCrewTPAName;
        private string _relieverCrewTPAName;
        private string _tpaIcon;
        /// <summary>
        /// The export names sit beside CrewFullName and RelieverFullName as separate fields, so a
        /// display name can change while the export name keeps its old text.
        /// </summary>
        private string _crewFullNameForExport;
        private string _relieverFullNameForExport;
        private List<CrewCloudDocumentForLineupDetailViewModel> _crewCloudDocumentForLineupDetails;
        private bool _isCrewLineupAttachmentPopupOpen;
        private bool _isPreviouslyOnboardVisible;

        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningPreviewList;

        #region Crew Customers Feedback

        private List<TorvalixJobApproverDetailsViewModel> _torvalixJobApprovers;

        #endregion

        /// <summary>
        /// These travel flags are independent bools; nothing here stops the confirmed and cancelled
        /// flags of one side from both being true at once.
        /// </summary>
        private bool _canShowOnboardTravelStatus;
        private bool _canShowOnboardTravelConfirmed;
        private bool _canShowOnboardTravelCancelled;
        private bool _canShowRelieverTravelStatus;
        private bool _canShowRelieverTravelConfirmed;
        private bool _canShowRelieverTravelCancelled;
        /// <summary>
        /// Nullable TimeSpans, so a travel time that is not known reads as null rather than as a
        /// zero-length span.
        /// </summary>
        private TimeSpan? _onboardTravelTime;
        private TimeSpan? _relieverTravelTime;
        private string _onboardAirportCodes;
        private string _onboardAirportCodesDesc;
        private string _relieverAirportCodes;
        private string _relieverAirportCodesDesc;
        private string _onboardFlightDetailsByAPI;
        private string _relieverFlightDetailsByAPI;
        private string _onboardCrewEmployementIcon;
        private string _relieverEmployementIcon;
        private KPI _onboardCrewEmploymentIconColor;
        private KPI _relieverEmploymentIconColor;
        private string _onboardCrewEmployementIconDescription;
        private string _relieverEmployementIconDescription;
        private bool _isCrewPartiallyVaccinated;
        private string _notToBeReEmployedIcon;
        /// <summary>
        /// Three states: true, false, and null before either has been stored, so code and bindings
        /// that read it must treat null as its own case.
        /// </summary>
        private bool? _isProcessSucceeded;
        private ProcessedExperienceResponse _crewProcessedExperience;
        private bool _isCrewExperienceLoading;
        #endregion

        #region Commands
        /// <summary>
        /// RelayCommand&lt;string&gt; receives the binding's CommandParameter as a string, while
        /// the plain RelayCommand fields take no parameter; all of them start as null until
        /// created.
        /// </summary>
        private RelayCommand<string> _showPlannedRecordsCommand;

        private RelayCommand<string> _showCrewRequirementDetails;
        private RelayCommand _navigateToContractCommand;

        private RelayCommand<bool> _showCrewTasksCommand;
        private RelayCommand _createWagesContractCommand;
        private RelayCommand _navigateToPolicyAssigmentTabCommand;
        private RelayCommand _closePlanningDetailCommand;
        private RelayCommand _closeEndorsedDetailsCommand;
        private RelayCommand _planRelieverCommand;
        private RelayCommand _showLineupAttachmentCommand;
        private RelayCommand<string> _getPlanningStatusCommand;
        private RelayCommand _showTorvalixApproverDetailsCommand;
        private RelayCommand _showRelieverTravelStatusCommand;
        private RelayCommand _showOnboardTravelStatusCommand;

        private RelayCommand _navigateToLineupTabCommand;
        #endregion

        #region Public actions
        /// <summary>
        /// Set from outside; it stays null until assigned, so any caller must check it before
        /// invoking it.
        /// </summary>
        private Action _onIsCrewSelectedChanged;
        #endregion

        #region Public properties
        /// <summary>
        /// All the properties in this region pass straight through to the wrapped entity. The view
        /// model stores no copy of these values, so an edit here changes the entity itself.
        /// </summary>
        public string SvlId
        {
            // Both accessors guard on Entity, so the getter never throws with no entity; it
            // returns null, which a binding cannot tell apart from an entity whose SvlId is null.
            get { return Entity != null ? Entity.SvlId : null; }
            set
            {
                // With no entity the value is discarded without a notice, so values written before
                // an entity is wrapped are lost, not queued for later.
                if (Entity != null)
                {
                    // Strings compare by value, case-sensitive and culture-blind, so a change of
                    // letter case alone marks the row dirty. Null and an empty string count as
                    // different, so clearing a null field to empty also marks it dirty.
                    if (!Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        // Every property setter below follows this order: write the entity, then
                        // mark dirty, then notify. Keep that order so anything that reacts to the
                        // notice sees the row as already changed.
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property through an expression, so a rename of SvlId
                    // carries into the notice; a plain string name would drift silently.
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        /// <summary>
        /// BerthType and BerthTypeDescription are two separate entity fields; setting the code
        /// leaves the description untouched, so both must be set for them to match.
        /// </summary>
        public string BerthType
        {
            get { return Entity != null ? Entity.BerthType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthType, value))
                    {
                        Entity.BerthType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthType);
                }
            }
        }

        public string BerthTypeDescription
        {
            get { return Entity != null ? Entity.BerthTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthTypeDescription, value))
                    {
                        Entity.BerthTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeDescription);
                }
            }
        }
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        // Changing the crew id leaves the crew member's names and other details as
                        // they are, so callers must update them separately.
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }


        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        // The rank id and the rank text are kept apart; setting one does not
                        // update the other.
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get { return Entity != null ? Entity.Rank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public bool SafeManning
        {
            // With no entity this reads as false, the same as an entity whose flag is cleared, so
            // a binding cannot tell the two apart.
            get { return Entity != null && Entity.SafeManning; }
            set
            {
                if (Entity != null)
                {
                    // The boolean is boxed for the comparison, so writing the value it already has
                    // does not mark the row dirty.
                    if (!Equals(Entity.SafeManning, value))
                    {
                        Entity.SafeManning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafeManning);
                }
            }
        }

        /// <summary>
        /// DepartmentName is stored as given; nothing here checks it against a list of departments.
        /// </summary>
        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string Nationality
        {
            get { return Entity != null ? Entity.Nationality : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// The reliever fields mirror the onboard crew fields one by one, but no setter copies or
        /// compares values between the two sets.
        /// </summary>
        public string RelieverNationality
        {
            get { return Entity != null ? Entity.RelieverNationality : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverNationality, value))
                    {
                        Entity.RelieverNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverNationality);
                }
            }
        }

        /// <summary>
        /// OnboardCrewPCN and RelieverPCN are plain strings stored as given; a change here does not
        /// recompute PcnForegroundColor, which is held on this object.
        /// </summary>
        public string OnboardCrewPCN
        {
            get { return Entity != null ? Entity.OnboardCrewPCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardCrewPCN, value))
                    {
                        Entity.OnboardCrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardCrewPCN);
                }
            }
        }



        /// <summary>
        /// CrewFullName is a separate field; changing any of the first, middle or last names does
        /// not rebuild it, so a caller that edits name parts must refresh the full name and its
        /// export copy too.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        /// <summary>
        /// CrewSignOn and CrewDueRelief are set independently, with no check that the due relief
        /// date falls after sign-on; either may also be null.
        /// </summary>
        public DateTime? CrewSignOn
        {
            // With no entity this reads as null, so bound date pickers show an empty date.
            get { return Entity != null ? Entity.CrewSignOn : default(DateTime?); }
            set
            {
                // With no wrapped entity the setter does nothing at all: the value is dropped, the
                // row is not marked dirty and no change notice is raised.
                if (Entity != null)
                {
                    // Nullable dates box into object.Equals, so null equals null and two set dates
                    // compare by their ticks only. A date that differs only in DateTimeKind counts
                    // as unchanged and will not mark the row dirty.
                    if (!Equals(Entity.CrewSignOn, value))
                    {
                        Entity.CrewSignOn = value;
                        AddConditionalIsDirty();
                        // This runs only when the sign-on date really changes, after the entity
                        // holds the new value and the row is marked dirty, so the handler reads
                        // the new date. Setting the same date again does not call it.
                        OnCrewSignOnChanged();
                    }

                    // The change notice is raised even when the value did not change, so bound
                    // controls refresh on every set. Only the dirty mark and the sign-on handler
                    // depend on a real change.
                    RaisePropertyChanged(() => CrewSignOn);
                }
            }
        }
        public DateTime? CrewDueRelief
        {
            get { return Entity != null ? Entity.CrewDueRelief : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDueRelief, value))
                    {
                        Entity.CrewDueRelief = value;
                        AddConditionalIsDirty();
                        // Same rule as sign-on: the handler runs only on a real change, after the
                        // entity is updated and marked dirty, so it sees the new due relief date.
                        OnCrewDueReliefChanged();
                    }

                    // On a real change this notice is raised only after OnCrewDueReliefChanged
                    // returns, so listeners hear of the new date after the handler has run; if the
                    // handler throws, the entity is already updated and marked dirty but no notice
                    // is raised.
                    RaisePropertyChanged(() => CrewDueRelief);
                }
            }
        }
        /// <summary>
        /// RequestedEndDate is not compared with CrewDueRelief or any other date, so it may fall
        /// before or after them.
        /// </summary>
        public DateTime? RequestedEndDate
        {
            get { return Entity != null ? Entity.RequestedEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedEndDate, value))
                    {
                        Entity.RequestedEndDate = value;
                        // The requested end date has no follow-up handler, unlike sign-on and due
                        // relief; changing it only marks the row dirty and notifies.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedEndDate);
                }
            }
        }
        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    // Notes follow the same rule as the other text fields: any text difference,
                    // case included, marks the row dirty.
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        public string RelieverId
        {
            get { return Entity != null ? Entity.RelieverId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverId, value))
                    {
                        Entity.RelieverId = value;
                        // Changing the reliever id does not clear or refresh the reliever's names,
                        // nationality, PCN or document counts. Each must be set on its own.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverId);
                }
            }
        }

        public string RelieverPCN
        {
            get { return Entity != null ? Entity.RelieverPCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverPCN, value))
                    {
                        Entity.RelieverPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverPCN);
                }
            }
        }

        /// <summary>
        /// RelieverFullName, like CrewFullName, is held on this object and is not rebuilt when a
        /// reliever name part changes.
        /// </summary>
        public string RelieverFirstName
        {
            get { return Entity != null ? Entity.RelieverFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverFirstName, value))
                    {
                        Entity.RelieverFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverFirstName);
                }
            }
        }
        public string RelieverMiddleName
        {
            get { return Entity != null ? Entity.RelieverMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverMiddleName, value))
                    {
                        Entity.RelieverMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverMiddleName);
                }
            }
        }
        public string RelieverLastName
        {
            get { return Entity != null ? Entity.RelieverLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverLastName, value))
                    {
                        Entity.RelieverLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverLastName);
                }
            }
        }
        /// <summary>
        /// CrewOffice lives on the entity, while _office is a separate field of this object;
        /// neither is written when the other changes.
        /// </summary>
        public string CrewOffice
        {
            get { return Entity != null ? Entity.CrewOffice : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewOffice, value))
                    {
                        Entity.CrewOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOffice);
                }
            }
        }
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        // The vessel id, name, type id and type text are independent fields, and
                        // none of them updates another.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselTypeId
        {
            get { return Entity != null ? Entity.VesselTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }
        public string VesselType
        {
            get { return Entity != null ? Entity.VesselType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }
        /// <summary>
        /// Reason and ReasonShortCode are separate strings; setting the short code does not look up
        /// or replace the reason text, so the pair can disagree until both are set.
        /// </summary>
        public string Reason
        {
            get { return Entity != null ? Entity.Reason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        public string ReasonShortCode
        {
            get { return Entity != null ? Entity.ReasonShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReasonShortCode, value))
                    {
                        Entity.ReasonShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonShortCode);
                }
            }
        }
        /// <summary>
        /// PortOn and PortOff are stored as given, with no check that they differ or that either is
        /// known.
        /// </summary>
        public string PortOn
        {
            get { return Entity != null ? Entity.PortOn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortOn, value))
                    {
                        Entity.PortOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortOn);
                }
            }
        }
        public string PortOff
        {
            get { return Entity != null ? Entity.PortOff : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortOff, value))
                    {
                        Entity.PortOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortOff);
                }
            }
        }
        /// <summary>
        /// CrewServiceId is stored as given; changing it does not reload or clear any other field
        /// of the row.
        /// </summary>
        public string CrewServiceId
        {
            get { return Entity != null ? Entity.CrewServiceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewServiceId, value))
                    {
                        Entity.CrewServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }
        /// <summary>
        /// MovementTypeId is stored as given; nothing here validates it or updates other fields
        /// from it.
        /// </summary>
        public string MovementTypeId
        {
            get { return Entity != null ? Entity.MovementTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MovementTypeId, value))
                    {
                        Entity.MovementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeId);
                }
            }
        }
        /// <summary>
        /// CrewCurrentStatus is a plain string with no link to PlanningStatusId or its short code;
        /// setting one leaves the others alone.
        /// </summary>
        public string CrewCurrentStatus
        {
            get { return Entity != null ? Entity.CrewCurrentStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCurrentStatus, value))
                    {
                        Entity.CrewCurrentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCurrentStatus);
                }
            }
        }
        /// <summary>
        /// CrewCurrentRank is a field apart from Rank and RankId; nothing here copies one into the
        /// other.
        /// </summary>
        public string CrewCurrentRank
        {
            get { return Entity != null ? Entity.CrewCurrentRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCurrentRank, value))
                    {
                        Entity.CrewCurrentRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCurrentRank);
                }
            }
        }
        /// <summary>
        /// StatusEndDate is not checked against CrewSignOn or CrewDueRelief, so an end date before
        /// sign-on is stored as given.
        /// </summary>
        public DateTime? StatusEndDate
        {
            get { return Entity != null ? Entity.StatusEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusEndDate, value))
                    {
                        Entity.StatusEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusEndDate);
                }
            }
        }
        public Int32? ContractDays
        {
            // With no entity this reads as null rather than zero, so "no contract length" stays
            // distinct from a length of zero days.
            get { return Entity != null ? Entity.ContractDays : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    // The number of days and its units are separate values; setting one does not
                    // convert or check the other.
                    if (!Equals(Entity.ContractDays, value))
                    {
                        Entity.ContractDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractDays);
                }
            }
        }
        /// <summary>
        /// ContractLengthUnits is free text here; no check ties it to a known set of units.
        /// </summary>
        public string ContractLengthUnits
        {
            get { return Entity != null ? Entity.ContractLengthUnits : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLengthUnits, value))
                    {
                        Entity.ContractLengthUnits = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnits);
                }
            }
        }
        public string PlanningStatusId
        {
            get { return Entity != null ? Entity.PlanningStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatusId, value))
                    {
                        // Only the planning status id is stored on the entity here; the short code
                        // and description are separate fields of this view model.
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }
        /// <summary>
        /// Writing the count it already holds, say 3 over 3, leaves the row clean but still raises
        /// the notice; writing 4 over 3 stores 4 and marks the row dirty.
        /// </summary>
        public int BerthPlannedRecords
        {
            // With no entity this reads as zero, the same as a berth with no planned records.
            get { return Entity != null ? Entity.BerthPlannedRecords : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthPlannedRecords, value))
                    {
                        Entity.BerthPlannedRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthPlannedRecords);
                }
            }
        }
        /// <summary>
        /// LineupId and LineupName are set apart; changing the id does not fetch or clear the name.
        /// </summary>
        public string LineupId
        {
            get { return Entity != null ? Entity.LineupId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string LineupName
        {
            get { return Entity != null ? Entity.LineupName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        public int PassportCount
        {
            // With no entity the document counts read as zero, the same as a crew member holding
            // none of that document.
            get { return Entity != null ? Entity.PassportCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // Counts are not checked for range, so any integer, negative included, is
                    // stored and marks the row dirty.
                    if (!Equals(Entity.PassportCount, value))
                    {
                        Entity.PassportCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassportCount);
                }
            }
        }
        public int SeamanBookCount
        {
            get { return Entity != null ? Entity.SeamanBookCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeamanBookCount, value))
                    {
                        Entity.SeamanBookCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeamanBookCount);
                }
            }
        }
        public int MedicalCertificateCount
        {
            get { return Entity != null ? Entity.MedicalCertificateCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MedicalCertificateCount, value))
                    {
                        Entity.MedicalCertificateCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalCertificateCount);
                }
            }
        }
        public bool? IsRelieverStatusReady
        {
            // Three states: true, false, or null when the entity leaves it unset or there is no
            // entity. Bindings should handle null.
            get { return Entity != null ? Entity.IsRelieverStatusReady : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRelieverStatusReady, value))
                    {
                        Entity.IsRelieverStatusReady = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverStatusReady);
                }
            }
        }

        /// <summary>
        /// CrewGender is stored as given, with no check of its value.
        /// </summary>
        public string CrewGender
        {
            get { return Entity != null ? Entity.CrewGender : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewGender, value))
                    {
                        Entity.CrewGender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewGender);
                }
            }
        }

        #endregion

        /// <summary>
        /// Display values from here on are held on this object, not the entity: each setter stores
        /// the value and notifies on every set, with no equality check and no dirty mark, so
        /// editing them never makes the row unsaved.
        /// </summary>
        public KPI PcnForegroundColor
        {
            get { return _pcnForegroundColor; }
            set
            {
                _pcnForegroundColor = value;
                RaisePropertyChanged(() => PcnForegroundColor);
            }
        }

        /// <summary>
        /// Setting CrewFullName does not split it back into CrewFirstName, CrewMiddleName or
        /// CrewLastName, and nothing here builds it from them; callers keep it in step.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Not looked up from PlanningStatusId; set the id, short code and description together, or
        /// the row can show a code that does not match its id.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        /// <summary>
        /// Stores whatever text it is given; assigning the same text again still raises the notice.
        /// </summary>
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// This setter runs only when the whole collection is replaced; adding or removing items
        /// inside it does not come through here or raise this notice.
        /// </summary>
        public SpecialisedObservableCollection<CrewRecruitmentDetailsViewModel> CrewRequirementList
        {
            get { return _crewRequirementList; }
            set
            {
                _crewRequirementList = value;
                RaisePropertyChanged(() => CrewRequirementList);
            }
        }

        public string ResponseStatusDescription
        {
            get { return _responseStatusDescription; }
            set
            {
                _responseStatusDescription = value;
                RaisePropertyChanged(() => ResponseStatusDescription);
            }
        }

        /// <summary>
        /// Stored here apart from _relieverFullNameForExport, so setting the display name leaves
        /// the export name unchanged.
        /// </summary>
        public string RelieverFullName
        {
            get { return _relieverFullName; }
            set
            {
                _relieverFullName = value;
                RaisePropertyChanged(() => RelieverFullName);
            }
        }
    }
}
