/*
 * Backs the form for adding a new event log rule or editing an existing one. Initialise builds an
 * empty rule detail and a two-entry yes/no list. RefreshAsync reads a dictionary parameter for a
 * rule id and a callback. A non-zero id switches the form to edit mode and replaces the detail
 * with the rule fetched from the server. Property changes on the detail re-evaluate whether Save
 * can run. Save needs a dirty, idle navigation context and a valid detail; it stamps the creator
 * and time, sends the rule, and on success clears the dirty flag, closes the form, shows an alert
 * and invokes the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules;
using Newtonsoft.Json;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules
{
    public class AddEditEventLogsRulesViewModel : BaseNavigationViewModel
    {
        private bool _isInEditMode;
        private EventLogRuleDetailViewModel _eventLogRuleDetails;
        /// <summary>
        /// Choices offered for the action-required selection; Initialise fills it with true
        /// followed by false.
        /// </summary>
        private SpecialisedObservableCollection<bool> _actionRequiredList;
        /// <summary>
        /// Callback taken from the "Action" entry of the RefreshAsync parameter and invoked only
        /// after a successful save.
        /// </summary>
        private Action _action;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Flag indicating if the form is being created for a new rule or to
        /// edit an existing one.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        public EventLogRuleDetailViewModel EventLogRuleDetails
        {
            get
            {
                return _eventLogRuleDetails;
            }
            set
            {
                Set(() => EventLogRuleDetails, ref _eventLogRuleDetails, value);
            }
        }

        public SpecialisedObservableCollection<bool> ActionRequiredList
        {
            get
            {
                return _actionRequiredList;
            }
            set
            {
                Set(() => ActionRequiredList, ref _actionRequiredList, value);
            }
        }

        /// <summary>
        /// Save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and reused afterwards; Cleanup nulls the field, so a
                // later access builds a fresh command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public AddEditEventLogsRulesViewModel() :
           base(title: "Add Rule", long_title: "Add Rule", iconModel: null)
        {
        }

        /// <summary>
        /// Determines if the save command can run.
        /// </summary>
        private bool CanSave()
        {
            // Save is available only when there is a navigation context that holds unsaved changes
            // and no operation is running.
            return NavigationContext != null && NavigationContext.IsDirty && !IsBusy;

        }

        /// <summary>
        /// Save command action.
        /// </summary>
        private async void Save()
        {

            // CanSave is checked again here because the command can be executed directly. Validate
            // runs only when CanSave passes, so an idle or clean form is never validated.
            if (CanSave() && EventLogRuleDetails.Validate())
            {
                // Awaits the single save task; WhenAll over one task completes when that task
                // does.
                await Task.WhenAll(SaveDetails());
            }
        }
    

        /// <summary>
        /// Save details.
        /// </summary>
        private async Task SaveDetails()
        {
            if (EventLogRuleDetails != null && EventLogRuleDetails.Entity != null)
            {
                bool result = false;
                var data = this.EventLogRuleDetails.Entity;
                // Any previous token is released so that this save gets its own token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {                   
                    User _user = await VMService.UserSessionData.GetCurrentUser();
                    // When no current user is returned, the creator is stored as an empty string
                    // rather than null.
                    data.CreatedBy = _user != null ? _user.UserId : "";
                    data.CreatedOn = DateTime.Now;
                    // If the call is cancelled, the exception is swallowed and result stays false,
                    // so the error alert below is shown.
                    result = await VMService.DataService.ReplicationCoreAPI.SaveEventLogRuleDetail(data, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs on success, cancellation or any other exception, so the busy count
                    // added above is always balanced.
                    RemoveIsBusy();
                }

                if (result)
                {
                    // Clears the dirty flag before closing, so the closed form no longer counts as
                    // holding unsaved changes.
                    RemoveIsDirty();
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Event log rule saved successfully.");
                    _action?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Event log rule not saved successfully.");
                }
            }
        }

        /// <summary>
        /// Get rule details.
        /// </summary>
        private async Task GetRuleDetails(int ruleId)
        {
            // Filters the rule list by a single id. With page number 1 and size 1, at most one
            // rule comes back.
            var searchRequest = new ReplicationEventLogRequest()
            {
                EventLogRuleId = ruleId
            };

            var request = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 1                
            };

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();            
            if (searchRequest != null && request != null)
            {
                DataServices.Shared.PagedResponse<List<EventLogRuleDetail>> ruleList = null;
                try
                {
                    
                    // Round-trips through JSON to copy the paging fields into the core request
                    // type, matched by property name, before the filter is attached.
                    var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReplicationEventLogRequest>>(JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = searchRequest;
                     ruleList = await VMService.DataService.ReplicationCoreAPI.GetEventLogsRulesList(pagedRequest, token);
                }
                catch (OperationCanceledException) { }

                // When nothing is found or the call is cancelled, EventLogRuleDetails keeps the
                // empty detail created by Initialise.
                if (ruleList != null && ruleList.Result != null && ruleList.Result.Any())
                {
                    EventLogRuleDetails = new EventLogRuleDetailViewModel(ruleList.Result.FirstOrDefault(), NavigationContext, false);
                    // Subscribes the newly loaded detail so that its edits refresh command
                    // availability, the same way the initial detail does.
                    EventLogRuleDetails.PropertyChanged += EventLogRuleDetails_PropertyChanged;
                }

            }         
        }

        /// <summary>
        /// Event log details property changed.
        /// </summary>
        private void EventLogRuleDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The save command is created lazily, so it is only notified once it exists.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            if (CloseCommand != null)
                CloseCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refresh view from parameter
        /// </summary>
        /// <param name="parameter">View parameter to refresh</param>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a string-to-object dictionary becomes null here, which
                // leaves the rule id at 0 and the form in add mode.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                int _ruleId = 0;

                if (param != null)
                {
                    // The "EventLogIds" entry must hold a boxed int; the unboxing cast throws for
                    // any other type.
                    _ruleId = (int)param["EventLogIds"];
                }
                _action = (Action)param["Action"];
                // An id of 0 means a new rule. For example, an id of 5 switches the title and edit
                // mode and loads rule 5 while the form is marked busy.
                if (_ruleId != 0)
                {
                    Title = "Edit Rule";
                    IsInEditMode = true;
                    AddIsBusy();
                    await Task.WhenAll(GetRuleDetails(_ruleId));
                    RemoveIsBusy();
                }

                // Runs after any load, so it acts on the detail the form will actually edit,
                // whether that detail is new or was fetched.
                this.EventLogRuleDetails.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Initialise method.
        /// Virtual method for derived implementation.
        /// </summary>
        protected override void Initialise()
        {
            EventLogRuleDetails = new EventLogRuleDetailViewModel(new EventLogRuleDetail(), NavigationContext, false);
            // Id 0 marks the detail as a rule that has not been saved yet.
            EventLogRuleDetails.EventLogRuleId = 0;
            EventLogRuleDetails.PropertyChanged += EventLogRuleDetails_PropertyChanged;
            SpecialisedObservableCollection<bool> requiredActionList = new SpecialisedObservableCollection<bool>();
            requiredActionList.Add(true);
            requiredActionList.Add(false);
            ActionRequiredList = requiredActionList;
        }

        /// <summary>
        /// Determines if the form can be closed.
        /// </summary>
        /// <returns>Returns true if we can close the form, false otherwise.</returns>
        public override bool CanClose()
        {
            // Closing depends only on the context not being busy, not on unsaved changes.
            return NavigationContext != null && !NavigationContext.IsBusy;
        }

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public override void Cleanup()
        {
            if (EventLogRuleDetails != null)
            {
                // The handler is detached before the detail is cleaned up and released, so the
                // detail no longer references this view model.
                EventLogRuleDetails.PropertyChanged -= EventLogRuleDetails_PropertyChanged;
                EventLogRuleDetails.Cleanup();
                EventLogRuleDetails = null;
            }

            if (ActionRequiredList != null)
            {
                ActionRequiredList.Cleanup();
                ActionRequiredList = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
