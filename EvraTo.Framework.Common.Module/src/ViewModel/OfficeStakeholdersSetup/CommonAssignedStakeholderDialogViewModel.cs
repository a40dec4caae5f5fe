using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup
{
    /// <summary>
    /// View model for Stakeholder in dialog
    /// </summary>
    public class CommonAssignedStakeholderDialogViewModel : BaseNavigationViewModel
    {

        #region Private Members
        private string _cmpId;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the dialog is to close; the view hides its host window.
        /// </summary>
        public event EventHandler DialogClose;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets Office Stakeholder Setup
        /// </summary>
        private OfficeStakeholdersSetupResponseViewModel _officeSetup;
        public OfficeStakeholdersSetupResponseViewModel OfficeSetup
        {
            get { return _officeSetup; }
            set
            {
                Set(() => OfficeSetup, ref _officeSetup, value);
            }
        }

        /// <summary>
        /// Gets or sets Mapped Office StakeholderList
        /// </summary>
        private SpecialisedObservableCollection<OfficeKeyStakeholderDetailViewModel> _mappedOfficeStakeholderList;
        public SpecialisedObservableCollection<OfficeKeyStakeholderDetailViewModel> MappedOfficeStakeholderList
        {
            get
            {
                return _mappedOfficeStakeholderList;
            }
            set
            {
                Set(() => MappedOfficeStakeholderList, ref _mappedOfficeStakeholderList, value);
            }
        }
        #endregion
        /// <summary>
        /// Loads the module with the passed in parameters
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The list is created before the request so the view can bind to an empty collection
            // while the load runs.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Read after the previous token is released, so an earlier load still running is
            // cancelled.
            CancellationToken token = GetCurrentCancellationToken();

            ExtractParameter(parameter);
            InitialiseStakeholdersList();

            try
            {
                await GetOfficeKeyUsers(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        private void ExtractParameter(object parameter)
        {
            // Other parameter types leave the company id from the previous call in place.
            if (parameter is CommonViewNavigationParameter viewParameter)
            {
                _cmpId = viewParameter.AccountingCompanyId;
            }
        }
        /// <summary>
        /// Get Office Key Users
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetOfficeKeyUsers(CancellationToken token)
        {
            EvraTo.Framework.Common.Model.OfficeStakeholdersSetup.OfficeStakeholdersSetupResponse response = null;
            try
            {
                // A null or unset company id is passed on as it stands; if the request is
                // cancelled, response stays null and nothing is shown.
                response = await VMService.DataService.MaintainerService.GetOfficeKeyUsers(_cmpId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
            }
            if (response != null)
            {
                OfficeSetup = new OfficeStakeholdersSetupResponseViewModel(response, NavigationContext);
                // Stakeholders are added to the existing list, not swapped in; the list is emptied
                // first so a second refresh does not add the same entries again.
                MappedOfficeStakeholderList.Clear();
                if (response.MappedOfficeStakeholderList != null && response.MappedOfficeStakeholderList.Any())
                    MappedOfficeStakeholderList.AddRange(response.MappedOfficeStakeholderList.Select(x => new OfficeKeyStakeholderDetailViewModel(x, NavigationContext)));
            }

        }

        /// <summary>
        /// Initialised Stakeholders List
        /// </summary>
        private void InitialiseStakeholdersList()
        {
            // The list is created only once, so bindings to it survive later refreshes.
            if (MappedOfficeStakeholderList is null)
            {
                MappedOfficeStakeholderList = new SpecialisedObservableCollection<OfficeKeyStakeholderDetailViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// Disposes the viewmodel
        /// </summary>
        public override void Cleanup()
        {
            if (OfficeSetup != null)
            {
                OfficeSetup.Cleanup();
                OfficeSetup = null;
            }

            if (_mappedOfficeStakeholderList != null)
            {
                _mappedOfficeStakeholderList.Cleanup();
                _mappedOfficeStakeholderList = null;
            }
            base.Cleanup();
        }
    }
}
