/*
 * Drives a screen that copies one component to chosen cabins or spaces on a vessel. RefreshAsync
 * reads the vessel, component and parent-navigation ids from a dictionary parameter. It then loads
 * the component breadcrumb, the vessel header and the component details in parallel, and only
 * after that builds Items. Items needs _systemArea, which comes from the breadcrumb, and the
 * component name. SaveCommand is enabled while any item is selected; saving validates all items,
 * posts the selected entities and alerts the outcome. It then sends the boolean result to the
 * parent screen through the default Messenger and closes.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.CopyHDMComponentsToCabins
{
    public class CopyComponentsAcrossCabinAreaViewModel : BaseNavigationViewModel
    {
        string _vesselId;
        string _componentId;
        string _parentNavigationId;
        /// <summary>
        /// Set only by GetComponentHierarchyPath: the system-area breadcrumb names joined with "
        /// &gt; ", or null when none were found.
        /// </summary>
        string _systemArea;

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }

        List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get => _componentHierarchy; set => Set(() => ComponentHierarchy, ref _componentHierarchy, value); }

        HDMComponentDetailsViewModel _componentDetails;
        public HDMComponentDetailsViewModel ComponentDetails { get => _componentDetails; set => Set(() => ComponentDetails, ref _componentDetails, value); }

        CopyHDMComponentToCabinsEditableCollection _items;
        public CopyHDMComponentToCabinsEditableCollection Items { get => _items; set => Set(() => Items, ref _items, value); }

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public CopyComponentsAcrossCabinAreaViewModel() : base("Copy across cabins/spaces", "Copy across cabins/spaces", null)
        {
            if (IsInDesignMode)
            { }
        }

        /// <summary>
        /// The steps must stay in this order, because the collection built below reads _systemArea
        /// and ComponentDetails, which GetHeaderDetails fills.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetHeaderDetails();

            HDMComponentStructureRequest treeRequest = new HDMComponentStructureRequest
            {
                ComponentId = _componentId,
                VesselId = _vesselId,

            };
            // RaiseCommandChanges is passed as a callback, so the collection can make SaveCommand
            // re-query CanSave.
            Items = new CopyHDMComponentToCabinsEditableCollection(NavigationContext, RaiseCommandChanges, treeRequest, _systemArea, ComponentDetails?.ComponentName);
            Items.Refresh();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks the backing field rather than SaveCommand, because reading the property would
        /// create the command just to raise a change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The service call is skipped when _componentId is blank, and cancellation is swallowed.
        /// Either way ComponentDetails is replaced, with a filled or an empty view model, so it is
        /// not left null when this method finishes.
        /// </summary>
        async Task GetComponentDetails(CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.HotelDefectManager.HDMComponentDetails componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselHDMService.GetHDMComponent(new Common.Model.VesselHDM.GetHDMComponentRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { }


            if (componentDetail != null)
                ComponentDetails = new HDMComponentDetailsViewModel(componentDetail, NavigationContext);
            else
                ComponentDetails = new HDMComponentDetailsViewModel(NavigationContext);
        }

        /// <summary>
        /// Missing keys give null fields. A parameter that is not a Dictionary&lt;string,
        /// object&gt; leaves the ids from the previous refresh untouched.
        /// </summary>
        void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> info)
            {
                _componentId = info.ContainsKey("ComponentId") ? Convert.ToString(info["ComponentId"]) : null;
                _vesselId = info.ContainsKey("VesselId") ? Convert.ToString(info["VesselId"]) : null;
                _parentNavigationId = info.ContainsKey("ParentNavigationIdKey") ? Convert.ToString(info["ParentNavigationIdKey"]) : null;
            }
        }

        async Task GetHeaderDetails()
        {
            AddIsBusy();

            // The earlier token is released before a new one is created. The breadcrumb and
            // details loads share the new token, while the vessel header load takes none.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                await Task.WhenAll(
                    GetComponentHierarchyPath(cancelToken),
                    GetVesselHeaderDetail(),
                    GetComponentDetails(cancelToken));
            }
            finally
            {
                // Runs in finally so the busy count stays balanced even when one of the parallel
                // loads throws.
                RemoveIsBusy();
            }
        }

        async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>();
            try
            {
                // The breadcrumb is requested only when both ids are present; otherwise the empty
                // list leads to the null-hierarchy branch below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeRequest treeRequest = new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeRequest
                    {
                        ComponentId = _componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.HotelInventoryGeneralAndED
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));

                // This sort affects only the displayed hierarchy. The loop below walks the
                // service's response in its original order.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();

                var systemAreas = new List<string>();
                // Entries with Index 1 are skipped, and later entries without a PtrId are
                // collected until the first one that has a PtrId. For example, with responses in
                // the order (Index 1), (Index 2, "Deck", no PtrId), (Index 3, "Hotel", no PtrId),
                // (Index 4, with PtrId), the collected list is Deck, Hotel, which the Reverse
                // below turns into "Hotel > Deck".
                foreach (var component in componentHierarchy)
                {
                    if (component.Index == 1)
                    {
                        //it is system node so keep going...
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(component.PtrId))
                        {
                            //we want to stop only after we have had system / parent component
                            //System compoennt has no ptr id and thats how we get the system area of this component
                            break;
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(component.PtrId))
                            {
                                systemAreas.Add(component.Name);
                            }
                        }
                    }
                }
                //now we have the system breadcrumb
                //reverse the list and join it
                if (systemAreas != null && systemAreas.Any())
                {
                    systemAreas.Reverse();
                    _systemArea = string.Join(" > ", systemAreas);
                }
                else
                {
                    _systemArea = null;
                }
            }
            else
            {
                // On an empty or null response only the hierarchy is cleared, and _systemArea
                // keeps whatever value it had before.
                ComponentHierarchy = null;
            }
        }

        async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its
            // VesselId is updated before each reload.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        bool CanSave()
        {
            // A null Items or no selected item gives false.
            return Items?.Any(x => x.IsSelected) == true;
        }

        void Save()
        {
            if (Items?.Any(x => x.IsSelected) == true)
            {
                bool isValid = true;
                // The non-short-circuit &= makes every item's Validate run, including items that
                // are not selected, even after one fails.
                Items.ForEach(x => isValid &= x.Validate());
                if (isValid)
                    _ = SaveAsync();
            }
        }
        async Task SaveAsync()
        {
            if (Items?.Any(x => x.IsSelected) == true)
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                var request = new CopyComponentAcrossCabinRequest
                {
                    VesselId = _vesselId,
                    SourcePtrId = _componentId,
                    ComponentList = Items.Where(x => x.IsSelected).Select(x => x.Entity).ToList()
                };

                // Stays false when the call is canceled, so a canceled save shows the failure
                // alert.
                bool result = false;
                try
                {
                    result = await VMService.DataService.SSMarineAPI.CopyComponentsAcrossCabinArea(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result)
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Components copied successfully.");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to copy components.");

                // The result is sent whether the save succeeded or failed. Using
                // _parentNavigationId as the token limits delivery to recipients registered with
                // that token.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(result, _parentNavigationId);

                // The screen closes after a failed save as well as a successful one.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Child view models are cleaned up and their backing fields are nulled directly. This
        /// bypasses the Set calls, so no property-change notifications fire, before base.Cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            _items?.Cleanup();
            _items = null;

            _vesselHeaderDetail?.Cleanup();
            _vesselHeaderDetail = null;

            _componentHierarchy?.Clear();
            _componentHierarchy = null;

            _componentDetails?.Cleanup();
            _componentDetails = null;

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
