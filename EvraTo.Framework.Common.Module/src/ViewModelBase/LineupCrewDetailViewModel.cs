/*
 * Wraps one crew lineup row, a LineupCrewDetail entity, as a bindable view-model: most public
 * properties read and write the entity directly, marking the wrapper dirty on real changes and
 * raising change notifications. The entity-wrapping constructors run OnInitialised, which
 * registers for contract-detail messages and derives display state once from the loaded values:
 * names, planning status texts, contract status, lock icons, office, policy flag, travel flags and
 * validation rules. The longest constructor then stores owner callbacks and builds the
 * cost-versus-target texts. Commands fetch tasks, lineup attachments, approvers and planning
 * records through the data service, each under a token taken through the same release-then-create
 * pair on this row. Cleanup must run when the row is discarded, so that the messenger
 * registration, commands, callbacks and child view-models are released.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using vF = EvraTo.Framework.Common;
using vFs = EvraTo.Framework.Common.Services;
using vFvm = EvraTo.Framework.Common.ViewModel;
using vFvmb = EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LineupCrewDetailViewModel : BaseEntityWrapper<LineupCrewDetail>, IDragData
    {
        #region Action
        /// <summary>
        /// Owner callback handed in by the longest constructor. It is stored only after
        /// OnInitialised has run, so it is still null during initialisation, and Cleanup sets it to
        /// null so the row stops holding the owner.
        /// </summary>
        private Action _onIsCrewSelectedChanged;
        /// <summary>
        /// Second owner callback from the longest constructor, typed to receive this row. It is
        /// null for rows made by the shorter constructors and is cleared in Cleanup.
        /// </summary>
        private Action<LineupCrewDetailViewModel> _onLineupAttachmentDeleted;
        #endregion

        #region Public Action
        /// <summary>
        /// A single public delegate, not an event, invoked through RaiseExternalChanges whenever
        /// CrewSignOn or CrewDueRelief actually changes. Assigning with = replaces any earlier
        /// handler, and Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Private Fields
        /// <summary>
        /// Backing text for OnSignerTravelTargetCostFormatted. Only the longest constructor fills
        /// it, so rows made by the other constructors keep null here rather than an empty string.
        /// </summary>
        private string _onSignerTravelTargetCostFormatted;
        /// <summary>
        /// Off-signer counterpart, filled by the same constructor with the same currency prefix and
        /// N2 format.
        /// </summary>
        private string _onOfSignerTravelTargetCostFormatted;
        private string _ofSignerTravelTargetCostFormatted;
        /// <summary>
        /// Stays null unless a cost comparison in the longest constructor finds the actual cost
        /// above the target. Each pair of checks is an if/else-if and IsOnsigner selects which pair
        /// runs, so at most one message is ever written.
        /// </summary>
        private string _actualCostExceedsTargetCostMessage;
        /// <summary>
        /// Snapshot of RelieverId taken in OnInitialised. Later edits through the RelieverId setter
        /// do not update it.
        /// </summary>
        private string _relieverIdForNanStatus;
        private string _contractDuration;
        private int _serialNumber;
        private bool _isCrewSelected;
        /// <summary>
        /// Filled by SetStatusShortCode. It stays null when PlanningStatusId is null or matches no
        /// branch there.
        /// </summary>
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        /// <summary>
        /// Null until the tasks command first completes. Cleanup clears and nulls this field
        /// directly, bypassing the property, so no change notification is raised then.
        /// </summary>
        private List<UserTaskDetailsViewModel> _crewTasksList;
        /// <summary>
        /// Built in OnInitialised only when CrewContractStatusId is non-empty, so rows without a
        /// contract status keep null here.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _crewContractStatus;
        /// <summary>
        /// Chosen by SetCrewMobileIconColor from whether CrewMobileDetails exists: Green with
        /// details, Blue without.
        /// </summary>
        private KPI _crewMobileDetailsIconForegroundColor;
        /// <summary>
        /// Created in OnInitialised only for entities flagged as digitally present. Cleanup cleans
        /// it up before setting it to null.
        /// </summary>
        private CrewMobileDetailViewModel _crewMobileDetails;
        /// <summary>
        /// Filled once by SetOffice, from either the TPA office or the SFC office text.
        /// </summary>
        private string _office;
        /// <summary>
        /// Set once in OnInitialised by comparing the agreed and total policy counts.
        /// </summary>
        private bool _isAllPolicySigned;
        /// <summary>
        /// Null before the first attachment fetch and again at the start of every fetch. It is then
        /// replaced by a new list of view-models when documents come back.
        /// </summary>
        private List<CrewCloudDocumentForLineupDetailViewModel> _crewCloudDocumentForLineupDetails;
        private bool _isCrewLineupAttachmentPopupOpen;
        /// <summary>
        /// Approver rows fetched by ShowApproverDetails. Each old entry is cleaned up before the
        /// list is set to null, both in that method and in Cleanup.
        /// </summary>
        private List<TorvalixJobApproverDetailsViewModel> _torvalixJobApprovers;
        /// <summary>
        /// Six display flags, three per travel leg, written only by SetTravelFlagsToShowStatus. For
        /// each leg exactly one of confirmed, status and cancelled is true after it runs.
        /// </summary>
        private bool _canShowOnboardTravelConfirmed;
        private bool _canShowOnboardTravelStatus;
        private bool _canShowOnboardTravelCancelled;
        private bool _canShowRelieverTravelStatus;
        private bool _canShowRelieverTravelConfirmed;
        private bool _canShowRelieverTravelCancelled;
        /// <summary>
        /// Leg durations. They come from the stored dates for providers other than 30, or from a
        /// minute count passed to the Update methods.
        /// </summary>
        private TimeSpan? _onboardTravelTime;
        private TimeSpan? _relieverTravelTime;
        /// <summary>
        /// Route texts. The Codes fields join the stored From and To values, and the Desc fields
        /// join descriptions passed to UpdateOnboardTravelDetails or UpdateRelieverTravelDetails.
        /// </summary>
        private string _onboardAirportCodes;
        private string _onboardAirportCodesDesc;
        private string _relieverAirportCodes;
        private string _relieverAirportCodesDesc;
        private string _onboardFlightDetailsByAPI;
        private string _relieverFlightDetailsByAPI;
        private string _notToBeReEmployedIcon;
        private bool? _isProcessSucceeded;
        private string _crewFullName;
        private string _offsignerRelieverFullName;
        private string _offsignerRelieverPlanningStatusShortCode;
        private string _offsignerRelieverPlanningStatusDescription;
        /// <summary>
        /// Planning records loaded by the off-signer reliever command. The previous collection is
        /// cleaned up whenever a new one replaces it, and again in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningDetailList;
        #endregion

        #region Public Properties

        public string SvlId
        {
            get { return Entity?.SvlId; }
            set
            {
                // The pattern for every pass-through property: a null entity ignores the set and
                // raises no notification. A changed value marks the wrapper dirty. A notification
                // is raised even when the value is unchanged.
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.SvlId, value)))
                    {
                        this.Entity.SvlId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        /// <summary>
        /// Used as a match key for contract-detail messages and sent in the attachment request, the
        /// wages contract and policy navigation. A blank value hides the onboard lock for a TPA
        /// user, but changing it later through this setter does not re-run SetLockVisiblility.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewId, value)))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Copied into the list item built by NavigateToLineupTab, together with VesselId and
        /// LineupId.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.VesselName, value)))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RankId, value)))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.Rank, value)))
                    {
                        this.Entity.Rank = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity?.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RankDescription, value)))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string Nationality
        {
            get { return Entity?.Nationality; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.Nationality, value)))
                    {
                        this.Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// Feeds CrewFullName, CrewFirstNameByLastName and DragTitle. CrewFullName is joined once
        /// in OnInitialised, and this setter raises a notification for CrewFirstName only.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity?.CrewFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewFirstName, value)))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity?.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewMiddleName, value)))
                    {
                        this.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Also decides, by its length, whether CrewFirstNameByLastName shortens the first name to
        /// an initial. The same once-only rule applies to CrewFullName.
        /// </summary>
        public string CrewLastName
        {
            get { return Entity?.CrewLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewLastName, value)))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// One of two pass-through setters with an extra hook. The hook runs only on a real change
        /// and before this property's own notification, so ExternalChanges handlers already see the
        /// new value on the entity.
        /// </summary>
        public DateTime? CrewSignOn
        {
            get { return Entity?.CrewSignOn; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewSignOn, value)))
                    {
                        this.Entity.CrewSignOn = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewSignOnChanged();
                    }
                    RaisePropertyChanged(() => CrewSignOn);
                }
            }
        }

        /// <summary>
        /// Drives DaysLeft and DaysForegroundColor, which are computed on each read. This setter
        /// raises notifications for CrewDueRelief and, through its hook, CrewSignOn only.
        /// </summary>
        public DateTime? CrewDueRelief
        {
            get { return Entity?.CrewDueRelief; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewDueRelief, value)))
                    {
                        this.Entity.CrewDueRelief = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewDueReliefChanged();
                    }
                    RaisePropertyChanged(() => CrewDueRelief);
                }
            }
        }

        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.Notes, value)))
                    {
                        this.Entity.Notes = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// Read once in OnInitialised, for the reliever lock rule and the _relieverIdForNanStatus
        /// snapshot. Later sets update neither of them.
        /// </summary>
        public string RelieverId
        {
            get { return Entity?.RelieverId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverId, value)))
                    {
                        this.Entity.RelieverId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverId);
                }
            }
        }

        public string RelieverPCN
        {
            get { return Entity?.RelieverPCN; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverPCN, value)))
                    {
                        this.Entity.RelieverPCN = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverPCN);
                }
            }
        }

        public string RelieverFirstName
        {
            get { return Entity?.RelieverFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverFirstName, value)))
                    {
                        this.Entity.RelieverFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverFirstName);
                }
            }
        }

        public string RelieverMiddleName
        {
            get { return Entity?.RelieverMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverMiddleName, value)))
                    {
                        this.Entity.RelieverMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverMiddleName);
                }
            }
        }

        public string RelieverLastName
        {
            get { return Entity?.RelieverLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverLastName, value)))
                    {
                        this.Entity.RelieverLastName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverLastName);
                }
            }
        }

        /// <summary>
        /// Sent with JsaJobDetailId to fetch approvers, and copied into the wages contract and the
        /// lineup navigation item.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.VesselId, value)))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Must match a message's ServiceId, along with CrewId, for a contract-detail update to
        /// apply to this row. It also limits the task search when the command is not called from
        /// the crew list, and goes into the attachment request and wages contract.
        /// </summary>
        public string CrewServiceId
        {
            get { return Entity?.CrewServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewServiceId, value)))
                    {
                        this.Entity.CrewServiceId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }

        public string CrewCurrentStatus
        {
            get { return Entity?.CrewCurrentStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewCurrentStatus, value)))
                    {
                        this.Entity.CrewCurrentStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCurrentStatus);
                }
            }
        }

        /// <summary>
        /// Nullable. CreateWagesContract sends 0 as the contract length when it is null.
        /// </summary>
        public int? ContractDays
        {
            get { return Entity?.ContractDays; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.ContractDays, value)))
                    {
                        this.Entity.ContractDays = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractDays);
                }
            }
        }

        /// <summary>
        /// Passed through unchanged as the wages contract's length unit, alongside ContractDays.
        /// </summary>
        public string ContractLengthUnits
        {
            get { return Entity?.ContractLengthUnits; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.ContractLengthUnits, value)))
                    {
                        this.Entity.ContractLengthUnits = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnits);
                }
            }
        }

        /// <summary>
        /// Setting it does not refresh PlanningStatusShortCode or PlanningStatusDescription. Those
        /// follow only after SetStatusShortCode is called.
        /// </summary>
        public string PlanningStatusId
        {
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PlanningStatusId, value)))
                    {
                        this.Entity.PlanningStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }

        /// <summary>
        /// Sent with CrewId and CrewServiceId in the attachment request, and copied into the lineup
        /// navigation item.
        /// </summary>
        public string LineupId
        {
            get { return Entity?.LineupId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.LineupId, value)))
                    {
                        this.Entity.LineupId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string LineupName
        {
            get { return Entity?.LineupName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.LineupName, value)))
                    {
                        this.Entity.LineupName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        public int PassportCount
        {
            // Count properties read 0 when there is no entity, so bindings never see null.
            get { return Entity?.PassportCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PassportCount, value)))
                    {
                        this.Entity.PassportCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassportCount);
                }
            }
        }

        public int SeamanBookCount
        {
            get { return Entity?.SeamanBookCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.SeamanBookCount, value)))
                    {
                        this.Entity.SeamanBookCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeamanBookCount);
                }
            }
        }

        public int MedicalCertificateCount
        {
            get { return Entity?.MedicalCertificateCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.MedicalCertificateCount, value)))
                    {
                        this.Entity.MedicalCertificateCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalCertificateCount);
                }
            }
        }

        public string CrewGender
        {
            get { return Entity?.CrewGender; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewGender, value)))
                    {
                        this.Entity.CrewGender = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewGender);
                }
            }
        }

        public string RankCategoryId
        {
            get { return Entity?.RankCategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RankCategoryId, value)))
                    {
                        this.Entity.RankCategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }

        public string RankCategoryName
        {
            get { return Entity?.RankCategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RankCategoryName, value)))
                    {
                        this.Entity.RankCategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryName);
                }
            }
        }

        public string RankDepartmentType
        {
            get { return Entity?.RankDepartmentType; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RankDepartmentType, value)))
                    {
                        this.Entity.RankDepartmentType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDepartmentType);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            get { return Entity?.PersonalCompanyNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PersonalCompanyNumber, value)))
                    {
                        this.Entity.PersonalCompanyNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// Also written by OnLineUpCrewContractDetailsUpdated when a matching contract message
        /// arrives. That write goes through this setter, so a differing id marks the row dirty. The
        /// value is sent as CrewContractId in the wages contract.
        /// </summary>
        public string CrewContractDetailId
        {
            get { return Entity?.CrewContractDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewContractDetailId, value)))
                    {
                        this.Entity.CrewContractDetailId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewContractDetailId);
                }
            }
        }

        public int RankSequenceNumber
        {
            get { return Entity?.RankSequenceNumber ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RankSequenceNumber, value)))
                    {
                        this.Entity.RankSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Mapped to the CrewContractStatus lookup once in OnInitialised. Changing it later leaves
        /// the lookup as it was.
        /// </summary>
        public string CrewContractStatusId
        {
            get { return Entity?.CrewContractStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewContractStatusId, value)))
                    {
                        this.Entity.CrewContractStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewContractStatusId);
                }
            }
        }

        public string TravelId
        {
            get { return Entity?.TravelId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelId, value)))
                    {
                        this.Entity.TravelId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelId);
                }
            }
        }

        /// <summary>
        /// Any non-zero value, even a negative one, lets ShowCrewTasksCommand execute.
        /// </summary>
        public int TotalTaskCount
        {
            get { return Entity?.TotalTaskCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TotalTaskCount, value)))
                    {
                        this.Entity.TotalTaskCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalTaskCount);
                }
            }
        }

        public int CompletedTaskCount
        {
            get { return Entity?.CompletedTaskCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CompletedTaskCount, value)))
                    {
                        this.Entity.CompletedTaskCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedTaskCount);
                }
            }
        }

        public string TravelBookingRef
        {
            get { return Entity?.TravelBookingRef; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelBookingRef, value)))
                    {
                        this.Entity.TravelBookingRef = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelBookingRef);
                }
            }
        }

        public int TravelHotelDetailsCount
        {
            get { return Entity?.TravelHotelDetailsCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelHotelDetailsCount, value)))
                    {
                        this.Entity.TravelHotelDetailsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelHotelDetailsCount);
                }
            }
        }

        public int TravelFlightDetailsCount
        {
            get { return Entity?.TravelFlightDetailsCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelFlightDetailsCount, value)))
                    {
                        this.Entity.TravelFlightDetailsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelFlightDetailsCount);
                }
            }
        }

        public int TravelTransferDetailsCount
        {
            get { return Entity?.TravelTransferDetailsCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelTransferDetailsCount, value)))
                    {
                        this.Entity.TravelTransferDetailsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelTransferDetailsCount);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this flag directly from the entity to decide whether
        /// CrewMobileDetails is built. Setting it later neither creates nor removes those details.
        /// </summary>
        public bool IsCrewDigitalPresent
        {
            get { return Entity?.IsCrewDigitalPresent ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsCrewDigitalPresent, value)))
                    {
                        this.Entity.IsCrewDigitalPresent = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewDigitalPresent);
                }
            }
        }

        /// <summary>
        /// Copied into CrewMobileDetails as its UserEmail.
        /// </summary>
        public string CrewDigitalIdentifier
        {
            get { return Entity?.CrewDigitalIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewDigitalIdentifier, value)))
                    {
                        this.Entity.CrewDigitalIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDigitalIdentifier);
                }
            }
        }

        /// <summary>
        /// Parsed with Convert.ToDateTime in OnInitialised as the mobile details' creation date. A
        /// null string converts to DateTime.MinValue, while text that is not a date in the current
        /// culture throws during construction.
        /// </summary>
        public string CrewDigitalDescription
        {
            get { return Entity?.CrewDigitalDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewDigitalDescription, value)))
                    {
                        this.Entity.CrewDigitalDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDigitalDescription);
                }
            }
        }

        /// <summary>
        /// Converted the same way to give the mobile details' update date.
        /// </summary>
        public string CrewDigitalLongDescription
        {
            get { return Entity?.CrewDigitalLongDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewDigitalLongDescription, value)))
                    {
                        this.Entity.CrewDigitalLongDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDigitalLongDescription);
                }
            }
        }

        public DateTime? EstReadinessDate
        {
            get { return Entity?.EstReadinessDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.EstReadinessDate, value)))
                    {
                        this.Entity.EstReadinessDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstReadinessDate);
                }
            }
        }

        public string CrewCoordinatorName
        {
            get { return Entity?.CrewCoordinatorName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewCoordinatorName, value)))
                    {
                        this.Entity.CrewCoordinatorName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCoordinatorName);
                }
            }
        }

        public bool IsOfficer
        {
            get { return Entity?.IsOfficer ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsOfficer, value)))
                    {
                        this.Entity.IsOfficer = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficer);
                }
            }
        }

        public string CrewWagesContractId
        {
            get { return Entity?.CrewWagesContractId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewWagesContractId, value)))
                    {
                        this.Entity.CrewWagesContractId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewWagesContractId);
                }
            }
        }

        /// <summary>
        /// With a TPA user and a non-blank CrewId, true hides the onboard lock icon.
        /// </summary>
        public bool IsOnboardCrewTPA
        {
            get { return Entity?.IsOnboardCrewTPA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsOnboardCrewTPA, value)))
                    {
                        this.Entity.IsOnboardCrewTPA = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnboardCrewTPA);
                }
            }
        }

        /// <summary>
        /// Makes SetOffice pick TPAOffice over SfcOffice.
        /// </summary>
        public bool IsCrewEmpTypeTPA
        {
            get { return Entity?.IsCrewEmpTypeTPA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsCrewEmpTypeTPA, value)))
                    {
                        this.Entity.IsCrewEmpTypeTPA = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewEmpTypeTPA);
                }
            }
        }

        /// <summary>
        /// Reliever counterpart of IsOnboardCrewTPA: with a TPA user and a non-blank RelieverId,
        /// true hides the reliever lock.
        /// </summary>
        public bool IsRelieverTPA
        {
            get { return Entity?.IsRelieverTPA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsRelieverTPA, value)))
                    {
                        this.Entity.IsRelieverTPA = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverTPA);
                }
            }
        }

        /// <summary>
        /// When false, SetLockVisiblility hides both lock icons whatever the crew fields hold.
        /// </summary>
        public bool IsUserTPA
        {
            get { return Entity?.IsUserTPA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsUserTPA, value)))
                    {
                        this.Entity.IsUserTPA = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }

        public string MobilisationCellId
        {
            get { return Entity?.MobilisationCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.MobilisationCellId, value)))
                    {
                        this.Entity.MobilisationCellId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellId);
                }
            }
        }

        public string MobilisationCellDesc
        {
            get { return Entity?.MobilisationCellDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.MobilisationCellDesc, value)))
                    {
                        this.Entity.MobilisationCellDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellDesc);
                }
            }
        }

        public string TPAOfficeId
        {
            get { return Entity?.TPAOfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TPAOfficeId, value)))
                    {
                        this.Entity.TPAOfficeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TPAOfficeId);
                }
            }
        }

        /// <summary>
        /// Shown as Office when IsCrewEmpTypeTPA is true. This setter does not update Office.
        /// </summary>
        public string TPAOffice
        {
            get { return Entity?.TPAOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TPAOffice, value)))
                    {
                        this.Entity.TPAOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TPAOffice);
                }
            }
        }

        public string SfcOfficeId
        {
            get { return Entity?.SfcOfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.SfcOfficeId, value)))
                    {
                        this.Entity.SfcOfficeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcOfficeId);
                }
            }
        }

        /// <summary>
        /// Shown as Office when IsCrewEmpTypeTPA is false.
        /// </summary>
        public string SfcOffice
        {
            get { return Entity?.SfcOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.SfcOffice, value)))
                    {
                        this.Entity.SfcOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcOffice);
                }
            }
        }

        /// <summary>
        /// Compared for equality with TotalPolicyCount once in OnInitialised. For example, 3 agreed
        /// of 5 gives false, and 5 of 5 gives true.
        /// </summary>
        public int AgreedPolicyCount
        {
            get { return Entity?.AgreedPolicyCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.AgreedPolicyCount, value)))
                    {
                        this.Entity.AgreedPolicyCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreedPolicyCount);
                }
            }
        }

        public int TotalPolicyCount
        {
            get { return Entity?.TotalPolicyCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TotalPolicyCount, value)))
                    {
                        this.Entity.TotalPolicyCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPolicyCount);
                }
            }
        }

        public int USAVisaCount
        {
            get { return Entity?.USAVisaCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.USAVisaCount, value)))
                    {
                        this.Entity.USAVisaCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => USAVisaCount);
                }
            }
        }

        public int SchengenVisaCount
        {
            get { return Entity?.SchengenVisaCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.SchengenVisaCount, value)))
                    {
                        this.Entity.SchengenVisaCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SchengenVisaCount);
                }
            }
        }

        /// <summary>
        /// Unlike the other counts this stays nullable and reads null without an entity. Null or 0
        /// disables ShowLineupAttachmentCommand, and RefreshLineupItem lowers it by one after a
        /// document is deleted.
        /// </summary>
        public int? CrewLineupDocCount
        {
            get { return Entity?.CrewLineupDocCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewLineupDocCount, value)))
                    {
                        this.Entity.CrewLineupDocCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLineupDocCount);
                }
            }
        }

        public string CrewOwnerPoolId
        {
            get { return Entity?.CrewOwnerPoolId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.CrewOwnerPoolId, value)))
                    {
                        this.Entity.CrewOwnerPoolId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }

        public string RelieverOwnerPoolId
        {
            get { return Entity?.RelieverOwnerPoolId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverOwnerPoolId, value)))
                    {
                        this.Entity.RelieverOwnerPoolId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverOwnerPoolId);
                }
            }
        }

        public bool IsOnBoardPermanentContract
        {
            get { return Entity?.IsOnBoardPermanentContract ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsOnBoardPermanentContract, value)))
                    {
                        this.Entity.IsOnBoardPermanentContract = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnBoardPermanentContract);
                }
            }
        }

        /// <summary>
        /// Sent with VesselId to fetch the applicable approvers.
        /// </summary>
        public string JsaJobDetailId
        {
            get { return Entity?.JsaJobDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.JsaJobDetailId, value)))
                    {
                        this.Entity.JsaJobDetailId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaJobDetailId);
                }
            }
        }

        public string JsaJobDetailName
        {
            get { return Entity?.JsaJobDetailName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.JsaJobDetailName, value)))
                    {
                        this.Entity.JsaJobDetailName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaJobDetailName);
                }
            }
        }

        /// <summary>
        /// Gates ShowApproverDetailsCommand through CanShowApproverDetails. A blank id always
        /// disables the command.
        /// </summary>
        public string TORVALIXStatusId
        {
            get { return Entity?.TORVALIXStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TORVALIXStatusId, value)))
                    {
                        this.Entity.TORVALIXStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TORVALIXStatusId);
                }
            }
        }

        public string TORVALIXStatusDescription
        {
            get { return Entity?.TORVALIXStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TORVALIXStatusDescription, value)))
                    {
                        this.Entity.TORVALIXStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TORVALIXStatusDescription);
                }
            }
        }

        public string TorvalixStatusShortCode
        {
            get { return Entity?.TorvalixStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TorvalixStatusShortCode, value)))
                    {
                        this.Entity.TorvalixStatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusShortCode);
                }
            }
        }

        public string TorvalixStatusColorCode
        {
            get { return Entity?.TorvalixStatusColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TorvalixStatusColorCode, value)))
                    {
                        this.Entity.TorvalixStatusColorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusColorCode);
                }
            }
        }

        /// <summary>
        /// Starts true, so SetLockVisiblility only ever turns it off. Rows built by the
        /// parameterless constructor keep it true.
        /// </summary>
        private bool _isCrewOnboardLockVisible = true;
        /// <summary>
        /// Read with PmosEndDate by IsPMOSDocExpiredOrMissing on each get. The setter raises no
        /// notification for that derived flag.
        /// </summary>
        public DateTime? PmosDate
        {
            get { return Entity?.PmosDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PmosDate, value)))
                    {
                        this.Entity.PmosDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PmosDate);
                }
            }
        }

        public DateTime? PmosEndDate
        {
            get { return Entity?.PmosEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PmosEndDate, value)))
                    {
                        this.Entity.PmosEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PmosEndDate);
                }
            }
        }

        /// <summary>
        /// Same starting value and the same one-way rule, for the reliever lock.
        /// </summary>
        private bool _isCrewRelieverLockVisible = true;
        public string OnboardTravelId
        {
            get { return Entity?.OnboardTravelId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelId, value)))
                    {
                        this.Entity.OnboardTravelId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelId);
                }
            }
        }

        /// <summary>
        /// A non-null value enables ShowOnboardTravelStatusCommand. With provider 30, a status of
        /// 30 also counts as confirmed in SetTravelFlagsToShowStatus.
        /// </summary>
        public int? OnboardTravelStatusId
        {
            get { return Entity?.OnboardTravelStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelStatusId, value)))
                    {
                        this.Entity.OnboardTravelStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelStatusId);
                }
            }
        }

        /// <summary>
        /// The text shown by the onboard status alert.
        /// </summary>
        public string OnboardTravelStatusDesc
        {
            get { return Entity?.OnboardTravelStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelStatusDesc, value)))
                    {
                        this.Entity.OnboardTravelStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelStatusDesc);
                }
            }
        }

        public string OnboardTravelStausShortCode
        {
            get { return Entity?.OnboardTravelStausShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelStausShortCode, value)))
                    {
                        this.Entity.OnboardTravelStausShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelStausShortCode);
                }
            }
        }

        public string OnboardTravelStausBgColorCode
        {
            get { return Entity?.OnboardTravelStausBgColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelStausBgColorCode, value)))
                    {
                        this.Entity.OnboardTravelStausBgColorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelStausBgColorCode);
                }
            }
        }

        public string OnboardTravelBookingRefNo
        {
            get { return Entity?.OnboardTravelBookingRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelBookingRefNo, value)))
                    {
                        this.Entity.OnboardTravelBookingRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelBookingRefNo);
                }
            }
        }

        /// <summary>
        /// A value of 30 selects the status-driven flags and leaves route texts and duration to
        /// UpdateOnboardTravelDetails. Any other value, including null, builds them from the stored
        /// fields.
        /// </summary>
        public int? OnboardTravelProvider
        {
            get { return Entity?.OnboardTravelProvider; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelProvider, value)))
                    {
                        this.Entity.OnboardTravelProvider = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelProvider);
                }
            }
        }

        public string OnboardTravelProviderShortCode
        {
            get { return Entity?.OnboardTravelProviderShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelProviderShortCode, value)))
                    {
                        this.Entity.OnboardTravelProviderShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelProviderShortCode);
                }
            }
        }

        public string OnboardTravelProviderColorCode
        {
            get { return Entity?.OnboardTravelProviderColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelProviderColorCode, value)))
                    {
                        this.Entity.OnboardTravelProviderColorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelProviderColorCode);
                }
            }
        }

        public string OnboardTravelProviderDesc
        {
            get { return Entity?.OnboardTravelProviderDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelProviderDesc, value)))
                    {
                        this.Entity.OnboardTravelProviderDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelProviderDesc);
                }
            }
        }

        public string RelieverTravelId
        {
            get { return Entity?.RelieverTravelId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelId, value)))
                    {
                        this.Entity.RelieverTravelId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelId);
                }
            }
        }

        /// <summary>
        /// Reliever counterpart of OnboardTravelStatusId for the command and the confirmed rule.
        /// </summary>
        public int? RelieverTravelStatusId
        {
            get { return Entity?.RelieverTravelStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelStatusId, value)))
                    {
                        this.Entity.RelieverTravelStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelStatusId);
                }
            }
        }

        /// <summary>
        /// The text shown by the reliever status alert.
        /// </summary>
        public string RelieverTravelStatusDesc
        {
            get { return Entity?.RelieverTravelStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelStatusDesc, value)))
                    {
                        this.Entity.RelieverTravelStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelStatusDesc);
                }
            }
        }

        public string RelieverTravelStausShortCode
        {
            get { return Entity?.RelieverTravelStausShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelStausShortCode, value)))
                    {
                        this.Entity.RelieverTravelStausShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelStausShortCode);
                }
            }
        }

        public string RelieverTravelStausBgColorCode
        {
            get { return Entity?.RelieverTravelStausBgColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelStausBgColorCode, value)))
                    {
                        this.Entity.RelieverTravelStausBgColorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelStausBgColorCode);
                }
            }
        }

        public string RelieverTravelBookingRefNo
        {
            get { return Entity?.RelieverTravelBookingRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelBookingRefNo, value)))
                    {
                        this.Entity.RelieverTravelBookingRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelBookingRefNo);
                }
            }
        }

        /// <summary>
        /// Same provider-30 rule, applied to the reliever leg.
        /// </summary>
        public int? RelieverTravelProvider
        {
            get { return Entity?.RelieverTravelProvider; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelProvider, value)))
                    {
                        this.Entity.RelieverTravelProvider = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelProvider);
                }
            }
        }

        public string RelieverTravelProviderShortCode
        {
            get { return Entity?.RelieverTravelProviderShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelProviderShortCode, value)))
                    {
                        this.Entity.RelieverTravelProviderShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelProviderShortCode);
                }
            }
        }

        public string RelieverTravelProviderColorCode
        {
            get { return Entity?.RelieverTravelProviderColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelProviderColorCode, value)))
                    {
                        this.Entity.RelieverTravelProviderColorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelProviderColorCode);
                }
            }
        }

        public string RelieverTravelProviderDesc
        {
            get { return Entity?.RelieverTravelProviderDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelProviderDesc, value)))
                    {
                        this.Entity.RelieverTravelProviderDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelProviderDesc);
                }
            }
        }

        /// <summary>
        /// Only true counts as a flight detail. Null and false are treated alike by the == true
        /// test.
        /// </summary>
        public bool? IsOnboardCrewHasFlightDetail
        {
            get { return Entity?.IsOnboardCrewHasFlightDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsOnboardCrewHasFlightDetail, value)))
                    {
                        this.Entity.IsOnboardCrewHasFlightDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnboardCrewHasFlightDetail);
                }
            }
        }

        public bool? IsRelieverCrewHasFlightDetail
        {
            get { return Entity?.IsRelieverCrewHasFlightDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsRelieverCrewHasFlightDetail, value)))
                    {
                        this.Entity.IsRelieverCrewHasFlightDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverCrewHasFlightDetail);
                }
            }
        }

        /// <summary>
        /// With the arrival date, gives OnboardTravelTime for providers other than 30. If either
        /// date is null the duration is null.
        /// </summary>
        public DateTime? OnboardTravelDepartureDate
        {
            get { return Entity?.OnboardTravelDepartureDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelDepartureDate, value)))
                    {
                        this.Entity.OnboardTravelDepartureDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelDepartureDate);
                }
            }
        }

        public DateTime? OnboardTravelArrivalDate
        {
            get { return Entity?.OnboardTravelArrivalDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelArrivalDate, value)))
                    {
                        this.Entity.OnboardTravelArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelArrivalDate);
                }
            }
        }

        /// <summary>
        /// With OnboardTravelTo, forms OnboardAirportCodes. UpdateOnboardTravelDetails reads these
        /// stored values, not its own arguments.
        /// </summary>
        public string OnboardTravelFrom
        {
            get { return Entity?.OnboardTravelFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelFrom, value)))
                    {
                        this.Entity.OnboardTravelFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelFrom);
                }
            }
        }

        public string OnboardTravelTo
        {
            get { return Entity?.OnboardTravelTo; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelTo, value)))
                    {
                        this.Entity.OnboardTravelTo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelTo);
                }
            }
        }

        /// <summary>
        /// With the reliever arrival date, gives RelieverTravelTime for providers other than 30.
        /// </summary>
        public DateTime? RelieverTravelDepartureDate
        {
            get { return Entity?.RelieverTravelDepartureDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelDepartureDate, value)))
                    {
                        this.Entity.RelieverTravelDepartureDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelDepartureDate);
                }
            }
        }

        public DateTime? RelieverTravelArrivalDate
        {
            get { return Entity?.RelieverTravelArrivalDate; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelArrivalDate, value)))
                    {
                        this.Entity.RelieverTravelArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelArrivalDate);
                }
            }
        }

        /// <summary>
        /// With RelieverTravelTo, forms RelieverAirportCodes, which can also become the reliever
        /// description.
        /// </summary>
        public string RelieverTravelFrom
        {
            get { return Entity?.RelieverTravelFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelFrom, value)))
                    {
                        this.Entity.RelieverTravelFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelFrom);
                }
            }
        }

        public string RelieverTravelTo
        {
            get { return Entity?.RelieverTravelTo; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelTo, value)))
                    {
                        this.Entity.RelieverTravelTo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelTo);
                }
            }
        }

        public string RelieverChecklistId
        {
            get { return Entity?.RelieverChecklistId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverChecklistId, value)))
                    {
                        this.Entity.RelieverChecklistId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverChecklistId);
                }
            }
        }

        public string RelieverChecklistStatusId
        {
            get { return Entity?.RelieverChecklistStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverChecklistStatusId, value)))
                    {
                        this.Entity.RelieverChecklistStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverChecklistStatusId);
                }
            }
        }

        public string RelieverChecklistStatusDesc
        {
            get { return Entity?.RelieverChecklistStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverChecklistStatusDesc, value)))
                    {
                        this.Entity.RelieverChecklistStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverChecklistStatusDesc);
                }
            }
        }

        public string RelieverChecklistStatusShortCode
        {
            get { return Entity?.RelieverChecklistStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverChecklistStatusShortCode, value)))
                    {
                        this.Entity.RelieverChecklistStatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverChecklistStatusShortCode);
                }
            }
        }

        public string RelieverChecklistStatusColorCode
        {
            get { return Entity?.RelieverChecklistStatusColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverChecklistStatusColorCode, value)))
                    {
                        this.Entity.RelieverChecklistStatusColorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverChecklistStatusColorCode);
                }
            }
        }

        public bool IsUserHavePlanningCellAccess
        {
            get { return Entity?.IsUserHavePlanningCellAccess ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.IsUserHavePlanningCellAccess, value)))
                    {
                        this.Entity.IsUserHavePlanningCellAccess = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserHavePlanningCellAccess);
                }
            }
        }

        /// <summary>
        /// For an off-signer, compared with OffSignerTargetCost when its currency equals the group
        /// currency.
        /// </summary>
        public decimal? OnboardTravelCost
        {
            get { return Entity?.OnboardTravelCost; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelCost, value)))
                    {
                        this.Entity.OnboardTravelCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelCost);
                }
            }
        }

        /// <summary>
        /// Decides for off-signers whether the raw onboard cost or TravelCostInUSD is compared with
        /// the target.
        /// </summary>
        public string OnboardTravelCostCurrency
        {
            get { return Entity?.OnboardTravelCostCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardTravelCostCurrency, value)))
                    {
                        this.Entity.OnboardTravelCostCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardTravelCostCurrency);
                }
            }
        }

        /// <summary>
        /// For an on-signer, compared with OnSignerTargetCost when its currency equals the group
        /// currency.
        /// </summary>
        public decimal? RelieverTravelCost
        {
            get { return Entity?.RelieverTravelCost; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelCost, value)))
                    {
                        this.Entity.RelieverTravelCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelCost);
                }
            }
        }

        /// <summary>
        /// Decides for on-signers whether the raw reliever cost or TravelCostInUSD is compared with
        /// the target.
        /// </summary>
        public string RelieverTravelCostCurrency
        {
            get { return Entity?.RelieverTravelCostCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.RelieverTravelCostCurrency, value)))
                    {
                        this.Entity.RelieverTravelCostCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTravelCostCurrency);
                }
            }
        }

        public string OnboardSignOffReason
        {
            get { return Entity?.OnboardSignOffReason; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnboardSignOffReason, value)))
                    {
                        this.Entity.OnboardSignOffReason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardSignOffReason);
                }
            }
        }

        /// <summary>
        /// Null or 0 makes IsOffsignerRelieverDetailsVisible true. Any other count, including a
        /// negative one, hides the details.
        /// </summary>
        public int? BerthPlannedCount
        {
            get { return Entity?.BerthPlannedCount; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.BerthPlannedCount, value)))
                    {
                        this.Entity.BerthPlannedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthPlannedCount);
                }
            }
        }

        /// <summary>
        /// Mapped once to display texts by SetOffsignerRelieverStatusShortCode during
        /// OnInitialised.
        /// </summary>
        public string OffsignerRelieverPlanningStatusId
        {
            get { return Entity?.OffsignerRelieverPlanningStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverPlanningStatusId, value)))
                    {
                        this.Entity.OffsignerRelieverPlanningStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverPlanningStatusId);
                }
            }
        }

        public DateTime? OffsignerRelieverRelieverCrewSignOn
        {
            get { return Entity?.OffsignerRelieverRelieverCrewSignOn; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverRelieverCrewSignOn, value)))
                    {
                        this.Entity.OffsignerRelieverRelieverCrewSignOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverRelieverCrewSignOn);
                }
            }
        }

        public string OffsignerRelieverRank
        {
            get { return Entity?.OffsignerRelieverRank; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverRank, value)))
                    {
                        this.Entity.OffsignerRelieverRank = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverRank);
                }
            }
        }

        public string OffsignerRelieverCrewId
        {
            get { return Entity?.OffsignerRelieverCrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverCrewId, value)))
                    {
                        this.Entity.OffsignerRelieverCrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverCrewId);
                }
            }
        }

        /// <summary>
        /// Joined with OffsignerRelieverForename into OffsignerRelieverFullName once, during
        /// OnInitialised.
        /// </summary>
        public string OffsignerRelieverSurname
        {
            get { return Entity?.OffsignerRelieverSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverSurname, value)))
                    {
                        this.Entity.OffsignerRelieverSurname = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverSurname);
                }
            }
        }

        public string OffsignerRelieverMiddleName
        {
            get { return Entity?.OffsignerRelieverMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverMiddleName, value)))
                    {
                        this.Entity.OffsignerRelieverMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverMiddleName);
                }
            }
        }

        public string OffsignerRelieverForename
        {
            get { return Entity?.OffsignerRelieverForename; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverForename, value)))
                    {
                        this.Entity.OffsignerRelieverForename = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverForename);
                }
            }
        }

        public string OffsignerRelieverServiceId
        {
            get { return Entity?.OffsignerRelieverServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffsignerRelieverServiceId, value)))
                    {
                        this.Entity.OffsignerRelieverServiceId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffsignerRelieverServiceId);
                }
            }
        }

        public bool HasLoungeAccess
        {
            get { return Entity?.HasLoungeAccess ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.HasLoungeAccess, value)))
                    {
                        this.Entity.HasLoungeAccess = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasLoungeAccess);
                }
            }
        }

        public string ResponsibleForTravel
        {
            get { return Entity?.ResponsibleForTravel; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.ResponsibleForTravel, value)))
                    {
                        this.Entity.ResponsibleForTravel = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleForTravel);
                }
            }
        }

        public string AirportCodeId
        {
            get { return Entity?.AirportCodeId; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.AirportCodeId, value)))
                    {
                        this.Entity.AirportCodeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportCodeId);
                }
            }
        }

        public string AirportCodeDesc
        {
            get { return Entity?.AirportCodeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.AirportCodeDesc, value)))
                    {
                        this.Entity.AirportCodeDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirportCodeDesc);
                }
            }
        }

        public string PrimaryMobile
        {
            get { return Entity?.PrimaryMobile; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PrimaryMobile, value)))
                    {
                        this.Entity.PrimaryMobile = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryMobile);
                }
            }
        }

        public string PrimaryEmail
        {
            get { return Entity?.PrimaryEmail; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.PrimaryEmail, value)))
                    {
                        this.Entity.PrimaryEmail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryEmail);
                }
            }
        }

        /// <summary>
        /// A null target skips both off-signer cost checks and leaves the formatted off-signer
        /// target empty.
        /// </summary>
        public decimal? OffSignerTargetCost
        {
            get { return Entity?.OffSignerTargetCost; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OffSignerTargetCost, value)))
                    {
                        this.Entity.OffSignerTargetCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerTargetCost);
                }
            }
        }

        /// <summary>
        /// A null target skips both on-signer cost checks and leaves the formatted on-signer target
        /// empty.
        /// </summary>
        public decimal? OnSignerTargetCost
        {
            get { return Entity?.OnSignerTargetCost; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.OnSignerTargetCost, value)))
                    {
                        this.Entity.OnSignerTargetCost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerTargetCost);
                }
            }
        }

        /// <summary>
        /// Compared with the target when the leg's currency differs from the group currency, then
        /// printed with the group currency label. No conversion is done here.
        /// </summary>
        public decimal? TravelCostInUSD
        {
            get { return Entity?.TravelCostInUSD; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelCostInUSD, value)))
                    {
                        this.Entity.TravelCostInUSD = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCostInUSD);
                }
            }
        }

        public DateTime? TravelCreatedOn
        {
            get { return Entity?.TravelCreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelCreatedOn, value)))
                    {
                        this.Entity.TravelCreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreatedOn);
                }
            }
        }

        public string TravelCreatedBy
        {
            get { return Entity?.TravelCreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelCreatedBy, value)))
                    {
                        this.Entity.TravelCreatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreatedBy);
                }
            }
        }

        /// <summary>
        /// Read by AcceptedOnByString on each get.
        /// </summary>
        public DateTime? TravelAcceptedOn
        {
            get { return Entity?.TravelAcceptedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelAcceptedOn, value)))
                    {
                        this.Entity.TravelAcceptedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelAcceptedOn);
                }
            }
        }

        public string TravelAcceptedBy
        {
            get { return Entity?.TravelAcceptedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelAcceptedBy, value)))
                    {
                        this.Entity.TravelAcceptedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelAcceptedBy);
                }
            }
        }

        public string TravelPIC
        {
            get { return Entity?.TravelPIC; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(this.Entity.TravelPIC, value)))
                    {
                        this.Entity.TravelPIC = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelPIC);
                }
            }
        }

        private bool _canDragRow = true;
        #endregion
        #region Constructors

        /// <summary>
        /// Wraps an existing entity, and passes false as the third base argument. The constructor
        /// below passes true for its new entity.
        /// </summary>
        public LineupCrewDetailViewModel(LineupCrewDetail entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, because every derived value
            // in OnInitialised reads through Entity.
            this.OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty LineupCrewDetail, so every pass-through property begins at its
        /// default.
        /// </summary>
        public LineupCrewDetailViewModel(LineupCrewDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wrapping a fresh LineupCrewDetail, initialisation sees only defaults. Status texts and
        /// contract status stay null, both locks are hidden because IsUserTPA is false,
        /// IsAllPolicySigned is true because 0 equals 0, and both legs show cancelled because a
        /// null provider is not 30.
        /// </summary>
        public LineupCrewDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
           : base(new LineupCrewDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no messenger registration, validation or derived display fields
        /// are set up.
        /// </summary>
        public LineupCrewDetailViewModel() { }

        /// <summary>
        /// Registers for contract-detail refreshes under a string token. Cleanup must unregister
        /// with the same token and handler.
        /// </summary>
        void OnInitialised()
        {
            // Registration happens before the derived fields are built. A message that later
            // matches this row changes only CrewContractDetailId, not the other derived values.
            Messenger.Default.Register<CrewContractDetailMain>(this, "LineupCrewContractDetailsRefeshToken", this.OnLineUpCrewContractDetailsUpdated);

            // Keeps the reliever id as loaded, before any later edits to RelieverId.
            this._relieverIdForNanStatus = RelieverId;
            // Needs PlanningStatusId already loaded, because it only maps the stored id to display
            // text.
            SetStatusShortCode();

            // Blank parts are dropped before joining, and the comma has no space. Last "A" and
            // first "B" give "A,B", and a single part gives it alone with no comma.
            CrewFullName = string.Join(",", new List<string>() { CrewLastName, CrewFirstName }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
            // The off-signer reliever name follows the same rule, surname first.
            OffsignerRelieverFullName = string.Join(",", new List<string>() { OffsignerRelieverSurname, OffsignerRelieverForename }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());

            // Reads only the off-signer reliever planning status id. Its texts stay null when that
            // id matches no branch.
            this.SetOffsignerRelieverStatusShortCode();

            // Mobile details exist only when the crew has a digital presence. The description
            // fields are parsed as the created and updated dates.
            if (Entity != null && Entity.IsCrewDigitalPresent)
            {
                //For CrewMobileIconBackgroundColor
                CrewMobileDetails = new CrewMobileDetailViewModel(NavigationContext, false)
                {
                    UserEmail = Entity.CrewDigitalIdentifier,
                    CreatedOn = Convert.ToDateTime(Entity.CrewDigitalDescription),
                    UpdatedOn = Convert.ToDateTime(Entity.CrewDigitalLongDescription)
                };
            }

            // Runs after CrewMobileDetails is set, because the icon colour depends on whether the
            // details exist.
            SetCrewMobileIconColor();

            // The contract status is turned into a Lookup only when an id is present. Otherwise
            // CrewContractStatus keeps its earlier value.
            if (!string.IsNullOrEmpty(CrewContractStatusId))
            {
                // Maps the stored key back to the enum so that the identifier and description come
                // from the enum helpers, not from the raw string.
                CrewContractStatus ccs = (CrewContractStatus)Enum.Parse(typeof(CrewContractStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(CrewContractStatus), CrewContractStatusId));

                // The parse before this throws when the helper's result is not a
                // CrewContractStatus member name, which stops construction. Otherwise identifier
                // and description come from the same enum value, so they always agree.
                CrewContractStatus = new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = EnumsHelper.GetKeyValue(ccs),
                    Description = EnumsHelper.GetDescription(ccs)
                };
            }
            // Adds only the not-blank rules. ResetAndAddValidationForConfigureSlotLOC later swaps
            // these for rules that also check date order.
            CreateValidation();
            // Reads IsUserTPA, CrewId, RelieverId and the two crew TPA flags once. Later edits to
            // those fields leave the icons as set here.
            SetLockVisiblility();
            // Runs once, so later changes to the office fields or the employment flag do not move
            // Office.
            SetOffice();
            // True when every policy is agreed, and also when both counts are 0.
            IsAllPolicySigned = AgreedPolicyCount.Equals(TotalPolicyCount);
            // Runs last because it reads the provider, status and flight fields loaded above.
            SetTravelFlagsToShowStatus();
        }

        /// <summary>
        /// A sign-on change also re-raises CrewDueRelief, because each date's validation depends on
        /// the other.
        /// </summary>
        void OnCrewSignOnChanged()
        {
            // Handlers run before the re-raise, so anything they change is in place when bindings
            // on CrewDueRelief refresh.
            RaiseExternalChanges();
            RaisePropertyChanged(() => CrewDueRelief);
        }

        /// <summary>
        /// The mirror of the sign-on case: a due-relief change re-raises CrewSignOn so its ordering
        /// check is run again.
        /// </summary>
        void OnCrewDueReliefChanged()
        {
            RaiseExternalChanges();
            RaisePropertyChanged(() => CrewSignOn);
        }
        #endregion
        #region Public Events
        public event Action<LineupCrewDetailViewModel, bool> IsCrewLineupAttachmentPopupOpenChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// Computed on every read. Last name "AB" with first name "CD" gives "C", last name "A"
        /// with first name "CD" gives "CD", and last name "AB" with a blank first name gives an
        /// empty string.
        /// </summary>
        public string CrewFirstNameByLastName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.CrewLastName) && this.CrewLastName.Length >= 2)
                {
                    // A usable last name of two or more characters shrinks the first name to its
                    // initial. A missing first name then becomes an empty string.
                    return string.IsNullOrWhiteSpace(this.CrewFirstName) ? string.Empty : this.CrewFirstName.Substring(0, 1);
                }

                // With a blank or one-character last name, the full first name is returned as is,
                // which may be null.
                return this.CrewFirstName;
            }
        }

        /// <summary>
        /// Part of IDragData. Last name "A" and first name "B" give "A, B", and a null last name
        /// gives ", B".
        /// </summary>
        public string DragTitle
        {
            // Reads the entity directly rather than through the null-safe properties, so it needs
            // a non-null entity. A missing part leaves an empty slot around ", ".
            get { return base.Entity.CrewLastName + ", " + base.Entity.CrewFirstName; }
        }

        /// <summary>
        /// Uses DateTime.Today, so the value moves at midnight without any notification being
        /// raised.
        /// </summary>
        public int DaysLeft
        {
            get
            {
                // Counts whole calendar days only, ignoring time of day. Due relief two days ago
                // gives -2, today gives 0. A missing due relief date also gives 0, so it shows as
                // not overdue.
                return this.CrewDueRelief.HasValue ? (this.CrewDueRelief.Value.Date - DateTime.Today.Date).Days : 0;
            }
        }

        public KPI DaysForegroundColor
        {
            get
            {
                // Only a negative day count is overdue. Zero, whether due today or unknown, shows
                // as current.
                return this.DaysLeft < 0 ? KPI.Overdue : KPI.Current;
            }
        }

        public bool IsPMOSDocExpiredOrMissing
        {
            get
            {
                // A missing PMOS start date counts as expired or missing. A start date with no end
                // date is treated as ending tomorrow, so it is never expired. Example: end date
                // yesterday gives true, end date today gives false.
                var isExpiredOrMissing = this.PmosDate.HasValue ? (this.PmosEndDate ?? DateTime.Now.AddDays(1)).Date < DateTime.Now.Date : true;
                return isExpiredOrMissing;
            }
        }

        public string OnboardTravelTimeFormatted
        {
            // Hours come from TotalHours, truncated, so legs over a day are not wrapped. The "0#"
            // format pads to two digits, so 26h 5m shows as "26:05". The result is null when no
            // time is known.
            get { return OnboardTravelTime.HasValue ? $"{((int)OnboardTravelTime.Value.TotalHours).ToString("0#")}:{OnboardTravelTime.Value.Minutes.ToString("0#")}" : null; }
        }

        public string RelieverTravelTimeFormatted
        {
            // Same format as the onboard leg: 1h 30m shows as "01:30", and 100h 0m shows as
            // "100:00".
            get { return RelieverTravelTime.HasValue ? $"{((int)RelieverTravelTime.Value.TotalHours).ToString("0#")}:{RelieverTravelTime.Value.Minutes.ToString("0#")}" : null; }
        }

        public string AcceptedOnByString
        {
            // With no accepted date this prints the default DateTime as its date, and an empty
            // name when TravelAcceptedBy is null.
            get { return $"Accepted on {TravelAcceptedOn.GetValueOrDefault().ToString("dd MMM yyyy")} by {TravelAcceptedBy}"; }
        }

        public bool IsOffsignerRelieverDetailsVisible
        {
            // Off-signer reliever details show only when no berth is planned, meaning the count is
            // null or 0.
            get { return !BerthPlannedCount.HasValue || BerthPlannedCount.Value == 0; }
        }
        #endregion

        #region Public Commands
        /// <summary>
        /// Backing field for the lazily built command. The same instance is returned until Cleanup
        /// nulls the field, and the next read after that builds a new one.
        /// </summary>
        RelayCommand<bool> _showCrewTasksCommand;
        /// <summary>
        /// The bool parameter comes from the command binding. It chooses between a crew-list search
        /// and one limited to this row's service.
        /// </summary>
        public RelayCommand<bool> ShowCrewTasksCommand
        {
            get
            {
                return _showCrewTasksCommand ??
                    (_showCrewTasksCommand = new RelayCommand<bool>(this.GetCrewTasksList, CanShowCrewTasksList));

            }
        }

        /// <summary>
        /// No CanExecute delegate is given, so this command is always enabled.
        /// </summary>
        RelayCommand _createWagesContractCommand;
        public RelayCommand CreateWagesContractCommand
        {
            get
            {
                return _createWagesContractCommand ??
                    (_createWagesContractCommand = new RelayCommand(this.CreateWagesContract));
            }
        }

        /// <summary>
        /// Always enabled too. The handler itself returns without navigating when NavigationContext
        /// is null.
        /// </summary>
        RelayCommand _navigateToPolicyAssigmentTabCommand;
        public RelayCommand NavigateToPolicyAssigmentTabCommand
        {
            get
            {
                return _navigateToPolicyAssigmentTabCommand ??
                    (_navigateToPolicyAssigmentTabCommand = new RelayCommand(this.NavigateToPolicyAssigmentTab));
            }
        }

        /// <summary>
        /// CanExecute follows CrewLineupDocCount, so null and 0 both disable it.
        /// </summary>
        RelayCommand _showLineupAttachmentCommand;
        public RelayCommand ShowLineupAttachmentCommand
        {
            get
            {
                return _showLineupAttachmentCommand ??
                  (_showLineupAttachmentCommand = new RelayCommand(this.ShowLineupAttachment, this.CanShowLineupAttachment));

            }
        }

        /// <summary>
        /// The field name differs from the property it backs. Cleanup nulls this field to release
        /// ShowApproverDetailsCommand.
        /// </summary>
        RelayCommand _showTorvalixApproverDetailsCommand;
        public RelayCommand ShowApproverDetailsCommand
        {
            get
            {
                return _showTorvalixApproverDetailsCommand ??
                    (_showTorvalixApproverDetailsCommand = new RelayCommand(this.ShowApproverDetails, this.CanShowApproverDetails));
            }
        }

        /// <summary>
        /// Enabled only while RelieverTravelStatusId has a value.
        /// </summary>
        RelayCommand _showRelieverTravelStatusCommand;
        public RelayCommand ShowRelieverTravelStatusCommand
        {
            get
            {
                return _showRelieverTravelStatusCommand ??
                    (_showRelieverTravelStatusCommand = new RelayCommand(this.ShowRelieverTravelStatus, this.CanShowRelieverTravelStatusCmd));
            }
        }

        /// <summary>
        /// Enabled only while OnboardTravelStatusId has a value.
        /// </summary>
        RelayCommand _showOnboardTravelStatusCommand;
        public RelayCommand ShowOnboardTravelStatusCommand
        {
            get
            {
                return _showOnboardTravelStatusCommand ??
                    (_showOnboardTravelStatusCommand = new RelayCommand(this.ShowOnboardTravelStatus, this.CanShowOnboardTravelStatusCmd));
            }
        }

        /// <summary>
        /// Always enabled. The handler reads NavigationContext.ID, so it needs a context.
        /// </summary>
        RelayCommand _navigateToLineupTabCommand;
        public RelayCommand NavigateToLineupTabCommand
        {
            get
            {
                return _navigateToLineupTabCommand ?? (_navigateToLineupTabCommand = new RelayCommand(this.NavigateToLineupTab));
            }
        }

        /// <summary>
        /// The string parameter is passed on as the SvlId of the planning request.
        /// </summary>
        RelayCommand<string> _showOffsignerRelieverannedRecordsCommand;
        public RelayCommand<string> ShowOffsignerRelieverannedRecordsCommand
        {
            get
            {
                return _showOffsignerRelieverannedRecordsCommand ??
                    (_showOffsignerRelieverannedRecordsCommand = new RelayCommand<string>(this.ShowOffsignerRelieverannedRecords));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Chains to the other constructor, so OnInitialised has already run before the callbacks
        /// and cost texts are set here.
        /// </summary>
        public LineupCrewDetailViewModel(LineupCrewDetail entity, vFs.INavigationContext navigationContext, Action onIsCrewSelectedChanged, Action<LineupCrewDetailViewModel> onLineupAttachmentDeleted, bool isOnSigner = false)
            : this(entity, navigationContext)
        {

            // The group currency from global settings is used when it is set, with "USD" as the
            // fallback. Cost messages and formatted targets are labelled with this currency.
            string defaultConversionCurrency = this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency) ? this.VMService.ModuleService.GlobalSettings.GroupCurrency :"USD";

            // Stored only after OnInitialised has run through the chained constructor.
            this._onIsCrewSelectedChanged = onIsCrewSelectedChanged;
            this._onLineupAttachmentDeleted = onLineupAttachmentDeleted;
            // Set through the property, so a value that differs from the entity goes through the
            // same dirty-marking call as any edit. It must be set before the cost checks, which
            // read it to choose the leg.
            IsOnsigner = isOnSigner;

            // An on-signer is checked against the reliever's travel cost. When that cost is
            // already in the group currency it is compared directly with the target. Example:
            // target 500, cost 620 in the group currency sets the message.
            if (IsOnsigner && OnSignerTargetCost != null && !string.IsNullOrWhiteSpace(RelieverTravelCostCurrency) && !string.IsNullOrWhiteSpace(defaultConversionCurrency) && defaultConversionCurrency == RelieverTravelCostCurrency && RelieverTravelCost > OnSignerTargetCost)
            {
                // The raw decimal is printed without N2 formatting, so 620.5 shows as "620.5".
                ActualCostExceedsTargetCostMessage = "The Actual Cost of " + RelieverTravelCost.Value.ToString() + " " + defaultConversionCurrency + " exceeds the target cost.";
            }
            else if (IsOnsigner && OnSignerTargetCost != null && !string.IsNullOrWhiteSpace(RelieverTravelCostCurrency) && TravelCostInUSD != null && !string.IsNullOrWhiteSpace(defaultConversionCurrency) && RelieverTravelCostCurrency != defaultConversionCurrency && TravelCostInUSD > OnSignerTargetCost)
            {
                // Converted case. With the reliever cost in "EUR", group currency "USD",
                // TravelCostInUSD 700 and a target of 600, the message quotes 700 USD. A null
                // TravelCostInUSD skips this branch.
                ActualCostExceedsTargetCostMessage = "The Actual Cost of " + TravelCostInUSD.Value.ToString() + " " + defaultConversionCurrency + " exceeds the target cost.";
            }

            // An off-signer is checked the same way, but against the onboard travel cost and the
            // off-signer target.
            if (!IsOnsigner && OffSignerTargetCost != null && !string.IsNullOrWhiteSpace(OnboardTravelCostCurrency) && !string.IsNullOrWhiteSpace(defaultConversionCurrency) && OnboardTravelCostCurrency == defaultConversionCurrency && OnboardTravelCost > OffSignerTargetCost)
            {
                // Off-signer same-currency case. An onboard cost of 900 against a target of 800,
                // both in the group currency, quotes 900. A null OnboardTravelCost compares false
                // with the target, so no message is set.
                ActualCostExceedsTargetCostMessage = "The Actual Cost of " + OnboardTravelCost.Value.ToString() + " " + defaultConversionCurrency + " exceeds the target cost.";
            }
            else if (!IsOnsigner && OffSignerTargetCost != null && !string.IsNullOrWhiteSpace(OnboardTravelCostCurrency) && TravelCostInUSD != null && !string.IsNullOrWhiteSpace(defaultConversionCurrency) && OnboardTravelCostCurrency != defaultConversionCurrency && TravelCostInUSD > OffSignerTargetCost)
            {
                // Off-signer converted case. When the onboard currency differs from the group
                // currency, TravelCostInUSD is compared and quoted.
                ActualCostExceedsTargetCostMessage = "The Actual Cost of " + TravelCostInUSD.Value.ToString() + " " + defaultConversionCurrency + " exceeds the target cost.";
            }

            // N2 gives two decimals with group separators for the current culture, so 1234.5
            // becomes "USD 1,234.50". With no target the text is an empty string.
            OnSignerTravelTargetCostFormatted = OnSignerTargetCost != null && !string.IsNullOrWhiteSpace(defaultConversionCurrency) ? defaultConversionCurrency + " " + string.Format("{0:N2}", OnSignerTargetCost.Value) : string.Empty;
            // The off-signer target gets the same currency prefix. A target of 800 with group
            // currency "USD" reads "USD 800.00" in a culture that uses a dot.
            OnOfSignerTravelTargetCostFormatted = OffSignerTargetCost != null && !string.IsNullOrWhiteSpace(defaultConversionCurrency) ? defaultConversionCurrency + " " + string.Format("{0:N2}", OffSignerTargetCost.Value) : string.Empty;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Called once, at the end of OnInitialised. Later changes to the provider, status or
        /// flight fields do not re-run it.
        /// </summary>
        private void SetTravelFlagsToShowStatus()
        {
            // On each side exactly one of confirmed, status or cancelled ends up true. Confirmed
            // wins when a flight detail exists, or when provider and status are both 30.
            this.CanShowOnboardTravelConfirmed = this.IsOnboardCrewHasFlightDetail == true || (this.OnboardTravelProvider == 30 && this.OnboardTravelStatusId == 30);
            // Status shows only for provider 30 when it is not yet confirmed. Every other
            // unconfirmed case falls through to cancelled.
            this.CanShowOnboardTravelStatus = !this.CanShowOnboardTravelConfirmed && this.OnboardTravelProvider == 30;
            // Example: provider 30, a status other than 30 and no flight detail give status true
            // and cancelled false. Any other provider without a flight detail gives cancelled
            // true.
            this.CanShowOnboardTravelCancelled = !this.CanShowOnboardTravelConfirmed && !this.CanShowOnboardTravelStatus;

            // The reliever flags follow the same three-way rule from the reliever fields.
            this.CanShowRelieverTravelConfirmed = this.IsRelieverCrewHasFlightDetail == true || (this.RelieverTravelProvider == 30 && this.RelieverTravelStatusId == 30);
            this.CanShowRelieverTravelStatus = !this.CanShowRelieverTravelConfirmed && this.RelieverTravelProvider == 30;
            this.CanShowRelieverTravelCancelled = !this.CanShowRelieverTravelConfirmed && !this.CanShowRelieverTravelStatus;

            // For providers other than 30, the airport texts and duration are built here from the
            // stored dates. For provider 30 they are left for callers of
            // UpdateOnboardTravelDetails.
            if (this.OnboardTravelProvider != 30)
            {
                // Called with nulls. The duration is left for the next step, the description
                // becomes null because both arguments are null, and the codes are built from the
                // stored From and To values.
                this.UpdateOnboardTravelDetails(null, null, null);
                // The duration is the absolute gap, so dates stored in either order give a
                // positive span. Departure 08:00 and arrival 14:30 on the same day gives 6:30.
                // Either date missing gives null.
                this.OnboardTravelTime = this.OnboardTravelDepartureDate.HasValue && this.OnboardTravelArrivalDate.HasValue ? this.OnboardTravelDepartureDate.Value > this.OnboardTravelArrivalDate.Value ? this.OnboardTravelDepartureDate.Value - this.OnboardTravelArrivalDate.Value : this.OnboardTravelArrivalDate.Value - this.OnboardTravelDepartureDate.Value : null;
            }

            // The reliever leg gets the same treatment. With null descriptions, its description
            // then falls back to the codes.
            if (this.RelieverTravelProvider != 30)
            {
                this.UpdateRelieverTravelDetails(null, null, null);
                // The same absolute gap for the reliever leg. Arrival before departure still
                // yields a positive span.
                this.RelieverTravelTime = this.RelieverTravelDepartureDate.HasValue && this.RelieverTravelArrivalDate.HasValue ? this.RelieverTravelDepartureDate.Value > this.RelieverTravelArrivalDate.Value ? this.RelieverTravelDepartureDate.Value - this.RelieverTravelArrivalDate.Value : this.RelieverTravelArrivalDate.Value - this.RelieverTravelDepartureDate.Value : null;
            }
        }

        /// <summary>
        /// travelTime is in minutes, so 390 becomes 6h 30m. A null travelTime leaves the existing
        /// duration untouched.
        /// </summary>
        public void UpdateOnboardTravelDetails(int? travelTime, string fromAirportDesc, string toAirportDesc)
        {
            // A null time leaves OnboardTravelTime as it was, so a caller can update the route
            // texts alone.
            if (travelTime.HasValue)
            {
                this.OnboardTravelTime = TimeSpan.FromMinutes(travelTime.Value);
            }

            // Both descriptions must be non-blank to be joined. "X" and "Y" give "X - Y".
            if (!string.IsNullOrWhiteSpace(fromAirportDesc) && !string.IsNullOrWhiteSpace(toAirportDesc))
            {
                this.OnboardAirportCodesDesc = fromAirportDesc + " - " + toAirportDesc;
            }
            else
            {
                // When only one description is usable, the non-null one wins. An empty string is
                // non-null, so it takes precedence over the other side.
                this.OnboardAirportCodesDesc = fromAirportDesc ?? toAirportDesc;
            }

            // Uses whitespace checks, so From " " with To "B" reaches the fallback, which returns
            // " " because it is not null.
            if (!string.IsNullOrWhiteSpace(this.OnboardTravelFrom) && !string.IsNullOrWhiteSpace(this.OnboardTravelTo))
            {
                this.OnboardAirportCodes = this.OnboardTravelFrom + " - " + this.OnboardTravelTo;
            }
            else
            {
                // Codes are taken from the stored From/To fields, not from the arguments. With
                // only one present it is shown alone.
                this.OnboardAirportCodes = (this.OnboardTravelFrom ?? this.OnboardTravelTo);
            }
        }

        /// <summary>
        /// Same steps as the onboard version, in the same order, plus a final fallback. Null
        /// descriptions with From "A" and To "B" give codes "A - B", and the description then
        /// becomes "A - B" too.
        /// </summary>
        public void UpdateRelieverTravelDetails(int? travelTime, string fromAirportDesc, string toAirportDesc)
        {
            if (travelTime.HasValue)
            {
                this.RelieverTravelTime = TimeSpan.FromMinutes(travelTime.Value);
            }

            if (!string.IsNullOrWhiteSpace(fromAirportDesc) && !string.IsNullOrWhiteSpace(toAirportDesc))
            {
                this.RelieverAirportCodesDesc = fromAirportDesc + " - " + toAirportDesc;
            }
            else
            {
                this.RelieverAirportCodesDesc = fromAirportDesc ?? toAirportDesc;
            }

            // The codes must be built before the fallback below copies them into the description.
            if (!string.IsNullOrWhiteSpace(this.RelieverTravelFrom) && !string.IsNullOrWhiteSpace(this.RelieverTravelTo))
            {
                this.RelieverAirportCodes = this.RelieverTravelFrom + " - " + this.RelieverTravelTo;
            }
            else
            {
                this.RelieverAirportCodes = (this.RelieverTravelFrom ?? this.RelieverTravelTo);
            }

            // Unlike the onboard side, a blank reliever description falls back to the airport
            // codes.
            if (string.IsNullOrWhiteSpace(this.RelieverAirportCodesDesc))
            {
                this.RelieverAirportCodesDesc = this.RelieverAirportCodes;
            }
        }

        /// <summary>
        /// Handler for the off-signer reliever records command. The previous list is cleaned up
        /// before it is replaced.
        /// </summary>
        private async void ShowOffsignerRelieverannedRecords(string berthId)
        {
            // Cleaned before being replaced, since the collection object itself is dropped.
            if (this.CrewPlanningDetailList != null)
            {
                this.CrewPlanningDetailList.Cleanup();
            }

            // An empty collection goes in first, so bindings show an empty list with a busy flag
            // while the fetch runs.
            this.CrewPlanningDetailList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(NavigationContext);

            // Starts as an empty list, so a cancelled fetch is handled the same way as one with no
            // data.
            List<CrewPlanningPreview> data = new List<CrewPlanningPreview>();

            // Releases the current token before creating a new one, so each fetch runs under a
            // fresh token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            // The busy flag is set on the new, temporary collection. That collection is replaced
            // on success, so the flag is removed in finally before the swap.
            this.CrewPlanningDetailList.AddIsBusy();

            try
            {
                // The berth id from the command parameter becomes SvlId, and both fetch flags are
                // set to true.
                data = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewPlanningShortDetails(
                    new GetCrewPlanningShortDetailsRequest() { SvlId = berthId, FetchMinimumDatedRecordsOnly = true, FetchTBASlots = true }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.CrewPlanningDetailList.RemoveIsBusy();
            }

            // Non-empty results replace the temporary collection with one holding a view-model per
            // record.
            if (data != null && data.Any())
            {
                // A new collection is built from the results instead of adding to the existing
                // one.
                this.CrewPlanningDetailList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(data.Select(x => new CrewPlanningPreviewViewModel(x, this.NavigationContext)).ToList());
            }
            else
            {
                // Empty or cancelled results keep the temporary collection but clear it.
                this.CrewPlanningDetailList.Clear();
            }  
        }

        /// <summary>
        /// The messenger calls this for every message sent with the registration token, so each
        /// registered row receives every update and filters it here. string.Equals is ordinal and
        /// case-sensitive, so ids that differ only in case do not match.
        /// </summary>
        private void OnLineUpCrewContractDetailsUpdated(CrewContractDetailMain crewContractDetails)
        {
            // Applies the update only when both the service id and the crew id match this row
            // exactly. A blank id on either side never matches, so other rows ignore the message.
            if (crewContractDetails != null && !string.IsNullOrWhiteSpace(crewContractDetails.ServiceId)
                                && !string.IsNullOrWhiteSpace(this.CrewServiceId)
                                && string.Equals(this.CrewServiceId, crewContractDetails.ServiceId) &&
                                !string.IsNullOrWhiteSpace(crewContractDetails.CrewId) &&
                                !string.IsNullOrWhiteSpace(this.CrewId) &&
                                string.Equals(this.CrewId, crewContractDetails.CrewId))
            {
                // Goes through the setter, so a differing id marks the row dirty.
                this.CrewContractDetailId = crewContractDetails.ContractDetailId;
                RaisePropertyChanged(() => CrewContractDetailId);
            }
        }

        /// <summary>
        /// Replaces all existing rules with ones that also check date order. Equal start and end
        /// dates pass both checks.
        /// </summary>
        public void ResetAndAddValidationForConfigureSlotLOC()
        {
            // Removes the blank-only rules that CreateValidation added in OnInitialised, so the
            // rules below become the only ones.
            this.ResetValidation();
            // Example: a sign-on on the 10th with relief on the 5th fails with the start-date
            // message. A missing relief date skips the order check for the start date.
            this.AddPropertyValidation(() => CrewSignOn, () =>
            {
                if (!this.CrewSignOn.HasValue)
                {
                    // Reached only when the start date is missing. The ordering check runs only
                    // when both dates exist.
                    return "Slot start date cannot be blank";
                }

                else if (this.CrewDueRelief.HasValue && this.CrewSignOn > this.CrewDueRelief)
                {
                    return "Slot start date cannot be greater than or equal to Slot end date.";
                }

                return null;
            });
            // Mirror rule for the end date, so an inverted pair reports an error on both
            // properties.
            this.AddPropertyValidation(() => CrewDueRelief, () =>
            {
                if (!this.CrewDueRelief.HasValue)
                {
                    return "Slot end date cannot be blank";
                }

                else if (this.CrewSignOn.HasValue && this.CrewDueRelief < this.CrewSignOn)
                {
                    return "Slot end date cannot be less than or equal to Slot start date.";
                }

                return null;
            });
        }

        private bool CanShowCrewTasksList(bool isCalledFromCrewList)
        {
            // The tasks command is enabled only when the row has tasks, whatever the caller flag.
            return this.TotalTaskCount != 0;
        }
        #endregion


        #region SetFieldMcqi
        /// <summary>
        /// Each branch compares the id with a key from EnumsHelper, and the first match wins.
        /// </summary>
        private void SetOffsignerRelieverStatusShortCode()
        {
            // No change is made when the id is null or matches none of the branches, so earlier
            // text stays.
            if (OffsignerRelieverPlanningStatusId != null)
            {
                // For a CrewPlanningStatus match, the short code is the enum's description text
                // and the description is the member name, for example "Confirmed" for the
                // Confirmed branch.
                if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Unmasked))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Unmasked);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.Unmasked.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Confirmed))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Confirmed);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.Confirmed.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NAN))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NAN);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.NAN.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Tentative))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Tentative);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.Tentative.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Planned);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OffSignerPlanned))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OffSignerPlanned);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.OffSignerPlanned.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TBARANominated))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TBARANominated);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.TBARANominated.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TBARASwapped))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TBARASwapped);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.TBARASwapped.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OffsignerRelieverHeldForTQ))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OffsignerRelieverHeldForTQ);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.OffsignerRelieverHeldForTQ.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OffsignerRelieverHeldForOSLOC))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OffsignerRelieverHeldForOSLOC);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.OffsignerRelieverHeldForOSLOC.ToString();
                }
                else if (this.OffsignerRelieverPlanningStatusId.Equals(EnumsHelper.GetKeyValue(CrewStatus.Active)))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.Active);
                    OffsignerRelieverPlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Active);
                }
                else if (this.OffsignerRelieverPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.MasterConfirmed))
                {
                    OffsignerRelieverPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.MasterConfirmed);
                    OffsignerRelieverPlanningStatusDescription = CrewPlanningStatus.MasterConfirmed.ToString();
                }
                else if (OffsignerRelieverPlanningStatusId.Equals(EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.ToBePublished)))
                {
                    OffsignerRelieverPlanningStatusShortCode = "O";
                    OffsignerRelieverPlanningStatusDescription = "Optimised";
                }
            }
        }

        /// <summary>
        /// Public so that callers can refresh the display text after changing PlanningStatusId.
        /// Branch order and mapping match SetOffsignerRelieverStatusShortCode.
        /// </summary>
        public void SetStatusShortCode()
        {
            // Example: an id equal to the Planned key sets the short code to Planned's description
            // text and the description to "Planned".
            if (PlanningStatusId != null)
            {
                if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Unmasked))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Unmasked);
                    this.PlanningStatusDescription = CrewPlanningStatus.Unmasked.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Confirmed))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Confirmed);
                    this.PlanningStatusDescription = CrewPlanningStatus.Confirmed.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NAN))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NAN);
                    this.PlanningStatusDescription = CrewPlanningStatus.NAN.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Tentative))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Tentative);
                    this.PlanningStatusDescription = CrewPlanningStatus.Tentative.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Planned);
                    this.PlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OffSignerPlanned))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OffSignerPlanned);
                    this.PlanningStatusDescription = CrewPlanningStatus.OffSignerPlanned.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TBARANominated))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TBARANominated);
                    this.PlanningStatusDescription = CrewPlanningStatus.TBARANominated.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TBARASwapped))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TBARASwapped);
                    this.PlanningStatusDescription = CrewPlanningStatus.TBARASwapped.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OffsignerRelieverHeldForTQ))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OffsignerRelieverHeldForTQ);
                    this.PlanningStatusDescription = CrewPlanningStatus.OffsignerRelieverHeldForTQ.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OffsignerRelieverHeldForOSLOC))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OffsignerRelieverHeldForOSLOC);
                    this.PlanningStatusDescription = CrewPlanningStatus.OffsignerRelieverHeldForOSLOC.ToString();
                }
                else if (this.PlanningStatusId.Equals(EnumsHelper.GetKeyValue(CrewStatus.Active)))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.Active);
                    this.PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Active);
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.MasterConfirmed))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.MasterConfirmed);
                    this.PlanningStatusDescription = CrewPlanningStatus.MasterConfirmed.ToString();
                }
                else if (this.PlanningStatusId.Equals(EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.ToBePublished)))
                {
                    this.PlanningStatusShortCode = "O";
                    this.PlanningStatusDescription = "Optimised";
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds a search for open tasks, fetches them under a fresh token and swaps CrewTasksList
        /// for view-models of the result.
        /// </summary>
        private async void GetCrewTasksList(bool isCalledFromCrewList)
        {
            TaskSearchRequest taskSearchRequest = new TaskSearchRequest();

            List<int> taskStatusList = new List<int>();
            // Only tasks not started or in progress are requested.
            taskStatusList.Add(Convert.ToInt32(EnumsHelper.GetKeyValue(UserTaskStatus.NotStarted)));
            taskStatusList.Add(Convert.ToInt32(EnumsHelper.GetKeyValue(UserTaskStatus.InProgress)));

            taskSearchRequest.UserTaskStatusList = taskStatusList;

            // Called from the crew list, the search has no SetId filter. Otherwise it is limited
            // to this row's service.
            if (!isCalledFromCrewList)
            {
                taskSearchRequest.SetId = this.CrewServiceId;
            }
            // Set in both caller modes, so only the SetId filter differs between them.
            taskSearchRequest.FetchAllTaskDue = true;
            List<UserTaskDetails> data = new List<UserTaskDetails>();
            this.ReleaseCurrentCancelationToken();
            // The token is kept so that the empty-result branch can tell a cancellation apart from
            // no data.
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {

                // The token read here is the one just created above.
                data = await this.VMService.DataService.CrewingDataserviceAPI.SearchUserTaskDetails(taskSearchRequest, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            // A cancelled result leaves the previous CrewTasksList in place; an empty result clears it.
            if (data != null && data.Any())
            {
                // Each task gets its own view-model, and the old list is replaced rather than
                // merged.
                this.CrewTasksList = data.Select(x => new UserTaskDetailsViewModel(x, this.NavigationContext, false)).ToList();
            }
            else if (!cancelToken.IsCancellationRequested)
            {
                // Only a fetch that finished uncancelled with no tasks resets the list to empty.
                this.CrewTasksList = new List<UserTaskDetailsViewModel>();
            }
        }

        /// <summary>
        /// The null check keeps a row with no handler quiet. The handler runs synchronously, inside
        /// the date setter that triggered it.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }
        /// <summary>
        /// Adds one rule per slot date. A null CrewSignOn yields "Slot start date cannot be blank",
        /// and any value yields an empty string.
        /// </summary>
        private void CreateValidation()
        {
            // An empty string means valid here, while the rules in
            // ResetAndAddValidationForConfigureSlotLOC return null for valid.
            this.AddPropertyValidation(() => CrewSignOn, () => this.CrewSignOn.HasValue ? (string.Empty) : "Slot start date cannot be blank");
            this.AddPropertyValidation(() => CrewDueRelief, () => this.CrewDueRelief.HasValue ? (string.Empty) : "Slot end date cannot be blank.");
        }

        private void SetLockVisiblility()
        {
            // Lock icons start visible. For a non-TPA user both are hidden. For a TPA user a lock
            // stays visible only for a present crew member who is not TPA.
            if (this.IsUserTPA)
            {
                //Onboard Crew
                if (string.IsNullOrWhiteSpace(this.CrewId))
                {
                    this.IsCrewOnboardLockVisible = false;
                }
                else
                {
                    if (this.IsOnboardCrewTPA)
                    {
                        this.IsCrewOnboardLockVisible = false;
                    }
                }
                //Reliever crew
                if (string.IsNullOrWhiteSpace(this.RelieverId))
                {
                    this.IsCrewRelieverLockVisible = false;
                }
                else
                {
                    if (this.IsRelieverTPA)
                    {
                        this.IsCrewRelieverLockVisible = false;
                    }
                }
            }
            else
            {
                //Reliever crew
                this.IsCrewRelieverLockVisible = false;
                //Onboard Crew
                this.IsCrewOnboardLockVisible = false;
            }
        }

        /// <summary>
        /// Builds a planned-service detail from this row's fields and hands it to the wages dialog.
        /// Nothing is stored on the row here.
        /// </summary>
        private void CreateWagesContract()
        {
            CrewServicePlannedDetailViewModel crewServiceDetail = new CrewServicePlannedDetailViewModel(new EvraTo.Contracts.Custom.Crew.CrewServicePlannedDetail()
            {
                VesselId = this.VesselId,
                CrewId = this.CrewId,
                ServiceId = this.CrewServiceId,
                CrewContractId = this.CrewContractDetailId,
                StartDate = this.CrewSignOn,
                ContractLength = this.ContractDays.HasValue ? this.ContractDays.Value : 0,
                ContractLengthUnit = this.ContractLengthUnits,
                IsPermanentContract = this.IsOnBoardPermanentContract
            }, this.NavigationContext);

            // The dialog receives the new view-model and this row's context.
            this.VMService.ModuleNavigationService.Crew.NavigateCrewContractWagesDialogView(this.NavigationContext, crewServiceDetail);
        }

        private void SetOffice()
        {
            // TPA employment type shows the TPA office, otherwise the SFC office.
            this.Office = this.IsCrewEmpTypeTPA ? this.TPAOffice : this.SfcOffice;
        }

        /// <summary>
        /// SelectPolicyAssignmentTab is true in every call, and the crew id is passed both in the
        /// dictionary and as its own argument.
        /// </summary>
        private void NavigateToPolicyAssigmentTab()
        {
            var stateDictionary = new Dictionary<string, Object>
            {
                {"CrewId", this.CrewId},
                {"CrewForeName", this.CrewFirstName},
                {"CrewLastName", this.CrewLastName},
                {"SelectPolicyAssignmentTab", true}
            };

            // Navigation needs a context. Without one the command does nothing.
            if (this.NavigationContext != null)
            {
                this.VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(stateDictionary, this.CrewId, this.NavigationContext);
            }
        }

        private bool CanShowLineupAttachment()
        {
            // A null document count disables the command, the same as 0.
            return (this.CrewLineupDocCount.GetValueOrDefault() != 0);
        }

        /// <summary>
        /// Starts the attachment fetch without waiting for it, so the command returns at once and
        /// RefreshLineupItem can reuse it after a deletion.
        /// </summary>
        private void ShowLineupAttachment()
        {
            this.ReleaseCurrentCancelationToken();
            // Fire-and-forget: errors other than cancellation surface only on the returned task,
            // which is not awaited.
            var t = this.FetchLineupAttachmentsAsync(this.CreateCurrentCancelationToken());
        }

        /// <summary>
        /// Fetches the documents for this crew, service and lineup, and builds view-models for
        /// them. The row's own busy flag is raised during the request and always lowered in
        /// finally.
        /// </summary>
        private async Task FetchLineupAttachmentsAsync(CancellationToken token)
        {
            // The previous list is cleared first, so the popup never shows documents from an
            // earlier fetch.
            this.CrewCloudDocumentForLineupDetails = null;

            List<CrewCloudDocumentForLineupDetail> response = null;

            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewCloudDocumentDetailForLineup(
                    new EvraTo.Framework.Common.Model.Crew.GetCrewCloudDocumentDetailForLineupRequest() { CrewId = this.CrewId, ServiceId = this.CrewServiceId, LineupId = this.LineupId }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Empty or cancelled results leave the list null, since it was cleared at the start.
            // Three documents get SrNum 1, 2 and 3.
            if (response != null && response.Any())
            {
                // Each document gets a callback into this row, so it can refresh the row after
                // changes.
                this.CrewCloudDocumentForLineupDetails = response.Select(x => new CrewCloudDocumentForLineupDetailViewModel(x, this.NavigationContext, () => this.RefreshLineupItem())).ToList();

                //to show sr num in cloud document grid popup
                int count = 0;
                // Serial numbers are 1-based and follow the response order.
                this.CrewCloudDocumentForLineupDetails.ForEach(x => x.SrNum = ++count);
            }
        }

        /// <summary>
        /// After a lineup document is deleted the row counts one document less and the document
        /// list is loaded again.
        /// </summary>
        private void RefreshLineupItem()
        {
            // The guard stops the count at 0. A count of 1 becomes 0, while null or 0 is left
            // alone.
            if (this.Entity != null && this.CrewLineupDocCount.GetValueOrDefault() > 0)
            {
                // Writes the entity directly rather than through the setter, so no dirty marking
                // happens. The notification is raised by hand instead.
                this.Entity.CrewLineupDocCount = this.CrewLineupDocCount - 1;
                RaisePropertyChanged(() => CrewLineupDocCount);
            }

            // Reloads the list even when the count was not lowered.
            ShowLineupAttachment();
        }

        private bool CanShowApproverDetails()
        {
            // Approver details are available only for the planned, ready-for-approval, submitted
            // and ready-for-approval-later TORVALIX statuses.
            return !string.IsNullOrWhiteSpace(this.TORVALIXStatusId) && (this.TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Planned) || this.TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.ReadyForApproval) || this.TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Submitted) || this.TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.ReadyForApprovalLater));
        }

        /// <summary>
        /// Clears the old approvers, fetches the applicable ones for this vessel and job under a
        /// fresh token, and keeps only those with a JjpId.
        /// </summary>
        private async void ShowApproverDetails()
        {
            if (this.TorvalixJobApprovers != null && this.TorvalixJobApprovers.Any())
            {
                // Old approver view-models are cleaned up before the list is dropped.
                this.TorvalixJobApprovers.ForEach(x => x.Cleanup());
            }

            // Set to null even when the list was already empty, so nothing is shown while the
            // fetch runs.
            this.TorvalixJobApprovers = null;

            List<TorvalixJobApproverDetails> response = null;

            this.ReleaseCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                // The new token is created inside the try, as an argument of the request.
                response = await this.VMService.DataService.CrewingDataserviceAPI.GetTorvalixApplicableApproversDetails(
                    this.VesselId, this.JsaJobDetailId, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Entries without a JjpId are skipped. If none have one, the list stays null.
            if (response != null && response.Any(x => !string.IsNullOrWhiteSpace(x.JjpId)))
            {
                this.TorvalixJobApprovers = response.Where(x => !string.IsNullOrWhiteSpace(x.JjpId)).Select(x => new TorvalixJobApproverDetailsViewModel(x, this.NavigationContext)).ToList();
            }
        }

        private bool CanShowOnboardTravelStatusCmd()
        {
            // The status command needs a known status id, because a null id has nothing to show.
            return this.OnboardTravelStatusId != null;
        }

        private bool CanShowRelieverTravelStatusCmd()
        {
            return this.RelieverTravelStatusId != null;
        }

        /// <summary>
        /// Tells the user the status of the onboard crew member's travel booking.
        /// </summary>
        private void ShowOnboardTravelStatus()
        {
            this.VMService.DialogService.AlertOnUI(MessageType.Info, this.OnboardTravelStatusDesc);
        }

        /// <summary>
        /// Tells the user the status of the reliever's travel booking.
        /// </summary>
        private void ShowRelieverTravelStatus()
        {
            this.VMService.DialogService.AlertOnUI(MessageType.Info, this.RelieverTravelStatusDesc);
        }

        /// <summary>
        /// The mobile icon is green for a crew member with mobile details and blue otherwise.
        /// </summary>
        private void SetCrewMobileIconColor()
        {
            this.CrewMobileDetailsIconForegroundColor = this.CrewMobileDetails != null ? KPI.Green : KPI.Blue;
        }

        private void NavigateToLineupTab()
        {
            // Builds a lineup-type list item for this vessel and lineup. The message is routed by
            // the "Lineup Navigation" token and this context's ID.
            CrewListDetailViewModel viewModel = new CrewListDetailViewModel(new CrewListDetail() { VesselId = this.VesselId, VesselName = this.VesselName, LineupId = this.LineupId }, this.NavigationContext) { CrewTravelType = TravelType.Lineup };

            // Sent through the default messenger, so any recipient registered for this message
            // type and token receives it.
            Messenger.Default.Send(new SelectionMessage<CrewListDetailViewModel>(viewModel, this.NavigationContext.ID), "Lineup Navigation");
        }

        /// <summary>
        /// Drops commands, callbacks and child view-models so this row holds no references to views
        /// or parents after it is closed.
        /// </summary>
        public override void Cleanup()
        {
            // Nulling the command fields releases their delegates, which point back at this row.
            // Reading a command property afterwards would build a new command.
            this._showTorvalixApproverDetailsCommand = null;
            this._showLineupAttachmentCommand = null;
            this._showOnboardTravelStatusCommand = null;
            this._showRelieverTravelStatusCommand = null;

            // Each approver view-model is cleaned up before the list is dropped.
            if (this.TorvalixJobApprovers != null)
            {
                this.TorvalixJobApprovers.ForEach(x => x.Cleanup());
                this.TorvalixJobApprovers = null;
            }

            // Cleared through the field, so no notification fires while the row is closing.
            if (_crewTasksList != null)
            {
                _crewTasksList.Clear();
                _crewTasksList = null;
            }

            // Mobile details are cleaned up before the reference is released.
            if (this.CrewMobileDetails != null)
            {
                this.CrewMobileDetails.Cleanup();
                this.CrewMobileDetails = null;
            }

            if (this.IsCrewLineupAttachmentPopupOpenChanged != null)
            {
                // Removes every subscriber one by one before nulling, so no handler keeps this row
                // alive.
                foreach (var l in this.IsCrewLineupAttachmentPopupOpenChanged.GetInvocationList())
                {
                    this.IsCrewLineupAttachmentPopupOpenChanged -= (Action<LineupCrewDetailViewModel, bool>)l;
                }

                this.IsCrewLineupAttachmentPopupOpenChanged = null;
            }

            // CrewTravelType is an auto-property, so this reset raises no notification.
            this.CrewTravelType = null;

            this._showCrewTasksCommand = null;
            this._navigateToPolicyAssigmentTabCommand = null;
            this._showOffsignerRelieverannedRecordsCommand = null;
            // Removes the ExternalChanges handler, so the date setters can no longer reach the
            // owner.
            this.ExternalChanges = null;
            this._onIsCrewSelectedChanged = null;
            this._onLineupAttachmentDeleted = null;
            this._createWagesContractCommand = null;
            this._navigateToLineupTabCommand = null;
            
            // Same order for the planning records: clean up first, then set to null.
            if (this.CrewPlanningDetailList != null)
            {
                this.CrewPlanningDetailList.Cleanup();
                this.CrewPlanningDetailList = null;
            }

            // Must use the same token and handler as the registration in OnInitialised, or the
            // messenger keeps a reference to this row.
            Messenger.Default.Unregister<CrewContractDetailMain>(this, "LineupCrewContractDetailsRefeshToken", this.OnLineUpCrewContractDetailsUpdated);

            // Base cleanup runs last, after this class's own references are released.
            base.Cleanup();
        }

        /// <summary>
        /// Plain set-and-raise properties like this one raise a notification on every set, even for
        /// an unchanged value, and do not mark the row dirty.
        /// </summary>
        public string OnSignerTravelTargetCostFormatted
        {
            get { return _onSignerTravelTargetCostFormatted; }
            set
            {
                _onSignerTravelTargetCostFormatted = value;
                RaisePropertyChanged(() => OnSignerTravelTargetCostFormatted);
            }
        }

        /// <summary>
        /// Gets or sets the off-signer's travel target cost with its currency, for example "USD 1,234.50".
        /// </summary>
        public string OnOfSignerTravelTargetCostFormatted
        {
            get { return _onOfSignerTravelTargetCostFormatted; }
            set
            {
                _onOfSignerTravelTargetCostFormatted = value;
                RaisePropertyChanged(() => OnOfSignerTravelTargetCostFormatted);
            }
        }

        /// <summary>
        /// Written at most once, in the longest constructor.
        /// </summary>
        public string ActualCostExceedsTargetCostMessage
        {
            get { return _actualCostExceedsTargetCostMessage; }
            set
            {
                _actualCostExceedsTargetCostMessage = value;
                RaisePropertyChanged(() => ActualCostExceedsTargetCostMessage);
            }
        }

        /// <summary>
        /// Written by SetStatusShortCode. It holds the description text for planning statuses, the
        /// key for the Active status and "O" for the optimiser status.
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
        /// The tasks command swaps in a new list each time. Cleanup clears it through the field.
        /// </summary>
        public List<UserTaskDetailsViewModel> CrewTasksList
        {
            get { return _crewTasksList; }
            set
            {
                _crewTasksList = value;
                RaisePropertyChanged(() => CrewTasksList);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup CrewContractStatus
        {
            get { return _crewContractStatus; }
            set
            {
                _crewContractStatus = value;
                RaisePropertyChanged(() => CrewContractStatus);
            }
        }

        /// <summary>
        /// Unlike its neighbours, this uses the MVVM Light Set helper, which stores the value and
        /// raises a notification only when it differs.
        /// </summary>
        public KPI CrewMobileDetailsIconForegroundColor
        {
            get { return _crewMobileDetailsIconForegroundColor; }
            set { Set(() => CrewMobileDetailsIconForegroundColor, ref _crewMobileDetailsIconForegroundColor, value); }
        }

        /// <summary>
        /// Gets or sets the kind of travel the crew member's row stands for.
        /// </summary>
        public TravelType? CrewTravelType { get; set; }

        public CrewMobileDetailViewModel CrewMobileDetails
        {
            get { return _crewMobileDetails; }
            set
            {
                _crewMobileDetails = value;
                RaisePropertyChanged(() => CrewMobileDetails);
            }
        }

        /// <summary>
        /// Filled once, by SetOffice.
        /// </summary>
        public string Office
        {
            get { return _office; }
            set
            {
                _office = value;
                RaisePropertyChanged(() => Office);
            }
        }

        public bool IsAllPolicySigned
        {
            get { return _isAllPolicySigned; }
            set
            {
                _isAllPolicySigned = value;
                RaisePropertyChanged(() => IsAllPolicySigned);
            }
        }

        public List<CrewCloudDocumentForLineupDetailViewModel> CrewCloudDocumentForLineupDetails
        {
            get { return _crewCloudDocumentForLineupDetails; }
            set
            {
                _crewCloudDocumentForLineupDetails = value;
                RaisePropertyChanged(() => CrewCloudDocumentForLineupDetails);
            }
        }

        public List<TorvalixJobApproverDetailsViewModel> TorvalixJobApprovers
        {
            get { return _torvalixJobApprovers; }
            set
            {
                _torvalixJobApprovers = value;
                RaisePropertyChanged(() => TorvalixJobApprovers);
            }
        }

        /// <summary>
        /// Written only by SetTravelFlagsToShowStatus, together with the status and cancelled flags
        /// for the same leg.
        /// </summary>
        public bool CanShowOnboardTravelConfirmed
        {
            get { return _canShowOnboardTravelConfirmed; }
            set
            {
                _canShowOnboardTravelConfirmed = value;
                RaisePropertyChanged(() => CanShowOnboardTravelConfirmed);
            }
        }

        public bool CanShowOnboardTravelStatus
        {
            get { return _canShowOnboardTravelStatus; }
            set
            {
                _canShowOnboardTravelStatus = value;
                RaisePropertyChanged(() => CanShowOnboardTravelStatus);
            }
        }

        public bool CanShowOnboardTravelCancelled
        {
            get { return _canShowOnboardTravelCancelled; }
            set
            {
                _canShowOnboardTravelCancelled = value;
                RaisePropertyChanged(() => CanShowOnboardTravelCancelled);
            }
        }

        public bool CanShowRelieverTravelStatus
        {
            get { return _canShowRelieverTravelStatus; }
            set
            {
                _canShowRelieverTravelStatus = value;
                RaisePropertyChanged(() => CanShowRelieverTravelStatus);
            }
        }

        public bool CanShowRelieverTravelConfirmed
        {
            get { return _canShowRelieverTravelConfirmed; }
            set
            {
                _canShowRelieverTravelConfirmed = value;
                RaisePropertyChanged(() => CanShowRelieverTravelConfirmed);
            }
        }

        public bool CanShowRelieverTravelCancelled
        {
            get { return _canShowRelieverTravelCancelled; }
            set
            {
                _canShowRelieverTravelCancelled = value;
                RaisePropertyChanged(() => CanShowRelieverTravelCancelled);
            }
        }

        /// <summary>
        /// OnboardTravelTimeFormatted is derived from this, but the setter raises a notification
        /// for OnboardTravelTime only.
        /// </summary>
        public TimeSpan? OnboardTravelTime
        {
            get { return _onboardTravelTime; }
            set
            {
                _onboardTravelTime = value;
                RaisePropertyChanged(() => OnboardTravelTime);
            }
        }

        public TimeSpan? RelieverTravelTime
        {
            get { return _relieverTravelTime; }
            set
            {
                _relieverTravelTime = value;
                RaisePropertyChanged(() => RelieverTravelTime);
            }
        }

        public string OnboardAirportCodes
        {
            get { return _onboardAirportCodes; }
            set
            {
                _onboardAirportCodes = value;
                RaisePropertyChanged(() => OnboardAirportCodes);
            }
        }

        public string OnboardAirportCodesDesc
        {
            get { return _onboardAirportCodesDesc; }
            set
            {
                _onboardAirportCodesDesc = value;
                RaisePropertyChanged(() => OnboardAirportCodesDesc);
            }
        }

        public string RelieverAirportCodes
        {
            get { return _relieverAirportCodes; }
            set
            {
                _relieverAirportCodes = value;
                RaisePropertyChanged(() => RelieverAirportCodes);
            }
        }

        public string RelieverAirportCodesDesc
        {
            get { return _relieverAirportCodesDesc; }
            set
            {
                _relieverAirportCodesDesc = value;
                RaisePropertyChanged(() => RelieverAirportCodesDesc);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from the last and first names.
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

        public string OffsignerRelieverFullName
        {
            get { return _offsignerRelieverFullName; }
            set
            {
                _offsignerRelieverFullName = value;
                RaisePropertyChanged(() => OffsignerRelieverFullName);
            }
        }

        public string OffsignerRelieverPlanningStatusShortCode
        {
            get { return _offsignerRelieverPlanningStatusShortCode; }
            set
            {
                _offsignerRelieverPlanningStatusShortCode = value;
                RaisePropertyChanged(() => OffsignerRelieverPlanningStatusShortCode);
            }
        }

        public string OffsignerRelieverPlanningStatusDescription
        {
            get { return _offsignerRelieverPlanningStatusDescription; }
            set
            {
                _offsignerRelieverPlanningStatusDescription = value;
                RaisePropertyChanged(() => OffsignerRelieverPlanningStatusDescription);
            }
        }

        /// <summary>
        /// Replaced as a whole by the planning records command; the only in-place change is Clear.
        /// </summary>
        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningDetailList
        {
            get { return _crewPlanningDetailList; }
            set
            {
                _crewPlanningDetailList = value;
                RaisePropertyChanged(() => CrewPlanningDetailList);
            }
        }

        /// <summary>
        /// Starts true through its field initialiser.
        /// </summary>
        public bool IsCrewOnboardLockVisible
        {
            get { return _isCrewOnboardLockVisible; }
            set
            {
                _isCrewOnboardLockVisible = value;
                RaisePropertyChanged(() => IsCrewOnboardLockVisible);
            }
        }

        public bool IsCrewRelieverLockVisible
        {
            get { return _isCrewRelieverLockVisible; }
            set
            {
                _isCrewRelieverLockVisible = value;
                RaisePropertyChanged(() => IsCrewRelieverLockVisible);
            }
        }

        /// <summary>
        /// Reads false without an entity. The longest constructor sets it before the cost checks,
        /// which use it to choose between the reliever and onboard legs.
        /// </summary>
        public bool IsOnsigner
        {
            get { return Entity != null ? Entity.IsOnsigner : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnsigner, value))
                    {
                        Entity.IsOnsigner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnsigner);
                }
            }
        }

        /// <summary>
        /// Stored separately on the entity. Nothing here keeps it the opposite of IsOnsigner, so
        /// both may be true or both false.
        /// </summary>
        public bool IsOffsigner
        {
            get { return Entity != null ? Entity.IsOffsigner : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffsigner, value))
                    {
                        Entity.IsOffsigner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOffsigner);
                }
            }
        }
    }
}
