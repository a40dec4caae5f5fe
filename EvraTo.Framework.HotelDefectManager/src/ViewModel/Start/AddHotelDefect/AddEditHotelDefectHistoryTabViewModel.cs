/*
 * Shows closed defects recorded earlier against the component of the work order shared with the
 * rest of the add/edit page. Refresh takes a new work order when one is given and starts a fetch
 * that is not awaited. The fetch builds a request from the work order's vessel and component ids
 * and marks the tab busy around the service call. It then replaces the whole list with wrapped
 * rows. The owner learns that the tab was selected through OnIsTabSelectedChanged. Cleanup
 * releases the list, the callback and the work order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    /// History tab of the add/edit defect page: the closed defects recorded before on the same
    /// component as the shared work order, reloaded each time the tab is refreshed.
    /// </summary>
    public class AddEditHotelDefectHistoryTabViewModel : TabItemViewModel<HotelDefectWorkOrderViewModel>
    {
        #region Fields

        /// <summary>
        /// The owner sets this callback. OnSelected runs it only when the tab becomes selected, and
        /// Cleanup sets it to null, which drops the reference to the handler's target.
        /// </summary>
        public Action OnIsTabSelectedChanged;
        /// <summary>
        /// The vessel and component ids of this work order drive the query. Refresh replaces it
        /// only when given a non-null value.
        /// </summary>
        private HotelDefectWorkOrderViewModel _sharedObject;
        private bool _isFromCrewTask;
        private SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel> _defectHistoryList;
        private HotelDefectWorkBasketResponseViewModel _selectedDefect;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the page was opened from the crew task list.
        /// </summary>
        public bool IsFromCrewTask
        {
            get => _isFromCrewTask;
            set => Set(() => IsFromCrewTask, ref _isFromCrewTask, value);
        }

        /// <summary>
        /// Closed defects of the shared work order's component, without the work order itself.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel> DefectHistoryList
        {
            get => _defectHistoryList;
            set => Set(() => DefectHistoryList, ref _defectHistoryList, value);
        }

        /// <summary>
        /// The history row picked in the grid.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel SelectedDefect
        {
            get => _selectedDefect;
            set => Set(() => SelectedDefect, ref _selectedDefect, value);
        }

        #endregion

        #region Constructor

        public AddEditHotelDefectHistoryTabViewModel(INavigationContext navigationContext, HotelDefectWorkOrderViewModel sharedObject,
            bool isFromCrewTask, bool canChangeTabOnDirty)
            : base(navigationContext, "HISTORY", canChangeTabOnDirty, false)
        {
            _sharedObject = sharedObject;
            // The field is written directly, bypassing Set, so no change notification is raised
            // during construction.
            _isFromCrewTask = isFromCrewTask;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reloads the history of the component the given work order points at.
        /// </summary>
        public override void Refresh(HotelDefectWorkOrderViewModel parameter)
        {
            if (parameter != null)
            {
                _sharedObject = parameter;
            }

            // Refresh returns at once and the list is replaced when the task completes. A null
            // parameter re-runs the query for the work order already held.
            _ = GetDefectHistory(CreateCurrentCancelationToken());
        }

        protected override void OnSelected()
        {
            // The callback runs on selection only, never on deselection.
            if (IsSelected && OnIsTabSelectedChanged != null)
            {
                OnIsTabSelectedChanged();
            }
        }

        private async Task GetDefectHistory(CancellationToken token)
        {
            // Without a component id there is nothing to query, so the grid gets an empty list and
            // no service call is made.
            if (_sharedObject == null || string.IsNullOrWhiteSpace(_sharedObject.PtrId))
            {
                DefectHistoryList = new SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel>(NavigationContext);
                return;
            }

            // Only closed defects of the same vessel and component are requested.
            var request = new HotelDefectWorkBasketRequest
            {
                VesselId = _sharedObject.VesId,
                ComponentId = _sharedObject.PtrId,
                Status = new List<string> { EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Closed) }
            };
            List<HotelDefectWorkBasketResponse> history = null;
            // The busy count is lowered in finally, so it stays balanced when the call throws or
            // is cancelled.
            AddIsBusy();
            try
            {
                history = await VMService.DataService.VesselHDMService.GetHotelDefectHistory(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled fetch leaves history null, which gives an empty list. The work order's
            // own record is removed by HdwId: with rows A, B and the current one, the grid shows A
            // and B.
            DefectHistoryList = new SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel>(NavigationContext,
                (history ?? new List<HotelDefectWorkBasketResponse>())
                .Where(x => x.HdwId != _sharedObject.HdwId)
                .Select(x => new HotelDefectWorkBasketResponseViewModel(x, NavigationContext)));
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            OnIsTabSelectedChanged = null;
            // The list is cleaned up before the work order is released and base cleanup runs.
            if (_defectHistoryList != null)
            {
                _defectHistoryList.Cleanup();
                _defectHistoryList = null;
            }

            _sharedObject = null;
            base.Cleanup();
        }

        #endregion
    }
}
