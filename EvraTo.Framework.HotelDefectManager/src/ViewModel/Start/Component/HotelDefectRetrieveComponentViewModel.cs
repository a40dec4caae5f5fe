/*
 * Shows the components deleted on a vessel for hotel maintenance and lets the user choose one to
 * retrieve. Refresh reads the vessel and a parent id from a parameter dictionary, then starts an
 * unawaited load of the deleted components with IsFromHotelMaintenance set. The Retrieve command
 * is enabled whenever a row is selected, and a successful load preselects the first row. Executing
 * the command closes the popup and sends the vessel and component id over Messenger under
 * Constant.RetrieveComponentToken, so the recipient of that message does the retrieval. Cleanup
 * releases the list, the selection and the command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component
{
    public class HotelDefectRetrieveComponentViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only when a vessel was passed. While it is blank, GetDeletedComponentList makes no
        /// service call.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private SpecialisedObservableCollection<RetrieveComponentDetailViewModel> _componentList;
        private RetrieveComponentDetailViewModel _seletedItem;
        private RelayCommand _retrieveComponentCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<RetrieveComponentDetailViewModel> ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }

        public RetrieveComponentDetailViewModel SelectedItem
        {
            get { return _seletedItem; }
            set
            {
                // Set returns true only when the value actually changed, so the command is
                // re-evaluated only then.
                if (Set(() => SelectedItem, ref _seletedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand RetrieveComponentCommand
        {
            // Created lazily, so RaiseCommandChanges checks the field before raising.
            get { return _retrieveComponentCommand ?? (_retrieveComponentCommand = new RelayCommand(RetrieveDeletedComponent, CanRetrieveDeletedComponent)); }
        }
        #endregion

        #region Constructor

        public HotelDefectRetrieveComponentViewModel() : base("Retrieve Component", "Retrieve Component", new ResourceIcon("DefectManagerGeometry"))
        {
            // Designer-only sample row. At run time the list comes from GetDeletedComponentList.
            if (IsInDesignMode)
            {
                ComponentList = new SpecialisedObservableCollection<RetrieveComponentDetailViewModel>(NavigationContext.DesignContext());
                ComponentList.Add(new RetrieveComponentDetailViewModel(NavigationContext.DesignContext()) 
                {
                    ComponentName = "Component1",
                    Model = "Model1",
                    Maker = "Maker1",
                    Position = "Piston 1",
                    DeletedBy = "Chief Engineer",
                    DeletedOn = DateTime.Now
                });
            }
        }

        #endregion

        #region Private Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // The load runs unawaited on the base view model's current cancellation token.
            var getRetriveComponentListTask = GetDeletedComponentList(GetCurrentCancellationToken());
        }

        public override void RaiseCommandChanges()
        {
            if (_retrieveComponentCommand != null)
            {
                _retrieveComponentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // Both keys must be present, since the Dictionary indexer throws KeyNotFoundException
            // otherwise. A value of the wrong type becomes null through "as".
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                _parentId = param["ParentId"] as string;

                // A null vessel leaves _vesselId at its previous value.
                if (_selectedVessel is not null)
                    _vesselId = _selectedVessel.Identifier;

            }
        }

        private void RetrieveDeletedComponent()
        {
            if (SelectedItem != null)
            {
                // The popup closes first, then the message carries the vessel and the selected
                // component id.
                CloseAfterSave();

                var dic = new Dictionary<string, object>
                {
                    { "UserMenuItemParam", _selectedVessel },
                    { "ComponentId", SelectedItem.ComponentId }
                };

                // Only recipients registered for this token receive the dictionary.
                Messenger.Default.Send(dic, Constant.RetrieveComponentToken);
            }
        }

        private async Task RetriveComponent(CancellationToken cancellationToken)
        {
            // The busy counter goes up here and the finally block brings it down, including after
            // cancellation.
            AddIsBusy();

            DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            try
            {
                // With no selection or a blank id, no call is made and result stays null, so
                // nothing is sent.
                if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.ComponentId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.RetrieveComponent(SelectedItem.ComponentId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // On success, true is sent under the _parentId token and the popup closes. A failed or
            // cancelled call leaves it open.
            if (result is not null && result.OperationSuccess)
            {
                Messenger.Default.Send(result.OperationSuccess, _parentId);
                CloseAfterSave();
            }

        }

        private bool CanRetrieveDeletedComponent()
        {
            return SelectedItem is not null;
        }

        private async Task GetDeletedComponentList(CancellationToken cancelToken)
        {
            AddIsBusy();

            List<RetrieveComponentDetail> deletedComponentList = null;
            try
            {

                RetrieveComponentDetailRequest request = new RetrieveComponentDetailRequest()
                {
                    VesselId = _vesselId,
                    IsFromHotelMaintenance = true
                };

                // Without a vessel id nothing is requested, and the empty-list branch below runs.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    deletedComponentList = await VMService.DataService.VesselServiceCoreAPI.GetDeletedComponents(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A non-empty result preselects the first row, so Retrieve is enabled at once. An
            // empty, cancelled or skipped load gives an empty list and clears the selection.
            if (deletedComponentList != null && deletedComponentList.Any())
            {
                // Each returned detail is wrapped in a row view model that shares this
                // NavigationContext.
                ComponentList = new SpecialisedObservableCollection<RetrieveComponentDetailViewModel>(NavigationContext, deletedComponentList.Select(x => new RetrieveComponentDetailViewModel(x, NavigationContext)));
                SelectedItem = ComponentList.FirstOrDefault();
            }
            else
            {
                ComponentList = new SpecialisedObservableCollection<RetrieveComponentDetailViewModel>(NavigationContext);
                SelectedItem = null;
            }

        }

        public override void Cleanup()
        {
            // The list is cleaned before the selection, and setting SelectedItem to null goes
            // through its setter while the command still exists.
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


            // The next RetrieveComponentCommand access builds a new command.
            _retrieveComponentCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
