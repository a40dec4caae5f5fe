/*
 * Lists a vessel's inspection port activities in a task expander with edit, delete and
 * module-navigation actions. SetParameters stores the vessel, position id, an explicit date range
 * and a fallback filter range. Refresh builds a PortPlanningActivityRequest from these and reloads
 * the owned InspPortActivityCollectionViewModel. The collection calls back when a refresh
 * completes, which retitles the expander and shows or hides it, and when the selection changes,
 * which re-evaluates the edit and delete commands that need a selected item. A saved-activities
 * message for the inspection module triggers a refresh.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Resource.Resource;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders
{
    public class InspPortActivitiesExpanderViewModel : TaskExpanderViewModel
    {
        private string _vesselId;
        private string _vesselName;
        private string _posId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// This fallback window is used wherever the matching explicit date is null.
        /// </summary>
        private DateTime? _filterStart;
        private DateTime? _filterEnd;

        private InspPortActivityCollectionViewModel _activities;
        public InspPortActivityCollectionViewModel Activities
        {
            get => _activities;
            set => Set(() => Activities, ref _activities, value);
        }

        public InspPortActivitiesExpanderViewModel(INavigationContext context)
            : base(context, "Inspection", null)
        {
            SetInfoIconText(null);
            ShowModuleNavigtionButton();
            ShowEditIcon();
            InitialiseActivities();
        }

        /// <summary>
        /// Delete is enabled only while the collection has a selected item;
        /// RaiseSelectedItemChanged makes the commands re-query this when the selection moves.
        /// </summary>
        protected override bool CanDeleteTask() => _activities?.SelectedItem != null;
        
        protected override void NavigateModule()
        {
            var userMenuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Ship,
                DisplayText = _vesselName,
                Identifier = _vesselId
            };

            // Explicit dates are passed with their time of day, and the filter dates stand in when
            // they are null. The request built for Refresh instead cuts explicit dates to
            // midnight.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new Common.ModuleNavigation.Inspection.InspectionsStartParameters(_fromDate.HasValue ? _fromDate.Value : _filterStart,_toDate.HasValue ? _toDate.Value : _filterEnd, _vesselId, String.Empty, null, userMenuItem,"",""));
        }

        protected override void DeleteTask()
        {
            // Starts the asynchronous delete and returns at once; the busy state is handled inside
            // DeleteTaskAsync.
            var deleteTask = DeleteTaskAsync();
        }

        protected override bool CanEditTask() => _activities?.SelectedItem != null;

        protected override void EditTask()
        {
            if (_activities != null) {
                Activities.EditTask();
            }
        }

        private async System.Threading.Tasks.Task DeleteTaskAsync()
        {
            // The busy marker surrounds the awaited delete, so the view stays busy while the
            // collection deletes.
            AddIsBusy();
            if (_activities != null) {
                await _activities.DeleteTaskAsync();
            }
            RemoveIsBusy();
        }

        private void RaiseSelectedItemChanged()
        {
            RaiseExpanderCommandChanges();
        }

        private void OnPortActivitiesSaved(PortPlanningMessenger message)
        {
            // Only a message whose module key equals the inspection module's key causes a reload;
            // saves from other modules are ignored.
            if (message != null && message.VlkIdModule == EnumsHelper.GetKeyValue(VesselModules.Inspection)) {
                Refresh();
            }
        }

        private void InitialiseActivities()
        {
            if (_activities != null) return;
            // Both callbacks are wired here once; the guard above prevents a second collection
            // with duplicate wiring.
            Activities = new InspPortActivityCollectionViewModel(NavigationContext)
            {
                OnRefreshComplete = OnRefreshComplete,
                SelectedItemChanged = RaiseSelectedItemChanged
            };
        }

        public void SetParameters(string vesselId, string vesselName,
            string posId, DateTime? startDate,
            DateTime? endDate, DateTime? filterStart, DateTime? filterEnd)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            _posId = posId;
            _fromDate = startDate;
            _toDate = endDate;
            _filterStart = filterStart;
            _filterEnd = filterEnd;
        }

        private void OnRefreshComplete()
        {
            var count = _activities?.ItemsCount ?? 0;
            SetTitle(count);
            HideExpander();
            if (count > 0)
            {
                ShowExpander();
            }
            RaiseRefreshCompleted();
        }

        public void Refresh()
        {
            if (_activities != null)
            {
                // A fresh request is built from the stored fields on every refresh, so the latest
                // SetParameters values are used.
                _activities.SetParameters(GetRequest());
                _activities.Refresh();
            }
        }

        private PortPlanningActivityRequest GetRequest()
        {
            return new PortPlanningActivityRequest
            {
                VesselId = _vesselId,
                FromDate = GetFromDate(),
                PosId = _posId,
                ToDate = GetToDate()
            };
        }

        private DateTime GetToDate()
        {
            // An explicit end date is cut to midnight; otherwise the filter end is used as given.
            // If both are null, reading _filterEnd.Value throws InvalidOperationException, so
            // callers must supply at least one of them.
            return _toDate.HasValue ? _toDate.Value.Date : _filterEnd.Value;
        }

        private DateTime AddMonths(DateTime date)
        {
            var dateNow = date.Date;
            var endDate = dateNow.AddMonths(6).Date;
            return new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
        }

        private DateTime GetFromDate() {
            // Follows the same rule as the end date: the explicit start is cut to midnight,
            // otherwise _filterStart must be non-null.
            return _fromDate.HasValue ? _fromDate.Value.Date : _filterStart.Value;
        }

        public override void Cleanup() {
            if (_activities != null) {
                _activities.Cleanup();
                _activities = null;
            }

            base.Cleanup();
        }
    }
}
