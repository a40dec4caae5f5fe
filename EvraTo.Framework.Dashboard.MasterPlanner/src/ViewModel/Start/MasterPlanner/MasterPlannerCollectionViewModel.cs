/*
 * Arranges planning-cell search results into rows of five cells each and keeps a two-way "select
 * all" flag in sync with those rows. Setting IsAllSelected pushes the choice down to every row,
 * and each row's IsSelectedChanged event recomputes the flag from the rows. Separately,
 * UpdateRowDetails fetches unplanned berth details for a request into RowDetailsList and derives
 * three counts by planning horizon level. Cleanup releases the details list before the base
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    public class MasterPlannerCollectionViewModel : SpecialisedObservableCollection<PlanningCellCollectionSeparationViewModel>
    {
        #region Private Members
        /// <summary>
        /// Backing field that OnIsSelectedChanged writes directly, so a recomputed value does not
        /// run the setter's push to the rows.
        /// </summary>
        private bool _isAllSelected;
        private SpecialisedObservableCollection<CRWMPDUnplannedBerthDetailViewModel> _rowDetailsList;
        #endregion

        #region Properties
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }

            set
            {
                // Set reports whether the value changed, so rows are updated only on a real change
                // and not on a repeated assignment.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    if (this.Any())
                    {
                        this.ToList().ForEach(item =>
                        {
                            item.UpdateIsSelectedInternally(value);
                        }
                        );
                    }
                }
            }
        }

        public SpecialisedObservableCollection<CRWMPDUnplannedBerthDetailViewModel> RowDetailsList
        {
            get
            {
                return _rowDetailsList;
            }

            set
            {
                Set(() => RowDetailsList, ref _rowDetailsList, value);
            }
        }
        #endregion
        private int _unplannedBerthCriticalCount;

        public int UnplannedBerthCriticalCount
        {
            get { return _unplannedBerthCriticalCount; }
            set { Set(() => UnplannedBerthCriticalCount, ref _unplannedBerthCriticalCount, value); }
        }

        private int _unplannedBerthWarningCount;

        public int UnplannedBerthWarningCount
        {
            get { return _unplannedBerthWarningCount; }
            set { Set(() => UnplannedBerthWarningCount, ref _unplannedBerthWarningCount, value); }
        }

        private int _unplannedBerthRecentCount;

        public int UnplannedBerthRecentCount
        {
            get { return _unplannedBerthRecentCount; }
            set { Set(() => UnplannedBerthRecentCount, ref _unplannedBerthRecentCount, value); }
        }


        #region Constructors

        public MasterPlannerCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public MasterPlannerCollectionViewModel(List<MPDPlanningCellSearchResponse> items, INavigationContext context)
            : base(context)
        {
            InitCollection(items);
        }

        #endregion Constructor

        #region Methods

        public void InitCollection(List<MPDPlanningCellSearchResponse> entities)
        {
            if (entities != null)
            {
                // Each argument below advances x, and the loop header adds one more, so every pass
                // consumes five entries. For example, seven entities give row one from indexes 0
                // to 4 and row two from 5 and 6, with indexes 7 to 9 yielding defaults.
                // ElementAtOrDefault avoids a range error on a short final row.
                for (var x = 0; x < entities.Count; x++)
                {
                    Add(CreateVm(
                        entities.ElementAtOrDefault(x++),
                        entities.ElementAtOrDefault(x++),
                        entities.ElementAtOrDefault(x++),
                        entities.ElementAtOrDefault(x++),
                        entities.ElementAtOrDefault(x)));
                }
            }
        }

        private PlanningCellCollectionSeparationViewModel CreateVm(MPDPlanningCellSearchResponse first,
            MPDPlanningCellSearchResponse second, MPDPlanningCellSearchResponse third, MPDPlanningCellSearchResponse fourth, MPDPlanningCellSearchResponse fifth)
        {
            var entity = new PlanningCellCollectionSeparationViewModel(first, second, third, fourth, fifth, NavigationContext);
            // Subscribing here is what lets a row's selection change update IsAllSelected.
            entity.IsSelectedChanged += OnIsSelectedChanged;
            return entity;
        }

        private void OnIsSelectedChanged(object sender, EventArgs e)
        {
            // An empty collection yields false, because All alone would return true with no rows.
            // The property change is raised by hand because the field is set directly.
            _isAllSelected = this.Any() && this.All(entity => entity.IsAllSelected());
            RaisePropertyChanged(() => IsAllSelected);
        }

        /// <summary>
        /// Returns the first row whose cells include the given one, or null when the cell is null,
        /// the collection is empty or no row matches.
        /// </summary>
        public PlanningCellCollectionSeparationViewModel GetSelectedRowByCell(MPDPlanningCellSearchResponseViewModel selectedCell)
        {
            if (this.Any() && selectedCell != null)
            {
                foreach (var item in this)
                {
                    if (item.ContainsCellItem(selectedCell))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The counts are reset and an empty list is published before the await, so the view shows
        /// a cleared state while the fetch runs.
        /// </summary>
        public async void UpdateRowDetails(MPDPlanningCellSearchRequest request)
        {
            if (request != null)
            {
                UnplannedBerthRecentCount = 0;
                UnplannedBerthWarningCount = 0;
                UnplannedBerthCriticalCount = 0;
                List<CRWMPDUnplannedBerthDetail> rowdetailsTemp = new List<CRWMPDUnplannedBerthDetail>();
                var requestedList = new SpecialisedObservableCollection<CRWMPDUnplannedBerthDetailViewModel>();
                RowDetailsList = requestedList;
                AddIsBusy();
                try
                {
                    // If the fetch is cancelled, the exception is swallowed and rowdetailsTemp
                    // stays the empty list created above, so the counts remain zero.
                    rowdetailsTemp = await VMService.DataService.CrewingDataserviceAPI.GetMPDUnplannedBerthDetails(request,
                        GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A later call replaces RowDetailsList before this one finishes, so the reference
                // check drops results that belong to an older request.
                if (rowdetailsTemp != null && ReferenceEquals(requestedList, RowDetailsList))
                {
                    RowDetailsList.AddRange(rowdetailsTemp
                        .Select(berthDetail => new CRWMPDUnplannedBerthDetailViewModel(berthDetail, NavigationContext, false))
                        .ToList());
                    // Each count matches a row's PlanningHorizonLevel against the integer key of
                    // one enum member: Unsubstantiated feeds the recent count, Warning the warning
                    // count and Urgent the critical count. Rows with any other level are not
                    // counted.
                    UnplannedBerthRecentCount = RowDetailsList.Where(rowDetail => rowDetail.PlanningHorizonLevel == Convert.ToInt32(EnumsHelper.GetKeyValue(PlanningHorizonLevel.Unsubstantiated))).Count();
                    UnplannedBerthWarningCount = RowDetailsList.Where(rowDetail => rowDetail.PlanningHorizonLevel == Convert.ToInt32(EnumsHelper.GetKeyValue(PlanningHorizonLevel.Warning))).Count();
                    UnplannedBerthCriticalCount = RowDetailsList.Where(rowDetail => rowDetail.PlanningHorizonLevel == Convert.ToInt32(EnumsHelper.GetKeyValue(PlanningHorizonLevel.Urgent))).Count();
                }
            }
        }

        /// <summary>
        /// Flattens the selected ids of every row, keeping row order.
        /// </summary>
        public List<string> GetSelectedPlanningCellIds()
        {
            return this.SelectMany(row => row.GetSelectedPlanningCellIds()).ToList() ?? new List<string>();
        }

        #endregion Methods

        #region Overrides
        /// <summary>
        /// The item view models are cleaned before their collection, and the property is nulled so
        /// no further work uses them. Only then does the base clean the rows themselves.
        /// </summary>
        public override void Cleanup()
        {
            if (RowDetailsList != null)
            {
                RowDetailsList.CleanupItems();
                RowDetailsList.Cleanup();
                RowDetailsList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
