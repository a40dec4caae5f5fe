/*
 * Dialog that maps an engine maker and model, with an optional engine category and an active flag,
 * and saves the mapping through the crew API. Initialise builds the maker and model lookups, whose
 * selection callbacks feed SelectedMaker and SelectedModel. Refresh then loads the current user
 * and the category list in parallel, reads the caller's parameters and may preselect a maker. Each
 * selection change marks the navigation context dirty and re-evaluates SaveCommand, which is
 * enabled only while the context is dirty. Save validates, fills the shared request object and
 * hands it to SaveAsync, which reports the outcome, clears dirty state, closes the dialog and
 * notifies the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer
{
    public class MapEngineModelDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private Action<object> _onSaveExecuted;
        private string _makerId;
        private string _makerDescription;

        /// <summary>
        /// Stays true until Refresh finishes, so a maker preselected from the parameters is not
        /// treated as a user edit.
        /// </summary>
        private bool _isInitialLoad = true;

        private CrewMstmainEnginesRequest _saveRequest;
        private User _user;

        private DesignerLookupControlViewModel _makerLookup;
        private BaseScrollItem<Lookup> _selectedMaker;

        private ModelLookupControlViewModel _modelLookup;
        private BaseScrollItem<Lookup> _selectedModel;

        private List<Lookup> _engineCategoryList;
        private Lookup _selectedCategory;

        private bool _isDialogBusy;
        private bool _isActive = true;

        #endregion Fields

        #region Properties

        public DesignerLookupControlViewModel MakerLookup
        {
            get { return _makerLookup; }
            set { Set(() => MakerLookup, ref _makerLookup, value); }
        }

        public BaseScrollItem<Lookup> SelectedMaker
        {
            get { return _selectedMaker; }
            set
            {
                // Unlike model and category, a maker change only marks the dialog dirty after the
                // initial load.
                if (Set(() => SelectedMaker, ref _selectedMaker, value) && !_isInitialLoad)
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public ModelLookupControlViewModel ModelLookup
        {
            get { return _modelLookup; }
            set { Set(() => ModelLookup, ref _modelLookup, value); }
        }

        public BaseScrollItem<Lookup> SelectedModel
        {
            get { return _selectedModel; }
            set
            {
                // Model changes mark the dialog dirty even during the initial load.
                if (Set(() => SelectedModel, ref _selectedModel, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public List<Lookup> EngineCategoryList
        {
            get { return _engineCategoryList; }
            set { Set(() => EngineCategoryList, ref _engineCategoryList, value); }
        }

        public Lookup SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                if (Set(() => SelectedCategory, ref _selectedCategory, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { Set(() => IsActive, ref _isActive, value); }
        }

        public bool IsDialogBusy
        {
            get { return _isDialogBusy; }
            set { Set(() => IsDialogBusy, ref _isDialogBusy, value); }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily; RaiseCommandChanges only raises CanExecuteChanged once this field
            // exists.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Commands

        #region Constructor
        public MapEngineModelDialogViewModel() : base("Map Engine Model", "Map Engine Model") { }

        #endregion Constructor

        #region Privates/Protected

        #region Initialise
        protected override void Initialise()
        {
            MakerLookup = new DesignerLookupControlViewModel(NavigationContext, null, OnSelectedMakerChange);
            ModelLookup = new ModelLookupControlViewModel(NavigationContext, null, OnSelectedModelChange);

            // The request object is reused across saves; Save creates a new one if Cleanup has set
            // it to null.
            _saveRequest = new CrewMstmainEnginesRequest();

            AddPropertyValidations();
        }
        #endregion

        #region Refresh
        protected async override void Refresh(object parameter)
        {
            // Both loads run in parallel and must finish before the parameters are applied, so the
            // user and the category list are in place before the dialog leaves its initial-load
            // state.
            await Task.WhenAll(GetCurrentUser(), GetEngineCategoryDetailsAsync(GetCurrentCancellationToken()));

            // The parameter is expected to be a string-keyed dictionary; any other type leaves the
            // callback, maker id and description unchanged.
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

            if (parameters != null && parameters.ContainsKey("OnSaveExecuted"))
            {
                _onSaveExecuted = parameters["OnSaveExecuted"] as Action<object>;
            }

            if (parameters != null && parameters.ContainsKey("MakerId"))
            {
                _makerId = parameters["MakerId"] as string;
            }

            if (parameters != null && parameters.ContainsKey("MakerDescription"))
            {
                _makerDescription = parameters["MakerDescription"] as string;
            }
            // A maker is preselected only when both id and description are present; for example,
            // MakerId "10" with a blank MakerDescription leaves the lookup empty.
            if (!string.IsNullOrWhiteSpace(_makerId) && !string.IsNullOrWhiteSpace(_makerDescription))
            {
                MakerLookup.SelectedItem = new BaseScrollItem<Lookup>
                {
                    Entity = new Lookup
                    {
                        Identifier = _makerId,
                        Description = _makerDescription
                    }
                };
            }

            _isInitialLoad = false;
        }
        #endregion Refresh

        #region Events

        private void OnSelectedMakerChange(BaseScrollItem<Lookup> selectedItem)
        {
            SelectedMaker = selectedItem;
        }

        private void OnSelectedModelChange(BaseScrollItem<Lookup> selectedItem)
        {
            SelectedModel = selectedItem;
        }

        private void OnSelectedCategoryChange(Lookup selectedItem)
        {

        }
        #endregion Events

        #region API Calls

        private async Task GetCurrentUser()
        {
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (System.OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetEngineCategoryDetailsAsync(CancellationToken token)
        {
            // The call is skipped when the list is already loaded, so repeated refreshes reuse it;
            // a cancelled call leaves it null, so the next refresh tries again.
            if (EngineCategoryList == null)
            {
                AddIsBusy();
                try
                {
                    EngineCategoryList = await VMService.DataService.CrewingDataserviceAPI.GetEngineCategoryDetails(token);
                }
                catch (System.OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #endregion API Calls

        #region Commands

        private bool CanSave()
        {
            // Save is enabled only while the navigation context reports dirty state, which the
            // selection setters request through AddIsDirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            if (_saveRequest == null)
            {
                _saveRequest = new CrewMstmainEnginesRequest();
            }

            // Validate runs the rules from AddPropertyValidations, which require SelectedMaker and
            // SelectedModel before they are dereferenced below; a null category is sent as a null
            // CategoryId.
            if (Validate())
            {
                _saveRequest.MakerId = SelectedMaker.Entity.Identifier;
                _saveRequest.ModelId = SelectedModel.Entity.Identifier;
                _saveRequest.CategoryId = SelectedCategory != null ? SelectedCategory.Identifier : null;
                _saveRequest.IsActive = IsActive;
                _saveRequest.UpdatedBy = _user.UserId;

                await SaveAsync(_saveRequest);
            }
        }

        private async Task SaveAsync(CrewMstmainEnginesRequest request)
        {
            CrewMstmainEnginesResponse response = null;

            // IsDialogBusy is separate from the AddIsBusy counter used by the loads, and it is
            // cleared in finally even when the call is cancelled.
            IsDialogBusy = true;

            try
            {
                response = await VMService.DataService.CrewAPI.SaveMSTMainEngines(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                IsDialogBusy = false;
            }

            // A cancelled save leaves response null and so shows the failure alert.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Maker Model mapped successfully.");

                // Dirty state is cleared before closing, and the dialog's own context is cleared
                // only when a parent context exists.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                    NavigationContext.ClearIsDirty();
                }

                CloseAfterSave();

                // The caller's callback receives the save response after the dialog has been asked
                // to close.
                if (_onSaveExecuted != null)
                {
                    _onSaveExecuted.Invoke(response);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to Map Maker Model.");
            }
        }
        #endregion Commands

        #region Validation
        public void AddPropertyValidations()
        {
            // Returning a message marks the property invalid and null means valid; only maker and
            // model are required, so the category may stay empty.
            AddPropertyValidation(() => SelectedMaker, () =>
            {
                if (SelectedMaker == null)
                {
                    return "Maker cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => SelectedModel, () =>
            {
                if (SelectedModel == null)
                {
                    return "Model cannot be blank.";
                }

                return null;
            });
        }
        #endregion

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            _onSaveExecuted = null;
            _saveRequest = null;
            SelectedCategory = null;

            // Because the command is nulled first, the SelectedMaker and SelectedModel resets
            // below skip raising CanExecuteChanged.
            _saveCommand = null;

            if (MakerLookup != null)
            {
                MakerLookup.Cleanup();
                MakerLookup = null;
            }

            if (ModelLookup != null)
            {
                ModelLookup.Cleanup();
                ModelLookup = null;
            }

            if (EngineCategoryList != null)
            {
                EngineCategoryList.Clear();
                EngineCategoryList = null;
            }

            // Selected items are cleaned up and then cleared through their setters, so these
            // resets still go through change notification.
            if (SelectedMaker != null)
            {
                SelectedMaker.Cleanup();
                SelectedMaker = null;
            }

            if (SelectedModel != null)
            {
                SelectedModel.Cleanup();
                SelectedModel = null;
            }

            base.Cleanup();
        }
        #endregion Privates/Protected

    }
}
