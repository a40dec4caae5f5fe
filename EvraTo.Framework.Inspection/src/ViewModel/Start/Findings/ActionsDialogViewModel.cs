/*
 * Drives a dialog that adds or edits an action on an inspection finding. Refresh takes either a
 * FindingActionLite, which always opens in edit mode, or an ActionsDialogParameters object. It
 * then fills the fields, builds the reported-by lookup, reads a vessel attribute that picks the
 * tree mode, loads the root of the component tree and decides whether the clear checkbox is
 * enabled. Tracked setters mark the navigation context dirty once loading ends, and that dirty
 * flag enables both save commands. Save validates and copies the fields into the entity. It then
 * either broadcasts the entity or sends it to the vessel service, and afterwards closes the dialog
 * or re-runs Refresh, depending on the shared _continue flag.
 */
#region

using DevExpress.Mvvm;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

#endregion

namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    /// <summary>
    /// Dialog view model for one finding action, plus a drill-down browser over the vessel's
    /// component and system-area tree.
    /// </summary>
    public class ActionsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from ActionsDialogParameters in Refresh and invoked from the Closed event handler.
        /// </summary>
        private Action _closeAction;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and passed to every tree load, so the
        /// root and child levels are fetched in the same mode.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;

        public ActionsDialogViewModel()
            : base("Add Action", "Add Action", new ResourceIcon("InspectionsGeometry"))
        {
            // Do Nothing
        }

        /// <summary>
        /// Stays true until the end of the first Refresh, so filling the fields from the entity
        /// does not mark the context dirty. It is never set back to true, so a later Refresh, such
        /// as the one after Save and Continue, does mark the context dirty as it fills the fields.
        /// </summary>
        private bool _initialLoad = true;

        /// <summary>
        /// Working record: Save copies the fields into it, Refresh replaces it, and
        /// CallFindingActionSave swaps in a blank copy when continuing.
        /// </summary>
        private EvraTo.Contracts.DtoClasses.FindingActionLite _entity;

        /// <summary>
        /// Kept so that Save and Continue can call Refresh again with the same parameters.
        /// </summary>
        private ActionsDialogParameters _parameters;

        private bool _isCleared;
        public bool IsCleared
        {
            get { return _isCleared; }
            set
            {
                // Set returns true only for a real change, so assigning the same value neither
                // marks the context dirty nor re-evaluates the commands.
                if (Set(() => IsCleared, ref _isCleared, value))
                {
                    // The dirty flag raised here is what CanSave reads through
                    // NavigationContext.IsDirty.
                    if (!_initialLoad) AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }


        /// <summary>
        /// Set by SaveAndClose or SaveAndContinue just before Save. It is read after the save, in
        /// CallFindingActionSave and in Refresh, and cleared at the end of Refresh.
        /// </summary>
        private bool _continue;

        private string _actionDescription;
        public string ActionDescription
        {
            get { return _actionDescription; }
            set
            {
                if (Set(() => ActionDescription, ref _actionDescription, value))
                {
                    if (!_initialLoad) AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _date;
        public DateTime? Date
        {
            get { return _date; }
            set
            {
                if (Set(() => Date, ref _date, value))
                {
                    if (!_initialLoad) AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Rebuilt on every Refresh with ReportedByChanged as its selection callback, which is how
        /// ReportedBy and ReportedById get filled.
        /// </summary>
        private UserLookupControlViewModel _userLookupData;
        public UserLookupControlViewModel UserLookupData
        {
            get { return _userLookupData; }
            set { Set(() => UserLookupData, ref _userLookupData, value); }
        }

        private bool _isRequisitionVisible;
        public bool IsRequisitionVisible
        {
            get { return _isRequisitionVisible; }
            set { Set(() => IsRequisitionVisible, ref _isRequisitionVisible, value); }
        }

        /// <summary>
        /// Set only through ReportedByChanged. When it is not null, Save copies its user id and
        /// user name into the entity.
        /// </summary>
        private UserSearchResponse _reportedBy;
        public UserSearchResponse ReportedBy
        {
            get { return _reportedBy; }
            set { Set(() => ReportedBy, ref _reportedBy, value); }
        }

        /// <summary>
        /// Current session user, loaded by GetCurrentUser for new actions. Assigning it triggers
        /// ActionsDialogViewModel_PropertyChanged, which selects that user in the lookup.
        /// </summary>
        private User _user;
        public User User
        {
            get { return _user; }
            private set { Set(() => User, ref _user, value); }
        }

        private bool _isRaiseDefect;
        public bool IsRaiseDefect
        {
            get { return _isRaiseDefect; }
            // The setter raises no change notification. The value is only read in
            // CallFindingActionSave to choose between the defect tree navigation and a plain
            // success message.
            set { _isRaiseDefect = value; }
        }

        private bool _isRaiseDefectEnabled = true;
        public bool IsRaiseDefectEnabled
        {
            get { return _isRaiseDefectEnabled; }
            set { Set(() => IsRaiseDefectEnabled, ref _isRaiseDefectEnabled, value); }
        }

        /// <summary>
        /// Tree level whose children are currently listed. GetChildComponents moves it down, and
        /// NavigateParentComponent moves it back up.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _categoryComponent;
        /// <summary>
        /// Current componetSytemAreaTreeView
        /// </summary>
        public ComponentCategoryTreeResponseViewModel CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        /// <summary>
        /// To hold stack of the component tree object of system area
        /// </summary>
        private Stack<ComponentCategoryTreeResponseViewModel> _parentComponent;       
        /// <summary>
        /// Created empty by InitialiseComponents. GetChildComponents pushes the level being left,
        /// so each Pop returns exactly one level up.
        /// </summary>
        public Stack<ComponentCategoryTreeResponseViewModel> ParentComponent
        {
            get { return _parentComponent; }
            set { Set(() => ParentComponent, ref _parentComponent, value); }
        }

        /// <summary>
        /// Name of the selected asset in the tree
        /// </summary>
        private string _selectedAssetName;
        public string SelectedAssetName
        {
            get { return _selectedAssetName; }
            set { Set(() => SelectedAssetName, ref _selectedAssetName, value); }
        }

        /// <summary>
        /// Validated field, set together with ReportedBy by ReportedByChanged. A blank value fails
        /// validation and blocks Save.
        /// </summary>
        private string _reportedById;
        public string ReportedById
        {
            get { return _reportedById; }
            set
            {
                if (Set(() => ReportedById, ref _reportedById, value))
                {
                    if (!_initialLoad) AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isRootAndDirectCauseExistsForFinding;
        /// <summary>
        /// Filled in Refresh from IsRootAndDirectCauseMandatory on the parameters. When it is true
        /// and the finding has an id, the clear checkbox waits for the service's cause check.
        /// </summary>
        public bool IsRootAndDirectCauseExistsForFinding
        {
            get { return _isRootAndDirectCauseExistsForFinding; }
            set { Set(() => IsRootAndDirectCauseExistsForFinding, ref _isRootAndDirectCauseExistsForFinding, value); }
        }

        /// <summary>
        /// Starts false. Refresh sets it through the backing field, either from the service result
        /// or to true, and then raises the change once.
        /// </summary>
        private bool _isActionClearCheckBoxEnable = false;
        public bool IsActionClearCheckBoxEnable
        {
            get { return _isActionClearCheckBoxEnable; }
            set { Set(() => IsActionClearCheckBoxEnable, ref _isActionClearCheckBoxEnable, value); }
        }

        private string _clearActionDescription;
        public string ClearActionDescription
        {
            get { return _clearActionDescription; }
            set { Set(() => ClearActionDescription, ref _clearActionDescription, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first access. Its CanSave condition means the command stays disabled
            // until a tracked field changes after loading.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveAndClose, CanSave)); }
        }

        private RelayCommand _saveAndContinueCommand;
        public RelayCommand SaveAndContinueCommand
        {
            // Same enable rule as SaveCommand; it differs only in setting _continue before saving.
            get { return _saveAndContinueCommand ?? (_saveAndContinueCommand = new RelayCommand(SaveAndContinue, CanSaveAndContinue)); }
        }

        private RelayCommand _createRequisitionCommand;
        public RelayCommand CreateRequisitionCommand
        {
            get { return _createRequisitionCommand ?? (_createRequisitionCommand = new RelayCommand(CreateRequisition, CanCreateRequisition)); }
        }

        private RelayCommand<ComponentCategoryTreeResponseViewModel> _selectAssetCommand;
        public RelayCommand<ComponentCategoryTreeResponseViewModel> SelectAssetCommand
        {
            get { return _selectAssetCommand ?? (_selectAssetCommand = new RelayCommand<ComponentCategoryTreeResponseViewModel>(SelectAsset, CanSelectAsset)); }
        }

        private bool CanSelectAsset(ComponentCategoryTreeResponseViewModel parameter)
        {
            return true;
        }

        private void SelectAsset(ComponentCategoryTreeResponseViewModel parameter)
        {
            // A null parameter clears the name to an empty string instead of leaving the previous
            // selection.
            SelectedAssetName = parameter != null ? parameter.Entity.Name : "";
        }

        private RelayCommand<ComponentCategoryTreeResponseViewModel> _navigateAssetCommand;
        public RelayCommand<ComponentCategoryTreeResponseViewModel> NavigateAssetCommand
        {
            get
            {
                // NavigateAsset's Task is discarded inside the lambda, so the command returns at
                // the first await, before the children have loaded.
                return _navigateAssetCommand ??
                       (_navigateAssetCommand = new RelayCommand<ComponentCategoryTreeResponseViewModel>(x => { NavigateAsset(x); }, CanNavigateAsset));
            }
        }

        private bool CanNavigateAsset(ComponentCategoryTreeResponseViewModel parameter)
        {
            return true;
        }

        private async Task NavigateAsset(ComponentCategoryTreeResponseViewModel parameter)
        {
            await GetChildComponents(parameter);
        }

        private RelayCommand _navigateParentComponentCommand;

        /// <summary>
        /// Navigate To Parent Component
        /// </summary>
        public RelayCommand NavigateParentComponentCommand
        {
            get { return _navigateParentComponentCommand ?? (_navigateParentComponentCommand = new RelayCommand(NavigateParentComponent, CanNavigateParentComponent)); }
        }

        private bool CanNavigateParentComponent()
        {
            // ParentComponent is null until InitialiseComponents runs, so the button stays
            // disabled before the first tree load and at the root level.
            return ParentComponent != null && ParentComponent.Any();
        }

        private void NavigateParentComponent()
        {
            // Relies on CanNavigateParentComponent, because Pop on an empty Stack throws
            // InvalidOperationException.
            CategoryComponent = ParentComponent.Pop();
            // Re-evaluates the commands so the parent button disables once the stack is empty
            // again.
            RaiseCommandChanges();
        }

        private void ActionsDialogViewModel_Closed(object sender, EventArgs e)
        {
            _closeAction?.Invoke();
        }

        private void ActionsDialogViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(User):
                    if (User != null)
                    {
                        // Refresh makes the same selection call itself after GetCurrentUser, so a
                        // new action requests this selection from two places.
                        UserLookupData.UpdateSelectionFromId(User.UserId);
                    }
                    break;
            }
        }

        private bool CanSave()
        {
            // True only when a navigation context exists and has been marked dirty by a tracked
            // setter after loading.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Validation failure returns without saving, closing or refreshing. Any save failure is
        /// logged, shown as "Action Save Failed" and returns early, so the dialog keeps the user's
        /// input.
        /// </summary>
        private async Task Save()
        {
            // Runs the three rules from CreateValidation: description, reported-by id and date
            // must all be non-blank.
            if (Validate())
            {
                try
                {
                    AddIsBusy();

                    _entity.ActionDescription = _actionDescription;
                    if (_date.HasValue)
                        _entity.ActionDate = new DateTime(_date.Value.Year, _date.Value.Month, _date.Value.Day, _date.Value.Hour, _date.Value.Minute, _date.Value.Second);
                    // Convert.ToByte maps true to 1 and false to 0.
                    _entity.IsClear = Convert.ToByte(_isCleared);
                    if (ReportedBy != null)
                    {
                        _entity.ReportedByUserId = ReportedBy.UserId;
                        _entity.ReportedBy = ReportedBy.UserName;
                    }
                    // A blank FindingId means the finding itself has no id yet. In that case the
                    // entity is handed over by messenger under the "FindingActionEntity" token
                    // instead of being saved to the server, and the close or refresh still
                    // follows.
                    if (_entity != null && string.IsNullOrWhiteSpace(_entity.FindingId))
                    {
                        Messenger.Default.Send(_entity, "FindingActionEntity");
                    }
                    else
                    {
                        try
                        {
                            // CallFindingActionSave throws when nothing was saved. That exception
                            // is logged here, rethrown and reported by the outer catch.
                            await CallFindingActionSave();
                        }
                        catch (Exception ex)
                        {
                            VMService.LoggerService.Error(string.Format("An error occurred calling SaveFindingAction"), ex.Message, ex, false);
                            throw ex;
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }

                }
                catch (Exception ex)
                {
                    VMService.LoggerService.Error(string.Format("An error occurred saving finding action details."), ex.Message, ex, false);
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Action Save Failed");
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // This runs only after a successful save, so Save closes the dialog and Save and
                // Continue refreshes it.
                if (!_continue)
                {
                    CloseAfterSave();
                }
                else
                {
                    // _parameters is null when Refresh was given a FindingActionLite directly, and
                    // in that case Save and Continue neither closes nor refreshes.
                    if (_parameters != null)
                    {
                        // Refresh keeps the blank entity prepared in CallFindingActionSave when
                        // the action was saved to the server.
                        Refresh(_parameters);
                    }
                }
            }
        }

        private void SaveAndClose()
        {
            _continue = false;

            // Save runs without being awaited, so the command returns at its first await. The
            // _continue flag is set beforehand so Save can read it afterwards.
            _ = Save();
        }

        private bool CanSaveAndContinue()
        {
            return CanSave();
        }

        private void SaveAndContinue()
        {
            _continue = true;

            _ = Save();
        }

        private bool CanCreateRequisition()
        {
            return true;
        }

        private void CreateRequisition()
        {
            // Opens the purchasing create-requisition view with an empty OrderPreview; no finding
            // or action data is passed.
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateCreateRequisition(new OrderPreview() { });
        }

        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Any exception is discarded here, so on failure User keeps its previous value.
            try
            {
                User = await VMService.UserSessionData.GetCurrentUser();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Saves _entity to the vessel service and then either starts defect creation or confirms
        /// the save. When continuing, it replaces _entity with a blank copy for the next action.
        /// </summary>
        private async Task CallFindingActionSave()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = new CancellationToken();
            try
            {
                UpdateResponse<FindingActionLite> result = await VMService.DataService.VesselServiceCoreAPI.SaveFindingAction(_entity, token);

                // A null result or zero affected rows is turned into an exception, which reaches
                // Save's outer handler and shows "Action Save Failed".
                if (result == null || result.RecordsAffected == 0)
                    throw new Exception("Save Action operation failed.");

                if(IsRaiseDefect)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Action Saved Successfully. Please continue with Technical Defect creation.");

                    // ParentId is this view model's ID, and the module key identifies Inspection
                    // as the origin for the system-area tree view.
                    var parameter = new Dictionary<string, object>
                    {
                        { "VesselId", _entity.VesselId },
                        { "VesselName", _entity.VesselName },
                        { "ChangeSystemArea", false },
                        { "ComponentSelectionMandatory", false },
                        { "ParentId" , ID },
                        { "SystemAreaOriginModule" , EnumsHelper.GetKeyValue(VesselModules.Inspection) }
                    };
                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Action Saved Successfully");
                }

                    

                if (_continue)
                {
                    // The copy keeps the finding, inspection, date, reporter and vessel but has no
                    // DacId. Refresh keeps it because _continue is set and FindingId is non-blank,
                    // and the empty DacId sends it down the new-action branch.
                    _entity = new FindingActionLite()
                    {
                        InspectionId = _entity.InspectionId,
                        FindingId = _entity.FindingId,
                        ActionDate = _entity.ActionDate,
                        ReportedBy = _entity.ReportedBy,
                        ReportedByUserId = _entity.ReportedByUserId,
                        VesselId = _entity.VesselId,
                        VesselName = _entity.VesselName,
                    };
                    Initialise();
                }
            }
            catch (OperationCanceledException) { }
        }

        private void ReportedByChanged(BaseScrollItem<UserSearchResponse> response)
        {

            // A null response clears both values, which makes the reported-by rule fail until
            // someone is picked again.
            if (response != null)
            {
                ReportedBy = response.Entity;
                ReportedById = response.Entity.UserId;
            }
            else
            {
                ReportedBy = null;
                ReportedById = null;
            }
        }

        /// <summary>
        /// Loads the children of the clicked node with the vessel id and the current tree mode. It
        /// descends only when children came back, so clicking a leaf leaves the current level
        /// unchanged.
        /// </summary>
        private async Task GetChildComponents(ComponentCategoryTreeResponseViewModel component)
        {
            if (component != null)
            {
                CancellationToken token = GetCurrentCancellationToken();

                await component.RefreshInspectionComponentSystemAreaTree(_entity.VesselId, token, false, _useTreeWithComponentHierarchy);

                if (component.ChildCategoryComponent.Any())
                {
                    // The current level must be pushed before it is replaced, otherwise the parent
                    // command could not return to it.
                    ParentComponent.Push(CategoryComponent);
                    CategoryComponent = component;
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Starts a new empty stack, discarding any earlier drill-down history. Refresh calls it
        /// after the tree-mode check so the root loads in the right mode.
        /// </summary>
        private async Task InitialiseComponents()
        {
            ParentComponent = new Stack<ComponentCategoryTreeResponseViewModel>();
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(NavigationContext);

            CancellationToken token = GetCurrentCancellationToken();
            await categoryComponent.RefreshInspectionComponentSystemAreaTree(_entity.VesselId, token, false, _useTreeWithComponentHierarchy);

            CategoryComponent = categoryComponent;
        }

        private void CreateValidation()
        {
            // Existing rules are cleared first so that repeated Refresh calls, such as after Save
            // and Continue, do not register each rule twice.
            if (ValidationRules != null && ValidationRules.Any())
            {
                ValidationRules.Clear();
            }

            AddPropertyValidation(() => ActionDescription, () =>
            {
                // Each rule returns an empty string when valid and an error text otherwise.
                if (string.IsNullOrWhiteSpace(ActionDescription))
                {
                    return "Description cannot be blank.";
                }
                else
                    return string.Empty;
            });

            AddPropertyValidation(() => ReportedById, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportedById))
                {
                    return "Reported by cannot be blank.";
                }
                else
                    return string.Empty;
            });

            AddPropertyValidation(() => Date, () =>
            {
                if (!Date.HasValue)
                {
                    return "Date cannot be blank.";
                }
                else
                    return string.Empty;
            });

        }

        /// <summary>
        /// Asks the service whether the finding already has root and direct causes, and uses the
        /// answer as the enabled state of the clear checkbox.
        /// </summary>
        private async Task CheckRootAndDirectCauseExists(string findingId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // The backing field is written directly, so one RaisePropertyChanged after the
                // call notifies the view. If the call is cancelled, the field keeps its previous
                // value.
                _isActionClearCheckBoxEnable = await VMService.DataService.VesselServiceCoreAPI.CheckRootAndDirectCauseExistsForFinding(findingId, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            RaisePropertyChanged(() => IsActionClearCheckBoxEnable);
        }

        /// <summary>
        /// Chooses the tree mode from the vessel's SystemTreeComponentView attribute. The flag is
        /// true only when that attribute is returned and its ValueBit is true; a blank vessel id,
        /// cancellation, a missing attribute or a null ValueBit all give false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI
                        .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                        {
                            VesselId = vesselId,
                            AttributeType = new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.SystemTreeComponentView
                        }
                        }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.SystemTreeComponentView)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.SystemTreeComponentView));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Declared async void, so callers, including Save after Save and Continue, cannot await it
        /// and continue as soon as it reaches its first await.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is FindingActionLite)
            {
                // A directly passed FindingActionLite leaves _parameters and _closeAction as they
                // were and always opens in edit mode, as checked below.
                _entity = parameter as FindingActionLite;
            }
            else
            {
                _parameters = parameter as ActionsDialogParameters;
                if (_parameters != null)
                {
                    // On first open _continue is false, so the entity comes from the parameters.
                    // After Save and Continue on a saved finding, the blank copy from
                    // CallFindingActionSave is kept. With a blank FindingId, the parameters'
                    // FindingAction is read again.
                    if (!_continue || string.IsNullOrWhiteSpace(_entity?.FindingId))
                        _entity = _parameters.FindingAction;
                    _closeAction = _parameters.CloseAction;
                    _isRootAndDirectCauseExistsForFinding = _parameters.IsRootAndDirectCauseMandatory;
                    RaisePropertyChanged(() => IsRootAndDirectCauseExistsForFinding);
                }
            }
            
            ClearActionDescription = "This finding cannot be cleared without adding at least one Direct & Root Cause.";
            IsRequisitionVisible = true;
            PropertyChanged += ActionsDialogViewModel_PropertyChanged;
            Closed += ActionsDialogViewModel_Closed;

            CreateValidation();

            // Guarantees a non-null entity for the lookup, the edit/new choice and the tree
            // loading below.
            if (_entity == null)
                _entity = new FindingActionLite();

            UserLookupData = new UserLookupControlViewModel(
                NavigationContext,
                null,
                null,
                ReportedByChanged
                );

            // Edit mode applies when the entity already has a DacId or was passed in directly.
            // Otherwise the fields are reset for a new action.
            if (!string.IsNullOrEmpty(_entity.DacId) || (parameter != null && parameter is FindingActionLite))
            {
                Title = "Edit Action";
                Description = "Edit Action";
                ActionDescription = _entity.ActionDescription;
                Date = _entity.ActionDate;
                // Convert.ToBoolean maps any non-zero byte to true.
                IsCleared = Convert.ToBoolean(_entity.IsClear);

                await UserLookupData.UpdateSelectionFromId(_entity.ReportedByUserId);
            }
            else
            {
                ActionDescription = null;
                // A new action defaults to today at midnight.
                Date = DateTime.Today;
                IsCleared = false;


                await GetCurrentUser();

                // GetCurrentUser swallows every exception, so User may still be null here.
                if (User != null)
                    await UserLookupData.UpdateSelectionFromId(User.UserId);

            }

            // Replaces the current token so that the attribute check and the tree load below use a
            // fresh one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            // With a blank VesselId the tree-mode flag keeps its previous value, which is false on
            // the first load.
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.VesselId))
            {
                await CheckNewSysteamAreaComponentTreeApplicable(_entity.VesselId, token);
            }

            await InitialiseComponents();

            // The clear checkbox waits for the service check only when the finding has an id and
            // causes are mandatory; in every other case it is enabled straight away.
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.FindingId) && IsRootAndDirectCauseExistsForFinding)
            {
                await CheckRootAndDirectCauseExists(_entity.FindingId);
            }
            else
            {
                _isActionClearCheckBoxEnable = true;
                RaisePropertyChanged(() => IsActionClearCheckBoxEnable);
            }
            // Reset last, so the field assignments above count as loading rather than edits, and
            // Save stays disabled until the user changes something.
            _continue = false;
            _initialLoad = false;
        }

        /// <summary>
        /// Tree commands are created here if they do not exist yet. The save commands are refreshed
        /// only once they exist, because their getters would otherwise create them.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            NavigateAssetCommand.RaiseCanExecuteChanged();
            NavigateParentComponentCommand.RaiseCanExecuteChanged();

            SelectAssetCommand.RaiseCanExecuteChanged();

            if (_saveAndContinueCommand != null)
            {
                _saveAndContinueCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Detaches both event handlers, drops the command instances so later getters would rebuild
        /// them, and cleans up the lookup and the current tree node before calling the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            PropertyChanged -= ActionsDialogViewModel_PropertyChanged;
            Closed -= ActionsDialogViewModel_Closed;
            _saveAndContinueCommand = null;
            _saveCommand = null;
            _createRequisitionCommand = null;
            _selectAssetCommand = null;
            _navigateAssetCommand = null;
            _navigateParentComponentCommand = null;
            _entity = null;
            _actionDescription = null;
            _date = null;

            if (_userLookupData != null)
            {
                _userLookupData.Cleanup();
                _userLookupData = null;
            }

            if (ReportedBy != null)
            {
                _reportedBy = null;
            }

            if (User != null)
            {
                _user = null;
            }

            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (ParentComponent != null)
            {
                _parentComponent = null;
            }

            if (_closeAction != null)
            {
                _closeAction = null;
            }

            base.Cleanup();
        }

    }
}
