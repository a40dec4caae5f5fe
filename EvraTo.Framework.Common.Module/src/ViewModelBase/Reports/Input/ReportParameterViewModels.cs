/*
 * View models for report parameter inputs: a multi-select that opens a mapping dialog, the dialog
 * itself, a hidden current-user input, and single-select, numeric, check and date inputs. Each
 * input derives from ReportInput and passes its value to the base through SetValues,
 * SetValuesForBasicDataType or SetValuesForCustomDataType. SetContextVariableValue reapplies a
 * stored value by reading the Identifier of the first ContextVariableValue entry.
 * SetDependentProperty takes a value pushed from another parameter, found under the given key or
 * "Identifier". The multi-select and its dialog exchange a dictionary with "MappedIds" and
 * "Result" entries, and the dialog saves the chosen ids through ReportMaintainerService.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Calendar;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    public partial class ReportGeneralParameterValueMultiSelect : ReportInput
    {
        /// <summary>
        /// Report id handed to the mapping dialog, which sends it with the save request as RptId.
        /// </summary>
        private string _reportId;
        /// <summary>
        /// Ids mapped in the dialog, passed back into it when it is opened again so the earlier
        /// choice is restored.
        /// </summary>
        private List<string> _mappedIds;

        /// <summary>
        /// The report id goes with the dialog that maps the chosen values.
        /// </summary>
        public ReportGeneralParameterValueMultiSelect(ReportParameter entity, INavigationContext context, Action raiseCommandChange, string reportId, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, string.Empty)
        {
            // The report id is stored before SetContextVariableValue runs, so any override that
            // needs it can read it.
            this._reportId = reportId;
            this.SetContextVariableValue();
        }

        #region OpenMultiSelectDialogCommand
        private RelayCommand _openMultiSelectDialogCommand;
        public RelayCommand OpenMultiSelectDialogCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                return this._openMultiSelectDialogCommand ?? (this._openMultiSelectDialogCommand = new RelayCommand(this.OpenMultiSelectDialog));
            }
        }
        #endregion

        private string _text;

        private void OpenMultiSelectDialog()
        {
            // SelectedList goes to the navigation service as the callback, together with the
            // current MappedIds, so the dialog can restore the earlier mapping and report back.
            VMService.ModuleNavigationService.Common.GeneralParameterValueMultiSelectDialogNavigate(NavigationContext, Entity.Title, Entity.RrpId, _reportId, SelectedList, MappedIds);
        }

        /// <summary>
        /// Receives the dictionary built by the dialog's save and updates the mapped ids, the
        /// display text and the parameter value from it.
        /// </summary>
        private void SelectedList(object selectedValues)
        {
            if (selectedValues != null)
            {
                Dictionary<string, object> values = selectedValues as Dictionary<string, object>;

                // Both keys are read directly from the dictionary; the dialog's save always adds
                // "MappedIds" and "Result".
                string result = values["Result"] as string;
                MappedIds = values["MappedIds"] as List<string>;
                // The display shows the fixed text "Multi Select" rather than the saved values; a
                // blank result leaves Text null.
                this.Text = !string.IsNullOrWhiteSpace(result) ? "Multi Select" : null;

                // A blank result clears both the previous values and the display text.
                if(!string.IsNullOrWhiteSpace(result))
                    this.SetValues(new object[] { result });
                else
                    this.SetValuesForCustomDataType(null);
            }
        }

        private async Task SaveValues()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                AddIsBusy();
                var cancelToken = CreateCurrentCancelationToken();
                List<string> ids = this.ContextVariableValue.Select(x => x.Identifier).ToList();
                string result = string.Empty;

                try
                {
                    result = await VMService.DataService.ReportMaintainerService.SaveMultiSelectParameters(new SaveMultiSelectParametersRequest() { ParameterIds = ids, RptId = _reportId }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("MappedIds", ids);
                param.Add("Result", result);
                SelectedList(param);
            }
        }

        /// <summary>
        /// Set raises property change only when the list reference changes, not when its contents
        /// change.
        /// </summary>
        public List<string> MappedIds
        {
            get { return _mappedIds; }
            set { Set(() => MappedIds, ref _mappedIds, value); }
        }

        public string Text
        {
            get { return _text; }
            set { Set(() => Text, ref _text, value); }
        }

        /// <summary>
        /// This constructor takes the mapped ids directly, passes no dependent-parameter callback
        /// to the base, and does not call SetContextVariableValue.
        /// </summary>
        public ReportGeneralParameterValueMultiSelect(ReportParameter entity, INavigationContext context, Action raiseCommandChange, string reportId, List<string> mappedIds)
            : base(entity, context, raiseCommandChange, null, string.Empty)
        {
            _reportId = reportId;
            _mappedIds = mappedIds;
        }
    }

    public partial class GeneralParameterValueMultiSelectDialog : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback received from the caller through the "Action" entry in Refresh; after a save it
        /// receives the "MappedIds"/"Result" dictionary.
        /// </summary>
        private Action<object> _sendVesselIsAction;
        /// <summary>
        /// Values that can still be picked, filled from the parameter data source in Refresh.
        /// </summary>
        private GeneralParameterValueMappingCollectionViewModel _availableParameterValueList;
        /// <summary>
        /// Values chosen for the parameter; their ValueIds form the save request.
        /// </summary>
        private GeneralParameterValueMappingCollectionViewModel _mappedParameterValueList;
        private string _selectedParameterName;
        private string _reportId;

        #region SaveCommand

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is evaluated again only when RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        #endregion

        #region AddModuleAccessCommand

        private RelayCommand<IEnumerable> _addParameterValueCommand;
        public RelayCommand<IEnumerable> AddParameterValueCommand
        {
            get
            {
                return this._addParameterValueCommand ?? (this._addParameterValueCommand = new RelayCommand<IEnumerable>(this.AddModuleAccess, this.CanAddModuleAccess));
            }
        }

        /// <summary>
        /// Enabled only when the available list is idle and has at least one
        /// GeneralParameterValueResponseViewModel selected; the command argument itself is not
        /// checked here.
        /// </summary>
        private bool CanAddModuleAccess(IEnumerable selectedModules)
        {
            return this.AvailableParameterValueList != null && !this.AvailableParameterValueList.IsBusy && this.AvailableParameterValueList.SelectedItems != null && this.AvailableParameterValueList.SelectedItems.OfType<GeneralParameterValueResponseViewModel>().Any();
        }

        /// <summary>
        /// The picked items are handed to MapSelectedItems of the mapped list, which adds them to
        /// that list.
        /// </summary>
        private void AddModuleAccess(IEnumerable selectedModules)
        {
            if (this.MappedParameterValueList != null)
            {
                this.MappedParameterValueList.MapSelectedItems(selectedModules);
            }
        }

        #endregion

        #region RemoveModuleAccessCommand

        private RelayCommand<IEnumerable> _removeParameterValueCommand;
        public RelayCommand<IEnumerable> RemoveParameterValueCommand
        {
            get
            {
                return this._removeParameterValueCommand ?? (this._removeParameterValueCommand = new RelayCommand<IEnumerable>(this.RemoveModuleAccess, this.CanRemoveModuleAccess));
            }
        }

        /// <summary>
        /// Mirrors CanAddModuleAccess, but for the selection in the mapped list.
        /// </summary>
        private bool CanRemoveModuleAccess(IEnumerable selectedModules)
        {
            return this.MappedParameterValueList != null && !this.MappedParameterValueList.IsBusy && this.MappedParameterValueList.SelectedItems != null && this.MappedParameterValueList.SelectedItems.OfType<GeneralParameterValueResponseViewModel>().Any();
        }

        /// <summary>
        /// Values can go back to the available list when some of them are picked.
        /// </summary>
        private bool CanUnMapModule(IEnumerable selectedModules)
        {
            return selectedModules != null && selectedModules.OfType<GeneralParameterValueResponseViewModel>().Any();
        }

        /// <summary>
        /// Picked items go back to the available list through its MapSelectedItems, and only when
        /// the argument itself holds at least one value view model.
        /// </summary>
        private void RemoveModuleAccess(IEnumerable selectedModules)
        {
            if (this.CanUnMapModule(selectedModules) && this.AvailableParameterValueList != null)
            {
                this.AvailableParameterValueList.MapSelectedItems(selectedModules);
            }
        }

        #endregion

        /// <summary>
        /// Saving is allowed with mapped values, or with none as long as the context is dirty, so
        /// removing every value can still be saved.
        /// </summary>
        private bool CanSave()
        {
            return (this.MappedParameterValueList != null && this.MappedParameterValueList.Any()) || (this.NavigationContext != null && this.NavigationContext.IsDirty);
        }

        /// <summary>
        /// Async void because RelayCommand needs a void action; the awaited work is in
        /// SaveRoleModulePermission.
        /// </summary>
        private async void Save()
        {
            await SaveRoleModulePermission();
        }

        /// <summary>
        /// Saves the mapped ids, reports them back through the callback, then clears the dirty flag
        /// and closes the dialog.
        /// </summary>
        private async Task SaveRoleModulePermission()
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            // Ids are read before the try block, so the callback receives them even if the service
            // call is cancelled.
            List<string> ids = this.MappedParameterValueList.Select(x => x.ValueId).ToList();
            string result = string.Empty;

            try
            {
                // With nothing mapped the service is not called and result stays empty; the
                // caller's SelectedList then clears its value and text.
                if (ids != null && ids.Any())
                {
                    result = await VMService.DataService.ReportMaintainerService.SaveMultiSelectParameters(new SaveMultiSelectParametersRequest() { ParameterIds = ids, RptId = _reportId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled save still reaches this point with an empty result, so the caller clears
            // its value.
            if (this._sendVesselIsAction != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("MappedIds", ids);
                param.Add("Result", result);
                this._sendVesselIsAction(param);
            }

            // The dirty flag is cleared before closing, after the caller has been notified.
            ClearIsDirty();
            CloseAfterSave();
        }

        /// <summary>
        /// Wraps each returned data-source entry in a view model and adds them all to the available
        /// list; a null or empty response leaves the list unchanged.
        /// </summary>
        private async Task GetParameterDetails(string selectedParameterId, CancellationToken cancelToken)
        {
            var modules = await VMService.DataService.ReportMaintainerService.GetParameterDataSource(selectedParameterId, cancelToken);

            if (modules != null && modules.Any())
                this.AvailableParameterValueList.AddRange(modules.Select(x => new GeneralParameterValueResponseViewModel(x, this.NavigationContext)).ToList());

        }

        /// <summary>
        /// Both lists are created here, before Refresh fills them.
        /// </summary>
        protected override void Initialise()
        {
            this.AvailableParameterValueList = new GeneralParameterValueMappingCollectionViewModel();
            this.MappedParameterValueList = new GeneralParameterValueMappingCollectionViewModel();

            // Changes of selection in either list re-evaluate the add, remove and save commands.
            this.AvailableParameterValueList.OnSelectedItemsChanged += this.RaiseCommandChanges;
            this.MappedParameterValueList.OnSelectedItemsChanged += this.RaiseCommandChanges;
        }

        /// <summary>
        /// Expects a dictionary with the keys "SelectedId", "SelectedParameterName", "ReportId",
        /// "Action" and "MappedIds"; loads the available values, then restores the earlier mapping.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;

                if (input != null && input.Any())
                {
                    // These four entries are read by indexer, so each must be present; only
                    // "MappedIds" may be absent or of another type, giving null.
                    var selectedParameterId = input["SelectedId"].ToString();
                    this.SelectedParameterName = input["SelectedParameterName"].ToString();
                    this._reportId = input["ReportId"].ToString();
                    this._sendVesselIsAction = (Action<object>)input["Action"];
                    List<string> mappedIds = input["MappedIds"] as List<string>;

                    this.AddIsBusy();
                    // Any earlier token is released before a new one is created for this load.
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();
                    try
                    {
                        await Task.WhenAll(this.GetParameterDetails(selectedParameterId, cancelToken))
                            .WithCatchCancellation();
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    // The mapping is restored only after the available list is loaded, because
                    // each mapped id is resolved against it.
                    if (mappedIds != null)
                    {
                        List<GeneralParameterValueResponseViewModel> mappedList = new List<GeneralParameterValueResponseViewModel>();

                        foreach (var item in mappedIds)
                        {
                            // Each id is matched by ValueId in the available list; an id with no
                            // match adds null to mappedList.
                            mappedList.Add(this.AvailableParameterValueList.FirstOrDefault(x => x.ValueId == item));
                        }

                        this.MappedParameterValueList.MapSelectedItems(mappedList);
                        // The restored mapping is marked as not dirty, so it does not count as a
                        // user change.
                        this.MappedParameterValueList.RemoveIsDirty();
                    }

                    this.RemoveIsBusy();
                }
            }

            // The base refresh runs whatever the parameter is, including null.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Each command is created lazily by its getter, so one that has not been read yet is
        /// skipped.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (this._addParameterValueCommand != null)
            {
                this._addParameterValueCommand.RaiseCanExecuteChanged();
            }

            if (this._removeParameterValueCommand != null)
            {
                this._removeParameterValueCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public GeneralParameterValueMappingCollectionViewModel AvailableParameterValueList
        {
            get { return _availableParameterValueList; }
            set { Set(() => AvailableParameterValueList, ref _availableParameterValueList, value); }
        }

        public GeneralParameterValueMappingCollectionViewModel MappedParameterValueList
        {
            get { return _mappedParameterValueList; }
            set { Set(() => MappedParameterValueList, ref _mappedParameterValueList, value); }
        }

        public string SelectedParameterName
        {
            get { return _selectedParameterName; }
            set { Set(() => SelectedParameterName, ref _selectedParameterName, value); }
        }
    }

    public partial class ReportCurrentUser : ReportInput
    {
        private bool _passCurrentUserName = false; // Pass True For User Display Name & False For User Id
        public ReportCurrentUser(ReportParameter entity, INavigationContext context, Action raiseCommandChange, bool passUserName)
            : base(entity, context, raiseCommandChange, null, string.Empty)
        {
            // The input is hidden; its value comes from the logged-in user, not from the user's
            // entry.
            this.IsVisible = false;
            // PassCurrentUserName is assigned first, so the id or display name follows
            // passUserName.
            this.PassCurrentUserName = passUserName;
            // The value is set once, when the object is built; changing PassCurrentUserName later
            // does not update it.
            this.SetValuesForBasicDataType(GetCurrentUser());
        }

        /// <summary>
        /// Returns the display name or the user id depending on PassCurrentUserName, or an empty
        /// string when no user detail is available.
        /// </summary>
        private string GetCurrentUser()
        {
            var userdetail = this.VMService.ModuleService.VesselUserDetail !=null ? this.VMService.ModuleService.VesselUserDetail : null;
            return userdetail != null ? (PassCurrentUserName ? userdetail.UserDisplayName : userdetail.UsrId) : "";
        }

        public bool PassCurrentUserName
        {
            get { return _passCurrentUserName; }
            set { Set(() => PassCurrentUserName, ref _passCurrentUserName, value); }
        }
    }

    public partial class ReportGeneralParameterValueSingleSelect : ReportInput
    {
        /// <summary>
        /// Set before the lookup load starts, so repeated reads of Items during the await do not
        /// start a second load.
        /// </summary>
        private bool _loaded;
        private List<GeneralParameterValueResponseViewModel> _items;
        private GeneralParameterValueResponseViewModel _selectedItem;

        /// <summary>
        /// The values are loaded when the view first reads Items.
        /// </summary>
        public ReportGeneralParameterValueSingleSelect(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, string.Empty)
        {
        }

        /// <summary>
        /// The first read returns null and starts LoadValues; once the load ends, the setter raises
        /// the change and the view reads the loaded list.
        /// </summary>
        public List<GeneralParameterValueResponseViewModel> Items
        {
            get
            {
                if (this._items == null && !this._loaded)
                {
                    this.LoadValues();
                }

                return this._items;
            }
            set
            {
                this.Set(() => this.Items, ref this._items, value);
            }
        }

        public bool IsMultiSelect
        {
            get
            {
                // Multi-value mode is detected only by the exact description "Multi Value"; any
                // other or missing mode means single select.
                return base.Entity != null && base.Entity.ValueSetMode != null && base.Entity.ValueSetMode.Description == "Multi Value";
            }
        }

        /// <summary>
        /// Async void so the Items getter can start the load without waiting; errors are handled
        /// here and do not reach the caller.
        /// </summary>
        private async void LoadValues()
        {
            try
            {
                this._loaded = true;
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                var lookups = await VMService.DataService.ReportMaintainerService.GetParameterDataSource(this.Entity.RrpId, token);
                // If the service returns null, Items stays null.
                this.Items = lookups?.Select(x => new GeneralParameterValueResponseViewModel(x, NavigationContext, ItemSelected)).ToList();
            }
            catch (OperationCanceledException)
            {
                // Cancellation also clears the flag so Items loads again, but unlike a failure it
                // goes on to SetContextVariableValue.
                this._loaded = false;
            }
            catch (Exception)
            {
                // A failed load clears the flag, so a later read of Items tries again.
                this._loaded = false;
                return;
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the busy count stays
                // balanced.
                RemoveIsBusy();
            }

            // Applies the stored value only after the items exist; the read of Items inside finds
            // _items set and does not load again.
            this.SetContextVariableValue();
        }

        private void OnSelectedItemChanged()
        {
            // Only single-select mode pushes SelectedItem; a null selection passes null for both
            // entity and id.
            if (!IsMultiSelect)
            {
                this.SetValuesForCustomDataType(this.SelectedItem?.Entity, this.SelectedItem?.ValueId);
            }
        }

        public override void SetContextVariableValue()
        {
            // Needs both a stored value and loaded items; before the load ends this does nothing,
            // and LoadValues calls it again afterwards.
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any() && this.Items != null && this.Items.Any())
            {
                // Only the first stored value is used, matched on ValueId; the matching item of
                // the list becomes the selection.
                var selItem = Items.FirstOrDefault(x => x.ValueId == this.ContextVariableValue.FirstOrDefault().Identifier );

                if (selItem != null)
                {
                    this.SelectedItem = selItem;
                }
            }
        }

        /// <summary>
        /// Called back by each item view model; in multi-select mode it collects the ValueIds of
        /// all checked items.
        /// </summary>
        private void ItemSelected(GeneralParameterValueResponse lookup)
        {
            if (IsMultiSelect)
            {
                List<object> selItems = null;

                if (this.Items != null)
                {
                    selItems = Items.Where(x => x.IsSelected).Select(x => x.ValueId).OfType<object>().ToList();

                    // With no item checked the value becomes null rather than an empty list, e.g.
                    // unchecking the last of two items gives null.
                    if (!selItems.Any())
                    {
                        selItems = null;
                    }
                }

                this.SetValuesForCustomDataType(selItems);
            }
        }

        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "Identifier";
            }

            // Only a string value under the key is accepted, and only in single-select mode; a
            // value of any other type is ignored.
            if (!IsMultiSelect && parameter != null && parameter.Values != null && parameter.Values.Any(x => x.Key == key) && parameter.Values.FirstOrDefault(x => x.Key == key).Value is string)
            {
                string valueId = parameter.Values.FirstOrDefault(x => x.Key == key).Value.ToString();
                // A dependent value may carry either the id or the display text, so both are
                // matched; with no match or no loaded items the selection becomes null.
                this.SelectedItem = Items?.Where(x => x.ValueId == valueId || x.Description == valueId).FirstOrDefault();
            }
        }

        public GeneralParameterValueResponseViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // OnSelectedItemChanged runs only when Set reports an actual change, so assigning
                // the same item does not pass the value on again.
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }
    }

    public partial class ReportNumericUpDown : ReportInput
    {
        private decimal _number;

        /// <summary>
        /// The base starts at 0; DefaultValue is then parsed, e.g. "12.5" gives 12.5, while "abc"
        /// fails to parse and leaves 0.
        /// </summary>
        public ReportNumericUpDown(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, 0)
        {
            decimal value = 0;

            if (entity != null && !string.IsNullOrWhiteSpace(entity.DefaultValue))
            {
                try
                {
                    // TryParse uses the current culture and on failure leaves the value at 0.
                    decimal.TryParse(entity.DefaultValue, out value);
                }
                catch (Exception)
                {
                }
            }

            this.Number = value;
            this.SetContextVariableValue();
        }

        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "Identifier";
            }

            // The value must already be a boxed decimal; an int 5 under the key fails the type
            // check and is ignored.
            if (parameter != null && parameter.Values != null && parameter.Values.Any(x => x.Key == key) && parameter.Values.FirstOrDefault(x => x.Key == key).Value is decimal)
            {
                this.Number = Convert.ToDecimal(parameter.Values.FirstOrDefault(x => x.Key == key).Value);
            }
        }

        public override void SetContextVariableValue()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                decimal value;
                // A stored identifier that does not parse leaves the number from the default
                // value.
                if (decimal.TryParse(this.ContextVariableValue.FirstOrDefault().Identifier, out value))
                {
                    this.Number = value;
                }
            }
        }

        public decimal Number
        {
            get { return _number; }
            set { Set(() => Number, ref _number, value); }
        }
    }

    public partial class ReportCheck : ReportInput
    {
        private bool _isChecked;

        /// <summary>
        /// DefaultValue counts as checked only for "true" or "yes" in any case; any other text
        /// leaves the box unchecked.
        /// </summary>
        public ReportCheck(ReportParameter entity, INavigationContext context, Action raiseCommandChange,Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange,setDependentParameter,false)
        {
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DefaultValue))
            {
                if (entity.DefaultValue.Equals("true", StringComparison.InvariantCultureIgnoreCase) 
                    || entity.DefaultValue.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.IsChecked = true;
                }
            }

            // An unchecked box passes false to the base explicitly, so the parameter has a value
            // even when no default is given.
            if (!this.IsChecked)
            {
                this.SetValuesForBasicDataType(false);
            }
            this.SetContextVariableValue();
        }

        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                key = "Identifier";
            }

            // Only a boxed bool is accepted; a string "true" under the key is ignored.
            if (parameter != null && parameter.Values != null && parameter.Values.Any(x => x.Key == key) && parameter.Values.FirstOrDefault(x => x.Key == key).Value is bool)
            {
                this.IsChecked = Convert.ToBoolean(parameter.Values.FirstOrDefault(x => x.Key == key).Value);
            }
        }

        public override void SetContextVariableValue()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                bool value;
                // The stored identifier must parse as a bool, e.g. "True" or "false"; otherwise
                // the current state stays.
                if (bool.TryParse(this.ContextVariableValue.FirstOrDefault().Identifier, out value))
                {
                    this.IsChecked = value;
                }
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }
    }

    public partial class ReportDate : ReportInput
    {
        private bool? _isStartDate;
        private DateTime _dateTime;
        private InputMode _inputMode;
        private DateSelectionMode _dateSelectionMode;

        /// <summary>
        /// This constructor leaves _isStartDate null, so the date is used as given, with no
        /// month-boundary adjustment.
        /// </summary>
        public ReportDate(ReportParameter entity, INavigationContext context, Action raiseCommandChange, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, default(DateTime))
        {

            DateTime value;
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DefaultValue) && DateTime.TryParse(entity.DefaultValue, out value))
            {
                this.DateTime = value;
            }
            else
            {
                // A missing or unparsable default gives the current date and time, after which
                // SetContextVariableValue may replace it.
                this.DateTime = DateTime.Now;
            }

            this.SetContextVariableValue();
        }

        public override void SetContextVariableValue()
        {
            if (this.ContextVariableValue != null && this.ContextVariableValue.Any())
            {
                DateTime value;
                if (DateTime.TryParse(this.ContextVariableValue.FirstOrDefault().Identifier, out value))
                {
                    this.DateTime = value;
                }
            }
        }

        /// <summary>
        /// The month-boundary constructor snaps the default, or today, to the first or last day of
        /// its month and does not reapply a stored context value.
        /// </summary>
        public ReportDate(ReportParameter entity, INavigationContext context, Action raiseCommandChange, bool isStartDate, Action<DependentParameterValue> setDependentParameter)
            : base(entity, context, raiseCommandChange, setDependentParameter, default(DateTime))
        {
            this._isStartDate = isStartDate;

            DateTime value;
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DefaultValue) && DateTime.TryParse(entity.DefaultValue, out value))
            {
                this.SetDate(value, this._isStartDate.GetValueOrDefault());
            }
            else
            {
                this.SetDate(DateTime.Now, this._isStartDate.GetValueOrDefault());
            }
        }

        private void OnDateChanged()
        {
            if (!this._isStartDate.HasValue)
            {
                SetValuesForBasicDataType(this.DateTime);
            }
            else
            {
                SetValuesForBasicDataType(this.DateTime, this._isStartDate.Value);
            }
        }

        private void SetDate(DateTime date, bool isStartDate)
        {
            // Start gives day 1 and end gives the last day of the month, e.g. day 30 for April;
            // the time of day becomes midnight.
            int day = isStartDate ? 1 : DateTime.DaysInMonth(date.Year, date.Month);
            this.DateTime = new DateTime(date.Year, date.Month, day);
        }

        public override void SetDependentProperty(DependentParameterValue parameter, string key)
        {
            if(string.IsNullOrWhiteSpace(key))
            {
                key = "Identifier";
            }

            // Only a boxed DateTime is accepted, and it is assigned without snapping to a month
            // boundary.
            if (parameter != null && parameter.Values != null && parameter.Values.Any(x => x.Key == key) && parameter.Values.FirstOrDefault(x => x.Key == key).Value is DateTime)
            {
                this.DateTime = Convert.ToDateTime(parameter.Values.FirstOrDefault(x => x.Key == key).Value);
            }
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set { Set(() => DateTime, ref _dateTime, value); }
        }

        /// <summary>
        /// This setter raises the change on every assignment, even when the value is unchanged,
        /// unlike the Set-based properties.
        /// </summary>
        public InputMode InputMode
        {
            get { return _inputMode; }
            set
            {
                _inputMode = value;
                RaisePropertyChanged(() => InputMode);
            }
        }

        public DateSelectionMode DateSelectionMode
        {
            get { return _dateSelectionMode; }
            set
            {
                _dateSelectionMode = value;
                RaisePropertyChanged(() => DateSelectionMode);
            }
        }
    }
}
