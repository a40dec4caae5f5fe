/*
 * Opens a pending-actions list for the vessel, fleet, menu type and date range passed in a
 * HazOcsParameter. RefreshAsync builds a pending-action request from that parameter, cleans up any
 * earlier list, then creates a new scroll collection and refreshes it. Cleanup releases the list
 * and forgets the parameter.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// Popup listing the pending actions for the scope the dashboard passes: vessel, fleet and menu
    /// type, with the dashboard header as its title.
    /// </summary>
    public class ViewPendingActionsViewModel : BaseNavigationViewModel
    {
        #region Fields
        private HazOcsParameter _parameter;
        private ViewPendingActionsScrollCollectionViewModel _pendingActions;
        #endregion

        #region Properties

        public ViewPendingActionsScrollCollectionViewModel PendingActions
        {
            get { return _pendingActions; }
            set { Set(() => PendingActions, ref _pendingActions, value); }
        }

        #endregion

        #region Constructors

        public ViewPendingActionsViewModel()
            : base("View Pending Actions", "View Pending Actions", null)
        {
        }

        #endregion

        #region Refresh

        public override Task RefreshAsync(object parameter)
        {
            // A null parameter, or one of another type, leaves _parameter null, so nothing below
            // runs and the earlier list stays on screen.
            _parameter = parameter as HazOcsParameter;
            if (_parameter != null)
            {
                if (!string.IsNullOrWhiteSpace(_parameter.PopupTitle))
                {
                    // A blank or missing popup title keeps the title given in the constructor.
                    Title = _parameter.PopupTitle;
                }

                // Without an end date the list runs to the end of today.
                var toDate = _parameter.EndDate == default(DateTime) ? DateTime.Today : _parameter.EndDate.Date;
                // StartDate is passed as it is, while ToDate is stretched to the last second of
                // its day. For example, an end date of 10 March at 14:00 becomes 10 March
                // 23:59:59.
                var searchRequest = new HazOccPendingActionRequest
                {
                    VesselId = _parameter.VesselId,
                    Identifier = _parameter.FleetId,
                    MenuType = _parameter.MenuType,
                    FromDate = _parameter.StartDate,
                    ToDate = toDate.AddHours(23).AddMinutes(59).AddSeconds(59)
                };

                // The old list is cleaned up before it is replaced, so only one list is live at a
                // time.
                if (_pendingActions != null)
                {
                    _pendingActions.Cleanup();
                }
                // Assigning through the property raises change notification, so the view binds to
                // the new list before it is told to refresh.
                PendingActions = new ViewPendingActionsScrollCollectionViewModel(NavigationContext, searchRequest);
                PendingActions.Refresh();
            }

            // Nothing here is awaited. The task is already complete when it is returned.
            return Task.CompletedTask;
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_pendingActions != null)
            {
                _pendingActions.Cleanup();
                // Nulling the field lets a later RefreshAsync start without cleaning up the same
                // list twice.
                _pendingActions = null;
            }

            _parameter = null;
            base.Cleanup();
        }

        #endregion
    }
}
