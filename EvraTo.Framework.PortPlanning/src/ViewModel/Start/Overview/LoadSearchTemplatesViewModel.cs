/*
 * Drives a dialog where the user picks a saved port-planning search template and loads it into a
 * parent view. Refresh reads the parent and user ids, builds the template side list once and
 * refreshes it. Selecting a template arrives as a messenger selection message, which starts an
 * asynchronous fetch of that template's search parameters and wraps the result in TemplateDetails.
 * Load sends those details through the messenger, keyed by the parent id, and closes the dialog.
 * The constructor registers for selection messages and Cleanup unregisters them, so every instance
 * needs Cleanup to stop receiving them.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.TemplatesView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    public class LoadSearchTemplatesViewModel : BaseNavigationViewModel
    {
        #region Properties

        #region Original Fields

        private string _parentId;

        private string _userId;

        #endregion

        #region Items Properties

        private UserPreferenceCategoryDetailReposneViewModel _parameter;

        private PortPlanningSearchParametersViewModel _templateDetails;

        private TemplatesSideListViewModel _templateList;

        #endregion

        #region Full Properties

        public UserPreferenceCategoryDetailReposneViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        public PortPlanningSearchParametersViewModel TemplateDetails
        {
            get { return _templateDetails; }
            set { Set(() => TemplateDetails, ref _templateDetails, value); }
        }

        public TemplatesSideListViewModel TemplateList
        {
            get { return _templateList; }
            set { Set(() => TemplateList, ref _templateList, value); }
        }

        #endregion

        private RelayCommand _loadCommand;

        /// <summary>
        /// The command is enabled only while the template list has a selected item.
        /// RaiseCommandChanges re-evaluates it after each fetch.
        /// </summary>
        public RelayCommand LoadCommand => _loadCommand ?? (_loadCommand = new RelayCommand(Load, CanLoad));

        #endregion

        #region Constructors

        public LoadSearchTemplatesViewModel() : base("Load Search Templates", "Load Search Templates Dialog", null)
        {
            // Selection messages from every context reach this handler, and RefreshDetails filters
            // them by context id.
            Messenger.Default.Register<SelectionMessage<UserPreferenceCategoryDetailReposneViewModel>>(this, RefreshDetails);

            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Overridden Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);

            InitialiseTemplateList();
            RefreshTemplateList();
        }

        public override void RaiseCommandChanges()
        {
            // Skipping a command that was never created avoids forcing its lazy creation here.
            if (_loadCommand != null)
            {
                LoadCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Command Methods

        private bool CanLoad()
        {
            return _templateList != null && _templateList.SelectedItem != null;
        }

        private void Load()
        {
            // The parent id is the messenger token, so only recipients registered with that token
            // for this message type receive the details.
            Messenger.Default.Send(_templateDetails, _parentId);
            CloseAfterSave();
        }

        #endregion

        #region Methods

        private void RefreshDetails(SelectionMessage<UserPreferenceCategoryDetailReposneViewModel> parameter)
        {
            // Messages raised in other navigation contexts are ignored.
            if (parameter != null && parameter.ContextId == NavigationContext.ID)
            {
                Parameter = parameter.SelectedItem;
                // The fetch is not awaited, so the handler returns at once and the fetch completes
                // on its own.
                var token = GetTemplateDetails(parameter.SelectedItem?.PcdId);
            }
        }

        private async Task GetTemplateDetails(string templateId)
        {
            // Busy is raised here and lowered in finally, so it is released even when the call is
            // cancelled or throws.
            AddIsBusy();
            CleanupTemplateDetails();

            PortPlanningSearchParameters result = null;
            // The previous token is released before a new one is created, so each fetch runs with
            // its own token. Cancellation is swallowed below and leaves result null.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A blank id skips the service call. The result stays null, and an empty details
                // view model is created below.
                if (!string.IsNullOrWhiteSpace(templateId))
                {
                    result = await VMService.DataService.PortPlanningService.GetPortPlanningTemplateDetail(templateId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                TemplateDetails = new PortPlanningSearchParametersViewModel(result, NavigationContext);
                TemplateDetails.SetFilterNode();

                // A country list is built only when the template carries at least one country.
                if (result.TemplateCountryObject != null && result.TemplateCountryObject.Any())
                {
                    TemplateDetails.CountryList = new List<CountryListViewModel>(result.TemplateCountryObject.Select(country => new CountryListViewModel(country, NavigationContext)));
                    TemplateDetails.SetViewPortMode();
                }
            }
            else
            {
                TemplateDetails = new PortPlanningSearchParametersViewModel(NavigationContext);
            }

            // This runs on both branches, so even an empty details object carries the selected
            // template's id and name.
            SetTemplateName();

            // CanLoad depends on the list selection, so the load command is re-evaluated once the
            // fetch finishes.
            RaiseCommandChanges();
        }

        private void SetTemplateName()
        {
            if (_templateDetails != null && _parameter != null)
            {
                _templateDetails.TemplateId = Parameter.PcdId;
                _templateDetails.TemplateName = Parameter.Name;
            }
        }

        private void RefreshTemplateList()
        {
            if (_templateList != null)
            {
                _templateList.Refresh();
            }
        }

        private void InitialiseTemplateList()
        {
            if (_templateList == null)
            {
                // The category identifier comes from the attribute metadata on the
                // PortPlanningSearchTemplate value. The list is built once, with the user id from
                // the first ExtractParameters call.
                var category = EnumsHelper.GetEnumMetadata<UserPreferenceCategory, UserPreferenceCategoryAttribute>(UserPreferenceCategory.PortPlanningSearchTemplate);
                TemplateList = new TemplatesSideListViewModel(NavigationContext, _userId, category.UPCIdentifier);
            }
        }

        private void ExtractParameters(object parameter)
        {
            // Non-dictionary parameters are ignored. A dictionary must contain both ParentId and
            // UserIdentifier, or the indexer throws KeyNotFoundException.
            if (parameter is Dictionary<string, object>)
            {
                var arguments = parameter as Dictionary<string, object>;
                if (arguments != null)
                {
                    _parentId = Convert.ToString(arguments["ParentId"]);
                    _userId = Convert.ToString(arguments["UserIdentifier"]);
                }
            }
        }

        private void CleanupTemplateDetails()
        {
            // This writes the backing field directly, so no change notification fires here. The
            // TemplateDetails setter raises one when the replacement is assigned.
            if (_templateDetails != null)
            {
                _templateDetails.Cleanup();
                _templateDetails = null;
            }
        }

        #endregion

        #region Cleanup Methods

        public override void Cleanup()
        {
            // Unregistering first stops selection messages from reaching this instance while its
            // members are torn down.
            Messenger.Default.Unregister<SelectionMessage<UserPreferenceCategoryDetailReposneViewModel>>(this, RefreshDetails);

            if (_templateList != null)
            {
                _templateList.Cleanup();
                _templateList = null;
            }

            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            _loadCommand = null;

            CleanupTemplateDetails();
            base.Cleanup();
        }

        #endregion
    }
}
