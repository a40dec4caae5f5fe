/*
 * Runs a modal search dialog for the port planning overview: it collects a date range, a high port
 * alert flag, a vessel tree selection and a country list, can save them as a named per-user search
 * template, and sends the finished search parameters back to the opener through the MVVM Light
 * messenger. RefreshAsync drives setup: it reads the dialog dictionary, loads the current user and
 * their template count, creates the child view models once, then copies the incoming search
 * request into them. A template picked in the load-templates dialog arrives as a message sent with
 * this dialog's ID as token, and that message reruns the copy step. Search validates, checks and
 * saves the template when asked, publishes the request under the parent's ID, and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    /// <summary>
    /// Child view models live in fields that are created once and reused by later refreshes;
    /// Cleanup releases them and the cached commands.
    /// </summary>
    public class OverviewSearchDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by GetCurrentUser; while it is blank the template count is not fetched, and its
        /// value is passed as UserId in template validation, saving and the load-templates dialog.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Messenger token read from the "ParentId" entry, used to address the finished search
        /// request back to the opener.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Search being edited: either passed in through "SearchRequest" or replaced by a loaded
        /// template; null leaves the children at their own defaults.
        /// </summary>
        private PortPlanningSearchParametersViewModel _searchRequest;
        private int _templatesCount;
        private PortPlanningSideFilterViewModel _vesselTree;
        private PortCountriesCollectionViewModel _countryList;
        private OverviewSearchRequestViewModel _searchParameters;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _openLoadTemplatesDialogCommand;

        public int TemplatesCount
        {
            get { return _templatesCount; }
            set { Set(() => TemplatesCount, ref _templatesCount, value); }
        }

        public PortPlanningSideFilterViewModel VesselTree
        {
            get { return _vesselTree; }
            set { Set(() => VesselTree, ref _vesselTree, value); }
        }

        public PortCountriesCollectionViewModel CountryList
        {
            get { return _countryList; }
            set { Set(() => CountryList, ref _countryList, value); }
        }

        public OverviewSearchRequestViewModel SearchParameters
        {
            get { return _searchParameters; }
            set { Set(() => SearchParameters, ref _searchParameters, value); }
        }

        public RelayCommand SearchCommand
		{
			// Created lazily on first access and cached; CanSearch always returns true, so the
			// button stays enabled and validation happens inside Search.
			get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
		}

		public RelayCommand ClearCommand
		{
			get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
		}

		public RelayCommand OpenLoadTemplatesDialogCommand
		{
			get { return _openLoadTemplatesDialogCommand ?? (_openLoadTemplatesDialogCommand = new RelayCommand(OpenLoadTemplatesDialog, CanOpenLoadTemplatesDialog)); }
		}
		
        public OverviewSearchDialogViewModel()
            : base("Search", "Search dialog", null)
        {
            // Registered in the constructor, so a template message can arrive before RefreshAsync
            // has built the children; every step LoadTemplate reaches null-checks them. Cleanup
            // removes this registration.
            Messenger.Default.Register<PortPlanningSearchParametersViewModel>(this, ID, LoadTemplate);
        }

        /// <summary>
        /// Order matters: the user ID must be known before GetTemplateCount, which skips the call
        /// without it, and the children must exist before ExtractSearchRequest, which skips the
        /// country and parameter steps when they are null.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetCurrentUser();
            await GetTemplateCount();
            InitialiseVesselTree();
            InitialiseCountryList();
            InitialiseSearchParameters();
            ExtractSearchRequest();
        }

        public override bool Validate()
        {
            // Both checks always run, the child's Validate first and then base.Validate, so each
            // can show its own errors; the result is their AND.
            bool validation = true;

            if (_searchParameters != null)
            {
                validation = _searchParameters.Validate() && validation;
            }

            return base.Validate() && validation;
        }

        /// <summary>
        /// Replaces the current request with the chosen template, resets visibilities, re-hooks
        /// vessel node handling and expands the tree to the template's menu item, then copies the
        /// template into the children.
        /// </summary>
        private void LoadTemplate(PortPlanningSearchParametersViewModel selectedTemplate)
        {
            _searchRequest = selectedTemplate;
            SetSearchDefaultVisibilities();
            SetVesselNode();
            ExtractSearchRequest();
        }

        private void SetSearchDefaultVisibilities()
        {
            if (_searchParameters != null)
            {
                _searchParameters.SetDefaultsVisibilities();
            }
        }

        /// <summary>
        /// Detaches ApplyFilterAction and sets a one-shot OnNodeSelected that reattaches it, so
        /// filter events before the next node selection do not call UpdateCheckBoxVisibilities.
        /// Removing before adding also keeps repeated calls from subscribing twice.
        /// </summary>
        private void SetVesselNode()
        {
            if (_vesselTree != null)
            {
                VesselTree.ApplyFilterAction -= ApplyFilterAction;
                VesselTree.OnNodeSelected = OnNodeSelected;
            }

            SelectVesselTreeItem();
        }

        /// <summary>
        /// Runs once: it restores the ApplyFilterAction subscription and clears itself, so later
        /// selections no longer reach this method.
        /// </summary>
        private void OnNodeSelected()
        {
            if (_vesselTree != null)
            {
                VesselTree.ApplyFilterAction += ApplyFilterAction;
                VesselTree.OnNodeSelected = null;
            }
        }

        /// <summary>
        /// Replaces the shared current cancellation token before the call; a cancelled fetch is
        /// swallowed and leaves TemplatesCount unchanged. AddIsBusy and RemoveIsBusy are paired
        /// through finally, so the busy state is undone even when the service throws.
        /// </summary>
        private async Task GetTemplateCount()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!String.IsNullOrWhiteSpace(_userId))
                {
                    TemplatesCount = await VMService.DataService.PortPlanningService.GetSearchTemplateCountByUser(_userId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private async Task GetCurrentUser()
        {
            AddIsBusy();

            // When no user comes back, or the call is cancelled, _userId keeps its previous value.
            User user = null;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (user != null)
            {
                _userId = user.UserId;
            }
        }



		private bool CanOpenLoadTemplatesDialog()
		{
			return true;
		}

		private void OpenLoadTemplatesDialog()
		{
			// The parameters pass this dialog's ID as ParentId, the same token LoadTemplate is
			// registered on, together with the current user ID.
			VMService.ModuleNavigationService.PortPlanning.NavigateLoadSearchTemplatesDialog(NavigationContext, GetTemplateDialogParameters());
		}

        private Dictionary<string, object> GetTemplateDialogParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "UserIdentifier", _userId }
            };
        }

        private bool CanClear()
		{
			return true;
		}

		private void Clear()
		{
            // Each child is null-checked because Clear can run before RefreshAsync has created
            // them.
            if (_countryList != null)
            {
                CountryList.Reset();
            }

            if (_searchParameters != null)
            {
                _searchParameters.SetDefaults();
                _searchParameters.UpdateCheckBoxVisibilities();
            }

            if (_vesselTree != null)
            {
                _vesselTree.SetDefaults();
            }
        }

        private bool CanSearch()
		{
			return true;
		}

		private void Search()
		{
			// When validation fails nothing else happens here; no save is started and the dialog
			// stays open.
			if (Validate())
			{
                SaveSearch();
            }
		}
        
		private void SaveSearch()
        {
            // Discarding the task lets the command return at once; an exception from
            // SaveSearchAsync stays on that task and is not rethrown to the command.
            _ = SaveSearchAsync();
        }
        
        /// <summary>
        /// Checks the template name first, excluding the template's own ID when updating so it is
        /// not flagged as its own duplicate. A duplicate shows an alert and returns before anything
        /// is sent, leaving the dialog open; otherwise the template is saved and the request is
        /// sent and the dialog closed.
        /// </summary>
        private async Task SaveSearchAsync()
        {
            if (ShouldSaveTemplate())
            {
                if (_searchParameters != null)
                {
                    bool isValid = await ValidateTemplate(_searchParameters.TemplateName, (_searchParameters.IsUpdateTemplate) ? _searchParameters.TemplateId : null);

                    if (!isValid)
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, $"Template name '{_searchParameters.TemplateName}' already exist.");
                        return;
                    }
                }

                await SaveTemplate();
            }

            var request = GetRequest();
            if (request != null)
            {
                Messenger.Default.Send<PortPlanningSearchParametersViewModel>(request, _parentId);

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Saves when creating, or when updating while the other checkboxes are visible. Example:
        /// IsCreateTemplate false, IsUpdateTemplate true, IsOtherCheckboxesVisible false gives no
        /// save, yet the search is still sent.
        /// </summary>
        private bool ShouldSaveTemplate()
        {
            return _searchParameters != null && (_searchParameters.IsCreateTemplate || ((_searchParameters.IsOtherCheckboxesVisible) && _searchParameters.IsUpdateTemplate));
        }

        private async Task SaveTemplate()
        {
            // The template is built before the busy state starts; only the save itself is wrapped,
            // and a cancelled save is swallowed, so the search is still sent afterwards.
            var template = GetTemplateForSave();

            AddIsBusy();
            try
            {
                if (template != null)
                {
                    await template.Save();
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private async Task<bool> ValidateTemplate(string templateName, string templateId)
        {
            AddIsBusy();

            // ModuleId comes from the attribute metadata of the PortPlanning preference category,
            // so names are checked within this module's templates for the current user.
            var request = new TemplateValidationRequest
            {
                ModuleId = EnumsHelper.GetEnumMetadata<UserPreferenceCategory, DataServices.Shared.DataAttributes.UserPreferenceCategoryAttribute>(UserPreferenceCategory.PortPlanning).UPCIdentifier,
                TemplateName = templateName,
                UserId = _userId,
                TemplateId = templateId
            };

            // Starts as true, so a cancelled check counts as valid and the save goes ahead.
            bool isValid = true;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                isValid = await VMService.DataService.PortPlanningService.ValidateTemplateName(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return isValid;
        }

        private PortPlanningSearchTemplateViewModel GetTemplateForSave()
        {
            // Builds a fresh template from current state on every save. FromDate and ToDate must
            // have values, because .Value throws InvalidOperationException on a null date.
            var template = new PortPlanningSearchTemplate();
            template.OverviewSearchParameter = new PortPlanningSearchParameters();

            template.UserId = _userId;

            if (_searchParameters != null)
            {
                template.Name = _searchParameters.TemplateName;
                template.OverviewSearchParameter.FromDate = _searchParameters.FromDate.Value;
                template.OverviewSearchParameter.ToDate = _searchParameters.ToDate.Value;
                template.OverviewSearchParameter.HasHighPortAlerts = _searchParameters.HasHighPortAlert;

                // PcdId is set only when updating, so IsNewTemplate below is true exactly when no
                // template ID is present or it is blank.
                if (_searchParameters.IsUpdateTemplate)
                {
                    template.PcdId = _searchParameters.TemplateId;
                }
            }

            if (_vesselTree != null)
            {
                template.OverviewSearchParameter.MenuType = _vesselTree.GetMenuType();
                template.OverviewSearchParameter.Identifier = _vesselTree.GetIdentifier();
                template.OverviewSearchParameter.VesselId = _vesselTree.GetVesselId();
                template.OverviewSearchParameter.VesselTreeText = _vesselTree.GetDisplayText();
                template.OverviewSearchParameter.VesselTreeObject = _vesselTree.GetFilterParents();
            }

            if (_countryList != null && _countryList.Any())
            {
                // Stores the underlying country entities, not the view models.
                template.OverviewSearchParameter.TemplateCountryObject = _countryList.Select(country => country.Entity).ToList();
            }

            var templateViewModel = new PortPlanningSearchTemplateViewModel(template, NavigationContext);
            templateViewModel.IsNewTemplate = String.IsNullOrWhiteSpace(template.PcdId);
            // One-shot handler that writes the saved template's ID back into the search
            // parameters.
            templateViewModel.SaveExecuted += SaveExecuted;

            return templateViewModel;
        }

        /// <summary>
        /// Unsubscribes itself, then copies PcdId into _searchParameters.TemplateId so the request
        /// built afterwards carries the saved template's ID; it expects _searchParameters to be
        /// set.
        /// </summary>
        private void SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            if (sender != null && sender is PortPlanningSearchTemplateViewModel)
            {
                var templateViewModel = sender as PortPlanningSearchTemplateViewModel;

                templateViewModel.SaveExecuted -= SaveExecuted;

                _searchParameters.TemplateId = templateViewModel.PcdId;
            }
        }

        /// <summary>
        /// Returns null when there are no search parameters, in which case SaveSearchAsync sends
        /// nothing and does not close.
        /// </summary>
        private PortPlanningSearchParametersViewModel GetRequest()
        {
            if (_searchParameters != null)
            {
                var request = new PortPlanningSearchParametersViewModel(NavigationContext, false);
                // .Date cuts the time to midnight, unlike the template, which keeps the full
                // values.
                request.FromDate = _searchParameters.FromDate.Value.Date;
                request.ToDate = _searchParameters.ToDate.Value.Date;
                request.HasHighPortAlerts = _searchParameters.HasHighPortAlert;

                // With IsContinueWithoutUpate set, the request carries no template ID or name.
                if (!_searchParameters.IsContinueWithoutUpate)
                {
                    request.TemplateId = _searchParameters.TemplateId;
                    request.TemplateName = _searchParameters.TemplateName;
                }

                if (_countryList != null && _countryList.Any())
                {
                    // Copies into a new list, so later changes to the dialog's country collection
                    // do not change the list held by the sent request.
                    request.CountryList = new List<CountryListViewModel>(_countryList);
                }
                
                request.SetCountriesVisibilities();
                request.AddDistinctCountries();

                if (_vesselTree != null)
                {
                    request.VesselId = _vesselTree.GetVesselId();
                    request.Identifier = _vesselTree.GetIdentifier();
                    request.MenuType = _vesselTree.GetMenuType();
                    request.VesselTreeText = _vesselTree.GetDisplayText();
                    // Kept so that reopening the dialog with this request can expand the tree to
                    // the same item in SelectVesselTreeItem.
                    request.SelectedUserMenuItem = (_vesselTree.Vessels != null && _vesselTree.Vessels.SelectedItem != null) ? _vesselTree.Vessels.SelectedItem : null;

                    request.SetDisplayTextVisibilities();
                }

                return request;
            }

            return null;
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter that is not a dictionary leaves both fields unchanged; a dictionary
            // missing either key throws KeyNotFoundException from the indexer.
            if (parameter is Dictionary<string, object>)
            {
                var dialogParameters = parameter as Dictionary<string, object>;
                if (dialogParameters != null)
                {
                    _parentId = Convert.ToString(dialogParameters["ParentId"]);
                    _searchRequest = dialogParameters["SearchRequest"] as PortPlanningSearchParametersViewModel;
                }
            }
        }

        /// <summary>
        /// Country entries are rebuilt as new view models around the same entities, so editing in
        /// the dialog does not touch the request's own list. The search parameters receive the
        /// request even when it is null.
        /// </summary>
        private void ExtractSearchRequest()
        {
            if (_searchRequest != null)
            {
                _searchRequest.SetEditPortMode();

                if (_countryList != null && _searchRequest.CountryList != null)
                {
                    CountryList.Reset();
                    CountryList.AddRange(_searchRequest.CountryList.Select(country => new CountryListViewModel(country.Entity, NavigationContext)));
                }
            }

            if (_searchParameters != null)
            {
                _searchParameters.SetSearchRequest(_searchRequest);
                _searchParameters.UpdateCheckBoxVisibilities();
            }
        }

        private void SelectVesselTreeItem()
        {
            // Expands only when there is a request with a stored menu item and the tree exists.
            if (_searchRequest != null && _searchRequest.SelectedUserMenuItem != null && _vesselTree != null)
            {
                _vesselTree.ExpandTill(_searchRequest.SelectedUserMenuItem);
            }
        }

        /// <summary>
        /// Created once; OnVesselTreeInitialised runs SetVesselNode when the tree reports it is
        /// initialised, so the stored item can be expanded once the tree has loaded.
        /// </summary>
        private void InitialiseVesselTree()
        {
            if (_vesselTree == null)
            {
                VesselTree = new PortPlanningSideFilterViewModel(NavigationContext)
                {
                    CanSelectFleets = true,
                    OnVesselTreeInitialised = OnVesselTreeInitialised
                };
                VesselTree.IsVesselsOpen = true;
            }
        }

        private void ApplyFilterAction(PortPlanningStartParameter parameter)
        {
            UpdateCheckBoxVisibilities();
        }

        /// <summary>
        /// IsParametersUpdated is true only when a template ID is present, that is, when changes
        /// are made to a loaded or saved template.
        /// </summary>
        private void UpdateCheckBoxVisibilities()
        {
            if (_searchParameters != null)
            {
                _searchParameters.IsParametersUpdated = !String.IsNullOrWhiteSpace(_searchParameters.TemplateId);
                _searchParameters.UpdateCheckBoxVisibilities();
            }
        }

        private void OnVesselTreeInitialised()
        {
            SetVesselNode();
        }

        private void InitialiseCountryList()
        {
            if (_countryList == null)
            {
                // OnItemAdded sends country additions through the same visibility update as vessel
                // filter changes.
                CountryList = new PortCountriesCollectionViewModel(NavigationContext)
                {
                    OnItemAdded = OnItemAdded
                };
            }
        }

        private void OnItemAdded()
        {
            UpdateCheckBoxVisibilities();
        }

        private void InitialiseSearchParameters()
        {
            if (_searchParameters == null)
            {
                SearchParameters = new OverviewSearchRequestViewModel(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // Unregisters the same token and handler used in the constructor, so no further
            // template messages reach this instance.
            Messenger.Default.Unregister<PortPlanningSearchParametersViewModel>(this, ID, LoadTemplate);

            if (_vesselTree != null)
            {
                // Only the reference is dropped; the tree itself is not cleaned up here, while the
                // search parameters are cleaned before release.
                _vesselTree = null;
            }

            if (_searchParameters != null)
            {
                _searchParameters.Cleanup();
                _searchParameters = null;
            }

            // Clearing the cached commands means any later access creates new command instances.
            _searchCommand = null;
            _clearCommand = null;
            _openLoadTemplatesDialogCommand = null;

            base.Cleanup();
        }
    }
}
