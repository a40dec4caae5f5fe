/*
 * Backs the dialog for adding or editing one incident notification. Refresh unpacks a
 * HazOcsParameter: a non-blank InnId selects edit mode, which copies fields from
 * SelectedNotification into a new object; otherwise a blank notification dated today is created.
 * It then attaches handlers to the notification, builds the user lookup and, in edit mode,
 * preselects the existing notifier. Picking a user writes its UserId into NotificationBy, and the
 * save command stays enabled only while the notification is dirty. A successful SaveExecuted sends
 * true under the parent id token and closes the dialog, and Cleanup detaches the handlers and
 * releases the child view models.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Notification
{
    public class NotificationEditViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id of the notification being edited; null or blank means add mode.
        /// </summary>
        private string _innId;
        private HazOcsParameter _hazOccParameter;
        /// <summary>
        /// Edits never touch this instance, because Refresh copies its fields into a new
        /// IncidentNotification.
        /// </summary>
        private IncidentNotification _notificationParameter;
        private string _reportId;
        /// <summary>
        /// Used as the Messenger token when telling the parent that a save succeeded.
        /// </summary>
        private string _parentId;
        private DateTime _incidentDate;
        private IncidentNotificationViewModel _notification;
        private UserLookupControlViewModel _userLookupControl;
        private BaseScrollItem<UserSearchResponse> _selectedUser;
        private RelayCommand _saveCommand;

        public DateTime IncidentDate
        {
            get => _incidentDate;
            set => Set(() => IncidentDate, ref _incidentDate, value);
        }

        public IncidentNotificationViewModel Notification
        {
            get => _notification;
            set => Set(() => Notification, ref _notification, value);
        }

        public UserLookupControlViewModel UserLookupControl
        {
            get => _userLookupControl;
            set => Set(() => UserLookupControl, ref _userLookupControl, value);
        }

        public BaseScrollItem<UserSearchResponse> SelectedUser
        {
            get => _selectedUser;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // item again does not rewrite NotificationBy.
                var validSet = Set(() => SelectedUser, ref _selectedUser, value);
                if (validSet)
                {
                    OnSelectedUserChanged();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Built lazily on first access; Cleanup clears it, so a later access builds a
                // fresh command.
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public NotificationEditViewModel()
            : base("Notification", "Notification")
        {
            if (IsInDesignMode)
            {
                GetDesignTimeData();
            }
        }

        /// <summary>
        /// Makes bound buttons re-query CanSave; it runs after every notification property change
        /// and every user pick.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // A null notification counts as valid, so only the base rules decide.
            var notificationIsValid = true;
            if (_notification != null)
            {
                // The child is validated before the base check runs, so its errors surface even
                // when the base check also fails.
                notificationIsValid = _notification.Validate();
            }

            return base.Validate() && notificationIsValid;
        }

        protected override void Refresh(object parameter)
        {
            // A parameter of another type leaves Notification unchanged, but the user lookup is
            // still rebuilt below.
            if (parameter != null)
            {
                _hazOccParameter = parameter as HazOcsParameter;

                if (_hazOccParameter != null)
                {
                    _reportId = _hazOccParameter.ReportId;
                    _innId = (_hazOccParameter.InnId != null) ? _hazOccParameter.InnId : null;
                    _parentId = _hazOccParameter.ParentId;
                    _notificationParameter = _hazOccParameter.SelectedNotification;
                    IncidentDate = _hazOccParameter.IncidentDate;

                    // Edit mode requires SelectedNotification to be non-null, because its fields
                    // are read without a check.
                    if (!string.IsNullOrWhiteSpace(_innId))
                    {
                        Title = "Edit Notification";

                        // Only these fields are copied; ImrId is set below from the report id for
                        // both modes.
                        Notification = new IncidentNotificationViewModel(
                            new IncidentNotification()
                            {
                                InnId = _innId,
                                Comments = _notificationParameter.Comments,
                                NotificationBy = _notificationParameter.NotificationBy,
                                NotificationBySurname = _notificationParameter.NotificationBySurname,
                                NotificationByForename = _notificationParameter.NotificationByForename,
                                DateAdv = _notificationParameter.DateAdv
                            }, NavigationContext, false);
                    }
                    else
                    {
                        Title = "Add Notification";
                        Notification = new IncidentNotificationViewModel(NavigationContext, false);
                        // New notifications default to today's date.
                        Notification.DateAdv = DateTime.Today;
                    }

                }

                if (Notification != null)
                {
                    Notification.ImrId = _reportId;

                    Notification.PropertyChanged += Notification_PropertyChanged;
                    Notification.SaveExecuted += Notification_SaveExecuted;

                    // Runs after all initial values and ImrId are assigned; CanSave depends on
                    // IsDirty.
                    Notification.SetStartMarkDirty();
                }

                // Rebuilt on every refresh and limited to the three departments listed in
                // BindUserLookup.
                BindUserLookup();

                if (Notification != null && !string.IsNullOrWhiteSpace(_innId))
                {
                    // Setting SelectedUser calls OnSelectedUserChanged, which writes the same
                    // UserId back into NotificationBy; the display name reads surname, comma,
                    // forename.
                    SelectedUser = new BaseScrollItem<UserSearchResponse>()
                    {
                        Entity = new UserSearchResponse()
                        {
                            UserId = Notification.NotificationBy,
                            UserName = $"{Notification.NotificationBySurname}, {Notification.NotificationByForename}"
                        }
                    };
                }
            }
        }

        private void BindUserLookup()
        {
            List<UserDepartmentViewModel> lookupUserDepartments = new List<UserDepartmentViewModel>
            {
                new UserDepartmentViewModel(Departments.Authorisers,NavigationContext),
                new UserDepartmentViewModel(Departments.Operations,NavigationContext),
                new UserDepartmentViewModel(Departments.TDMS,NavigationContext)
            };

            // The lookup reports picks through UserLookupSelectionChanged rather than through a
            // bound property.
            UserLookupControl = new UserLookupControlViewModel(NavigationContext, lookupUserDepartments, null, UserLookupSelectionChanged)
            {
                CanSelectDepartment = true
            };
        }

        private void OnSelectedUserChanged()
        {
            if (_notification != null)
            {
                // A cleared selection (null item or entity) sets NotificationBy to null.
                Notification.NotificationBy = _selectedUser?.Entity?.UserId;
            }
        }

        private void UserLookupSelectionChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            SelectedUser = selectedItem;
            RaiseCommandChanges();
        }

        private void Save()
        {
            // Invalid input stops here without any message from this method.
            if (Validate())
            {
                // Runs without awaiting; the outcome arrives through SaveExecuted, not through
                // this call.
                _ = SaveAsync();
            }
        }

        private async System.Threading.Tasks.Task SaveAsync()
        {
            // Paired with the finally block so the busy marker is removed even on cancellation or
            // failure.
            AddIsBusy();
            try
            {
                await Notification.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void Notification_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Null arguments or a false result show an error and keep the dialog open.
            if (eventArgs != null && eventArgs.Data)
            {
                // Any listener registered for a bool under the parent id receives true.
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Notification save failed!");
            }
        }

        private bool CanSave()
        {
            return Notification != null && Notification.IsDirty;
        }

        private void Notification_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void GetDesignTimeData()
        {
            // Design-time sample only; it has no navigation context or report id.
            Notification = new IncidentNotificationViewModel
            {
                DateAdv = DateTime.Today.Date,
                NotificationBy = "Last Name,First Name",
                Comments = "Notification Comments"
            };
        }

        public override void Cleanup()
        {
            if (_hazOccParameter != null)
            {
                _hazOccParameter = null;
            }

            if (_notificationParameter != null)
            {
                _notificationParameter = null;
            }

            if (_notification != null)
            {
                // Handlers are detached before the child's own Cleanup so no event reaches this
                // disposed view model.
                _notification.PropertyChanged -= Notification_PropertyChanged;
                _notification.SaveExecuted -= Notification_SaveExecuted;
                _notification.Cleanup();
                _notification = null;
            }

            if(_userLookupControl != null)
            {
                _userLookupControl.Cleanup();
                _userLookupControl = null;
            }

            if (_selectedUser != null)
            {
                _selectedUser.Cleanup();
                _selectedUser = null;
            }

            // Nulled without a CanExecuteChanged, so a later SaveCommand access builds a new
            // command.
            _saveCommand = null;

            base.Cleanup();

        }
    }
}
