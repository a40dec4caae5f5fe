/*
 * Loads part search results one page at a time and offers a Map action for the parts the user
 * selects. The base scroll collection calls GetItems with a paging request, which is combined with
 * SearchRequest and sent to the purchasing data service; each returned part is wrapped in a
 * PTOMPartDetailsViewModel scroll item. Selection changes re-evaluate MapCommand. When run, the
 * command opens the mapping dialog with the selected part ids and the Refresh callback. Cleanup
 * releases the filter and the menu.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer
{
    public partial class InventoryPartSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<PTOMPartDetailsViewModel>>
    {
        private SpecialisedObservableCollection<MenuItem> _manageAction;
        private PTOMPartFilter _searchRequest;
        private RelayCommand _mapCommand;
        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get => _manageAction;
            set => Set(() => ManageAction, ref _manageAction, value);
        }
        public PTOMPartFilter SearchRequest
        {
            get => _searchRequest;
            set => Set(() => SearchRequest, ref _searchRequest, value);
        }
        /// <summary>
        /// Created on first access, so it stays null unless the Map menu item was added or
        /// something else reads the property.
        /// </summary>
        public RelayCommand MapCommand => _mapCommand
               ?? (_mapCommand = new RelayCommand(MapCategoryType, CanMapCategoryType));

        /// <summary>
        /// ManageAction is created before GetMenuItems runs because that method adds to it.
        /// </summary>
        public InventoryPartSearchCollectionViewModel(INavigationContext context) : base(context, false)
        {
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<PTOMPartDetailsViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // With no paging request or no filter assigned, no service call is made and an empty
            // result is returned, so the list stays empty until SearchRequest is set.
            if (request != null && SearchRequest != null)
            {
                PagedResponse<List<PTOMPartDetails>> data = null;
                // The finally block pairs RemoveIsBusy with this call, so the busy count is
                // released even when the call is cancelled or throws.
                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed below, so data stays null and the method falls
                    // through to the empty result.
                    var requestObject = new CorePagedRequest<PTOMPartFilter>(request, SearchRequest);
                    data = await VMService.DataService.PurchasingDataserviceAPI.SearchPTOMPartList(requestObject, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null response or a null Result is turned into an empty result rather than an
                // exception.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<PTOMPartDetailsViewModel>(new PTOMPartDetailsViewModel(x, NavigationContext))).ToList();
                    // Paging figures are copied from the response so the base collection can tell
                    // how many pages and records remain.
                    return new ScrollResult<List<BaseScrollItem<PTOMPartDetailsViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                else
                {
                    return ScrollResult<List<BaseScrollItem<PTOMPartDetailsViewModel>>>.EmptyResult();
                }
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<PTOMPartDetailsViewModel>>>.EmptyResult();
            }
        }

        protected override void OnSelectedItemsChanged(IEnumerable<BaseScrollItem<PTOMPartDetailsViewModel>> items)
        {
            // The guard avoids creating the command just to raise its event when nothing has bound
            // to it.
            if (_mapCommand != null)
                MapCommand.RaiseCanExecuteChanged();
            base.OnSelectedItemsChanged(items);
        }
        private void GetMenuItems()
        {
            // The Map item is added only when the permission for this module's security key is
            // granted; otherwise the menu stays empty.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "9FFB3E0E-D401-4C0E-A4FD-6C639B8D3A07").Permission)
            {
                ManageAction.Add(new MenuItem("Map", "Map", "MapGeometry", MapCommand) { DisplaySize = Common.ViewModel.Menu.DisplaySize.IconText });
            }
        }

        /// <summary>
        /// Opens the category and type mapping dialog for the selected parts; the grid reloads
        /// once the mapping is saved.
        /// </summary>
        private void MapCategoryType()
        {
            // Selected items with a null Entity are skipped, so only real part ids go into the
            // list.
            var inventories = SelectedItems.Where(x => x.Entity != null).Select(x => x.Entity.VaiId).ToList();
            var parameter = new Dictionary<string, object>
            {
                { "Inventories", inventories },
                { "Action", new Action(Refresh) }
            };
            VMService.DialogService.ShowInContext("ProcurementTOM", "MapCategoryAndTypeToPartsView", parameter, NavigationContext);
        }

        /// <summary>
        /// Returns true only when at least one selected item has a non-null Entity, matching the
        /// items that MapCategoryType actually sends.
        /// </summary>
        private bool CanMapCategoryType() => SelectedItems != null && SelectedItems.Any() && SelectedItems.Any(x => x.Entity != null);

        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }
            // The menu items are cleaned up before the collection is cleared and dropped, and
            // base.Cleanup runs last.
            if (ManageAction != null)
            {
                ManageAction.Cleanup();
                ManageAction.Clear();
                ManageAction = null;
            }
            base.Cleanup();
        }
    }

}
