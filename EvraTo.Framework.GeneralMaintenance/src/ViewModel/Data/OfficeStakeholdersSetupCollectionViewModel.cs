/*
 * Loads a paged list of companies with their office stakeholder setup from the maintainer data
 * service, passing along an optional assignment filter that SetIsAssigned stores for the next
 * load. Changing the selected row re-checks the add command, which needs both a selection and a
 * module security permission. Running it opens the add stakeholders dialog for the selected
 * company, in edit mode when stakeholders are already assigned, and the list reloads after the
 * dialog saves. A separate command opens the shared assigned stakeholder dialog for the company of
 * any row it is given.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.Data
{
    public partial class OfficeStakeholdersSetupCollectionViewModel : BaseScrollCollection<OfficeStakeholdersSetupResponseViewModel>
    {
        #region Properties
        /// <summary>
        /// Passed unchanged to the list request; it stays null until SetIsAssigned is called.
        /// </summary>
        private bool? _isAssigned = null;

        #endregion

        #region Commands

        private RelayCommand _addStakeholdersCommand;
        private RelayCommand<OfficeStakeholdersSetupResponseViewModel> _navigateToAssignedStakeholderDialogCommand;

        #region Commands

        public RelayCommand AddStakeholdersCommand => _addStakeholdersCommand ?? (_addStakeholdersCommand = new RelayCommand(AddStakeholders, CanAddStakeholders));

        public RelayCommand<OfficeStakeholdersSetupResponseViewModel> NavigateToAssignedStakeholderDialogCommand =>
            _navigateToAssignedStakeholderDialogCommand ?? (_navigateToAssignedStakeholderDialogCommand = new RelayCommand<OfficeStakeholdersSetupResponseViewModel>(NavigateToAssignedStakeholderDialog));

        #endregion

        #endregion

        #region Constructor

        public OfficeStakeholdersSetupCollectionViewModel(INavigationContext context)
            : base(context, false)
        {

            AutoPage = false;
        }
        
        /// <summary>
        /// Parameterless constructor that uses a design time navigation context.
        /// </summary>
        public OfficeStakeholdersSetupCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {

        }
        
        #endregion

        #region Methods

        protected override async Task<ScrollResult<List<OfficeStakeholdersSetupResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<OfficeStakeholdersSetupResponse>> response = null;
            // The busy count goes up before the request and comes down in finally, so it stays
            // balanced on cancellation or error.
            AddIsBusy();

            // A cancellation is swallowed and leaves response null, so an empty result is
            // returned; other exceptions pass on after the busy count has been lowered.
            try
            {
                response = await VMService.DataService.MaintainerService.GetOfficeStakeholdersSetupList(_isAssigned, request, token);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response?.Result != null)
            {
                var data = response.Result.Select(x => new OfficeStakeholdersSetupResponseViewModel(x, NavigationContext)).ToList();

                // The paging figures are copied from the response, and a page with no rows gives
                // EmptyResult.
                return data != null && data.Any()
                    ? new ScrollResult<List<OfficeStakeholdersSetupResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber)
                    : ScrollResult<List<OfficeStakeholdersSetupResponseViewModel>>.EmptyResult();
            }

            return ScrollResult<List<OfficeStakeholdersSetupResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only stores the filter; it takes effect on the next call to GetItems.
        /// </summary>
        public void SetIsAssigned(bool? isAssigned)
        {
            _isAssigned = isAssigned;
        }

        private bool CanAddStakeholders()
        {
            // The security key is read each time the command is evaluated, so a change in
            // permission shows up at the next re-check.
            return SelectedItem != null && 
                VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "3EBD0BD8-B983-4C83-866D-F97229C33A22").Permission;
        }

        private void AddStakeholders()
        {
            var navigationParam = GetMarineMaintenanceParameter();

            // Nothing opens when there is no selection or the selected row has no company id.
            if (navigationParam != null)
                VMService.ModuleNavigationService.GeneralMaintenance.NavigateToAddStakeholdersDialogView(NavigationContext, navigationParam);
        }

        /// <summary>
        /// The parameter of the stakeholder dialog for the selected company: a company that already has
        /// stakeholders assigned is edited, and the list reloads once the dialog saves.
        /// </summary>
        private GeneralMaintenanceParameter GetMarineMaintenanceParameter()
        {
            if (SelectedItem == null || string.IsNullOrWhiteSpace(SelectedItem.CompanyId))
            {
                return null;
            }

            return new GeneralMaintenanceParameter
            {
                CompanyId = SelectedItem.CompanyId,
                IsEdit = SelectedItem.AssignedCount > 0,
                OnSaveAction = () => Refresh(Parameter)
            };
        }

        /// <summary>
        /// Only the add command depends on the selection, so it is the only command notified.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addStakeholdersCommand != null)
            {
                _addStakeholdersCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateToAssignedStakeholderDialog(OfficeStakeholdersSetupResponseViewModel model)
        {
            // Works on whichever row is passed in, whatever SelectedItem is, and ignores rows
            // without a company id.
            if (model != null && !string.IsNullOrWhiteSpace(model.CompanyId))
            {
                var param = new CommonViewNavigationParameter
                {
                    AccountingCompanyId = model.CompanyId
                };

                VMService.ModuleNavigationService.Common.NavigateCommonAssignedStakeholderDialog(NavigationContext, param);
            }
        }

        /// <summary>
        /// Drops both lazy commands before the base cleanup; reading a command property afterwards
        /// builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            _addStakeholdersCommand = null;
            _navigateToAssignedStakeholderDialogCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
