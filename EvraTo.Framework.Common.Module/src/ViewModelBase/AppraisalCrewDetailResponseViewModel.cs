/*
 * Wraps an AppraisalCrewDetailResponse so a crew appraisal row can be bound and edited. Each
 * entity-backed property reads through to Entity, and its setter writes back, calls
 * AddConditionalIsDirty only when the value differs, and raises a change notification. The
 * constructor starts from a new response and runs OnInitialised, which derives the display values
 * Age and CrewFullName and the NextAppraisalKPI colour from what the entity holds at that moment.
 * A second group of properties holds page context that is not part of the entity: vessel, login
 * role, team structure and appraisee list. NavigateCrewAppraisalDetail reads those values,
 * together with Entity, only when the command runs, so values set after that point are not sent.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AppraisalCrewDetailResponseViewModel : BaseEntityWrapper<AppraisalCrewDetailResponse>
    {
        private bool _canNavigateCrewAppraisal;
        /// <summary>
        /// Backs CrewAppraiseeList; the setter stores the list reference it is given, and
        /// navigation forwards that same reference.
        /// </summary>
        private List<TeamResponsibilityDetailsResponse> _crewAppraiseeList;
        private string _vesselId;
        private bool _isCurrentUserLoggedIn;
        private bool _isCrewTeamsStructureAccessible;
        private bool _isLoginByMaster;
        private bool _isMidTermOverdue;
        private bool _isJoiningOverdue;
        private bool _isCrewGeometryVisible;
        private bool _isJoiningBriefing;
        private bool _isLastAppraisalLink;
        private bool _isActiveObj;
        private bool _isMidTerm;
        private bool _isStatusComplete;
        private KPI _priorityColor;
        private int _serialNumber;
        /// <summary>
        /// Backing values for CrewFullName and Age, which OnInitialised fills during construction.
        /// </summary>
        private string _crewFullName;
        private string _cahId;
        private string _age;
        /// <summary>
        /// Backs NextAppraisalKPI, which CalculateNextAppraisalForegroundColor assigns.
        /// </summary>
        private KPI _nextAppraisalKPI;
        /// <summary>
        /// Null until NavigateCrewAppraisalCommand is first read; after that it holds the one
        /// command instance that is reused.
        /// </summary>
        private RelayCommand _navigateCrewAppraisalCommand;

        /// <summary>
        /// Every property from here down to NextAppraisalDueDate follows this pattern. While Entity
        /// is null the getter yields null or the stated fallback, and the setter does nothing at
        /// all, so a value assigned before an entity exists is dropped without notification. With
        /// an entity, the write and AddConditionalIsDirty happen only when Equals reports a
        /// different value, but RaisePropertyChanged fires on every assignment, including a repeat
        /// of the current value.
        /// </summary>
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) handles null on either side: assigning null over null
                    // counts as no change, while assigning null over a string counts as a change
                    // and marks dirty.
                    if (!Equals(Entity?.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// One of the three parts OnInitialised joins into CrewFullName; changing it later through
        /// this setter does not rebuild CrewFullName.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        /// <summary>
        /// When FirstName is blank, CrewFullName uses MiddleName alone after any surname part, so
        /// the name can end up null or empty if MiddleName is too.
        /// </summary>
        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        /// <summary>
        /// Decides the CrewFullName layout: a non-blank surname comes first, followed by a comma
        /// and a space.
        /// </summary>
        public string SurName
        {
            get => Entity?.SurName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SurName, value))
                    {
                        Entity.SurName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SurName);
                }
            }
        }

        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity. In the setter, Entity?.RankSequenceNumber is an int?
        /// while value is an int; Equals compares them after boxing, so equal numbers count as
        /// unchanged, e.g. assigning 3 over 3 skips AddConditionalIsDirty.
        /// </summary>
        public int RankSequenceNumber
        {
            get => Entity?.RankSequenceNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get => Entity?.DepartmentShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string SetId
        {
            get => Entity?.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// Nullable, so unlike RankSequenceNumber it reads as null both when there is no entity and
        /// when the entity has no value; this property cannot tell those two cases apart.
        /// </summary>
        public int? SasId
        {
            get => Entity?.SasId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised to build Age; a later assignment here leaves Age as it was.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get => Entity?.DateOfBirth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get => Entity?.SignOnDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get => Entity?.SignOffDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public DateTime? JoiningBriefingDate
        {
            get => Entity?.JoiningBriefingDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.JoiningBriefingDate, value))
                    {
                        Entity.JoiningBriefingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JoiningBriefingDate);
                }
            }
        }

        public int? ActiveObjectives
        {
            get => Entity?.ActiveObjectives;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ActiveObjectives, value))
                    {
                        Entity.ActiveObjectives = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActiveObjectives);
                }
            }
        }

        /// <summary>
        /// Falls back to false with no entity, so a missing entity reads the same as an entity
        /// whose flag is false.
        /// </summary>
        public bool IsObjectivesReviewed
        {
            get => Entity?.IsObjectivesReviewed ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsObjectivesReviewed, value))
                    {
                        Entity.IsObjectivesReviewed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsObjectivesReviewed);
                }
            }
        }

        public int? TrainingNeeds
        {
            get => Entity?.TrainingNeeds;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.TrainingNeeds, value))
                    {
                        Entity.TrainingNeeds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrainingNeeds);
                }
            }
        }

        public DateTime? MidTermReviewDate
        {
            get => Entity?.MidTermReviewDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MidTermReviewDate, value))
                    {
                        Entity.MidTermReviewDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MidTermReviewDate);
                }
            }
        }

        public DateTime? LastAppraisalDate
        {
            get => Entity?.LastAppraisalDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.LastAppraisalDate, value))
                    {
                        Entity.LastAppraisalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAppraisalDate);
                }
            }
        }

        public string CurrentAppraisalCahId
        {
            get => Entity?.CurrentAppraisalCahId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.CurrentAppraisalCahId, value))
                    {
                        Entity.CurrentAppraisalCahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrentAppraisalCahId);
                }
            }
        }

        public string LastAppraisalCahId
        {
            get => Entity?.LastAppraisalCahId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.LastAppraisalCahId, value))
                    {
                        Entity.LastAppraisalCahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAppraisalCahId);
                }
            }
        }

        /// <summary>
        /// Feeds AppraisedByFullName, which is rebuilt on every read. This setter notifies only its
        /// own name, so a binding on AppraisedByFullName is not told to refresh.
        /// </summary>
        public string AppraisedByFirstName
        {
            get => Entity?.AppraisedByFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisedByFirstName, value))
                    {
                        Entity.AppraisedByFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisedByFirstName);
                }
            }
        }

        public string AppraisedByMiddleName
        {
            get => Entity?.AppraisedByMiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisedByMiddleName, value))
                    {
                        Entity.AppraisedByMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisedByMiddleName);
                }
            }
        }

        /// <summary>
        /// Chooses the AppraisedByFullName layout the same way SurName does for CrewFullName: when
        /// it is non-blank it leads, followed by a comma.
        /// </summary>
        public string AppraisedByLastName
        {
            get => Entity?.AppraisedByLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisedByLastName, value))
                    {
                        Entity.AppraisedByLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisedByLastName);
                }
            }
        }

        public string AppraisedByRankDescription
        {
            get => Entity?.AppraisedByRankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisedByRankDescription, value))
                    {
                        Entity.AppraisedByRankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisedByRankDescription);
                }
            }
        }

        public string AppraisedByRankShortCode
        {
            get => Entity?.AppraisedByRankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisedByRankShortCode, value))
                    {
                        Entity.AppraisedByRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisedByRankShortCode);
                }
            }
        }

        public DateTime? AppraisalDueDate
        {
            get => Entity?.AppraisalDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisalDueDate, value))
                    {
                        Entity.AppraisalDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalDueDate);
                }
            }
        }

        public string AppraisalStatus
        {
            get => Entity?.AppraisalStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisalStatus, value))
                    {
                        Entity.AppraisalStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalStatus);
                }
            }
        }

        public string NatId
        {
            get => Entity?.NatId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        public string PcnNumber
        {
            get => Entity?.PcnNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.PcnNumber, value))
                    {
                        Entity.PcnNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PcnNumber);
                }
            }
        }

        public DateTime? LastUpdatedOn
        {
            get => Entity?.LastUpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.LastUpdatedOn, value))
                    {
                        Entity.LastUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastUpdatedOn);
                }
            }
        }

        public string StatusShortCode
        {
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public bool IsCompletedOnVessel
        {
            get => Entity?.IsCompletedOnVessel ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsCompletedOnVessel, value))
                    {
                        Entity.IsCompletedOnVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCompletedOnVessel);
                }
            }
        }

        public bool IsCompletedOnOffice
        {
            get => Entity?.IsCompletedOnOffice ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsCompletedOnOffice, value))
                    {
                        Entity.IsCompletedOnOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCompletedOnOffice);
                }
            }
        }

        public string AppraisalStatusId
        {
            get => Entity?.AppraisalStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.AppraisalStatusId, value))
                    {
                        Entity.AppraisalStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalStatusId);
                }
            }
        }

        public string LastAppraisalSetId
        {
            get => Entity?.LastAppraisalSetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.LastAppraisalSetId, value))
                    {
                        Entity.LastAppraisalSetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAppraisalSetId);
                }
            }
        }

        public bool IsAppraiseeRegisteredOnline
        {
            get => Entity?.IsAppraiseeRegisteredOnline ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsAppraiseeRegisteredOnline, value))
                    {
                        Entity.IsAppraiseeRegisteredOnline = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAppraiseeRegisteredOnline);
                }
            }
        }

        /// <summary>
        /// Reads as 0 with no entity, the same as an entity that reports zero appraisals.
        /// </summary>
        public int TotalAppraisalCount
        {
            get => Entity?.TotalAppraisalCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.TotalAppraisalCount, value))
                    {
                        Entity.TotalAppraisalCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAppraisalCount);
                }
            }
        }

        public string TeamName
        {
            get => Entity?.TeamName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TeamName);
                }
            }
        }
        
        public string SvlId
        {
            get => Entity?.SvlId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        /// <summary>
        /// Main input to CalculateNextAppraisalForegroundColor; while it is null the colour is
        /// Grey, whatever NextAppraisalDueDate holds.
        /// </summary>
        public DateTime? NextAppraisalDate
        {
            get => Entity?.NextAppraisalDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.NextAppraisalDate, value))
                    {
                        Entity.NextAppraisalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextAppraisalDate);
                }
            }
        }
        
        /// <summary>
        /// Consulted only once NextAppraisalDate has passed. It then separates Amber (due date not
        /// yet passed) from Red (due date passed or null).
        /// </summary>
        public DateTime? NextAppraisalDueDate
        {
            get => Entity?.NextAppraisalDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.NextAppraisalDueDate, value))
                    {
                        Entity.NextAppraisalDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextAppraisalDueDate);
                }
            }
        }

        /// <summary>
        /// Always hands a fresh AppraisalCrewDetailResponse to the base wrapper and passes
        /// isStartMarkingDirty through. OnInitialised then runs at once, so the derived Age,
        /// CrewFullName and NextAppraisalKPI reflect whatever Entity holds when the base
        /// constructor returns.
        /// </summary>
        public AppraisalCrewDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AppraisalCrewDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Fills the display-only values Age and CrewFullName, then the KPI colour. All of them are
        /// stored in wrapper fields rather than in Entity, so none of them call
        /// AddConditionalIsDirty.
        /// </summary>
        private void OnInitialised()
        {
            // Age text is built from the elapsed days between now and the birth date at midnight,
            // multiplied by the constant and truncated toward zero (a product of 41.98 becomes
            // 41). The birth date follows in parentheses, with no space before it, as a two-digit
            // day, the abbreviated month name in the current culture and a four-digit year. With
            // no birth date, Age is an empty string rather than null.
            Age = !DateOfBirth.HasValue ? string.Empty : Convert.ToInt32(Math.Truncate((DateTime.Now - DateOfBirth.Value.Date).TotalDays * 0.0027379092633269355)) + "(" + DateOfBirth.Value.Date.ToString("dd MMM yyyy") + ")";

            // Blank here means null, empty or whitespace-only.
            if (string.IsNullOrWhiteSpace(SurName))
            {
                // Example: FirstName F and MiddleName M give "F M"; a blank FirstName gives just
                // M. A null MiddleName leaves F followed by a space.
                CrewFullName = !string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName;
            }
            else
            {
                // Example: SurName S, FirstName F and MiddleName M give "S, F M"; with FirstName
                // blank the result is "S, M".
                CrewFullName = SurName + ", " + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName);
            }

            // Reads NextAppraisalDate and NextAppraisalDueDate through Entity in the same way the
            // names above are read.
            CalculateNextAppraisalForegroundColor();
        }

        /// <summary>
        /// Uses the same name layout as CrewFullName, but is computed on each read instead of
        /// stored, so it always reflects the current AppraisedBy values. It has no setter and
        /// raises no notification of its own.
        /// </summary>
        public string AppraisedByFullName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AppraisedByLastName))
                {
                    return !string.IsNullOrWhiteSpace(AppraisedByFirstName) ? AppraisedByFirstName + " " + AppraisedByMiddleName : AppraisedByMiddleName;
                }
                return AppraisedByLastName + ", " + (!string.IsNullOrWhiteSpace(AppraisedByFirstName) ? AppraisedByFirstName + " " + AppraisedByMiddleName : AppraisedByMiddleName);
            }
        }

        /// <summary>
        /// The first read builds a RelayCommand bound to NavigateCrewAppraisalDetail, and later
        /// reads return that same instance. It is created without a can-execute delegate, so the
        /// command always reports itself as executable, and the Entity null check inside the
        /// handler is the only guard.
        /// </summary>
        public RelayCommand NavigateCrewAppraisalCommand => _navigateCrewAppraisalCommand ?? (_navigateCrewAppraisalCommand = new RelayCommand(NavigateCrewAppraisalDetail));

        /// <summary>
        /// Picks one of four colours by comparing today's date with the two appraisal dates. With
        /// day offsets: a next date 3 days ahead gives Black. A next date 10 days ago with a due
        /// date 5 days ahead gives Amber. A next date 10 days ago with a due date 1 day ago, or
        /// with no due date, gives Red. No next date gives Grey.
        /// </summary>
        private void CalculateNextAppraisalForegroundColor()
        {
            // Today's date at midnight, so a NextAppraisalDate falling on today still counts as
            // not passed and gives Black.
            var currentDate = DateTime.Today.Date;
            if (NextAppraisalDate.HasValue && currentDate <= NextAppraisalDate.Value)
            {
                NextAppraisalKPI = KPI.Black;
            }
            else if (NextAppraisalDate.HasValue && NextAppraisalDueDate.HasValue && currentDate > NextAppraisalDate.Value && currentDate <= NextAppraisalDueDate.Value)
            {
                // Reached only when the next date has passed. The due date is an inclusive limit,
                // so a due date of today still gives Amber.
                NextAppraisalKPI = KPI.Amber;
            }
            else if (NextAppraisalDate.HasValue && currentDate > NextAppraisalDate.Value)
            {
                // By this point the next date is known to have passed, so this branch covers a due
                // date that is missing or already passed.
                NextAppraisalKPI = KPI.Red;
            }
            else
            {
                // Reached only when NextAppraisalDate is null.
                NextAppraisalKPI = KPI.Grey;
            }
        }

        /// <summary>
        /// Builds the start parameter for the appraisal listing from the entity and the
        /// page-context properties, then hands it to the onboard crewing navigation service
        /// together with this view model's NavigationContext.
        /// </summary>
        private void NavigateCrewAppraisalDetail()
        {
            // With no entity, invoking the command does nothing and no navigation happens.
            if (Entity != null)
            {
                // Two names change on the receiving side: IsCrewTeamsStructureAccessible is sent
                // as IsCrewStructureApplicable, and IsCurrentUSerLoggedIn is sent as
                // IsCurrentCrewLoggedIn.
                var parameter = new OnboardCrewingStartParameter
                {
                    CrewDetails = Entity,
                    VesselId = VesselId,
                    IsLoginByMaster = IsLoginByMaster,
                    IsCrewStructureApplicable = IsCrewTeamsStructureAccessible,
                    TeamCrewResponsibility = CrewAppraiseeList,
                    IsCurrentCrewLoggedIn = IsCurrentUSerLoggedIn
                };
                VMService.ModuleNavigationService.OnboardCrewing.NavigateCrewAppraisalListing(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Page-context values like this one live only in the wrapper. Their setters skip both the
        /// equality check and AddConditionalIsDirty, so every assignment notifies and none marks
        /// anything dirty.
        /// </summary>
        public List<TeamResponsibilityDetailsResponse> CrewAppraiseeList
        {
            get { return _crewAppraiseeList; }
            set
            {
                _crewAppraiseeList = value;
                RaisePropertyChanged(() => CrewAppraiseeList);
            }
        }

        /// <summary>
        /// Sent as VesselId in the navigation parameter; it stays null if never set.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Sent as IsCrewStructureApplicable when navigating; false until assigned.
        /// </summary>
        public bool IsCrewTeamsStructureAccessible
        {
            get { return _isCrewTeamsStructureAccessible; }
            set
            {
                _isCrewTeamsStructureAccessible = value;
                RaisePropertyChanged(() => IsCrewTeamsStructureAccessible);
            }
        }

        /// <summary>
        /// Sent unchanged as IsLoginByMaster; false until assigned.
        /// </summary>
        public bool IsLoginByMaster
        {
            get { return _isLoginByMaster; }
            set
            {
                _isLoginByMaster = value;
                RaisePropertyChanged(() => IsLoginByMaster);
            }
        }

        /// <summary>
        /// Set by OnInitialised. Its public setter lets a caller replace the built name, and the
        /// entity name setters never overwrite that replacement.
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
        /// Holds the formatted text built in OnInitialised, for example the truncated number
        /// followed by the bracketed birth date, or an empty string when there is no birth date.
        /// </summary>
        public string Age
        {
            get { return _age; }
            set
            {
                _age = value;
                RaisePropertyChanged(() => Age);
            }
        }

        /// <summary>
        /// Assigned by CalculateNextAppraisalForegroundColor during construction; later changes to
        /// the appraisal dates through their setters do not reassign it.
        /// </summary>
        public KPI NextAppraisalKPI
        {
            get { return _nextAppraisalKPI; }
            set
            {
                _nextAppraisalKPI = value;
                RaisePropertyChanged(() => NextAppraisalKPI);
            }
        }

        /// <summary>
        /// Sent to the listing as IsCurrentCrewLoggedIn; false until assigned.
        /// </summary>
        public bool IsCurrentUSerLoggedIn
        {
            get { return _isCurrentUserLoggedIn; }
            set
            {
                _isCurrentUserLoggedIn = value;
                RaisePropertyChanged(() => IsCurrentUSerLoggedIn);
            }
        }
    }
}
