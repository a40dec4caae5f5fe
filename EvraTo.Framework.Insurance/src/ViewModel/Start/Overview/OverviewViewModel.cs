/*
 * Summary tab for one insurance claim. When refreshed with a claim view model, it loads the full
 * claim and its actions in parallel. It offers commands to edit the claim, to add, edit or delete
 * actions, and to open the vessel's detail view. Editing the claim needs a security permission and
 * a loaded claim with an id. Editing or deleting an action needs a selected action, and
 * RaiseCommandChanges re-evaluates these states after a selection change or a claim reload.
 * Initialise must run before the actions load, because the loader adds into the collection that
 * Initialise creates.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.VesselDetails;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Overview
{

    class OverviewViewModel : TabItemViewModel<InsuranceClaimViewModel>
    {
        #region private variables
        /// <summary>
        /// The claim passed to Refresh. Its Entity.Id keys every service call and every action
        /// navigation in this class.
        /// </summary>
        private InsuranceClaimViewModel _insuranceClaimItem;
        /// <summary>
        /// The claim rebuilt from the full detail fetched by id. It is replaced on each successful
        /// reload.
        /// </summary>
        private InsuranceClaimViewModel _claim;
        private SpecialisedObservableCollection<InsuranceClaimActions> _actionsList;
        private List<MenuItem> _contextMenu;
        private InsuranceClaimActions _selectedAction = null;
        private string startPort;
        private string endPort;
        private string _location;
        private RelayCommand _editClaimCommand;
        private RelayCommand _addActionCommand;
        private RelayCommand _editActionCommand;
        private RelayCommand _deleteActionCommand;
        private RelayCommand _navigateInsuranceVesselCommand;
        #endregion

        #region public variables
        public InsuranceClaimViewModel Claim
        {
            get { return _claim; }
            set
            {
                Set(() => Claim, ref _claim, value);
            }
        }
        public SpecialisedObservableCollection<InsuranceClaimActions> ActionsList
        {
            get { return _actionsList; }
            set
            {
                Set(() => ActionsList, ref _actionsList, value);
            }
        }
        public List<MenuItem> ContextMenu
        {
            get
            {
                // Every read builds a new list with new menu items, but the commands inside are
                // the shared cached instances.
                return _contextMenu = InitialiseContextMenu();
            }
        }
        public InsuranceClaimActions SelectedAction
        {
            get { return _selectedAction; }
            set
            {
                // Set returns true only when the value actually changed, so command states are
                // re-evaluated only on a real selection change.
                if (Set(() => SelectedAction, ref _selectedAction, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public string StartPort
        {
            get { return startPort; }
            set { Set(() => StartPort, ref startPort, value); }
        }
        public string EndPort
        {
            get { return endPort; }
            set { Set(() => EndPort, ref endPort, value); }
        }
        public string Location
        {
            get { return _location; }
            set { Set(() => Location, ref _location, value); }
        }


        public RelayCommand EditClaimCommand
        {
            // Commands are built lazily on first read and then cached. RaiseCommandChanges skips
            // any command that has not been built yet.
            get { return _editClaimCommand ?? (_editClaimCommand = new RelayCommand(EditClaim, CanEditClaim)); }
        }
        public RelayCommand AddActionCommand
        {
            get { return _addActionCommand ?? (_addActionCommand = new RelayCommand(AddAction)); }
        }
        public RelayCommand EditActionCommand
        {
            get { return _editActionCommand ?? (_editActionCommand = new RelayCommand(EditAction, CanEditAction)); }
        }
        public RelayCommand DeleteActionCommand
        {
            get { return _deleteActionCommand ?? (_deleteActionCommand = new RelayCommand(DeleteAction, CanDeleteAction)); }
        }
        public RelayCommand NavigateInsuranceVesselCommand
        {
            get { return _navigateInsuranceVesselCommand ?? (_navigateInsuranceVesselCommand = new RelayCommand(NavigateInsuranceVessel)); }
        }
        #endregion

        #region public methods
        public OverviewViewModel(INavigationContext context) : base(context, "SUMMARY", true) { }
        public OverviewViewModel() : base(NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
                // Sample data so the designer has a claim to bind to.
                Claim = new InsuranceClaimViewModel(new InsuranceClaim
                {
                    Name = "Insurance Name",
                    Title = "Insurnce Title"
                }, NavigationContext.DesignContext());
            }
        }
        public override void Initialise()
        {
            // The actions loader calls AddRange on this collection without a null check, so it
            // must exist before any Refresh.
            ActionsList = new SpecialisedObservableCollection<InsuranceClaimActions>();
        }
        /// <summary>
        /// Async void: callers do not wait. A null parameter or a claim with no Entity leaves the
        /// current data unchanged.
        /// </summary>
        public override async void Refresh(InsuranceClaimViewModel parameter)
        {
            if (parameter != null)
            {
                // Stored before the loads start, because both loaders and the action commands read
                // the claim id from this field.
                _insuranceClaimItem = parameter;
                if (_insuranceClaimItem.Entity != null)
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    try
                    {
                        // Both loads run together and are awaited, so the busy marker stays until
                        // they finish; cancellations surface inside each loader, not here.
                        await Task.WhenAll(GetInsuranceClaimDetails(token), GetInsuranceClaimActions(token));

                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

            }
        }

        private async Task GetInsuranceClaimActions(CancellationToken token)
        {
            List<InsuranceClaimActions> insuranceClaimActionsList = null;
            try
            {
                // If the call is cancelled, the list result stays null, so the code below only
                // clears the current actions. Other exceptions are not caught here and surface at
                // the Task.WhenAll await in Refresh.
                insuranceClaimActionsList = await VMService.DataService.VesselServiceCoreAPI.GetAllActionsByClaimId(_insuranceClaimItem.Entity.Id, token);

            }
            catch (OperationCanceledException) { }

            // Clearing before adding makes a reload replace the actions instead of appending to
            // them. An empty or cancelled result leaves the list empty.
            if (ActionsList != null && ActionsList.Any())
            {
                ActionsList.Cleanup();
                ActionsList.CleanupItems();
                ActionsList.Clear();
            }

            if (insuranceClaimActionsList != null && insuranceClaimActionsList.Any())
            {
                ActionsList.AddRange(insuranceClaimActionsList);

            }
        }

        private async Task GetInsuranceClaimDetails(CancellationToken token)
        {
            InsuranceClaim insuranceClaimDetail = null;
            try
            {
                insuranceClaimDetail = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceClaimById(_insuranceClaimItem.Entity.Id, token);
            }
            catch (OperationCanceledException) { }
            // A null or cancelled result keeps the previously shown claim.
            if (insuranceClaimDetail != null)
            {
                if (Claim != null)
                {
                    // The old claim view model is cleaned before it is replaced.
                    Claim.Cleanup();
                    Claim = null;
                }

                Claim = new InsuranceClaimViewModel(insuranceClaimDetail, NavigationContext, false);
                // The vessel position list is loaded only when the claim has a PosId.
                // IsPortSelected is set before the load starts.
                if (Claim != null && !string.IsNullOrWhiteSpace(Claim.PosId))
                {
                    Claim.IsPortSelected = true;
                    await Claim.LoadVesselPositionList();
                }
                // Claim has changed, so CanEditClaim must be re-checked.
                RaiseCommandChanges();
            }
        }

        private void RaiseCommandChanges()
        {
            if (_editClaimCommand != null) { _editClaimCommand.RaiseCanExecuteChanged(); }
            if (_editActionCommand != null) { _editActionCommand.RaiseCanExecuteChanged(); }
            if (_deleteActionCommand != null) { _deleteActionCommand.RaiseCanExecuteChanged(); }
        }

        #endregion

        #region command methods
        private bool CanEditClaim()
        {
           // Requires the permission from the Insurance security key with the given identifier,
           // and a claim whose Entity.Id is not null or empty.
           return VMService.ModuleService.GetSecurityKey("Insurance","2D066D78-04E5-4F88-858F-4F3154D6E5D2").Permission && (Claim != null && Claim.Entity != null && !string.IsNullOrEmpty(Claim.Entity.Id));
        }
        private void EditClaim()
        {
            // Navigates with the values of the reloaded Claim, which CanEditClaim has already
            // ensured is not null.
            VMService.ModuleNavigationService.Insurance.NavigateAddEditClaim(NavigationContext, Claim.CoyId, Claim.VesId, Claim.VesName, Claim.Id);
        }

        private void AddAction()
        {
            // Opens the same add/edit action screen as EditAction, but with an empty action id
            // where EditAction passes the selected action's id.
            VMService.ModuleNavigationService.Insurance.NavigateAddEditAction(NavigationContext, _insuranceClaimItem.Entity.Id, "");
        }
        private bool CanEditAction() { return (SelectedAction != null); }
        private void EditAction()
        {
            VMService.ModuleNavigationService.Insurance.NavigateAddEditAction(NavigationContext, _insuranceClaimItem.Entity.Id, SelectedAction.Id);
        }
        private bool CanDeleteAction() { return (SelectedAction != null); }
        private void DeleteAction()
        {
            var parameter = new DialogParameters
            {
                Content = "Are you sure you want to delete the action",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Object.Equals takes the boxed dialog result, so only a boxed true starts the
                    // delete. Null or any other value does nothing.
                    if (Object.Equals(value, true))
                    {
                        // The delete is not awaited; the dialog callback returns at once.
                        _ = DeleteClaimAsync();
                    }
                },
            };
            VMService.DialogService.Confirm(parameter);
        }
        /// <summary>
        /// Deletes the selected action, not the claim, and reads SelectedAction at the time it
        /// runs, after the dialog closes. On cancellation, response stays false, so no alert is
        /// shown and no reload happens.
        /// </summary>
        private async Task DeleteClaimAsync()
        {

            bool response = false;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var deleteInsuranceAction = new DeleteInsuranceClaimActionRequest()
                {
                    ClaimId = _insuranceClaimItem.Entity.Id,
                    ActionId = SelectedAction.Id
                };
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteInsuranceClaimAction(deleteInsuranceAction, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Action deleted successfully.");
                // Reloads claim and actions with the tab's stored Parameter, so the deleted action
                // disappears from the list.
                Refresh(Parameter);
            }
        }
        private List<MenuItem> InitialiseContextMenu() => new List<MenuItem>() {
            new MenuItem {Label = "Edit", Command = EditActionCommand, Icon =new ResourceIcon("EditGeometry") },
            new MenuItem {Label = "Delete", Command = DeleteActionCommand, Icon =new ResourceIcon("DeleteGeometry") }
        };

        private void NavigateInsuranceVessel()
        {
            // Does nothing when there is no claim or its vessel id is blank. The dictionary asks
            // the vessel detail view to open with its insurance tab selected.
            if (_insuranceClaimItem != null && !string.IsNullOrWhiteSpace(_insuranceClaimItem.VesId))
            {
                var dictionaryParameter = new Dictionary<string, object>
            {
                { "VesselId", _insuranceClaimItem.VesId },
                { "IsInsuranceTabSelected", true }
            };
                VMService.ModuleNavigationService.Vessel.NavigateVesselDetailView(dictionaryParameter);
            }
        }

        public override void Cleanup()
        {
            //commands
            _editClaimCommand = null;
            _addActionCommand = null;
            _editActionCommand = null;
            _deleteActionCommand = null;
            _navigateInsuranceVesselCommand = null;

            //model
            if (_insuranceClaimItem != null)
            {
                // This is the claim view model passed in through Refresh, and it is cleaned here
                // as well.
                _insuranceClaimItem.Cleanup();
                _insuranceClaimItem = null;
            }
            if (Claim != null)
            {
                Claim.Cleanup();
                Claim = null;
            }

            if (ActionsList != null)
            {
                ActionsList.Cleanup();
                ActionsList = null;
            }

            if (SelectedAction != null)
                SelectedAction = null;

            base.Cleanup();
        }
        #endregion
    }
}
