/*
 * Lets a user view or edit the crew answers recorded against one hazard, then writes them back to
 * that hazard when the user confirms. Refresh takes the hazard, the full risk-type list and the
 * crew list from the navigation parameter, splits the risk types into three sorted lists and wraps
 * each undeleted answer in a view model linked to its crew member. The answers call back into this
 * dialog to resolve risk types by id. The navigation context's dirty flag drives whether
 * AddCommand can run, and Add copies the working answer list onto the hazard entity before
 * closing.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.OfficeSafetyAssessment;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    public class AddEditCrewAnswerDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Member Fields
        /// <summary>
        /// Holds the unfiltered risk-type list from the navigation parameter; the three filtered
        /// lists are built from it, and answer lookups by RAT_ID search it.
        /// </summary>
        private List<RiskTypeDetailViewModel> _allRiskTypes;
        /// <summary>
        /// Crew taken from the navigation parameter, used only to match each answer to its crew
        /// member by JclId or SetId.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _crewDetailsList;
        /// <summary>
        /// Working answer list returned by GetClone in Refresh; the answer view models wrap its
        /// items, and Add assigns this list to the hazard entity.
        /// </summary>
        private List<TorvalixHazardAnswerDetail> _hazardAnswerDetails;
        private CrewHazardAnswerDetailCollectionViewModel _crewHazardAnswers;
        private List<RiskTypeDetailViewModel> _likelihoodTypes;
        private List<RiskTypeDetailViewModel> _severityTypes;
        private List<RiskTypeDetailViewModel> _riskTypes;
        private TorvalixHazardDetailViewModel _hazard;
        private bool _canEditAnswer;

        private List<AdditionalColumnViewModel> _additionalColumns;
        private bool _isStartDateColumnVisible;
        private bool _isEndDateColumnVisible;
        private bool _isPmosDateColumnVisible;
        private bool _isAirportColumnVisible;
        private bool _isPlanningStatusColumnVisible;
        /// <summary>
        /// Number of AdditionalColumns entries currently selected, recomputed by each column's
        /// callback; for example, selecting Start Date and Airport gives 2.
        /// </summary>
        private int _selectedAdditionalColumnCount;
        #endregion

        #region Member Properties
        public CrewHazardAnswerDetailCollectionViewModel CrewHazardAnswers
        {
            get { return _crewHazardAnswers; }
            set { Set(() => CrewHazardAnswers, ref _crewHazardAnswers, value); }
        }
        public List<RiskTypeDetailViewModel> LikelihoodTypes
        {
            get { return _likelihoodTypes; }
            set { Set(() => LikelihoodTypes, ref _likelihoodTypes, value); }
        }
        public List<RiskTypeDetailViewModel> SeverityTypes
        {
            get { return _severityTypes; }
            set { Set(() => SeverityTypes, ref _severityTypes, value); }
        }
        public List<RiskTypeDetailViewModel> RiskTypes
        {
            get { return _riskTypes; }
            set { Set(() => RiskTypes, ref _riskTypes, value); }
        }
        public TorvalixHazardDetailViewModel Hazard
        {
            get { return _hazard; }
            set { Set(() => Hazard, ref _hazard, value); }
        }
        public bool CanEditAnswer
        {
            get { return _canEditAnswer; }
            set { Set(() => CanEditAnswer, ref _canEditAnswer, value); }
        }

        public List<AdditionalColumnViewModel> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set(() => AdditionalColumns, ref _additionalColumns, value); }
        }
        public bool IsStartDateColumnVisible
        {
            get { return _isStartDateColumnVisible; }
            set { Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value); }
        }
        public bool IsEndDateColumnVisible
        {
            get { return _isEndDateColumnVisible; }
            set { Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value); }
        }
        public bool IsPmosDateColumnVisible
        {
            get { return _isPmosDateColumnVisible; }
            set { Set(() => IsPmosDateColumnVisible, ref _isPmosDateColumnVisible, value); }
        }
        public bool IsAirportColumnVisible
        {
            get { return _isAirportColumnVisible; }
            set { Set(() => IsAirportColumnVisible, ref _isAirportColumnVisible, value); }
        }
        public bool IsPlanningStatusColumnVisible
        {
            get { return _isPlanningStatusColumnVisible; }
            set { Set(() => IsPlanningStatusColumnVisible, ref _isPlanningStatusColumnVisible, value); }
        }
        public int SelectedAdditionalColumnCount
        {
            get { return _selectedAdditionalColumnCount; }
            set { Set(() => SelectedAdditionalColumnCount, ref _selectedAdditionalColumnCount, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            // Created on first access; CanAdd is re-queried whenever RaiseCommandChanges fires.
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }
        #endregion

        #region Constructor
        public AddEditCrewAnswerDetailsDialogViewModel() : base("Crew Answer Details", "Crew Answer Details", new ResourceIcon("DefaultGeometry"))
        {
            // In the designer no real navigation happens, so a design context is hooked to give
            // the view data to bind to.
            if (IsInDesignMode)
                HookContext(NavigationContext.DesignContext());
        }
        #endregion

        #region Initialise
        protected override void Initialise()
        {
            // Each dirty-flag change re-evaluates AddCommand, so Add becomes available only after
            // the context reports a change.
            NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;

            // Each column's callback sets its own visibility flag and then recounts every selected
            // column, so the count stays right in whatever order columns are toggled.
            AdditionalColumns = new List<AdditionalColumnViewModel>()
            {
                new AdditionalColumnViewModel(isSelected =>
                                              {
                                                  IsStartDateColumnVisible = isSelected;
                                                  SelectedAdditionalColumnCount = AdditionalColumns.Count(x => x.IsSelected);
                                              })
                {
                    Label = "Start Date"
                },
                new AdditionalColumnViewModel(isSelected =>
                                              {
                                                  IsEndDateColumnVisible = isSelected;
                                                  SelectedAdditionalColumnCount = AdditionalColumns.Count(x => x.IsSelected);
                                              })
                {
                    Label = "End Date"
                },
                new AdditionalColumnViewModel(isSelected =>
                                              {
                                                  IsPlanningStatusColumnVisible = isSelected;
                                                  SelectedAdditionalColumnCount = AdditionalColumns.Count(x => x.IsSelected);
                                              })
                {
                    Label = "Planning Status"
                },
                new AdditionalColumnViewModel(isSelected =>
                                              {
                                                  IsAirportColumnVisible = isSelected;
                                                  SelectedAdditionalColumnCount = AdditionalColumns.Count(x => x.IsSelected);
                                              })
                {
                    Label = "Airport"
                },
                new AdditionalColumnViewModel(isSelected =>
                                              {
                                                  IsPmosDateColumnVisible = isSelected;
                                                  SelectedAdditionalColumnCount = AdditionalColumns.Count(x => x.IsSelected);
                                              })
                {
                    Label = "PMOS Date"
                }
            };
        }
        #endregion

        #region Refresh
        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the dialog unchanged.
            TorvalixNavigationParameter p = parameter as TorvalixNavigationParameter;
            if (p != null)
            {
                CanEditAnswer = p.IsInEditMode;

                if (CanEditAnswer)
                {
                    Title = "Edit Crew Answer Details";
                }
                else
                {
                    Title = "View Crew Answer Details";
                }
                TorvalixHazardDetailViewModel daHazard = p.SharedObject as TorvalixHazardDetailViewModel;
                Hazard = daHazard;
                _allRiskTypes = p.SharedObjectTarget as List<RiskTypeDetailViewModel>;
                _crewDetailsList = p.SharedObject2 as SpecialisedObservableCollection<TorvalixCrewDetailViewModel>;

                // Each filtered list keeps only the entries whose RAT_Type equals its code, sorted
                // ascending by RAT_Risk. When no entry matches, the property is not assigned and
                // keeps its earlier value.
                int likelihoodTypeCode = 3;
                int severityTypeCode = 4;
                int riskTypeCode = 5;

                if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == likelihoodTypeCode))
                {
                    LikelihoodTypes = _allRiskTypes.Where(x => x.RAT_Type == likelihoodTypeCode).OrderBy(x => x.RAT_Risk).ToList();
                }

                if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == severityTypeCode))
                {
                    SeverityTypes = _allRiskTypes.Where(x => x.RAT_Type == severityTypeCode).OrderBy(x => x.RAT_Risk).ToList();
                }

                if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_Type == riskTypeCode))
                {
                    RiskTypes = _allRiskTypes.Where(x => x.RAT_Type == riskTypeCode).OrderBy(x => x.RAT_Risk).ToList();
                }

                // Answers are loaded only when the hazard entity has an answer list; otherwise
                // CrewHazardAnswers stays as it was.
                if (daHazard != null && daHazard.Entity != null && daHazard.Entity.HazardAnswerDetails != null)
                {
                    _hazardAnswerDetails = daHazard.Entity.HazardAnswerDetails.GetClone<List<TorvalixHazardAnswerDetail>>();
                    CrewHazardAnswers = new CrewHazardAnswerDetailCollectionViewModel(NavigationContext);
                    // Answers marked JchIsDeleted get no view model but remain in
                    // _hazardAnswerDetails, so Add writes them back as well. The crew match uses
                    // SetId when JclId is blank and JclId otherwise, giving null crew details when
                    // nothing matches. Answers whose Cca_IsOfficer is true sort first; those with
                    // no matched crew sort after those with a value, because null compares lowest.
                    // Within each group, answers are ordered by ascending RankSequenceNumber.
                    List<TorvalixHazardAnswerDetailViewModel> crewAnswers = _hazardAnswerDetails.Where(x => !x.JchIsDeleted)
                        .Select(x => new TorvalixHazardAnswerDetailViewModel(x, NavigationContext, false)
                        {
                            CrewDetails = string.IsNullOrWhiteSpace(x.JclId) ?
                                  _crewDetailsList.FirstOrDefault(y => Equals(x.SetId, y.SetId)) :
                                  _crewDetailsList.FirstOrDefault(y => Equals(x.JclId, y.JclId)),
                            GenericHazardAnswerDetails = daHazard.Entity.GenericHazardAnswerDetails != null ? daHazard.Entity.GenericHazardAnswerDetails.ToList() : null,
                            AnswerTypes = daHazard.AnswerTypes != null ? daHazard.AnswerTypes.ToList() : null,
                            AdditionalHazardAnswerDetails = daHazard.Entity.AdditionalHazardAnswerDetails != null ? daHazard.Entity.AdditionalHazardAnswerDetails.ToList() : null
                        })
                        .OrderByDescending(x => x.CrewDetails?.Cca_IsOfficer)
                        .ThenBy(x => x.CrewDetails?.RankSequenceNumber)
                        .ToList();

                    CrewHazardAnswers.AddRange(crewAnswers);

                    // The handler is attached before InitSelectedValues runs, so a risk-type
                    // request raised during initialisation already reaches this dialog.
                    // SetStartMarkDirty runs last, after the selected values are in place.
                    crewAnswers.ForEach(x =>
                    {
                        x.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                        x.InitSelectedValues();
                        x.SetStartMarkDirty();
                    });
                }
            }
        }
        #endregion

        #region RaiseCommandChanges
        /// <summary>
        /// Refreshes AddCommand before the base class raises its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Fires on every IsDirty change, in either direction, so AddCommand is re-evaluated both
        /// when an edit is made and when it is undone.
        /// </summary>
        private void OnNavigationContextIsDirtyChanged(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// When Hazard or its entity is null, nothing is written and the dialog stays open.
        /// </summary>
        private void Add()
        {
            if (Hazard != null && Hazard.Entity != null)
            {
                // The hazard entity keeps its answer list until this point, so closing without Add
                // leaves it with the list it had when the dialog opened.
                Hazard.Entity.HazardAnswerDetails = _hazardAnswerDetails;
                Hazard.UpdateIsAnswerTypeValid();
                Hazard.AddIsDirty();

                // After the answers change, the parent's averages, counts and maximum risk are
                // recalculated from its active hazards.
                if (Hazard.Parent != null)
                {
                    Hazard.Parent.UpdateAvgCountAndMaxRiskByActiveHazards();
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Requires a navigation context whose IsDirty flag is set, so an untouched dialog cannot
        /// be confirmed.
        /// </summary>
        private bool CanAdd()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Searches all risk types, not only the three filtered lists. For example, a ratId held by
        /// a likelihood entry returns that entry, and an unknown id or a missing list returns null.
        /// </summary>
        private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
        {
            return _allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_ID == ratId) ? _allRiskTypes.First(x => x.RAT_ID == ratId) : null;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Detaches every handler this dialog attached, to the context and to each answer, before
        /// the answers are cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }

            _addCommand = null;

            if (CrewHazardAnswers != null)
            {
                CrewHazardAnswers.ToList().ForEach(x => x.RiskTypeDetailRequested -= OnRiskTypeDetailRequested);
                CrewHazardAnswers.Cleanup();
            }
            // These three lists were built by ToList in Refresh, so clearing them does not affect
            // the shared risk-type list.
            if (_likelihoodTypes != null)
            {
                _likelihoodTypes.Clear();
                _likelihoodTypes = null;
            }
            if (_severityTypes != null)
            {
                _severityTypes.Clear();
                _severityTypes = null;
            }
            if (_riskTypes != null)
            {
                _riskTypes.Clear();
                _riskTypes = null;
            }

            // This reference points to the list passed in by the navigation parameter, so it is
            // only dropped, not cleared; clearing it would empty the caller's list.
            _allRiskTypes = null;

            base.Cleanup();
        }
        #endregion
    }
}
