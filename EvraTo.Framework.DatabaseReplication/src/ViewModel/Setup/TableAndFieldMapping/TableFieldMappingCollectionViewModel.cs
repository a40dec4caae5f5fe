/*
 * Paged, scroll-loaded list of tables with their field mappings, filtered by a keyword set through
 * SetFilters. GetItems reshapes the framework paged request into the replication API's request,
 * fetches one page and wraps each row in a TableFieldDetailViewModel. Add, Edit and Map Columns
 * open dialogs in the "DatabaseReplication" context. Each dialog receives the selected table id
 * and this list's Refresh as a callback. Edit and Map Columns, which the context menu also offers,
 * require a selected row.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using System.Linq;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping
{
    public partial class TableFieldMappingCollectionViewModel : BaseScrollCollection<TableFieldDetailViewModel>
    {
        public Action RefreshList;
        /// <summary>
        /// Read by every GetItems call and changed only through SetFilters; setting it does not
        /// reload the list.
        /// </summary>
        private string _keyword;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private List<MenuItem> _contextMenu;
        private RelayCommand _mapColumnsCommand;

        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add)); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit)); }
        }

        public RelayCommand MapColumnsCommand
        {
            get { return _mapColumnsCommand ?? (_mapColumnsCommand = new RelayCommand(MapColumns, CanMapColumns)); }
        }

        public TableFieldMappingCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            IsFilteringEnabled = true;
            // Pairs with the AddIsBusy in GetItems, so the busy state clears when a refresh
            // completes rather than inside GetItems.
            OnRefreshComplete += RemoveIsBusy;
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

        public override void Refresh()
        {
            AutoPage = true;
            base.Refresh();
        }

        protected override async Task<ScrollResult<List<TableFieldDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Only marks busy when not already busy, since a single RemoveIsBusy runs on refresh
            // completion.
            if (!IsBusy)
                AddIsBusy();

            PagedResponse<List<TableFieldDetail>> data = null;

            try
            {
                // A JSON round trip copies properties with matching names from PagedRequest into
                // CorePagedRequest<string>. Properties with no counterpart are ignored and the
                // rest keep their defaults.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<string>>(JsonConvert.SerializeObject(request));
                // The keyword goes alongside the paging request, so each page is filtered the same
                // way.
                data = await VMService.DataService.ReplicationCoreAPI.GetTableAndFieldListPaged(_keyword, pagedRequest, token);
            }
            catch (OperationCanceledException)
            {

            }

            // A cancelled call leaves data null, so it falls through to an empty result, as does a
            // page with no rows.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var vms = data.Result.Select(x => new TableFieldDetailViewModel(x, NavigationContext,true)).ToList();

                data.Result.Select(x => new TableFieldDetailViewModel(x, NavigationContext,true)).ToList();

                // Paging totals are taken from the response so the scroll base can decide whether
                // more pages exist.
                return new ScrollResult<List<TableFieldDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<TableFieldDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Edit and Map Columns depend on SelectedItem, so their can-execute state is re-raised on
        /// every selection change.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCustomCommandChange();
        }

        private void RaiseCustomCommandChange()
        {
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (MapColumnsCommand != null)
            {
                MapColumnsCommand.RaiseCanExecuteChanged();
            }
        }

        public void SetFilters(string keyword)
        {
            _keyword = keyword;
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15,
                },
                new MenuItem
                {
                    Label = "Map Columns",
                    Command = MapColumnsCommand,
                    Icon = new ResourceIcon("MapGeometry"),
                }
            };
        }

        private void Add()
        {
            // A null id opens the editor in add mode; the list reloads after a save.
            OpenDialog("AddEditTableFieldMappingView", null);
        }

        private void Edit()
        {
            // Safe to dereference only because CanEdit requires a selected row; the same holds for
            // MapColumns through CanMapColumns.
            OpenDialog("AddEditTableFieldMappingView", SelectedItem.TableId);
        }

        private void MapColumns()
        {
            OpenDialog("MapColumnsView", SelectedItem.TableId);
        }

        private void OpenDialog(string viewName, int? selectedId)
        {
            // The dictionary keys "SelectedId" and "Action" are the ones
            // MapColumnsViewModel.RefreshAsync reads. Passing Refresh lets a dialog reload this
            // list after saving.
            VMService.DialogService.ShowInContext("DatabaseReplication", viewName, new Dictionary<string, object>
            {
                { "SelectedId", selectedId },
                { "Action", new Action(Refresh) }
            }, NavigationContext);
        }

        private bool CanEdit()
        {
            return SelectedItem != null;
        }


        private bool CanMapColumns()
        {
            return SelectedItem != null;
        }

        public override void Cleanup()
        {
            // Reading ContextMenu builds the menu if it does not exist yet, so the list is always
            // created before being cleared.
            if (ContextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            // Commands are nulled so a later read would build fresh instances rather than reuse
            // ones bound to released state.
            _addCommand = null;
            _editCommand = null;
            _mapColumnsCommand = null;
            base.Cleanup();
        }
    }
}
