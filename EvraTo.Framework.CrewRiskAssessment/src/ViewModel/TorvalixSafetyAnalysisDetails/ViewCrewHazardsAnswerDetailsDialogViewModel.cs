/*
 * Backs a dialog that lists the crew answer summaries for one hazard, with optional extra columns
 * the user can switch on. RefreshAsync takes the hazard from the navigation parameter, then loads
 * the full risk type catalogue before the answer summaries, so that each answer can resolve risk
 * types by id through the OnRiskTypeDetailRequested handler it is subscribed to. Initialise builds
 * the column toggles, each of which updates one visibility flag and the selected count. Cleanup
 * drops the catalogue and detaches the handlers.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.Framework.Resource;

#endregion

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails
{
    public class ViewCrewHazardsAnswerDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Hazard id taken from the hazard in RefreshAsync; used as the key for the answer summary
        /// request.
        /// </summary>
        private string _hazardDetailId;
        /// <summary>
        /// Risk type catalogue used for lookups by RAT_ID; stays null until a load returns at least
        /// one entry.
        /// </summary>
        private List<RiskTypeDetailViewModel> _allRiskTypes;
        private SpecialisedObservableCollection<TorvalixCrewHazardAnswerSummaryViewModel> _crewHazardAnswers;
        private TorvalixHazardDetailViewModel _hazard;
        private List<AdditionalColumnViewModel> _additionalColumns;
        private bool _isStartDateColumnVisible;
        private bool _isEndDateColumnVisible;
        private bool _isPmosDateColumnVisible;
        private bool _isAirportColumnVisible;
        private bool _isPlanningStatusColumnVisible;
        /// <summary>
        /// Number of additional columns currently selected, recomputed by every toggle callback.
        /// </summary>
        private int _selectedAdditionalColumnCount;

        #endregion

        #region Properties

        /// <summary>
        /// Replaced by a new collection on each non-empty load, never appended to.
        /// </summary>
        public SpecialisedObservableCollection<TorvalixCrewHazardAnswerSummaryViewModel> CrewHazardAnswers
        {
            get => _crewHazardAnswers;
            set => Set(() => CrewHazardAnswers, ref _crewHazardAnswers, value);
        }

        public TorvalixHazardDetailViewModel Hazard
        {
            get => _hazard;
            set => Set(() => Hazard, ref _hazard, value);
        }

        public List<AdditionalColumnViewModel> AdditionalColumns
        {
            get => _additionalColumns;
            set => Set(() => AdditionalColumns, ref _additionalColumns, value);
        }

        public bool IsStartDateColumnVisible
        {
            get => _isStartDateColumnVisible;
            set => Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value);
        }

        public bool IsEndDateColumnVisible
        {
            get => _isEndDateColumnVisible;
            set => Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value);
        }

        public bool IsPmosDateColumnVisible
        {
            get => _isPmosDateColumnVisible;
            set => Set(() => IsPmosDateColumnVisible, ref _isPmosDateColumnVisible, value);
        }

        public bool IsAirportColumnVisible
        {
            get => _isAirportColumnVisible;
            set => Set(() => IsAirportColumnVisible, ref _isAirportColumnVisible, value);
        }

        public bool IsPlanningStatusColumnVisible
        {
            get => _isPlanningStatusColumnVisible;
            set => Set(() => IsPlanningStatusColumnVisible, ref _isPlanningStatusColumnVisible, value);
        }

        public int SelectedAdditionalColumnCount
        {
            get => _selectedAdditionalColumnCount;
            set => Set(() => SelectedAdditionalColumnCount, ref _selectedAdditionalColumnCount, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only in design mode does the constructor hook a context itself, and then a design-time
        /// one.
        /// </summary>
        public ViewCrewHazardsAnswerDetailsDialogViewModel() : base("Crew Answer Details", "Crew Answer Details",
            new ResourceIcon("DefaultGeometry"))
        {
            if (IsInDesignMode)
                HookContext(NavigationContext.DesignContext());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches all risk types, with no hazard filter, and keeps them as view models for
        /// OnRiskTypeDetailRequested.
        /// </summary>
        private async Task GetMatrixValuesDetails(CancellationToken token)
        {
            List<RiskTypeDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXRiskTypeDetails(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty, null or cancelled reply leaves _allRiskTypes as it was, so an earlier
            // catalogue stays in use.
            if (response != null && response.Any())
            {
                _allRiskTypes = response.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Loads the answer summaries for _hazardDetailId and builds a new collection of item view
        /// models, each wired to resolve risk types through this dialog.
        /// </summary>
        private async Task GetCrewLevelHazardsDetails(CancellationToken token)
        {
            List<TorvalixCrewHazardAnswerSummary> data = null;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI
                    .GetCrewHazardAnswerSummaryByHazardId(_hazardDetailId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // With no data, the previous CrewHazardAnswers collection is kept rather than cleared.
            if (data != null && data.Any())
            {
                CrewHazardAnswers = new SpecialisedObservableCollection<TorvalixCrewHazardAnswerSummaryViewModel>();
                foreach (var item in data)
                {
                    var details = new TorvalixCrewHazardAnswerSummaryViewModel(item, NavigationContext);
                    // The handler is attached before InitSelectedValues runs, so the item can
                    // already look up risk types if that call requests them.
                    details.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
                    details.InitSelectedValues();
                    CrewHazardAnswers.Add(details);
                }
            }
        }

        /// <summary>
        /// Returns the first catalogue entry whose RAT_ID equals ratId, or null when the catalogue
        /// is missing or has no match; with duplicate ids the first one wins.
        /// </summary>
        private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
        {
            if (_allRiskTypes != null && _allRiskTypes.Any(x => x.RAT_ID == ratId))
            {
                return _allRiskTypes.First(x => x.RAT_ID == ratId);
            }

            return null;
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates five column toggles in a fixed order. Each callback sets its own visibility flag
        /// and then counts the selected toggles across the whole list; for example, with Start Date
        /// and Airport selected the count is 2, and deselecting Airport makes it 1.
        /// </summary>
        protected override void Initialise()
        {
            AdditionalColumns = new List<AdditionalColumnViewModel>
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

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Only an TorvalixNavigationParameter triggers a load. Any other parameter leaves the
            // dialog unchanged.
            if (parameter is TorvalixNavigationParameter torvalixParameter)
            {
                var hazard = torvalixParameter.SharedObject as TorvalixHazardDetailViewModel;
                Hazard = hazard;
                // If SharedObject is not an TorvalixHazardDetailViewModel, the cast yields null and
                // this line throws.
                _hazardDetailId = hazard.JahId;

                // Hazard is assigned even when its id is null or empty, but then nothing is loaded
                // and earlier answers remain.
                if (!string.IsNullOrEmpty(_hazardDetailId))
                {
                    // Both loads share one token, taken after the previous one is released.
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    // The catalogue is awaited first so that it is already filled when the answers
                    // are built and may request risk types.
                    await GetMatrixValuesDetails(token);
                    await GetCrewLevelHazardsDetails(token);
                }
            }
        }

        /// <summary>
        /// Each item's handler is removed before the collection is cleaned up; ToList copies the
        /// items first, so the unsubscribe loop does not iterate the live collection.
        /// </summary>
        public override void Cleanup()
        {
            if (_allRiskTypes != null)
            {
                _allRiskTypes = null;
            }

            if (CrewHazardAnswers != null)
            {
                CrewHazardAnswers.ToList().ForEach(x => x.RiskTypeDetailRequested -= OnRiskTypeDetailRequested);
                CrewHazardAnswers.Cleanup();
            }

            base.Cleanup();
        }

        #endregion
    }
}
