using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.OfficeStakeholdersSetup
{
    /// <summary>
    /// The view model for <see cref="EvraTo.Framework.GeneralMaintenance.View.OfficeStakeholdersSetup.AddStakeholdersDialogView"/>.
    /// </summary>
    public class AddStakeholdersDialogViewModel : BaseNavigationViewModel
    {
        private Action _onSaveAction;
        private string _cmpId;
        private bool _isEdit;
        
        private AddStakeholdersDetailsTabViewModel _detailsTab;
        private OfficeStakeholdersSetupResponseViewModel _officeSetup;
        private TabCollectionViewModel _tabCollection;

        /// <summary>
        /// The OfficeSetup.
        /// </summary>
        public OfficeStakeholdersSetupResponseViewModel OfficeSetup
        {
            get => _officeSetup;
            set => Set(() => OfficeSetup, ref _officeSetup, value);
        }

        /// <summary>
        /// The TabCollection.
        /// </summary>
        /// <remarks>The tab collection holds a collection of tab view models that are displayed as tabbed content later.</remarks>
        public TabCollectionViewModel TabCollection
        {
            get => _tabCollection;
            set => Set(() => TabCollection, ref _tabCollection, value);
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// The command to save.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
       
        #region [Constructors]
        /// <summary>
        /// Initialises a new instance of the <see cref="AddStakeholdersDialogViewModel"/> class.
        /// </summary>
        /// <remarks>This constructor is required for the design-time features.</remarks>
        public AddStakeholdersDialogViewModel()
            : base("Add Stakeholders", "Add Stakeholders", null)
        {
            
        }
        #endregion [Constructors]
        #region [Methods]
        /// <summary>
        /// Refreshes the view model.
        /// </summary>
        /// <param name="parameter">An optional parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // Must run before the load, because GetOfficeKeyUsers queries by _cmpId.
            ExtractParameter(parameter);

            try
            {
                // On cancellation OfficeSetup is left as it was, and the tabs are still built
                // below.
                await GetOfficeKeyUsers(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            
            // Runs after the busy flag is cleared, so the title and tabs are set even when loading
            // was cancelled.
            SetTitle();
            InitialiseTabCollection();
        }

        /// <summary>
        /// Performs view model specific raising of command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the field so raising changes does not create the command through the lazy
            // getter.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validates the view model.
        /// </summary>
        /// <returns>True if valid; otherwise false.</returns>
        public override bool Validate()
        {
            var isValid = true;

            if (_tabCollection != null)
            {
                // The non-short-circuit & makes every tab validate and show its own errors.
                _tabCollection.ForEach(tab => { isValid = tab.Validate() & isValid; });
            }

            return base.Validate() & isValid;
            
        }

        /// <summary>
        /// Extracts the parameter.
        /// </summary>
        /// <param name="parameter">The parameter to extract.</param>
        private void ExtractParameter(object parameter)
        {
            if (parameter is GeneralMaintenanceParameter)
            {
                GeneralMaintenanceParameter context = parameter as GeneralMaintenanceParameter;

                if(context != null)
                {
                    _cmpId = context.CompanyId;
                    _onSaveAction = context.OnSaveAction;
                    _isEdit = context.IsEdit;
                }
            }
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        private void SetTitle()
        {
            if (_isEdit)
            {
                // Only reached when _isEdit is true, so this always gives "Edit Stakeholder";
                // otherwise the title from the constructor stays.
                Title = $"{((_isEdit) ? "Edit" : "Add")} Stakeholder";
            }
        }

        /// <summary>
        /// Initialises the tab collection.
        /// </summary>
        private void InitialiseTabCollection()
        {
            // Kept in a field so Save can call SetSave on this tab; edits in the tab re-evaluate
            // CanSave through RaiseCommandChanges.
            _detailsTab = new AddStakeholdersDetailsTabViewModel(NavigationContext)
            {
                RaiseExternalChanges = RaiseCommandChanges
            };

            TabCollection = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
            {
                _detailsTab,
                new StakeholdersLogsTabViewModel(NavigationContext)
            });

            // Without a loaded setup the tabs are created but never refreshed, so the details tab
            // has no stakeholders.
            if (OfficeSetup != null)
            {
                TabCollection.Refresh(OfficeSetup);
            }
        }

        /// <summary>
        /// Gets the office key users.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns>An awaitable task.</returns>
        private async Task GetOfficeKeyUsers(CancellationToken token)
        {
            OfficeStakeholdersSetupResponse response = null;

            try
            {
                response = await VMService.DataService.MaintainerService.GetOfficeKeyUsers(_cmpId, token);
            }
            catch (OperationCanceledException) { }
            finally { }

            if (response != null)
            {
                OfficeSetup = new OfficeStakeholdersSetupResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Detemines if the save can be performed.
        /// </summary>
        /// <returns>True if save is possible; otherwise false.</returns>
        private bool CanSave()
        {
            // Saving is only enabled once something in the navigation context has changed.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Performs the save action.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // Copies the edited stakeholders into OfficeSetup.Entity; it must run before
                // SaveAsync sends that entity.
                SetSave();
#pragma warning disable CS4014
                // Fire-and-forget: Save returns at once, and errors other than cancellation are
                // not observed here.
                SaveAsync();
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// Performs the save action.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        private async Task SaveAsync()
        {
            // The callback and the close still run when the save is cancelled or no response comes
            // back; only the success alert depends on the response.
            await SaveOfficeKeyUsers();
            ExecuteOnSaveAction();
            
            CloseAfterSave();
        }

        /// <summary>
        /// Saves the office key users.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        private async Task SaveOfficeKeyUsers()
        {
            AddIsBusy();

            // Cancels any earlier operation that shares the view model token before saving.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            DataServices.Shared.Contracts.UpdateResponse<OfficeStakeholdersSetupResponse> response = null;
            OfficeStakeholdersSetupResponse request = (OfficeSetup != null) ? OfficeSetup.Entity : null;

            try
            {
                // With no loaded setup nothing is sent and no confirmation appears.
                if (request != null) response = await VMService.DataService.MaintainerService.SaveOfficeKeyUsers(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Stakeholder saved successfully.");
            }
        }

        /// <summary>
        /// Performs save preparation actions.
        /// </summary>
        private void SetSave()
        {
            if (_detailsTab != null) _detailsTab.SetSave();
        }

        /// <summary>
        /// Invokes the save action.
        /// </summary>
        private void ExecuteOnSaveAction()
        {
            if (_onSaveAction != null)
            {
                _onSaveAction();
            }
        }

        /// <summary>
        /// Performs view-model specific cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_officeSetup != null)
            {
                _officeSetup.Cleanup();
                _officeSetup = null;
            }

            if (_tabCollection != null)
            {
                _tabCollection.Cleanup();
                _tabCollection = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
        #endregion [Methods]
    }
}
