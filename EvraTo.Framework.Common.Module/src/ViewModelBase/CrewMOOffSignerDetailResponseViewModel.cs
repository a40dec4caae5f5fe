/*
 * Wraps a CrewMOOffSignerDetailResponse entity as a bindable view model row. Its fields are
 * exposed as change-notifying properties, alongside display strings built from them. Entity-backed
 * setters write through to the entity and mark the wrapper dirty only when the stored value
 * actually changes, yet raise a change notification whenever an entity is present. Both
 * constructors run OnInitialised, which derives the lineup flag and three onboard travel display
 * flags from the entity once; later edits to the source fields do not recompute them.
 * UpdateOnboardTravelDetails fills travel time and airport text from outside values,
 * NavigateLineupCommand opens the lineup tab for this row, and Cleanup clears the travel time
 * before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMOOffSignerDetailResponseViewModel : BaseEntityWrapper<CrewMOOffSignerDetailResponse>
    {
        #region Property         


        /// <summary>
        /// Use for Onboard and Travel Confirmed, Onboard and Travel Status and Onboard and Cancelled
        /// </summary>
        #region OnboardTravelDetails      

        public string FlightStatusFormat => CanShowOnboardTravelStatus ? OnBoardTravelStatusDescription : CanShowOnboardTravelCancelled ? "x" : "✓";

        /// <summary>
        /// View-model-only state follows; unlike the entity-backed properties, these values are not
        /// written to Entity and changing them does not mark the wrapper dirty.
        /// </summary>
        private CrewType _crewType;
        private bool _canShowOnboardTravelConfirmed;
        private TimeSpan? _onboardTravelTime;
        private bool _canShowOnboardTravelStatus;
        private bool _canShowOnboardTravelCancelled;
        private bool _canShowRelieverTravelConfirmed;
        private bool _canShowRelieverTravelStatus;
        private bool _canShowRelieverTravelCancelled;
        private string _onboardAirportCodesDesc;
        private Lookup _selectedMobilisationCell;

        /// <summary>
        /// Format for Formatted Time eg. 1:31
        /// </summary>        
        public string OnboardTravelTimeFormatted => OnboardTravelTime.HasValue ? string.Format("{0}:{1}", ((int)OnboardTravelTime.Value.TotalHours).ToString("0#"), OnboardTravelTime.Value.Minutes.ToString("0#")) : null; // Total Hours Include Minutes
        #endregion

        /// <summary>
        /// Holds airport text composed by UpdateOnboardTravelDetails; because it is not stored on
        /// Entity, setting it raises a notification every time, even for an equal value, and never
        /// marks the wrapper dirty.
        /// </summary>
        public string OnboardAirportCodesDesc
        {
            get
            {
                return _onboardAirportCodesDesc;
            }
            set
            {
                _onboardAirportCodesDesc = value;
                RaisePropertyChanged(() => OnboardAirportCodesDesc);
            }
        }

        #endregion        

        /// <summary>
        /// Built as "Last, First" only when CrewLastName has non-whitespace text; a blank last name
        /// yields an empty string even if a first name exists, and a null first name leaves a
        /// trailing ", ". The name setters raise notifications only for themselves, so this text is
        /// refreshed only when it is read again.
        /// </summary>
        public string CrewFullName => string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName;
        /// <summary>
        /// Joins the number and the unit with one space: ExtenstionLength 3 with
        /// ExtentionLengthUnit "M" gives "3 M". A null unit gives "3 " with a trailing space, and a
        /// null length gives an empty string whatever the unit.
        /// </summary>
        public string ExtensionFormat => ExtenstionLength.HasValue ? ExtenstionLength.Value.ToString() + " " + ExtentionLengthUnit : string.Empty; // Sample Format to return ExtenstionLength = 3, ExtentionLengthUnit = M To Display 3 Months. Include single space asa delimiter
        /// <summary>
        /// Both ends must be non-blank; if either TriFrom or TriTo is null, empty or whitespace the
        /// result is an empty string rather than a half range, so TriFrom "A" with TriTo "" gives
        /// "".
        /// </summary>
        public string FromToFormat => !string.IsNullOrWhiteSpace(TriFrom) && !string.IsNullOrWhiteSpace(TriTo) ? TriFrom + " - " + TriTo : string.Empty; // From TriFrom to TriTo
        /// <summary>
        /// Same shape as ExtensionFormat but over ContractLength and ContractLengthUnit; a length
        /// of 0 still prints "0 " plus the unit, since only a null length yields the empty string.
        /// </summary>
        public string ContractLengthFormat => ContractLength.HasValue ? ContractLength.Value.ToString() + " " + ContractLengthUnit : string.Empty;  // Sample Format to return ContractLength = 3, ContractLengthUnit = M To Display 3 Months. Include single space asa delimiter        

        /// <summary>
        /// Applies travel data supplied by the caller. travelTime is a count of minutes, and a null
        /// count leaves any earlier OnboardTravelTime in place instead of clearing it.
        /// </summary>
        public void UpdateOnboardTravelDetails(int? travelTime, string fromAirportDesc, string toAirportDesc)
        {
            // Example: 91 minutes becomes a TimeSpan of 1 hour 31 minutes, which
            // OnboardTravelTimeFormatted renders as "01:31" because both parts use the two-digit
            // "0#" format.
            if (travelTime.HasValue)
                OnboardTravelTime = TimeSpan.FromMinutes(travelTime.Value);

            // With both descriptions non-blank the result is "from - to". Otherwise the
            // null-coalescing fallback tests only for null, so an empty or whitespace
            // fromAirportDesc is kept as is even when toAirportDesc has text; only a null from
            // value falls through to toAirportDesc, and two nulls give null.
            if (!string.IsNullOrWhiteSpace(fromAirportDesc) && !string.IsNullOrWhiteSpace(toAirportDesc))
                OnboardAirportCodesDesc = fromAirportDesc + " - " + toAirportDesc;
            else
                OnboardAirportCodesDesc = fromAirportDesc ?? toAirportDesc;
        }

        #region Command   
        #region NavigateLineupCommand
        /// <summary>
        /// Created on first read of NavigateLineupCommand and cached, so every binding receives the
        /// same command instance.
        /// </summary>
        private RelayCommand _navigateLineupCommand;
        /// <summary>
        /// Opens the crew list lineup tab for this row's VesselId, VesselName and LineupId with the
        /// reliever travel option. The values are read when the command executes, so edits made
        /// after the command was built are used.
        /// </summary>
        private void NavigateLineup()
        {
            VMService.ModuleNavigationService.Crew.NavigateToCrewlistLineupTab(VesselId, VesselName, LineupId, TravelType.GetRelieverTravel);
        }
        public RelayCommand NavigateLineupCommand
        {
            get
            {
                // No can-execute predicate is passed, so the command stays executable even when
                // LineupId is null or empty.
                return _navigateLineupCommand ?? (_navigateLineupCommand = new RelayCommand(NavigateLineup));
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Resets the view-model-only travel time before the base cleanup runs; the null assignment
        /// goes through the property setter and so raises a change notification. Only
        /// OnboardTravelTime is cleared here; the display flags and OnboardAirportCodesDesc keep
        /// their values.
        /// </summary>
        public override void Cleanup()
        {
            if (OnboardTravelTime.HasValue)

                OnboardTravelTime = null;
            
            base.Cleanup();
        }

        /// <summary>
        /// Gets or sets the mobilisation cell the row is shown under.
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get { return _selectedMobilisationCell; }
            // MvvmLight Set compares the old and new value and raises the notification only when
            // they differ, unlike the hand-written setters in this class that raise on every
            // assignment; this lookup is never marked dirty.
            set { Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value); }
        }

        /// <summary>
        /// Starts from a new, empty CrewMOOffSignerDetailResponse, with validation run on each
        /// property change and dirty tracking started according to isStartMarkingDirty;
        /// OnInitialised then derives its flags from that new entity.
        /// </summary>
        public CrewMOOffSignerDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewMOOffSignerDetailResponse(), context, true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing response and leaves the remaining base options at their defaults; the
        /// flags computed by OnInitialised reflect the entity's values at this moment.
        /// </summary>
        public CrewMOOffSignerDetailResponseViewModel(CrewMOOffSignerDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Computes the lineup flag and the onboard travel display flags once per instance. They
        /// are plain stored values, so changing LineupName, IsOnboardCrewHasFlightDetails,
        /// OnboardTravelProviderId or OnboardStatusId later leaves them unchanged until something
        /// sets them again.
        /// </summary>
        private void OnInitialised()
        {            
            // True when LineupName is null, empty or whitespace, and false once the entity carries
            // any non-blank lineup name.
            IsLineUpPresent = string.IsNullOrWhiteSpace(LineupName);
            
            // Confirmed when the entity already reports flight details, or when both the provider
            // id and the status id equal 30. Convert.ToInt32 on a null OnboardStatusId returns 0,
            // and a null provider id never equals 30, so missing ids fall to the other branches.
            CanShowOnboardTravelConfirmed = IsOnboardCrewHasFlightDetails || (OnboardTravelProviderId == 30 && Convert.ToInt32(OnboardStatusId) == 30);
            // Status applies only when the row is not confirmed and the provider id is 30, for
            // example provider 30 with status 12 and no flight details.
            CanShowOnboardTravelStatus = !CanShowOnboardTravelConfirmed && OnboardTravelProviderId == 30;
            // Whatever is left is cancelled, so exactly one of the three flags is true after this
            // method: confirmed, else status when the provider is 30, else cancelled.
            // FlightStatusFormat relies on that: it checks status, then cancelled, and its ✓
            // fallback covers the confirmed case.
            CanShowOnboardTravelCancelled = !CanShowOnboardTravelConfirmed && !CanShowOnboardTravelStatus;
        }

        #region Public Poperties

        /// <summary>
        /// Every entity-backed property below follows this pattern. While Entity is null, the
        /// getter returns the type's default and the setter ignores the call entirely. With an
        /// entity present, the value is written and AddConditionalIsDirty called only when
        /// Object.Equals reports a difference, yet the change notification is raised on every
        /// assignment, even an unchanged one. VesselName is also passed to the lineup navigation.
        /// </summary>
        public string VesselName
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.VesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        public string RankShortCode
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.RankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Read by CrewFullName, which appends it after the last name; the notification raised here
        /// names only CrewFirstName.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.CrewFirstName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }


        /// <summary>
        /// Decides whether CrewFullName is produced at all: a null or whitespace last name makes
        /// the full name empty.
        /// </summary>
        public string CrewLastName
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.CrewLastName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }


        public string CrewId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewPCN
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.CrewPCN;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }


        public DateTime? ServiceStartDate
        {
            get
            {
                if (Entity == null)
                    return default(DateTime?);

                return Entity.ServiceStartDate;
            }

            set
            {
                if (Entity != null)
                {
                    // For nullable values Object.Equals compares the boxed contents, so two equal
                    // dates, or two nulls, count as unchanged and do not mark the wrapper dirty.
                    if (!Object.Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }


        public DateTime? ServiceEndDate
        {
            get
            {
                if (Entity == null)
                    return default(DateTime?);

                return Entity.ServiceEndDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }


        /// <summary>
        /// Feeds ContractLengthFormat together with ContractLengthUnit; the formatted text is
        /// recomputed only when it is read.
        /// </summary>
        public int? ContractLength
        {
            get
            {
                if (Entity == null)
                    return default(int?);

                return Entity.ContractLength;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }


        public string ContractLengthUnit
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.ContractLengthUnit;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }


        /// <summary>
        /// ExtensionFormat reads this value together with ExtentionLengthUnit; a null here makes
        /// that text empty.
        /// </summary>
        public int? ExtenstionLength
        {
            get
            {
                if (Entity == null)
                    return default(int?);

                return Entity.ExtenstionLength;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExtenstionLength, value))
                    {
                        Entity.ExtenstionLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExtenstionLength);
                }
            }
        }


        public string ExtentionLengthUnit
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.ExtentionLengthUnit;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExtentionLengthUnit, value))
                    {
                        Entity.ExtentionLengthUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExtentionLengthUnit);
                }
            }
        }

        public int? ContractDaysRemaining
        {
            get
            {
                if (Entity == null)
                    return default(int?);

                return Entity.ContractDaysRemaining;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractDaysRemaining, value))
                    {
                        Entity.ContractDaysRemaining = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractDaysRemaining);
                }
            }
        }

        public string MobilisedByName
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.MobilisedByName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MobilisedByName, value))
                    {
                        Entity.MobilisedByName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MobilisedByName);
                }
            }
        }


        /// <summary>
        /// Read at construction, where it sets IsLineUpPresent; assigning a new name here does not
        /// update that flag.
        /// </summary>
        public string LineupName
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.LineupName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupName);
                }
            }
        }


        public string PortName
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.PortName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }


        public DateTime? LineupDate
        {
            get
            {
                if (Entity == null)
                    return default(DateTime?);

                return Entity.LineupDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupDate, value))
                    {
                        Entity.LineupDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupDate);
                }
            }
        }


        public string TravelBookingRef
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.TravelBookingRef;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TravelBookingRef, value))
                    {
                        Entity.TravelBookingRef = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TravelBookingRef);
                }
            }
        }

        /// <summary>
        /// Start of the range shown by FromToFormat; both TriFrom and TriTo must be non-blank for
        /// that range to appear.
        /// </summary>
        public string TriFrom
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.TriFrom;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TriFrom, value))
                    {
                        Entity.TriFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TriFrom);
                }
            }
        }

        /// <summary>
        /// End of the FromToFormat range; a blank value here hides the whole range, not just this
        /// end.
        /// </summary>
        public string TriTo
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.TriTo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TriTo, value))
                    {
                        Entity.TriTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TriTo);
                }
            }
        }

        public DateTime? RelieverTravelDepartureDate
        {
            get
            {
                if (Entity == null)
                    return default(DateTime?);

                return Entity.RelieverTravelDepartureDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RelieverTravelDepartureDate, value))
                    {
                        Entity.RelieverTravelDepartureDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RelieverTravelDepartureDate);
                }
            }
        }

        public string Notes
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.Notes;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }


        public string LineupComments
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.LineupComments;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupComments, value))
                    {
                        Entity.LineupComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupComments);
                }
            }
        }


        public string PlanningCell
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.PlanningCell;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningCell, value))
                    {
                        Entity.PlanningCell = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCell);
                }
            }
        }


        public string PlanningManager
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.PlanningManager;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningManager, value))
                    {
                        Entity.PlanningManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningManager);
                }
            }
        }


        /// <summary>
        /// Text shown by FlightStatusFormat whenever CanShowOnboardTravelStatus is true.
        /// </summary>
        public string OnBoardTravelStatusDescription
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.OnBoardTravelStatusDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnBoardTravelStatusDescription, value))
                    {
                        Entity.OnBoardTravelStatusDescription = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so assigning an unchanged description raises
                        // a notification for this property below but not for FlightStatusFormat.
                        OnOnBoardTravelStatusDescriptionChanged();
                    }

                    RaisePropertyChanged(() => OnBoardTravelStatusDescription);
                }
            }
        }


        public string OnBoardTravelStatusShortCode
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.OnBoardTravelStatusShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnBoardTravelStatusShortCode, value))
                    {
                        Entity.OnBoardTravelStatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnBoardTravelStatusShortCode);
                }
            }
        }


        public string OnBoardTravelStatusColorCode
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.OnBoardTravelStatusColorCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnBoardTravelStatusColorCode, value))
                    {
                        Entity.OnBoardTravelStatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnBoardTravelStatusColorCode);
                }
            }
        }

        /// <summary>
        /// First condition for CanShowOnboardTravelConfirmed in OnInitialised; when it is true the
        /// provider and status ids are not consulted.
        /// </summary>
        public bool IsOnboardCrewHasFlightDetails
        {
            get
            {
                if (Entity == null)
                    return default(bool);

                return Entity.IsOnboardCrewHasFlightDetails;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsOnboardCrewHasFlightDetails, value))
                    {
                        Entity.IsOnboardCrewHasFlightDetails = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnboardCrewHasFlightDetails);
                }
            }
        }


        /// <summary>
        /// Compared against 30 in OnInitialised to choose between the confirmed, status and
        /// cancelled flags.
        /// </summary>
        public int? OnboardTravelProviderId
        {
            get
            {
                if (Entity == null)
                    return default(int?);

                return Entity.OnboardTravelProviderId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardTravelProviderId, value))
                    {
                        Entity.OnboardTravelProviderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardTravelProviderId);
                }
            }
        }


        public string OnboardTravelProviderDesc
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.OnboardTravelProviderDesc;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardTravelProviderDesc, value))
                    {
                        Entity.OnboardTravelProviderDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardTravelProviderDesc);
                }
            }
        }


        public string OnboardTravelProviderColorCode
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.OnboardTravelProviderColorCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardTravelProviderColorCode, value))
                    {
                        Entity.OnboardTravelProviderColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardTravelProviderColorCode);
                }
            }
        }


        public string OnboardTravelProviderShortCode
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.OnboardTravelProviderShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardTravelProviderShortCode, value))
                    {
                        Entity.OnboardTravelProviderShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardTravelProviderShortCode);
                }
            }
        }


        /// <summary>
        /// Used with OnboardTravelProviderId in OnInitialised, where a null value is converted to 0
        /// and so never matches 30.
        /// </summary>
        public int? OnboardStatusId
        {
            get
            {
                if (Entity == null)
                    return default(int?);

                return Entity.OnboardStatusId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardStatusId, value))
                    {
                        Entity.OnboardStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardStatusId);
                }
            }
        }

        public string TriId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.TriId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TriId, value))
                    {
                        Entity.TriId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TriId);
                }
            }
        }


        /// <summary>
        /// Passed to the lineup navigation together with VesselId and VesselName when
        /// NavigateLineupCommand executes.
        /// </summary>
        public string LineupId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.LineupId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineupId);
                }
            }
        }


        public string ServiceId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.ServiceId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }


        public string NatId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.NatId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NatId);
                }
            }
        }




        public DateTime? ArrivalDate
        {
            get
            {
                if (Entity == null)
                    return default(DateTime?);

                return Entity.ArrivalDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ArrivalDate, value))
                    {
                        Entity.ArrivalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ArrivalDate);
                }
            }
        }


        public DateTime? DepartureDate
        {
            get
            {
                if (Entity == null)
                    return default(DateTime?);

                return Entity.DepartureDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }

        /// <summary>
        /// Booleans are boxed for Object.Equals, so assigning the same value again raises a
        /// notification but leaves the dirty state alone.
        /// </summary>
        public bool IsHistorical
        {
            get
            {
                if (Entity == null)
                    return default(bool);

                return Entity.IsHistorical;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsHistorical, value))
                    {
                        Entity.IsHistorical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHistorical);
                }
            }
        }


        /// <summary>
        /// Identifies the vessel for NavigateLineup; a null Entity makes it null there as well.
        /// </summary>
        public string VesselId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.VesselId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public bool IsCrewLock
        {
            get
            {
                if (Entity == null)
                    return default(bool);

                return Entity.IsCrewLock;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewLock);
                }
            }
        }
        #endregion

        /// <summary>
        /// Refreshes FlightStatusFormat, and is the only place in this class that raises a
        /// notification for it; the derived text is recomputed from the current description and
        /// flags when bindings read it again.
        /// </summary>
        private void OnOnBoardTravelStatusDescriptionChanged()
        {
            RaisePropertyChanged(() => FlightStatusFormat);
        }
        /// <summary>
        /// Backing field for IsLineUpPresent, written by OnInitialised.
        /// </summary>
        private bool _isLineUpPresent;

        public CrewType CrewType
        {
            get { return _crewType; }
            // Raises a notification on every assignment, even for the same value, and never marks
            // the wrapper dirty.
            set
            {
                _crewType = value;
                RaisePropertyChanged(() => CrewType);
            }
        }

        /// <summary>
        /// Set by OnInitialised; when true, and therefore the other two flags are false,
        /// FlightStatusFormat shows the ✓ text.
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

        /// <summary>
        /// Filled from minutes by UpdateOnboardTravelDetails and cleared by Cleanup.
        /// OnboardTravelTimeFormatted shows whole hours taken from TotalHours, not wrapped at a
        /// day, plus two-digit minutes: 1500 minutes gives "25:00" and 6000 minutes gives "100:00".
        /// The setter raises only for this property, not for the formatted text.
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

        /// <summary>
        /// When true, FlightStatusFormat shows OnBoardTravelStatusDescription instead of a mark.
        /// </summary>
        public bool CanShowOnboardTravelStatus
        {
            get { return _canShowOnboardTravelStatus; }
            set
            {
                _canShowOnboardTravelStatus = value;
                RaisePropertyChanged(() => CanShowOnboardTravelStatus);
            }
        }

        /// <summary>
        /// When true, FlightStatusFormat shows "x"; OnInitialised sets it whenever the other two
        /// flags are false.
        /// </summary>
        public bool CanShowOnboardTravelCancelled
        {
            get { return _canShowOnboardTravelCancelled; }
            set
            {
                _canShowOnboardTravelCancelled = value;
                RaisePropertyChanged(() => CanShowOnboardTravelCancelled);
            }
        }

        public bool IsLineUpPresent
        {
            get { return _isLineUpPresent; }
            // Raised on every assignment, even when the value is unchanged; OnInitialised derives
            // the value from LineupName.
            set
            {
                _isLineUpPresent = value;
                RaisePropertyChanged(() => IsLineUpPresent);
            }
        }
    }
}
