/*
 * Backs a paged, scrolling list of table field relationships. GetItems turns the base paging
 * request into a typed request, attaches the shared _filter, calls the replication API and wraps
 * each returned record in a row view model. SetFilters only changes _filter, so callers set
 * filters first and then call Refresh. Removal runs from a confirm dialog through
 * RemoveFieldRelationship to RemoveSelectedFieldRelationship, which sends the selected IDs and
 * reloads the list on success. The commands and the context menu are created on first use, and
 * Cleanup drops them along with the filter.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.FieldRelationship
{
    public class FieldRelationshipCollectionViewModel : BaseScrollCollection<FieldRelationshipsDetailViewModel>
    {
        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        private FieldRelationshipsSearchRequest _filter;
        private RelayCommand _addCommand;
        private RelayCommand _removeCommand;

        /// <summary>
        /// Built on first read; InitialiseContextMenu reads AddCommand and RemoveCommand, so both
        /// commands are created then if they do not exist yet.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextMenu => _contextMenu ?? (_contextMenu = InitialiseContextMenu());
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddFiledRelationship));
        /// <summary>
        /// Enabled only while at least one row is selected; SelectedItemsChanged asks the command
        /// to re-query this, because selection changes would not otherwise update the button.
        /// </summary>
        public RelayCommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(RemoveSelectedFieldRelationshipConfirm, CanRemoveFiledRelationship));

        public FieldRelationshipCollectionViewModel(INavigationContext context, Action onFieldRelationshipSelectionChanged)
            : base(context, false)
        {
            AutoPage = true;
            // Created before any SetFilters call so that GetItems has a request entity from the
            // start; Cleanup later sets it to null.
            _filter = new FieldRelationshipsSearchRequest();

            // The designer gets two sample rows added straight to Items with a null navigation
            // context, without calling the data service.
            if (IsInDesignMode)
            {
                Items.Add(new FieldRelationshipsDetailViewModel(new FieldRelationshipsDetail()
                {
                    ParentTableId = 1,
                    ParentTableName = "VESMETYPE",
                    ParentFieldName = "MET_ID",
                    ChildTableId = 2,
                    ChildTableName = "VESSEL",
                    ChildFieldName = "MET_ID"
                }, null));
                Items.Add(new FieldRelationshipsDetailViewModel(new FieldRelationshipsDetail()
                {
                    ParentTableId = 3,
                    ParentTableName = "VESSTATUS",
                    ParentFieldName = "VSS_ID",
                    ChildTableId = 2,
                    ChildTableName = "VESSEL",
                    ChildFieldName = "VSS_ID"
                }, null));
            }
        }

        private bool CanRemoveFiledRelationship()
        {
            return SelectedItems != null && SelectedItems.Any();
        }

        private void RemoveSelectedFieldRelationshipConfirm()
        {
            // The dialog is shown only when something is selected; its answer comes back to
            // RemoveFieldRelationship as a nullable bool.
            if (CanRemoveFiledRelationship())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete the selected item?", RemoveFieldRelationship);
            }
        }

        private void RemoveFieldRelationship(bool? confirm)
        {
            // Only an explicit true goes ahead; false or null (dialog closed without an answer)
            // does nothing.
            if (confirm == true)
            {
                // The returned Task is not awaited, so this method returns at once and the success
                // or error alert appears later.
                RemoveSelectedFieldRelationship();
            }
        }

        private async Task RemoveSelectedFieldRelationship()
        {
            var result = false;

            // The previous token is released before a new one is created, so this request runs
            // under its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The IDs of every selected row go in one call; true means the server reported
                // that the removal worked.
                result = await VMService.DataService.ReplicationCoreAPI.RemoveTableFieldRelation(SelectedItems.Select(fieldRelation => fieldRelation.FieldRealationShipID).ToList(), token);
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled request leaves result false, so cancellation is also reported as a
            // failure.
            if (result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Table field relationship removed successfully.");
                // Reloads from the server so the removed rows disappear from the list.
                this.Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Remove table field relationship failed.");
            }
        }

        private void AddFiledRelationship()
        {
            // The add dialog gets RefreshParentAfterSave as its callback, so the list reloads once
            // a new relationship is saved.
            VMService.ModuleNavigationService.DatabaseReplication.NavigateAddFieldRelationshipDialog(NavigationContext, RefreshParentAfterSave);
        }

        private void RefreshParentAfterSave()
        {
            this.Refresh();
        }

        private SpecialisedObservableCollection<MenuItem> InitialiseContextMenu()
        {
            var contextMenu = new SpecialisedObservableCollection<MenuItem>();
            contextMenu.Add(new MenuItem() { Label = "Add", Command = AddCommand, Icon = new ResourceIcon("PlusGeometry"), EllipseSize = 16 });
            contextMenu.Add(new MenuItem() { Label = "Remove", Command = RemoveCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });

            return contextMenu;
        }

        /// <summary>
        /// Stores the IDs without reloading; null IDs are kept as they are. After Cleanup, _filter
        /// is null and calls are ignored.
        /// </summary>
        public void SetFilters(int? parentTableId, int? childTableId)
        {
            if (_filter != null)
            {
                _filter.ParentTableId = parentTableId;
                _filter.ChildTableId = childTableId;
            }
        }

        private void RaiseCommandChanges()
        {
            _removeCommand?.RaiseCanExecuteChanged();
        }

        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<FieldRelationshipsDetailViewModel> selectedItems)
        {
            // The remove command is refreshed before the base class handles the new selection.
            RaiseCommandChanges();
            base.SelectedItemsChanged(selectedItems);
        }

        protected async override Task<ScrollResult<List<FieldRelationshipsDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<FieldRelationshipsDetail>> fieldRelationshipDetail = null;
            try
            {
                // A JSON round trip copies the properties of the base request whose names match
                // into CorePagedRequest, such as the paging values; properties that do not match
                // keep their defaults.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<FieldRelationshipsSearchRequest>>(JsonConvert.SerializeObject(request));

                // The shared filter object is attached as it is, so the request carries whatever
                // SetFilters last stored.
                pagedRequest.RequestEntity = _filter;

                fieldRelationshipDetail = await VMService.DataService.ReplicationCoreAPI.GetFieldRelationshipListPaged(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A null response (for example after cancellation), a null Result or an empty page all
            // produce EmptyResult. Two records give a result with two rows and the server's paging
            // totals.
            if (fieldRelationshipDetail != null && fieldRelationshipDetail.Result != null && fieldRelationshipDetail.Result.Any())
            {
                var vms = fieldRelationshipDetail.Result.Select(x => new FieldRelationshipsDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<FieldRelationshipsDetailViewModel>>(vms, fieldRelationshipDetail.TotalPages, fieldRelationshipDetail.TotalRecords, fieldRelationshipDetail.PageSize, fieldRelationshipDetail.PageNumber);
            }

            return ScrollResult<List<FieldRelationshipsDetailViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // The menu is cleaned up before the reference is dropped, so it releases what it holds
            // first.
            if (_contextMenu != null)
            {
                _contextMenu.Cleanup();
                _contextMenu = null;
            }

            _filter = null;
            _addCommand = null;
            _removeCommand = null;

            // Auto-paging is switched off before the base class tears down the items.
            AutoPage = false;
            base.Cleanup();
        }
    }
}
