/*
 * Lists the deleted components of a vessel and lets the user either restore one or just view one.
 * RefreshAsync takes the selected vessel and parent id from a parameter dictionary, then loads the
 * deleted components through the vessel service using the current cancellation token. Each result
 * is wrapped in a RetrieveComponentDetailViewModel, and the first is selected, which enables the
 * retrieve command. Retrieving and viewing both open the add-or-edit component screen with
 * different flags. Only retrieving closes this view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component
{
    public class RetrieveComponentViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<RetrieveComponentDetailViewModel>? _componentList;
        private RetrieveComponentDetailViewModel? _seletedItem;
        private RelayCommand? _retrieveComponentCommand;
        private RelayCommand<string>? _viewCommand;
        /// <summary>
        /// Replaced as a whole on every load and never edited in place; it is an empty collection
        /// when nothing was found.
        /// </summary>
        public SpecialisedObservableCollection<RetrieveComponentDetailViewModel>? ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }
        public RetrieveComponentDetailViewModel? SelectedItem
        {
            get { return _seletedItem; }
            // Set returns true only when the value actually changes, so the commands are refreshed
            // only then. That keeps the retrieve command's enabled state in step with the
            // selection.
            set
            {
                if (Set(() => SelectedItem, ref _seletedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public RelayCommand? RetrieveComponentCommand
        {
            get
            {
                return _retrieveComponentCommand ?? (_retrieveComponentCommand =
                    new RelayCommand(RetrieveDeletedComponent, CanRetrieveDeletedComponent));
            }
        }
        public RelayCommand<string>? ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand<string>(View)); }
        }
        public RetrieveComponentViewModel()
            : base("Retrieve Component", "Retrieve Component", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // The design-time sample row is built only for the designer and is never loaded at run
            // time.
            if (IsInDesignMode)
            {
                ComponentList = new SpecialisedObservableCollection<RetrieveComponentDetailViewModel>(
                    NavigationContext.DesignContext())
                {
                    new RetrieveComponentDetailViewModel(NavigationContext.DesignContext())
                    {
                        ComponentName = "Component1",
                        Model = "Model1",
                        Maker = "Maker1",
                        Position = "Piston 1",
                        DeletedBy = "Chief Engineer",
                        DeletedOn = DateTime.Now
                    }
                };
            }
        }
        /// <summary>
        /// Uses the current token rather than creating a new one, so cancelling that token also
        /// stops this load.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetDeletedComponentList(GetCurrentCancellationToken());
        }
        public override void RaiseCommandChanges()
        {
            if (_retrieveComponentCommand != null) _retrieveComponentCommand.RaiseCanExecuteChanged();
            if (_viewCommand != null) _viewCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Any parameter other than a dictionary is ignored and earlier values are kept. A
        /// dictionary must contain both the SelectedVessel and ParentId keys. The vessel id is
        /// taken from the vessel's Identifier only when SelectedVessel is a UserMenuItem.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                this._selectedVessel = parameters![@"SelectedVessel"] as UserMenuItem;
                _parentId = parameters[@"ParentId"] as string;
                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                }
            }
        }
        /// <summary>
        /// Passes the selected component's id and the parent id to the add-or-edit navigation, then
        /// closes this view. It does nothing when no item is selected.
        /// </summary>
        private void RetrieveDeletedComponent()
        {
            if (SelectedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                    _parentId, null, SelectedItem.ComponentId, null, _selectedVessel, null, false, true, false, null,
                    false);
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Differs from RetrieveDeletedComponent in the boolean flags and in passing ID instead of
        /// _parentId. It leaves this view open and ignores blank ids.
        /// </summary>
        private void View(string componentId)
        {
            if (!string.IsNullOrWhiteSpace(componentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
               ID, null, componentId, null, _selectedVessel, null, true, false, false, null,
                    false);
            }
        }
        private bool CanRetrieveDeletedComponent()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// The service is called only when a vessel id is known. Without one, or on cancellation,
        /// the list ends up empty and nothing is selected.
        /// </summary>
        private async Task GetDeletedComponentList(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<RetrieveComponentDetail> deletedComponentList = null;
            try
            {
                var request = new RetrieveComponentDetailRequest
                {
                    VesselId = _vesselId,
                    IsFromHotelMaintenance = false
                };
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    deletedComponentList = await VMService.DataService.VesselServiceCoreAPI.GetDeletedComponents(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (deletedComponentList != null && deletedComponentList.Any())
            {
                ComponentList = new SpecialisedObservableCollection<RetrieveComponentDetailViewModel>(NavigationContext, deletedComponentList.Select(x => new RetrieveComponentDetailViewModel(x, NavigationContext)));
                SelectedItem = ComponentList.FirstOrDefault();
            }
            else
            {
                ComponentList = new SpecialisedObservableCollection<RetrieveComponentDetailViewModel>(NavigationContext);
                SelectedItem = null;
            }
        }
        /// <summary>
        /// Cleans up the owned list and selection and drops the command references. The next access
        /// to those commands builds fresh instances.
        /// </summary>
        public override void Cleanup()
        {
            if (ComponentList != null)
            {
                ComponentList.Cleanup();
                ComponentList = null;
            }
            if (SelectedItem != null)
            {
                SelectedItem.Cleanup();
                SelectedItem = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            _retrieveComponentCommand = null;
            _viewCommand = null;
            base.Cleanup();
        }
    }
}
