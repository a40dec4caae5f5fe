/*
 * The dialog loads a vessel header and a component breadcrumb side by side, builds a system-area
 * path from the breadcrumb and shows the components found across cabin areas so the user can pick
 * some to remove. RefreshAsync first reads the vessel, component and parent ids into fields, then
 * runs the two loads together, then calls InitialiseItemList, which builds the item collection
 * only when both ids and a breadcrumb are present. Selection changes in that collection call
 * RaiseCommandChanges, which re-queries whether saving is allowed. Saving sends the selected
 * component ids to the marine service, shows an alert, notifies listeners keyed by the parent id
 * and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component
{
    public class RemoveComponentAcrossCabinDialogViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Set by ExtractParameters. Read by the header load, the breadcrumb request and the
        /// collection constructor, so it must be set before those run.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Breadcrumb names joined with " &gt; ", built by InitialiseItemList and passed to the
        /// item collection.
        /// </summary>
        private string _systemArea;
        /// <summary>
        /// Used only as the messenger token after a successful save.
        /// </summary>
        private string _parentId;

        private EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;

        private List<EvraTo.Framework.Common.Module.ViewModelBase.ComponentHierarchyResponseViewModel> _componentHierarchy;

        private EvraTo.Framework.HotelDefectManager.ViewModel.Data.HDMComponentAcrossCabinCollectionViewModel _hdmComponentAcrossCabinArea;



        private GalaSoft.MvvmLight.Command.RelayCommand _saveRemovedComponentCommand;

        #endregion

        #region ViewModel Properties

        /// <summary>
        /// Property containing header details.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<EvraTo.Framework.Common.Module.ViewModelBase.ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public EvraTo.Framework.HotelDefectManager.ViewModel.Data.HDMComponentAcrossCabinCollectionViewModel HDMComponentsListAcrossCabinArea
        {
            get { return _hdmComponentAcrossCabinArea; }
            set { Set(() => HDMComponentsListAcrossCabinArea, ref _hdmComponentAcrossCabinArea, value); }
        }

       

        public GalaSoft.MvvmLight.Command.RelayCommand SaveRemovedComponentCommand
        {
            get
            {
                // Created on first read. Until then RaiseCommandChanges has nothing to notify.
                return _saveRemovedComponentCommand ??
                    (_saveRemovedComponentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                        SaveRemovedComponent,
                        CanSaveRemovedComponent));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize the viewmodel
        /// </summary>
        public RemoveComponentAcrossCabinDialogViewModel()
            : base("Remove Component Across Cabin", "Remove Component Across Cabin", null)
        {
        }

        #endregion

        #region Async Commands

        /// <summary>
        /// Refresh the vessel header and the component hierarchy in async way
        /// </summary>
        /// <param name="parameter">Dictionary of navigation parameters</param>
        /// <returns>Task to populate the component list</returns>
        public override async Task RefreshAsync(
            object parameter)
        {

            // A parameter that is not a dictionary leaves the ids from any earlier refresh in
            // place.
            ExtractParameters(parameter);
            this.AddIsBusy();
            try
            {
                // The token obtained after this release goes only to the breadcrumb request. The
                // header refresh does not take a token.
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                // Both loads run at the same time. WhenAll resumes only after both have finished.
                await System.Threading.Tasks.Task.WhenAll(GetVesselHeaderDetail(),
                                                           GetComponentHierarchyPath(token));
            }
            catch (OperationCanceledException)
            {
                // Since this is an async fire and forget behavior that operates on a property changed (via idle timer).
                //   an operation cancelled is a recursion or recurring behavior where the viewmodel has already been closed and cleanup.
            }
            finally
            {
                // Paired with the AddIsBusy above, so CanClose turns true again even if a load is
                // cancelled.
                this.RemoveIsBusy();
            }
            // Runs after cancellation too. It builds nothing unless the breadcrumb is non-empty,
            // because cancellation leaves ComponentHierarchy null.
            InitialiseItemList();
        }

        /// <summary>
        /// Raise Event so that commands are enabled or disabled
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveRemovedComponentCommand != null)
            {
                _saveRemovedComponentCommand.RaiseCanExecuteChanged();

            }
        }


        public override bool CanClose()
        {
            // The dialog cannot close while any load or save has marked it busy.
            return this.IsBusy == false;
        }


        #endregion

        #region Public Functions

        /// <summary>
        /// Intialise the details to create the component list
        /// </summary>
        private void InitialiseItemList()
        {
            // If either id is blank or there is no breadcrumb, no collection is created. The
            // property stays null and CanSaveRemovedComponent returns false.
            if (!string.IsNullOrWhiteSpace(_vesselId) &&
                 !string.IsNullOrWhiteSpace(_componentId) &&
                 ComponentHierarchy != null && ComponentHierarchy.Any())
            {
                // The hierarchy is stored in descending Index order, so it is sorted ascending
                // again here to walk from the lowest index.
                var orderedBreadcrumbList = ComponentHierarchy.OrderBy(x => x.Index).ToList();
                List<string> compName = new List<string>();
                foreach (var item in orderedBreadcrumbList)
                {
                    // The entry for the component itself is skipped wherever it appears, so it
                    // never ends the walk.
                    if (item != null && !string.IsNullOrEmpty(item.PtrId))
                    {
                        if (item.PtrId.Equals(_componentId))
                            continue;
                    }
                    // Names are collected only while entries have a name and no PtrId. The first
                    // null entry, nameless entry or entry with some other PtrId stops the walk.
                    // Example: in ascending order the entries are {PtrId = component}, {Name "Deck
                    // 3"}, {Name "Hotel"}, {PtrId "X"}, giving ["Deck 3", "Hotel"].
                    if (item != null && !string.IsNullOrWhiteSpace(item.Name) && string.IsNullOrWhiteSpace(item.PtrId))
                        compName.Add(item.Name);
                    else
                        break;
                }
                // Reversing turns the example into "Hotel > Deck 3", so the highest-index name
                // comes first.
                compName.Reverse();
                _systemArea = string.Join(" > ", compName);
                HDMComponentsListAcrossCabinArea = new HDMComponentAcrossCabinCollectionViewModel(base.NavigationContext, _vesselId, _componentId, _systemArea);
                // Lets a change of selection enable or disable the save command. Cleanup removes
                // this handler.
                HDMComponentsListAcrossCabinArea.SelectionChange += this.RaiseCommandChanges;
                HDMComponentsListAcrossCabinArea.Refresh();
            }
        }


        /// <summary>
        /// This method is used to get the header detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes. Only its VesselId is updated each
                // time.
                VesselHeaderDetail = new EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel(this.NavigationContext,
                                                                                                                      this.ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            this.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Extract String Parameter
        /// </summary>
        /// <param name="parameter">Dictionary parameter to extract parameter</param>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // The dictionary indexer throws KeyNotFoundException if any of the three keys
                    // is missing. Convert.ToString turns a null value into an empty string, which
                    // later whitespace checks treat as absent.
                    this._vesselId = Convert.ToString(parameters["VesselId"]);
                    this._componentId = Convert.ToString(parameters["ComponentId"]);
                    this._parentId = Convert.ToString(parameters["ParentId"]);
                }
            }
        }

        /// <summary>
        /// Method to get the Component hierarchy list path
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            // Starts empty, so a skipped or cancelled request falls through to the branch that
            // sets ComponentHierarchy to null.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if ((!string.IsNullOrWhiteSpace(_vesselId)) &&
                     (!string.IsNullOrWhiteSpace(_componentId)))
                {
                    ComponentCategoryTreeRequest treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = _componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.Hotel
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetComponentBreadcrumb(treeRequest, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Since this is an async fire and forget behavior that operates on a property changed (via idle timer).
                //   an operation cancelled is a recursion or recurring behavior where the viewmodel has already been closed and cleanup.
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Each response is wrapped in a view model that shares this dialog's navigation
                // context.
                this.ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy
                                                                                           .Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                this.ComponentHierarchy = this.ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // Clearing it makes InitialiseItemList skip building the collection.
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Method to decide to enable Command
        /// </summary>
        /// <returns></returns>
        private bool CanSaveRemovedComponent()
        {
            if (HDMComponentsListAcrossCabinArea != null)
                return HDMComponentsListAcrossCabinArea.Any(x => x.IsSelected == true);
            return false;
        }

        private void AddDummyData()
        {
        }

        private void SaveRemovedComponent()
        {
            if (HDMComponentsListAcrossCabinArea != null)
            {
                // Repeats the CanExecute check, because Execute can be called without it.
                if (HDMComponentsListAcrossCabinArea.Any(x => x.IsSelected == true))
                {
                    var selectedComponentItem = HDMComponentsListAcrossCabinArea.Where(x => x.IsSelected == true).Select(x => x.ComponentId).ToList();
                    // The task is not awaited, so the command returns at once while the busy state
                    // covers the save.
                    var tsk = SaveAsync(selectedComponentItem);
                }
            }
        }

        private async Task SaveAsync(List<string> selectedComponentId)
        {
            // Stays false when the list is empty or the call is cancelled, which leads to the
            // failure alert below.
            var result = false;
            this.AddIsBusy();
            try
            {
                if (selectedComponentId != null && selectedComponentId.Any())
                {
                    // The save uses a token obtained after releasing the current one, not the
                    // token from the refresh.
                    this.ReleaseCurrentCancelationToken();
                    result = await VMService.DataService.SSMarineAPI.RemoveComponentsAcrossCabinArea(selectedComponentId, this.GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result == true)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.None, "Components removed successfully");
                // Sends true using the parent id as the token. Only recipients registered with
                // that token receive it.
                Messenger.Default.Send(true, this._parentId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Components  removal failed");
            }
            // The dialog closes after both outcomes, once the alert has been shown.
            base.CloseAfterSave();
        }


        /// <summary>
        /// Cleanup the commands and viewmodels
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_hdmComponentAcrossCabinArea != null)
            {
                // The handler is removed before the collection is cleaned up, so a late selection
                // event cannot reach this disposed dialog.
                _hdmComponentAcrossCabinArea.SelectionChange -= RaiseCommandChanges;
                _hdmComponentAcrossCabinArea.Cleanup();
                _hdmComponentAcrossCabinArea = null;
            }

            // Clearing the field means a later read of SaveRemovedComponentCommand creates a new
            // command.
            _saveRemovedComponentCommand = null;
            _componentHierarchy = null;
            base.Cleanup();
        }
        #endregion
    }
}
