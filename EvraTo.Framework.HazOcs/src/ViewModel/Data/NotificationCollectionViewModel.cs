/*
 * Lists the notifications attached to one incident and routes add, edit and delete to the
 * notification edit screen or to the data service. The incident id and date come from the
 * constructor and go to the edit screen together with this instance's ID. That ID is also the
 * token under which the instance listens for bool messages, and a true message reloads the list.
 * Add, edit and delete need a vessel in management; edit and delete also need a selected item.
 * Cleanup removes the message registration.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class NotificationCollectionViewModel : BaseEntityCollection<IncidentNotificationViewModel>
    {
        string _incidentId;
        DateTime _incidentDate;
        private bool _isVesselInManagement;

        public NotificationCollectionViewModel(INavigationContext context, string incidentId, DateTime incidentDate, bool isVesselInManagement) : base(context)
        {
            // Registration is keyed by ID, so only bool messages sent with this instance's ID
            // reach RefreshNotificationPage.
            Messenger.Default.Register<bool>(this, ID, new Action<bool>(RefreshNotificationPage));
            _incidentId = incidentId;
            _incidentDate = incidentDate;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor: fills the list with four fixed sample notifications dated
        /// today.
        /// </summary>
        public NotificationCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            var context = NavigationContext.DesignContext();
            AddRange(new List<IncidentNotificationViewModel>()
            {
                new IncidentNotificationViewModel(new Contracts.DtoClasses.IncidentNotification { DateAdv = DateTime.Today, NotificationBySurname="Smith", NotificationByForename="John", Comments="Test" }, context),
                new IncidentNotificationViewModel(new Contracts.DtoClasses.IncidentNotification { DateAdv = DateTime.Today, NotificationBySurname="Jones", NotificationByForename="Anna", Comments="Test" }, context),
                new IncidentNotificationViewModel(new Contracts.DtoClasses.IncidentNotification { DateAdv = DateTime.Today, NotificationBySurname="Brown", NotificationByForename="Peter", Comments="Test" }, context),
                new IncidentNotificationViewModel(new Contracts.DtoClasses.IncidentNotification { DateAdv = DateTime.Today, NotificationBySurname="Taylor", NotificationByForename="Maria", Comments="Test" }, context)
            });
        }

        /// <summary>
        /// Loads nothing when the incident id is blank or the call is cancelled. The busy counter
        /// is released in finally before any results are added. Results are appended with AddRange;
        /// this method itself does not clear existing items.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            IEnumerable<Contracts.DtoClasses.IncidentNotification> notificationList = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                    notificationList = await VMService.DataService.VesselHazoccService.GetIncidentNotifications(_incidentId, token);
            }
            catch (OperationCanceledException)
            {
                // cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (notificationList != null && notificationList.Any())
                AddRange(notificationList.Select(x => new IncidentNotificationViewModel(x, NavigationContext, false)));
        }

        protected override void ExecuteAdd()
        {
            // ParentId is the same ID this instance listens on for refresh messages.
            var param = new Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter()
            {
                ParentId = ID,
                ReportId = _incidentId,
                IncidentDate = _incidentDate
            };

            VMService.ModuleNavigationService.HazOcs.NavigateToNotificationEdit(NavigationContext,param);
        }

        protected override bool CanAdd()
        {
            return _isVesselInManagement;
        }

        protected override void ExecuteEdit(IncidentNotificationViewModel item)
        {
            // Passes both the notification id and the full entity of the item being edited.
            var param = new Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter()
            {
                ParentId = ID,
                ReportId = _incidentId,
                InnId = item?.InnId,
                SelectedNotification = item.Entity
            };
            VMService.ModuleNavigationService.HazOcs.NavigateToNotificationEdit(NavigationContext, param);
        }

        protected override bool CanEdit()
        {
            return _isVesselInManagement && SelectedItem != null;
        }

        protected override Task ExecuteDelete(IncidentNotificationViewModel item)
        {
            // The nullable result must be true; false or null does nothing.
            VMService.DialogService.Confirm("Are you sure you want to delete this Notification?", result =>
            {
                if (result != null && result == true)
                    Delete(item);
            });
            // Returns a completed task at once; the delete itself runs later from the confirmation
            // callback.
            return Task.FromResult<IncidentNotificationViewModel>(null);
        }

        private void Delete(IncidentNotificationViewModel item)
        {
            // Starts DeleteAsync without awaiting it, so the confirmation callback returns while
            // the save is still running.
            var t = DeleteAsync(item);
        }

        private async Task DeleteAsync(IncidentNotificationViewModel item)
        {
            AddIsBusy();
            // The item is flagged as deleted and its entity is then sent through the save call.
            item.Deleted = true;
            // Replaces the current cancellation token with a fresh one for this save.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await VMService.DataService.VesselHazoccService.SaveIncidentNotification(item.Entity, token);
            }
            catch (OperationCanceledException)
            {
                // cancelled
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reloads through the parameterless Refresh even when the save was cancelled.
            Refresh();
        }

        protected override bool CanDelete()
        {
            return _isVesselInManagement && SelectedItem != null;
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private void RefreshNotificationPage(bool saveSuccess)
        {
            // A false flag is ignored.
            if (saveSuccess)
                Refresh();
        }

        public override void Cleanup()
        {
            // A new delegate for the same method and target matches the one registered in the
            // constructor.
            Messenger.Default.Unregister<bool>(this, ID, new Action<bool>(RefreshNotificationPage));
            base.Cleanup();
        }
    }
}
