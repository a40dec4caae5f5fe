/*
 * Wraps an IncidentDataLight entity as a bindable view model of one vessel's safety and incident
 * counts. It also builds nine LandingPageDetails cards that a landing page can show and click.
 * Each data property reads from and writes to the wrapped entity, and raises a change
 * notification. A real change also goes through AddConditionalIsDirty. At construction,
 * OnInitialised copies the vessel identity into one shared parameter dictionary and takes a
 * snapshot of the counts into the cards. Each card's command points at a forwarding method that
 * calls whichever public Action field the host has assigned. GetVesselMaster loads the vessel's
 * senior officers on demand to fill the master and chief engineer names, and Cleanup releases the
 * cards and the dictionary.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IncidentDataLightViewModel: BaseEntityWrapper<IncidentDataLight>, IScrollItem
    {
        #region Constructor

        /// <summary>
        /// Builds the view model around a fresh IncidentDataLight and passes true as the base's
        /// third argument. The cards are therefore built from that new entity's values rather than
        /// from loaded data.
        /// </summary>
        public IncidentDataLightViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IncidentDataLight(), context, true, isStartMarkingDirty)
        {
            // Runs after the base constructor, so Entity is already assigned and OnInitialised
            // reads the counts and vessel identity from it.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the base's third argument. The cards get
        /// their values from this entity as it stands at construction.
        /// </summary>
        public IncidentDataLightViewModel(IncidentDataLight entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Any change to the entity's counts made after this call does not reach the cards'
            // ValueData, because the cards keep the numbers read here.
            OnInitialised();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Click handlers the host assigns after construction. The cards store the matching
        /// forwarding method, not these fields, so an Action set or replaced later is still the one
        /// invoked. If a field is left null, clicking its card does nothing.
        /// </summary>
        public Action<LandingPageDetails> AccAllActionCommand;
        public Action<LandingPageDetails> AccLTIActionCommand;
        public Action<LandingPageDetails> AccFaActionCommand;
        public Action<LandingPageDetails> TotalIncidentActionCommand;
        public Action<LandingPageDetails> NMActionCommand;
        public Action<LandingPageDetails> SacActionCommand;
        public Action<LandingPageDetails> UnsActionCommand;
        public Action<LandingPageDetails> MyReviewsCommand;
        public Action<LandingPageDetails> MyActionsCommand;
        /// <summary>
        /// Shared by every card as its ParametersData. All nine cards see the same instance, and it
        /// holds the VesselId, VesselName and VesselType keys.
        /// </summary>
        Dictionary<string, object> _paramters;
        private bool _isSelected;
        /// <summary>
        /// Backing fields for the card properties below. They are filled once in OnInitialised and
        /// set to null again in Cleanup.
        /// </summary>
        private LandingPageDetails _allAccObj;
        private LandingPageDetails _unSafeObj;
        private LandingPageDetails _firstAidObj;
        private LandingPageDetails _lostTimeObj;
        private LandingPageDetails _totalIncidentsObj;
        private LandingPageDetails _nearMissesObj;
        private LandingPageDetails _myReviewsObj;
        private LandingPageDetails _myActionsObj;
        private LandingPageDetails _safeObj;
        private LandingPageDetails _safeActsCondsObj;
        private LandingPageDetails _unSafeActsCondsObj;
        private string _vesselMasterName;
        private string _chiefEnggName;
        /// <summary>
        /// Created on first access of VesselMasterCommand and dropped in Cleanup, so a later access
        /// after Cleanup builds a new one.
        /// </summary>
        private RelayCommand _vesselMasterCommand;
        #endregion

        #region DataProperties
        /// <summary>
        /// Every data property below follows this pattern. Reads return the entity's value, or
        /// null, 0 or false when there is no entity. Writes are ignored when there is no entity.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares by value for strings, boxed ints, bools and
                    // nullable dates, so setting the current value again does not call
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment as long as an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get => Entity?.VesselName;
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
        public string VesselType
        {
            get => Entity?.VesselType;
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
        /// Int counts read as 0 when there is no entity. A bound view therefore shows zero instead
        /// of an empty value.
        /// </summary>
        public int SafeActs
        {
            get => Entity?.SafeActs ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafeActs, value))
                    {
                        Entity.SafeActs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafeActs);
                }
            }
        }
        public int SafeConds
        {
            get => Entity?.SafeConds ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafeConds, value))
                    {
                        Entity.SafeConds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafeConds);
                }
            }
        }
        public int UnSafeActs
        {
            get => Entity?.UnSafeActs ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnSafeActs, value))
                    {
                        Entity.UnSafeActs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnSafeActs);
                }
            }
        }
        public int UnSafeConds
        {
            get => Entity?.UnSafeConds ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnSafeConds, value))
                    {
                        Entity.UnSafeConds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnSafeConds);
                }
            }
        }
        /// <summary>
        /// Stored on the entity as its own field. No getter or setter here sums it from UnSafeActs
        /// and UnSafeConds, so the three can disagree if set separately.
        /// </summary>
        public int TotUnSafe
        {
            get => Entity?.TotUnSafe ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotUnSafe, value))
                    {
                        Entity.TotUnSafe = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotUnSafe);
                }
            }
        }
        /// <summary>
        /// Stored like TotUnSafe, independent of SafeActs and SafeConds. It is the value the Safe
        /// Acts card shows.
        /// </summary>
        public int TotSafe
        {
            get => Entity?.TotSafe ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotSafe, value))
                    {
                        Entity.TotSafe = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotSafe);
                }
            }
        }
        /// <summary>
        /// Read once into the Near Miss card's ValueData during construction.
        /// </summary>
        public int NearMisses
        {
            get => Entity?.NearMisses ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NearMisses, value))
                    {
                        Entity.NearMisses = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NearMisses);
                }
            }
        }
        public int Fatalities
        {
            get => Entity?.Fatalities ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fatalities, value))
                    {
                        Entity.Fatalities = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fatalities);
                }
            }
        }
        /// <summary>
        /// Read once into the Total Recordable Cases card during construction.
        /// </summary>
        public int TotAccidents
        {
            get => Entity?.TotAccidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotAccidents, value))
                    {
                        Entity.TotAccidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotAccidents);
                }
            }
        }
        public int LostTime
        {
            get => Entity?.LostTime ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LostTime, value))
                    {
                        Entity.LostTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LostTime);
                }
            }
        }
        public int FirstAid
        {
            get => Entity?.FirstAid ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstAid, value))
                    {
                        Entity.FirstAid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstAid);
                }
            }
        }
        /// <summary>
        /// Not one of the six counts that TotalIncidents adds up, so changing it leaves the
        /// Incidents card total alone.
        /// </summary>
        public int SeriousIncidents
        {
            get => Entity?.SeriousIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeriousIncidents, value))
                    {
                        Entity.SeriousIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeriousIncidents);
                }
            }
        }
        /// <summary>
        /// Also outside the TotalIncidents sum.
        /// </summary>
        public int ModMinorIncidents
        {
            get => Entity?.ModMinorIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModMinorIncidents, value))
                    {
                        Entity.ModMinorIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModMinorIncidents);
                }
            }
        }
        public int DisastrousIncidents
        {
            get => Entity?.DisastrousIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisastrousIncidents, value))
                    {
                        Entity.DisastrousIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisastrousIncidents);
                }
            }
        }
        /// <summary>
        /// One of the six addends of TotalIncidents. The setter raises a notification only for
        /// CriticalIncidents, so a binding to TotalIncidents is not refreshed when this changes.
        /// </summary>
        public int CriticalIncidents
        {
            get => Entity?.CriticalIncidents ?? 0;
            set
            {
                if (Entity!=null)
                {
                    if (!Equals(Entity.CriticalIncidents, value))
                    {
                        Entity.CriticalIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalIncidents);
                }
            }
        }
        public int MajorIncidents
        {
            get => Entity?.MajorIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MajorIncidents, value))
                    {
                        Entity.MajorIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MajorIncidents);
                }
            }
        }
        public int SevereIncidents
        {
            get => Entity?.SevereIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SevereIncidents, value))
                    {
                        Entity.SevereIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SevereIncidents);
                }
            }
        }
        public int ModerateIncidents
        {
            get => Entity?.ModerateIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModerateIncidents, value))
                    {
                        Entity.ModerateIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModerateIncidents);
                }
            }
        }
        public int MinorIncidents
        {
            get => Entity?.MinorIncidents ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinorIncidents, value))
                    {
                        Entity.MinorIncidents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinorIncidents);
                }
            }
        }
        /// <summary>
        /// Read into the Outstanding Items card during construction.
        /// </summary>
        public int MyReviews
        {
            get => Entity?.MyReviews ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MyReviews, value))
                    {
                        Entity.MyReviews = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MyReviews);
                }
            }
        }
        /// <summary>
        /// Read into the Actions card during construction.
        /// </summary>
        public int MyActions
        {
            get => Entity?.MyActions ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MyActions, value))
                    {
                        Entity.MyActions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MyActions);
                }
            }
        }
        public int TotalReports
        {
            get => Entity?.TotalReports ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalReports, value))
                    {
                        Entity.TotalReports = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalReports);
                }
            }
        }
        /// <summary>
        /// Kept as text, so no age arithmetic is done here. Two equal strings count as unchanged.
        /// </summary>
        public String VesselAge
        {
            get => Entity?.VesselAge;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselAge, value))
                    {
                        Entity.VesselAge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAge);
                }
            }
        }
        /// <summary>
        /// Nullable. Equals treats two nulls as equal, and it treats a null and a date as
        /// different, so clearing a set date marks a change.
        /// </summary>
        public DateTime? VesselBuilt
        {
            get => Entity?.VesselBuilt;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselBuilt, value))
                    {
                        Entity.VesselBuilt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuilt);
                }
            }
        }

        /// <summary>
        /// For this reference type the unchanged check relies on IncidentMonthSummary's own Equals.
        /// If that type does not override it, only the same instance counts as unchanged.
        /// </summary>
        public IncidentMonthSummary NearMissSummary
        {
            get => Entity?.NearMissSummary;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NearMissSummary, value))
                    {
                        Entity.NearMissSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NearMissSummary);
                }
            }
        }

        public IncidentMonthSummary UnSafeSummary
        {
            get => Entity?.UnSafeSummary;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnSafeSummary, value))
                    {
                        Entity.UnSafeSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnSafeSummary);
                }
            }
        }

        public IncidentMonthSummary SafeSummary
        {
            get => Entity?.SafeSummary;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafeSummary, value))
                    {
                        Entity.SafeSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafeSummary);
                }
            }
        }

        /// <summary>
        /// Reads as false when there is no entity.
        /// </summary>
        public bool IsNextPositionAvailable{
            get => Entity?.IsNextPositionAvailable ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
            
        }
       #endregion
       #region VesselDetailsViewModel
        /// <summary>
        /// Builds the parameter dictionary and the nine cards from the entity's current values.
        /// </summary>
        private void OnInitialised()
        {
            // Creates the dictionary only if none exists yet. Assigning it through the property
            // raises a Paramters change notification.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws on a duplicate key. Running these three lines a second time
            // against the same dictionary would therefore fail, and only the constructors call
            // this method.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("VesselType", VesselType);
            // Each card gets a title, a count copied at this moment, a forwarding method as its
            // command and the shared dictionary. For example, FirstAid = 2 here gives ValueData =
            // 2 even if FirstAid later becomes 5.
            _firstAidObj = (new LandingPageDetails()
            {
                Description = "First Aid",
                ValueData = FirstAid,
                CommandData = AccFaActionmethod,
                ParametersData = Paramters
            });
            _lostTimeObj = (new LandingPageDetails()
            {
                Description = "Lost Time Injury",
                ValueData = LostTime,
                CommandData = AccLTIActionmethod,
                ParametersData = Paramters
            });
            _allAccObj = (new LandingPageDetails()
            {
                Description = "Total Recordable Cases",
                ValueData = TotAccidents,
                CommandData = AccAllActionmethod,
                ParametersData = Paramters
            }); 
            // Uses the computed TotalIncidents, so this card's count is the six-severity sum at
            // construction time.
            _totalIncidentsObj = (new LandingPageDetails()
            {
                Description = "Incidents",
                ValueData = TotalIncidents,
                CommandData = TotalIncidentActionmethod,
                ParametersData = Paramters
            }); 
            // The near-miss, safe, unsafe, actions and outstanding-items cards are built the same
            // way. Each one uses the shared dictionary and its own forwarding method.
            _nearMissesObj = (new LandingPageDetails()
            {
                Description = "Near Miss",
                ValueData = NearMisses,
                CommandData = NMActionmethod,
                ParametersData = Paramters
            });  _safeObj = (new LandingPageDetails()
            {
                Description = "Safe Acts",
                ValueData = TotSafe,
                CommandData = SacActionmethod,
                ParametersData = Paramters
            });  _unSafeObj = (new LandingPageDetails()
            {
                Description = "Unsafe Acts",
                ValueData = TotUnSafe,
                CommandData = UnsActionmethod,
                ParametersData = Paramters
            });  _myActionsObj = (new LandingPageDetails()
            {
                Description = "Actions",
                ValueData = MyActions,
                CommandData = MyActionsmethod,
                ParametersData =Paramters
            });  _myReviewsObj = (new LandingPageDetails()
            {
                Description = "Outstanding Items",
                ValueData = MyReviews,
                CommandData = MyReviewsmethod,
                ParametersData = Paramters
            });

        }
        #endregion

        #region Other Properties
        /// <summary>
        /// Sums six severity counts. For example, critical 1, disastrous 0, major 2, severe 0,
        /// minor 3 and moderate 1 gives 7. SeriousIncidents and ModMinorIncidents are not included.
        /// </summary>
        public int TotalIncidents
        {
            get => CriticalIncidents + DisastrousIncidents + MajorIncidents + SevereIncidents + MinorIncidents + ModerateIncidents;
        }
        /// <summary>
        /// Lazily creates a parameterless RelayCommand bound to GetVesselMaster and reuses it on
        /// later reads.
        /// </summary>
        public RelayCommand VesselMasterCommand => _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
        #endregion
        /// <summary>
        /// Forwarding target stored as the card's CommandData. It passes the clicked card's details
        /// to the host's Action if one is assigned and otherwise returns without effect. The eight
        /// methods below behave the same way for their own Action fields.
        /// </summary>
        public void AccAllActionmethod(LandingPageDetails details)
        {
            if (AccAllActionCommand != null)
            {
                AccAllActionCommand(details);
            }
        }
        public void AccLTIActionmethod(LandingPageDetails details)
        {
            if (AccLTIActionCommand != null)
            {
                AccLTIActionCommand(details);
            }
        }
        public void AccFaActionmethod(LandingPageDetails details)
        {
            if (AccFaActionCommand != null)
            {
                AccFaActionCommand(details);
            }
        }
        /// <summary>
        /// Target of the Incidents card.
        /// </summary>
        public void TotalIncidentActionmethod(LandingPageDetails details)
        {
            if (TotalIncidentActionCommand != null)
            {
                TotalIncidentActionCommand(details);
            }
        }
        public void NMActionmethod(LandingPageDetails details)
        {
            if (NMActionCommand != null)
            {
                NMActionCommand(details);
            }
        }
        public void SacActionmethod(LandingPageDetails details)
        {
            if (SacActionCommand != null)
            {
                SacActionCommand(details);
            }
        }
        public void UnsActionmethod(LandingPageDetails details)
        {
            if (UnsActionCommand != null)
            {
                UnsActionCommand(details);
            }
        }
        /// <summary>
        /// Target of the Outstanding Items card, which forwards to MyReviewsCommand.
        /// </summary>
        public void MyReviewsmethod(LandingPageDetails details)
        {
            if (MyReviewsCommand != null)
            {
                MyReviewsCommand(details);
            }
        }
        
        public void MyActionsmethod(LandingPageDetails details)
        {
            if (MyActionsCommand != null)
            {
                MyActionsCommand(details);
            }
        }
        /// <summary>
        /// Loads the vessel's senior officers and sets the master and chief engineer names. As an
        /// async void method run by a command, nothing awaits it. AddIsBusy and RemoveIsBusy
        /// bracket the request, and the finally block makes sure the busy marker is removed even on
        /// cancellation.
        /// </summary>
        private async void GetVesselMaster()
        {
            AddIsBusy();

            // Releases the current cancellation token before making a new one, so each run uses
            // its own token.
            ReleaseCurrentCancelationToken();
            var _cancelToken = CreateCurrentCancelationToken();

            List<OnboardSeniorOfficer> seniorOffiers = null;
            try
            {
                // With a null, empty or whitespace VesselId no request is made, so the list stays
                // null and both names are cleared below.
                if (!String.IsNullOrWhiteSpace(VesselId))
                {
                    seniorOffiers = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, _cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Null and empty results both take the else branch.
            if (seniorOffiers != null && seniorOffiers.Any())
            {
                // Picks the FullName of the first officer whose Rank equals the key value of the
                // Master rank. If the list holds two chief engineers and a master, the master's
                // name goes here and the first chief engineer's name goes to ChiefEnggName. A rank
                // with no match gives null.
                VesselMasterName = seniorOffiers.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.FullName).FirstOrDefault();
                ChiefEnggName = seniorOffiers.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                // Clears both names when there is no data. A bound view then shows nothing instead
                // of stale names.
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Clears ArrowFlag on all nine cards. It reads the card properties directly, so it must
        /// not be called after Cleanup has set them to null.
        /// </summary>
        public void ReSetFlags()
        {
            AllAccObj.ArrowFlag = false;
            FirstAidObj.ArrowFlag = false;
            LostTimeObj.ArrowFlag = false;
            TotalIncidentsObj.ArrowFlag = false;
            MyActionsObj.ArrowFlag = false;
            MyReviewsObj.ArrowFlag = false;
            NearMissesObj.ArrowFlag = false;
            UnSafeObj.ArrowFlag = false;
            SafeObj.ArrowFlag = false;
        }

        /// <summary>
        /// Releases the command reference, calls Cleanup on each card and drops it, then drops the
        /// shared dictionary. Each step is guarded by a null check, so a second call skips what is
        /// already gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }
            if (_firstAidObj != null)
            {
                _firstAidObj.Cleanup();
                _firstAidObj = null;
            }
            if (_allAccObj != null)
            {
                _allAccObj.Cleanup();
                _allAccObj = null;
            }
            if (_lostTimeObj != null)
            {
                _lostTimeObj.Cleanup();
                _lostTimeObj = null;
            }
            if (_totalIncidentsObj != null)
            {
                _totalIncidentsObj.Cleanup();
                _totalIncidentsObj = null;
            }
            if (_myActionsObj != null)
            {
                _myActionsObj.Cleanup();
                _myActionsObj = null;
            }
            if (_myReviewsObj != null)
            {
                _myReviewsObj.Cleanup();
                _myReviewsObj = null;
            }
            if (_nearMissesObj != null)
            {
                _nearMissesObj.Cleanup();
                _nearMissesObj = null;
            }
            if (_safeObj != null)
            {
                _safeObj.Cleanup();
                _safeObj = null;
            }
            if (_unSafeObj != null)
            {
                _unSafeObj.Cleanup();
                _unSafeObj = null;
            }
            if (_paramters != null)
            {
                // Only this view model's reference is dropped. The cards already released above
                // were the other holders of the dictionary.
                _paramters = null;
            }
            // The base cleanup runs last, after this class's own members are released.
            base.Cleanup();
        }

        /// <summary>
        /// Card properties raise a notification on every assignment with no equality check.
        /// Replacing a card here does not rewire its command or parameters.
        /// </summary>
        public LandingPageDetails AllAccObj
        {
            get { return _allAccObj; }
            set
            {
                _allAccObj = value;
                RaisePropertyChanged(() => AllAccObj);
            }
        }

        public LandingPageDetails UnSafeObj
        {
            get { return _unSafeObj; }
            set
            {
                _unSafeObj = value;
                RaisePropertyChanged(() => UnSafeObj);
            }
        }

        public LandingPageDetails FirstAidObj
        {
            get { return _firstAidObj; }
            set
            {
                _firstAidObj = value;
                RaisePropertyChanged(() => FirstAidObj);
            }
        }

        public LandingPageDetails LostTimeObj
        {
            get { return _lostTimeObj; }
            set
            {
                _lostTimeObj = value;
                RaisePropertyChanged(() => LostTimeObj);
            }
        }

        public LandingPageDetails TotalIncidentsObj
        {
            get { return _totalIncidentsObj; }
            set
            {
                _totalIncidentsObj = value;
                RaisePropertyChanged(() => TotalIncidentsObj);
            }
        }

        public LandingPageDetails NearMissesObj
        {
            get { return _nearMissesObj; }
            set
            {
                _nearMissesObj = value;
                RaisePropertyChanged(() => NearMissesObj);
            }
        }

        public LandingPageDetails MyReviewsObj
        {
            get { return _myReviewsObj; }
            set
            {
                _myReviewsObj = value;
                RaisePropertyChanged(() => MyReviewsObj);
            }
        }

        public LandingPageDetails MyActionsObj
        {
            get { return _myActionsObj; }
            set
            {
                _myActionsObj = value;
                RaisePropertyChanged(() => MyActionsObj);
            }
        }

        public LandingPageDetails SafeObj
        {
            get { return _safeObj; }
            set
            {
                _safeObj = value;
                RaisePropertyChanged(() => SafeObj);
            }
        }

        /// <summary>
        /// Set by GetVesselMaster, and null until that runs or when no Master is found.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        /// <summary>
        /// Set by GetVesselMaster and null when no Chief Engineer is found.
        /// </summary>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Replacing the dictionary through this setter does not update the cards, which keep the
        /// instance they were given in OnInitialised.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

    }
}
