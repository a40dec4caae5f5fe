/*
 * Holds the spare parts linked to a schedule task in an editable grid, where rows can be added,
 * selected and deleted. LinkSpare opens a dialog and passes it this collection's ID as ParentId,
 * and the constructor subscribes on the messenger with that same ID as token, so spare lists sent
 * with that token arrive in OnSparesAdded. Every row added through the add paths gets
 * OnSelectionChanged as its SelectionChanged callback, and that callback keeps IsSelectAllSpares
 * and the delete command's enabled state current. Deleting asks for confirmation first, then flags
 * or removes the selected rows. TotalSpares is recounted after each add or delete, and Cleanup
 * drops the messenger subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class LinkGenericSpareCollection : BaseEditableCollection<GenericScheduleTaskSparePartViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Component id sent to the link dialog as ComponentId; while it is null or whitespace,
        /// LinkSpareCommand stays disabled.
        /// </summary>
        private string _ptrId;

        #endregion

        #region Public Fields

        /// <summary>
        /// Raised only after a messenger batch is added in OnSparesAdded, not by AddRequiredSpares
        /// or AddSpare; Cleanup clears it.
        /// </summary>
        public Action OnSparesCollectionUpdated;
        /// <summary>
        /// Raised after a delete in which at least one row was selected.
        /// </summary>
        public Action OnSpareDeleted;
        private int _totalSpares;
        private bool _isSelectAllSpares;
        private RelayCommand _deleteSpareCommand;
        private RelayCommand _linkSpareCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Counts only rows not flagged IsDeleted; for example, three rows with one flagged gives
        /// 2.
        /// </summary>
        public int TotalSpares
        {
            get => _totalSpares;
            private set
            {
                _totalSpares = value;
                RaisePropertyChanged(() => TotalSpares);
            }
        }

        /// <summary>
        /// Read-only; OnSelectionChanged recomputes the backing field and raises the change.
        /// </summary>
        public bool IsSelectAllSpares => _isSelectAllSpares;

        /// <summary>
        /// Created on first use; it can run only while some row is selected.
        /// </summary>
        public RelayCommand DeleteSpareCommand => _deleteSpareCommand ?? (_deleteSpareCommand = new RelayCommand(ConfirmDelete, CanDeleteSpare));

        public RelayCommand LinkSpareCommand => _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(LinkSpare, CanLinkSpare));

        #endregion

        #region Constructors

        /// <summary>
        /// The token ID limits delivery to messages addressed to this collection; Cleanup must
        /// unregister with the same token and handler.
        /// </summary>
        public LinkGenericSpareCollection(INavigationContext context, string ptrId)
            : base(context)
        {
            Messenger.Default.Register<List<GenericSpareSearchResponseViewModel>>(this, ID, OnSparesAdded);
            _ptrId = ptrId;
        }

        /// <summary>
        /// Design-time constructor: there is no messenger subscription, and _ptrId stays null, so
        /// linking is disabled.
        /// </summary>
        public LinkGenericSpareCollection()
            : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Delete Spare",
                    Command = DeleteSpareCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                }
            };
        }

        /// <summary>
        /// Loads nothing from a service; rows come only from the add methods, and the returned task
        /// is already completed.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<GenericScheduleTaskSparePartViewModel>(null);
        }

        /// <summary>
        /// Validates item through viewmodel's Validate
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        /// <returns></returns>
        protected override bool ValidateItem(GenericScheduleTaskSparePartViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Re-evaluates whether the list's buttons are enabled.
        /// </summary>
        public void UpdateButtonEnabilities()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The null checks avoid creating a command just to raise its change; the base commands are
        /// refreshed last.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_deleteSpareCommand != null)
                DeleteSpareCommand.RaiseCanExecuteChanged();

            if (_linkSpareCommand != null)
                LinkSpareCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A null or empty list is ignored and raises no event; otherwise each search result is
        /// mapped to a new row.
        /// </summary>
        private void OnSparesAdded(List<GenericSpareSearchResponseViewModel> spares)
        {
            if (spares != null && spares.Any())
            {
                spares.ForEach(spare =>
                {
                    // SpareId fills both PartId and VivId, so the VivId lookup in DeleteSpare
                    // matches rows added here.
                    var item = new GenericScheduleTaskSparePartViewModel(
                        new Contracts.Custom.PMSLibrary.GenericScheduleTaskSparePart()
                        {
                            MakerReferenceNo = spare.MakerReferenceNumber,
                            MeasurUnit = spare.MeasurementUnit,
                            NumberFitted = spare.NumberFitted,
                            PartId = spare.SpareId,
                            PartName = spare.VesselInventoryName,
                            PartNo = spare.PlateSheetNumber,
                            VivId = spare.SpareId
                        },
                        NavigationContext);
                    item.SelectionChanged = OnSelectionChanged;

                    Add(item);
                }
                );

                RaiseOnSparesCollectionUpdated();
                UpdateTotalSpares();
            }
        }
        private bool CanLinkSpare()
        {
            return !string.IsNullOrWhiteSpace(_ptrId);
        }


        /// <summary>
        /// Only the PartIds of rows not flagged deleted go to the dialog as SpareIds; for example,
        /// rows A (live) and B (deleted) send [A].
        /// </summary>
        private void LinkSpare()
        {
            var existingReferences = new List<string>();

            if (Items.Any(spare => !spare.IsDeleted))
                existingReferences.AddRange(Items.Where(spare => !spare.IsDeleted).Select(spare => spare.PartId).ToList());

            var dialogParameter = new Dictionary<string, object>
            {
                { "ParentId", ID },
                {"ComponentId", _ptrId },
                { "SpareIds", existingReferences }
            };

            VMService.ModuleNavigationService.Common.NavigateLinkGenericSparesDialog(NavigationContext, dialogParameter);
        }

        /// <summary>
        /// Adding required spares to grid
        /// </summary>
        /// <param name="requiredSparesList"></param>
        public void AddRequiredSpares(List<GenericScheduleTaskSparePartViewModel> requiredSparesList)
        {
            // A null or empty list adds nothing, but TotalSpares is still recounted below.
            if (requiredSparesList != null && requiredSparesList.Any())
            {
                // Each row's callback is hooked before the single AddRange, so selection changes
                // on the new rows update select-all from the start.
                requiredSparesList.ToList().ForEach(spare =>
                { spare.SelectionChanged = OnSelectionChanged; });

                AddRange(requiredSparesList);
            }

            UpdateTotalSpares();
        }

        /// <summary>
        /// Add single required spares to grid
        /// </summary>
        /// <param name="mappedSpare"></param>
        public void AddSpare(GenericScheduleTaskSparePartViewModel mappedSpare)
        {
            mappedSpare.SelectionChanged = RaiseDeleteCommandChanges;

            // This assignment is the handler that stays in place, and OnSelectionChanged also
            // refreshes the delete command.
            mappedSpare.SelectionChanged = OnSelectionChanged;

            Add(mappedSpare);

            UpdateTotalSpares();
        }

        private void UpdateTotalSpares()
        {
            TotalSpares = Items.Count(x => !x.IsDeleted);
        }

        private void SelectAllSparesAction()
        {
            if (IsSelectAllSpares)
            {
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = true);
                _isSelectAllSpares = true;
            }
            else
            {
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = false);
            }

            RaisePropertyChanged(() => IsSelectAllSpares);
            RaiseCommandChanges();
        }

        /// <summary>
        /// A null Items collection disables delete.
        /// </summary>
        private bool CanDeleteSpare()
        {
            return Items != null && Items.Any(spare => spare.IsSelected);
        }

        /// <summary>
        /// The delete runs only from the dialog's Closed callback, after the user answers.
        /// </summary>
        private void ConfirmDelete()
        {
            DialogParameters confirmation = new DialogParameters
            {
                Content = "Are you sure you want to delete selected spare(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            VMService.DialogService.Confirm(confirmation);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Equals with a boxed true treats both null (dialog dismissed) and false as "do not
            // delete".
            if (Equals(shouldDelete, true))
            {
                DeleteSpare();
            }
        }

        private void DeleteSpare()
        {
            if (Items == null)
                return;

            // ToList takes a snapshot, so removing rows later in the loop does not disturb this
            // enumeration.
            var itemsToRemove = Items.Where(spare => spare.IsSelected).ToList();

            if (itemsToRemove != null && itemsToRemove.Any())
            {
                // The selection is turned into VivIds, and each id is then looked up again in
                // Items.
                var selectedItems = itemsToRemove.Select(x => x.Entity.VivId).ToList();
                if (Items != null && Items.Any())
                {
                    foreach (var id in selectedItems)
                    {
                        // Matches the first live row with this VivId; that row stays in Items,
                        // flagged IsDeleted, so it drops out of TotalSpares and select-all.
                        var item = Items.FirstOrDefault(staff => staff.VivId == id && !staff.IsDeleted);

                        if (item != null)
                        {
                            item.IsDeleted = true;
                            item.IsSelected = false;
                        }
                        else
                        {
                            // Falls back to a PartId match; that row is flagged and then taken out
                            // of Items entirely.
                            var newItem = Items.FirstOrDefault(newRank => newRank.PartId == id && !newRank.IsDeleted);
                            if (newItem != null)
                            {
                                newItem.IsDeleted = true;
                                newItem.IsSelected = false;
                            }

                            Items.Remove(newItem);
                        }
                    }
                }

                RaiseOnSparesDeleted();
            }

            // Recounts even when nothing was selected.
            UpdateTotalSpares();
        }

        private void RaiseDeleteCommandChanges()
        {
            if (DeleteSpareCommand != null) DeleteSpareCommand.RaiseCanExecuteChanged();
        }

        private void RaiseOnSparesCollectionUpdated()
        {
            OnSparesCollectionUpdated?.Invoke();
        }

        private void RaiseOnSparesDeleted()
        {
            OnSpareDeleted?.Invoke();
        }

        /// <summary>
        /// Select-all is true only if at least one live row exists and every live row is selected;
        /// for example, two live rows with one selected gives false, and deleted rows are ignored.
        /// </summary>
        private void OnSelectionChanged()
        {
            _isSelectAllSpares = Items.Any(spare => !spare.IsDeleted) && Items.Where(spare => !spare.IsDeleted).Select(undeleteSpares => undeleteSpares).All(undeletedRank => undeletedRank.IsSelected);

            RaisePropertyChanged(() => IsSelectAllSpares);
            RaiseDeleteCommandChanges();
        }

        public override void Cleanup()
        {
            // Uses the same token and handler as the constructor, so this collection stops
            // receiving spare lists.
            Messenger.Default.Unregister<List<GenericSpareSearchResponseViewModel>>(this, ID, OnSparesAdded);

            if (OnSparesCollectionUpdated != null)
                OnSparesCollectionUpdated = null;

            _deleteSpareCommand = null;

            base.Cleanup();
        }
    }
}
