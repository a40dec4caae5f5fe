/*
 * Wraps one crew line-up card for binding in port planning. A card is either a crew member or the
 * card that adds one. Properties backed by the entity read through to Entity. With no entity
 * attached they return null or false, and any set is dropped. When an entity is attached they mark
 * the record dirty only on a real change, but always raise notification. Local fields hold the
 * date window and port context, which the navigation methods copy into fresh start parameters. Two
 * lazily created RelayCommands are gated by CanViewCrewMaintainer and CanAdd, and CrewFullName is
 * rebuilt from the name parts on every read.
 */
using System.Linq;
using System;

using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.PortPlanning;

using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortCrewLineupDetailViewModel : BaseEntityWrapper<PortCrewLineupDetail>
    {
        /// <summary>
        /// These two flags back CanViewCrewMaintainer and CanAdd, which the command predicates read
        /// each time CanExecute is evaluated.
        /// </summary>
        private bool _canViewCrewMaintainer;
        private bool _canAdd;
        /// <summary>
        /// Holds context for navigation. Nothing shown assigns these fields, so the values passed
        /// downstream stay null unless they are set elsewhere in this partial class.
        /// </summary>
        private bool _isAddButton;
        /// <summary>
        /// The date window is copied into the onboard parameters by GetOnboardParameters, and a
        /// null bound is passed on as null.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// The port context is read only by NavigateToCrewChange and is set through the plain
        /// properties near the end of the class.
        /// </summary>
        private string _portId;
        private string _posId;
        private string _portName;
        private string _countryCode;

        public string CrewId
        {
            // With no entity attached this returns null, so ViewCrewMaintainer would then pass a
            // null crew id to both the working-list model and the summary call.
            get { return (Entity != null) ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CrewId);
                }
            }
        }

        public string VesselId
        {
            // VesselId is stored on the entity here, not in a local field. Both crew navigation
            // paths and the onboard parameters therefore take the vessel from Entity.
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return (Entity != null) ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => VesselName);
                }
            }
        }

        public string SetId
        {
            get { return (Entity != null) ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => SetId);
                }
            }
        }

        public string RankId
        {
            get { return (Entity != null) ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get { return (Entity != null) ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return (Entity != null) ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => RankDescription);
                }
            }
        }

        public string Status
        {
            get { return (Entity != null) ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => Status);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return (Entity != null) ? Entity.StartDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return (Entity != null) ? Entity.EndDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => EndDate);
                }
            }
        }

        public string FirstName
        {
            get { return (Entity != null) ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get { return (Entity != null) ? Entity.MiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => MiddleName);
                }
            }
        }

        public string LastName
        {
            get { return (Entity != null) ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;                        
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => LastName);
                }
            }
        }

        /// <summary>
        /// Temporary crew are routed to crew management, even when not in vessel view (see
        /// NavigateCrew).
        /// </summary>
        public bool IsTemporaryCrew
        {
            // Without an entity this returns false, so the branch in NavigateCrew then depends on
            // IsVesselView alone.
            get { return (Entity != null) ? Entity.IsTemporaryCrew : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTemporaryCrew, value))
                    {
                        Entity.IsTemporaryCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool>(() => IsTemporaryCrew);
                }
            }
        }
        
        public bool IsSignOnCrew
        {
            get { return (Entity != null) ? Entity.IsSignOnCrew : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSignOnCrew, value))
                    {
                        Entity.IsSignOnCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool>(() => IsSignOnCrew);
                }
            }
        }

        /// <summary>
        /// Both commands are built on first access and cached, and each predicate is a lambda that
        /// re-reads its flag rather than a captured value.
        /// </summary>
        private RelayCommand _viewCrewMaintainerCommand;
        /// <summary>
        /// The command is created on first access and cached, so every binding shares one instance
        /// and its CanExecute state.
        /// </summary>
        public RelayCommand ViewCrewMaintainerCommand { get { return _viewCrewMaintainerCommand ?? (_viewCrewMaintainerCommand = new RelayCommand(ViewCrewMaintainer, () => CanViewCrewMaintainer)); } }

        private RelayCommand _addCommand;
        /// <summary>
        /// Add runs the same crew-management navigation as the vessel-view branch of NavigateCrew,
        /// gated by CanAdd.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(Add, () => CanAdd)); } }

        /// <summary>
        /// Formats the name as "Last, First Middle". The comma appears only when there is a last
        /// name and at least one other part, and the space only when both first and middle names
        /// exist. For example, "Doe", "Jo" and "Ann" give "Doe, Jo Ann", a last name alone gives
        /// "Doe", and blank first and last names give just the middle name.
        /// </summary>
        private string GetCrewFullName()
        {
            // The result starts empty, so a record with every name blank, or no entity, gives an
            // empty string rather than null.
            string output = string.Empty;
            // IsNullOrWhiteSpace only decides whether a part is included. A present part is
            // appended as it stands, so its own leading or trailing spaces are kept.
            if (!string.IsNullOrWhiteSpace(LastName))
            {
                output += LastName;
            }
            // This separate check stops a trailing ", " from appearing when the last name is the
            // only part present.
            if (!string.IsNullOrWhiteSpace(LastName) && (!string.IsNullOrWhiteSpace(FirstName) || !string.IsNullOrWhiteSpace(MiddleName)))
            {
                output += ", ";
            }
            // The space is added only after a first name and only when a middle name follows. A
            // middle name alone, such as "Ann", therefore has no leading space.
            if (!string.IsNullOrWhiteSpace(FirstName))
            {
                output += FirstName;
                if (!string.IsNullOrWhiteSpace(MiddleName))
                {
                    output += " ";
                }
            }
            // A middle name with a last name but no first name gives "Doe, Ann", because the comma
            // check above accepts either first or middle.
            if (!string.IsNullOrWhiteSpace(MiddleName))
            {
                output += MiddleName;
            }
            return output;
        }

        /// <summary>
        /// Vessel view or temporary crew open crew management, using the vessel and the date
        /// window. In all other cases the crew list opens for this crew member's vessel.
        /// </summary>
        public void NavigateCrew()
        {
            // If either condition holds, the crew list branch is skipped, even for a permanent
            // crew member outside vessel view.
            if (IsVesselView || IsTemporaryCrew)
            {
                // A fresh parameter object is built on each call, so it carries the window and
                // vessel as they are at the moment of navigation.
                VMService.ModuleNavigationService.OnboardCrewing.NavigateToCrewManagement(NavigationContext, GetOnboardParameters());                
            }
            else
            {
                // The vessel id and name come from the entity, so they are null when no entity is
                // attached.
                VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);                        
            }

        }

        /// <summary>
        /// The add tile opens crew management for its vessel over the tile's date window, where
        /// crew are added.
        /// </summary>
        private void Add()
        {
            // Add takes no arguments and relies only on VesselId and the stored window, so the add
            // card needs those set before the command runs.
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToCrewManagement(NavigationContext, GetOnboardParameters());
        }

        /// <summary>
        /// Opens this crew member's summary in the crew maintainer.
        /// </summary>
        private void ViewCrewMaintainer()
        {
            // The working-list model receives the id and both names. The summary call is given
            // CrewId again, together with null and false.
            CrewWorkingListViewModel crew = new CrewWorkingListViewModel(NavigationContext, false) { CrewId = CrewId, CrewForeName = FirstName, CrewSurName = LastName };
            VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crew, CrewId, null, false);
        }

        /// <summary>
        /// The date window comes from _fromDate and _toDate, and both may be null.
        /// </summary>
        private PortPlanningOnboardParameters GetOnboardParameters()
        {
            // The parameter object is new on each call, and this method writes exactly three
            // members: vessel, from date and to date.
            PortPlanningOnboardParameters parameter = new PortPlanningOnboardParameters();
            // This is the entity-backed VesselId, so with no entity attached the parameter carries
            // a null vessel.
            parameter.VesselId = VesselId;
            parameter.FromDate = _fromDate;
            parameter.ToDate= _toDate;
            return parameter;
        }

        /// <summary>
        /// Matches the crew-change navigation of the lineup view model, but sends no LineupId, so
        /// the target screen is not limited to a single lineup.
        /// </summary>
        public void NavigateToCrewChange()
        {
            // Apart from the missing LineupId, the vessel here comes from the entity rather than
            // from a local field.
            EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameterOnboardCrewing = new ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter();
            parameterOnboardCrewing.VesselId = VesselId;
            // As in the lineup view model, the crew structure flag is set to true on every call.
            parameterOnboardCrewing.IsCrewStructureApplicable = true;
            parameterOnboardCrewing.PortId = _portId;
            parameterOnboardCrewing.PortName = _portName;
            parameterOnboardCrewing.PosId = _posId;
            parameterOnboardCrewing.CountryCode = _countryCode;
            // The same navigation context held by this wrapper is passed through to the
            // crew-change screen.
            VMService.ModuleNavigationService.OnboardCrewing.CrewChangeNavigation(NavigationContext, parameterOnboardCrewing);
        }
        

        public bool CanViewCrewMaintainer
        {
            get { return _canViewCrewMaintainer; }
            set
            {
                // Unlike the Set-based properties, this setter has no equality check and raises
                // notification even when the value is the same.
                _canViewCrewMaintainer = value;
                RaisePropertyChanged(() => CanViewCrewMaintainer);
            }
        }

        public bool CanAdd
        {
            get { return _canAdd; }
            set
            {
                // CanAdd follows the same rule: the value is stored and notification is raised on
                // every assignment.
                _canAdd = value;
                RaisePropertyChanged(() => CanAdd);
            }
        }
        public PortCrewLineupDetailViewModel()
        {
        }

        /// <summary>
        /// The entity and context go to the base constructor with false, isStartMarkingDirty and
        /// true. Callers that omit the last argument get true for isStartMarkingDirty.
        /// </summary>
        public PortCrewLineupDetailViewModel(PortCrewLineupDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Whether this item is the card that adds a line-up rather than a crew member.
        /// </summary>
        public bool IsAddButton
        {
            get { return _isAddButton; }
            // IsAddButton is held locally rather than on the entity, so setting it never goes
            // through AddConditionalIsDirty.
            set { Set(() => IsAddButton, ref _isAddButton, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            // Changing FromDate or ToDate affects only later navigation. Parameters already built
            // keep the values they were created with.
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public string PortId
        {
            get { return _portId; }
            // The port fields are stored only for navigation and are not written to the entity, so
            // changing them does not mark the record dirty.
            set { Set(() => PortId, ref _portId, value); }
        }

        public string PosId
        {
            get { return _posId; }
            set { Set(() => PosId, ref _posId, value); }
        }

        public string PortName
        {
            get { return _portName; }
            set { Set(() => PortName, ref _portName, value); }
        }

        public string CountryCode
        {
            get { return _countryCode; }
            set { Set(() => CountryCode, ref _countryCode, value); }
        }

        /// <summary>
        /// The crew member's name as "Last, First Middle", from the names that are present.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // The name has no backing field and gets no notification of its own, so a view
                // bound to it keeps the old text after a name part changes until it reads the
                // property again.
                return GetCrewFullName();
            }
        }

        public void ShowCantMoveCrewCardAlert()
        {
            // The alert uses a fixed information message and goes through the dialog service on
            // the UI.
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Crew line-up cards cannot be moved here. Kindly update the line-up from the Crewing module.");
        }
    }
}
