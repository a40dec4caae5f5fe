/*
 * Holds an editable list of inventory barcode rows, wiring each new row to callbacks that notify
 * the owner of changes and re-evaluate the Remove command. Editing a row trims its text, refreshes
 * the live-row count and then defers to the base update, while validation marks duplicates among
 * rows that are not deleted. Removal is a two-step flow: the command opens a confirmation dialog,
 * and its close callback flags the selected rows as deleted, recounts them and raises
 * ExternalChanges.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class BarcodeDetailsCollectionViewModel : BaseEditableCollection<InventoryBarcodeViewModel>
    {
        /// <summary>
        /// Owner callback; it is invoked through RaiseExternalChanges from rows and after a
        /// confirmed removal, and Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Cached value written only by UpdateBarcodeCounts, so a row whose IsDeleted is set
        /// elsewhere is not reflected until the next recount.
        /// </summary>
        private int _barcodeCount;
        public int BarcodeCount { get { return _barcodeCount; } }

        private RelayCommand _removeCommand;
        public RelayCommand RemoveCommand
        {
            // Created on first access; RelayCommand asks CanRemove whether it may run.
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove)); }
        }

        public BarcodeDetailsCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The parameterless constructor uses a design navigation context and adds sample rows only
        /// when running in design mode.
        /// </summary>
        public BarcodeDetailsCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                CreateDummyData();
            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        public override object Create()
        {
            // Rows from Create get the same two callbacks as rows from AddBarcodes, so user-added
            // rows also notify the owner and refresh the command state.
            return new InventoryBarcodeViewModel(NavigationContext)
            {
                ExternalChanges = RaiseExternalChanges,
                OnSelected = RaiseCommandChanges
            };
        }

        protected override bool ValidateItem(InventoryBarcodeViewModel item, IDictionary<string, object> oldValues)
        {
            // Example: with rows A (ID 1) and A (ID 2, deleted), validating ID 1 leaves
            // IsDuplicate false because the only match is deleted; the method then returns
            // whatever item.Validate reports.
            if (item != null && Items != null && Items.Any())
            {
                // A barcode counts as a duplicate only against other items (by ID) that are not
                // deleted; the comparison is exact and case-sensitive, on text that UpdateItem has
                // already trimmed.
                item.IsDuplicate = Items.Any(barcode => barcode.ID != item.ID && !barcode.IsDeleted && barcode.BarcodeText != null && barcode.BarcodeText.Equals(item.BarcodeText));
                return item.Validate();
            }
            // A null item, or an empty collection, always fails validation.
            return false;
        }

        protected override void RaiseCommandChanges()
        {
            // The backing field is checked so that raising change notifications never creates the
            // command as a side effect.
            if (_removeCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void UpdateItem(InventoryBarcodeViewModel item)
        {
            // Text that is empty or whitespace-only is left as it is.
            if (item != null && !string.IsNullOrWhiteSpace(item.BarcodeText))
            {
                // Trimming runs before the count update and the base update, so stored text
                // carries no surrounding spaces.
                item.BarcodeText = item.BarcodeText.Trim();
            }
            UpdateBarcodeCounts();
            // The base update runs last, after the text and count are already current.
            base.UpdateItem(item);
        }

        public void AddBarcodes(List<Contracts.Custom.PlannedMaintenance.InventoryBarcode> items)
        {
            if (items != null && items.Any())
            {
                // Each contract object is wrapped in a row view model and wired with the shared
                // callbacks before it is added.
                items.ForEach(item => Add(new InventoryBarcodeViewModel(item, NavigationContext)
                {
                    ExternalChanges = RaiseExternalChanges,
                    OnSelected = RaiseCommandChanges
                }));
            }
            // Counts are refreshed even for a null or empty list, so BarcodeCount stays in step
            // with Items.
            UpdateBarcodeCounts();
        }

        private void UpdateBarcodeCounts()
        {
            // Deleted rows remain in Items, so only rows not flagged as deleted are counted.
            _barcodeCount = Items != null ? Items.Count(barcode => !barcode.IsDeleted) : 0;
            // BarcodeCount has no setter, so the change must be announced here for bindings to
            // refresh.
            RaisePropertyChanged(() => BarcodeCount);
        }

        private void CreateDummyData()
        {
            // Sample rows for the designer; the first one is shown disabled.
            Add(new InventoryBarcodeViewModel()
            {
                BarcodeText = "ISBN 34-553-5354",
                CreatedBy = "Alex Morgan",
                CreatedOn = DateTime.Now,
                IsEnabled = false,
                OnSelected = RaiseCommandChanges
            });

            Add(new InventoryBarcodeViewModel()
            {
                BarcodeText = "4523-34-553-5354",
                CreatedBy = "Alex Morgan",
                CreatedOn = DateTime.Now.AddDays(-10),
                OnSelected = RaiseCommandChanges
            });

            Add(new InventoryBarcodeViewModel()
            {
                BarcodeText = "3345-665-3334-54",
                CreatedBy = "Alex Morgan",
                CreatedOn = DateTime.Now,
                OnSelected = RaiseCommandChanges
            });

            Add(new InventoryBarcodeViewModel()
            {
                BarcodeText = "1234-5153-5116-354",
                CreatedBy = "Sam Carter",
                CreatedOn = DateTime.Now.AddMonths(-10),
                OnSelected = RaiseCommandChanges
            });
        }

        private bool CanRemove()
        {
            // Remove is enabled only while at least one selected row is not already deleted.
            return Items != null && Items.Any(barcode => !barcode.IsDeleted && barcode.IsSelected);
        }

        private void Remove()
        {
            // Nothing is deleted here; the work happens in OnRemoveConfirmationClosed once the
            // dialog closes.
            VMService.DialogService.Confirm(GetRemoveConfirmationParameters());
        }

        private Common.Model.DialogParameters GetRemoveConfirmationParameters()
        {
            return new Common.Model.DialogParameters
            {
                Content = "Are you sure you want to delete the selected item(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnRemoveConfirmationClosed
            };
        }
        private void OnRemoveConfirmationClosed(bool? shouldDelete)
        {
            // Equals with true treats both null and false as a refusal.
            if (Equals(shouldDelete, true))
            {
                // Selected rows that are already deleted are flagged again, which leaves them
                // deleted; ToList is needed because ForEach is a List method.
                if (Items != null && Items.Any(barcode => barcode.IsSelected))
                {
                    // Removal is soft: selected rows are only flagged IsDeleted, and the owner is
                    // told through ExternalChanges so it can persist the change.
                    Items.Where(barcode => barcode.IsSelected).ToList().ForEach(barcode => barcode.IsDeleted = true);
                    UpdateBarcodeCounts();
                    // The owner is notified only when at least one row was flagged.
                    RaiseExternalChanges();
                }
            }
        }

        private void RaiseExternalChanges()
        {
            // The check covers an owner that never set the callback or one cleared by Cleanup.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public override void Cleanup()
        {
            // Dropping the cached command means a later RemoveCommand access builds a new one.
            ExternalChanges = null;
            _removeCommand = null;
            base.Cleanup();
        }
    }
}
