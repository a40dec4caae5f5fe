namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord.Rules
{
    using GalaSoft.MvvmLight.Command;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.DatabaseReplication.Lookups;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Replication;
    using System.ComponentModel;

    /// <summary>
    /// Add Edit Failed Record Rules ViewModel
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditFailedRecordRulesViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// The Table name private instance
        /// </summary>
        private TableNameLookupControlViewModel _tableNameLookupControl;

        /// <summary>
        /// The Selected Table item
        /// </summary>
        private TableDetailViewModel _selectedTableItem;

        /// <summary>
        /// The status list property
        /// </summary>
        private SpecialisedObservableCollection<FailedRecordStatus> _statusList;

        /// <summary>
        /// The is in edit mode
        /// </summary>
        private bool _isInEditMode;

        /// <summary>
        /// The Conflict Rule Details field
        /// </summary>
        private ConflictRuleDetailViewModel _conflictRuleDetails;

        /// <summary>
        /// Action to continue refresh parent after dialog closed
        /// </summary>
        private System.Action _action;

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Gets or sets the Table Name Lookup Control property.
        /// </summary>
        /// <value>
        /// Table Name Lookup Control property type of <seealso cref="TableNameLookupControlViewModel"/>.
        /// </value>
        public TableNameLookupControlViewModel TableNameLookupControl
        {
            get => _tableNameLookupControl;
            set
            {
                // Command state is refreshed only when the lookup instance actually changes.
                if (Set(() => TableNameLookupControl, ref _tableNameLookupControl, value))
                    RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the Selected Table Item property.
        /// </summary>
        /// <value>
        /// Selected Table Item property type of <seealso cref="TableDetailViewModel"/>.
        /// </value>
        public TableDetailViewModel SelectedTableItem
        {
            get => _selectedTableItem;
            set
            {
                if (Set(() => SelectedTableItem, ref _selectedTableItem, value))
                {
                    if (value != null)
                    {
                        // Choosing a table copies its id into the rule; clearing the selection
                        // keeps the previous TableId.
                        ConflictRuleDetails.TableId = value.TableId;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the status list property.
        /// </summary>
        /// <value>
        /// The status list property.
        /// </value>
        public SpecialisedObservableCollection<FailedRecordStatus> StatusList
        {
            get => _statusList;
            set => Set(() => StatusList, ref _statusList, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in edit mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is in edit mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        /// <summary>
        /// Gets the Conflict Rule Details property
        /// </summary>
        /// <value>
        /// The Conflict Rule Details property type of <seealso cref="ConflictRuleDetailViewModel>"/>.
        /// </value>
        public ConflictRuleDetailViewModel ConflictRuleDetails
        {
            get => _conflictRuleDetails;
            set => Set(() => ConflictRuleDetails, ref _conflictRuleDetails, value);
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion Public Properties

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditFailedRecordRulesViewModel"/> class.
        /// </summary>
        public AddEditFailedRecordRulesViewModel()
            : base("Add Rules", "Add Rules", null)
        {

        }

        #endregion Constructor/Destructor

        #region Private Methods

        /// <summary>
        /// Records  detail save task.
        /// </summary>
        private async Task SaveDetails()
        {
            if (ConflictRuleDetails != null &&
                ConflictRuleDetails.Entity != null)
            {
                bool result = false;
                ConflictRuleDetail data = ConflictRuleDetails.Entity;
                ReleaseCurrentCancelationToken();
                // GetCurrentCancellationToken is used here rather than
                // CreateCurrentCancelationToken, directly after the release.
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    var _user = await VMService.UserSessionData.GetCurrentUser();
                    // Creator and creation time are stamped on every save, in edit mode as well as
                    // add mode, from the local clock.
                    data.CreatedBy = _user?.UserId ?? "";
                    data.CreatedOn = DateTime.Now;
                    result = await
                        VMService.DataService.ReplicationCoreAPI.SaveConflictRuleDetail(data, token);
                }
                catch (OperationCanceledException)
                {
                    //Save operation cancelled
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled save leaves result false and shows the failure warning.
                if (result)
                {
                    // The dirty flag is cleared before closing so that the close is not blocked by
                    // unsaved changes.
                    RemoveIsDirty();
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"Conflict rule saved successfully.");
                    _action?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"Conflict rule not saved successfully.");
                }
            }


        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save needs unsaved changes and no operation in progress.
            return NavigationContext != null
                   && NavigationContext.IsDirty
                   && !IsBusy;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private async void Save()
        {
            // The single & makes both validations run even if the first fails, so all field errors
            // appear at once.
            if (CanSave()
                && ConflictRuleDetails.Validate()
                & this.Validate())
            {
                await Task.WhenAll(SaveDetails());
            }
        }
        /// <summary>
        /// Table name lookup control selected item changed.
        /// </summary>
        /// <param name="selectedTable"></param>
        private void TableNameLookupControl_SelectedItemChanged(TableDetailViewModel selectedTable)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the rule details
        /// </summary>
        /// <param name="ruleId">The rule identifier.</param>
        /// <returns></returns>
        private async Task GetRuleDetails(int ruleId)
        {
            // Null IsActive and TableId leave those filters unset, so the rule is looked up by id
            // alone.
            ReplicationConflictRuleRequest searchRequest = new ReplicationConflictRuleRequest()
            {
                ConflictRuleId = ruleId,
                IsActive = null,
                TableId = null
            };

            // Page one of size one is enough because only the rule with this id is wanted.
            PagedRequest request = new PagedRequest
            {
                PageNumber = 1,
                PageSize = 1
            };
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            if (searchRequest != null && request != null)
            {
                PagedResponse<List<ConflictRuleDetail>> ruleList = null;
                try
                {
                    // The paged request is copied into the core request type by JSON round-trip,
                    // which carries across the paging properties with matching names.
                    CorePagedRequest<ReplicationConflictRuleRequest> pagedRequest =
                        JsonConvert.DeserializeObject<CorePagedRequest<ReplicationConflictRuleRequest>>(
                             JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = searchRequest;

                    ruleList = await VMService.DataService.ReplicationCoreAPI.GetConflictRulesList(pagedRequest, token);
                }
                catch (OperationCanceledException)
                { }

                // When no rule comes back, the blank rule made in Initialise stays in place.
                if (ruleList != null && ruleList.Result != null && ruleList.Result.Any())
                {
                    ConflictRuleDetails =
                        new ConflictRuleDetailViewModel(ruleList.Result.FirstOrDefault(), NavigationContext, false);
                    // The new details object needs its own handler, since the handler attached in
                    // Initialise belongs to the replaced object.
                    ConflictRuleDetails.PropertyChanged += ConflictRuleDetails_PropertyChanged;

                }
            }
        }

        /// <summary>
        /// Conflicts rule details property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ConflictRuleDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adds the property validation for Save button enable/disable logic.
        /// So the save button should not be enabled.
        /// </summary>
        private void AddPropertyValidation()
        {
            // The table is mandatory only when adding; edit mode does not register this rule.
            AddPropertyValidation(() => SelectedTableItem,
                () => SelectedTableItem == null ? "Field is mandatory." : null);
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            if (CloseCommand != null)
                CloseCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// This method will be invoked when a refresh is requested.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                int _recordId = 0;
                if (param != null)
                {
                    // The "FailedRecordIds" value must be a boxed int holding a rule id; 0 means
                    // add a new rule.
                    _recordId = (int)param["FailedRecordIds"];
                }
                // This is read even when param is null, which then throws; the dictionary must
                // supply "Action".
                _action = (System.Action)param["Action"];

                if (_recordId != 0)  //Edit Rule
                {
                    Title = "Edit Rule";
                    IsInEditMode = true;

                    AddIsBusy();
                    await Task.WhenAll(GetRuleDetails(_recordId));
                    RemoveIsBusy();
                }
                else
                {
                    AddPropertyValidation();
                }

                // The clean state is recorded after loading, so the loaded values do not count as
                // unsaved edits.
                ConflictRuleDetails.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // A blank rule with id 0 is prepared so that add mode has something to bind to before
            // any refresh.
            ConflictRuleDetails = new ConflictRuleDetailViewModel
                (new ConflictRuleDetail(), NavigationContext, false)
            {
                FailedRecordRulesId = 0
            };
            ConflictRuleDetails.PropertyChanged += ConflictRuleDetails_PropertyChanged;
            TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);
            // Only the Insert and Modify statuses are offered for a rule.
            StatusList = new SpecialisedObservableCollection<FailedRecordStatus>
                        {
                            FailedRecordStatus.Insert,
                            FailedRecordStatus.Modify
                        };
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            return NavigationContext != null && !(NavigationContext.IsBusy);
        }

        /// <summary>
        /// Releases references to any resources used by this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (ConflictRuleDetails != null)
            {
                // The handler is detached before cleanup so the released object no longer calls
                // back into this view model.
                ConflictRuleDetails.PropertyChanged -= ConflictRuleDetails_PropertyChanged;
                ConflictRuleDetails.Cleanup();
                ConflictRuleDetails = null;
            }
            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.SelectedItem = null;
                TableNameLookupControl.Clear();
            }
            if (StatusList != null)
            {
                StatusList.Cleanup();
                StatusList = null;
            }
            if (SelectedTableItem != null)
            {
                SelectedTableItem.Cleanup();
                SelectedTableItem = null;
            }
            _action = null;
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Public Methods
    }
}
