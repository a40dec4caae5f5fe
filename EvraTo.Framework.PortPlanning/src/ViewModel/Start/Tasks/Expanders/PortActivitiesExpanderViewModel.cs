/*
 * Manages the port activities expander, which lists activities for a vessel over a date window and
 * lets the selected one be edited or deleted. SetParameters only stores the vessel, posId and
 * dates. Refresh turns them into a request, fills in defaults for missing dates, and reloads the
 * collection, whose completion callback updates the title and visibility. Selection changes in the
 * collection re-evaluate the expander's edit and delete commands.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PortPlanning.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders
{
    public class PortActivitiesExpanderViewModel : TaskExpanderViewModel
    {
        #region Fields
        private string _vesselId;
        private string _posId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        #endregion

        #region Properties

        private PortActivityCollectionViewModel _activities;
        public PortActivityCollectionViewModel Activities
        {
            get { return _activities; }
            set { Set(() => Activities, ref _activities, value); }
        }

        #endregion

        #region Constructor
        public PortActivitiesExpanderViewModel(INavigationContext context)
            : base(context, "Port Activities", null)
        {
            // Shows the edit icon instead of the module navigation button. Edit and delete are
            // passed to the collection rather than to another module.
            SetInfoIconText(null);
            HideModuleNavigationButton();
            ShowEditIcon();
            InitialiseActivities();
        }
        #endregion

        #region Members
        protected override bool CanDeleteTask()
        {
            // Both edit and delete need a selected item. RaiseSelectedItemChanged re-evaluates
            // these checks whenever the selection moves.
            return _activities != null && _activities.SelectedItem != null;
        }

        protected override void DeleteTask()
        {
            var TBD = DeleteTaskAsync();
        }

        protected override bool CanEditTask()
        {
            return _activities != null && _activities.SelectedItem != null;
        }

        protected override void EditTask()
        {
            if (_activities != null)
            {
                _activities.EditTask();
            }
        }

        private async Task DeleteTaskAsync()
        {
            // The busy state covers the whole await of the collection's delete.
            AddIsBusy();

            if (_activities != null)
            {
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
            // Reacts only to messages flagged as port planning activity, such as the one
            // AddEditPortActivityDialogViewModel sends after a successful save.
            if (message != null && message.IsPortPlanningActivity)
            {
                Refresh();
            }
        }

        private void InitialiseActivities()
        {
            if (_activities == null)
            {
                Activities = new PortActivityCollectionViewModel(NavigationContext)
                {
                    OnRefreshComplete = OnRefreshComplete,
                    SelectedItemChanged = RaiseSelectedItemChanged
                };
            }
        }

        public void SetParameters(string vesselId, string posId, DateTime? startDate, DateTime? endDate)
        {
            _vesselId = vesselId;
            _posId = posId;
            _fromDate = startDate;
            _toDate = endDate;
        }

        private void OnRefreshComplete()
        {
            int count = (Activities != null) ? Activities.ItemsCount : 0;
            SetTitle(count);

            // Hiding first and showing only for a positive count keeps the expander hidden
            // whenever the list comes back empty.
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
                // The request is rebuilt on each refresh, so a missing start date follows the
                // current day at the time of the refresh.
                _activities.SetParameters(GetRequest());
                _activities.Refresh();
            }
        }

        private PortPlanningActivityRequest GetRequest()
        {
            var request = new PortPlanningActivityRequest
            {
                VesselId = _vesselId,
                FromDate = GetFromDate(),
                PosId = _posId,
                ToDate = GetToDate()
            };

            return request;
        }

        private DateTime GetToDate()
        {
            // Dates are cut to midnight. A start at 14:30 on day D with no end date gives FromDate
            // D and ToDate D+1, and with no dates at all the window runs from today to tomorrow.
            return _toDate != null ? _toDate.Value.Date : AddTomorrow(GetFromDate());
        }

        private DateTime AddTomorrow(DateTime date)
        {
            return date.Date.AddDays(1);
        }

        private DateTime GetFromDate()
        {
            return _fromDate != null ? _fromDate.Value.Date : DateTime.Now.Date;
        }

        public override void Cleanup()
        {
            // The collection is cleaned up before it is dropped, so its callbacks into this
            // expander no longer fire.
            if (_activities != null)
            {
                _activities.Cleanup();
                _activities = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
