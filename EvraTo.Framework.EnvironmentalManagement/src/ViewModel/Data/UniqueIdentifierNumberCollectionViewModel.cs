/*
 * Editable collection of serial-number detail rows tied to one vessel id and one record id. Rows
 * created by Create or passed to AddItems receive the collection's vessel, added and discharge
 * flags. They also get a handler that forwards every property change to an external callback and
 * the delete command. Deleting only flags a row, and ActualCount tracks non-deleted rows; it is
 * recomputed on create, delete, add and collection changes. IsAllSelected pushes selection down to
 * the rows and is recomputed from them by SelectionChanged.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class UniqueIdentifierNumberCollectionViewModel : BaseEditableCollection<UniqueIdentifierSerialNumberDetailViewModel>
    {
        private string _recordId;
        public string RecordId
        {
            get { return _recordId; }
            set { this.Set(() => RecordId, ref _recordId, value); }
        }

        private bool _isAllSelected;
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // Set returns true only on an actual change, so assigning the current value leaves
                // individual row selections alone.
                if (this.Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    bool isSelectAll = _isAllSelected;
                    if (this != null && this.Any())
                    {
                        // SelectionChanged writes the backing field directly instead of this
                        // setter, so recomputing IsAllSelected never pushes selection back into
                        // the rows.
                        this.ToList().ForEach(y => y.IsSelected = isSelectAll);
                    }
                }

            }
        }
        private string _vesselId;
        /// <summary>
        /// Copied to rows built by Create; AddItems takes its own flags instead.
        /// </summary>
        private bool _isPartAdded;
        public bool IsPartAdded
        {
            get { return _isPartAdded; }
            set { this.Set(() => IsPartAdded, ref _isPartAdded, value); }
        }

        private bool _isDischargeMode;
        public bool IsDischargeMode
        {
            get { return _isDischargeMode; }
            set { this.Set(() => IsDischargeMode, ref _isDischargeMode, value); }
        }

        /// <summary>
        /// Rows not marked deleted, e.g. five rows with two flagged IsDeleted give 3.
        /// </summary>
        private int _actualCount;
        public int ActualCount
        {
            get { return _actualCount; }
            set { this.Set(() => ActualCount, ref _actualCount, value); }
        }

        private string _scaId;

        public string ScaId
        {
            get { return _scaId; }
            set { this.Set(() => ScaId, ref _scaId, value); }
        }

        /// <summary>
        /// Invoked on every row property change and after each selection recount; null is allowed
        /// and skipped.
        /// </summary>
        public Action RaiseExternalCommandChanges;

        public UniqueIdentifierNumberCollectionViewModel(INavigationContext navigationContext, string _vesId, string recordId, Action raiseCommandChange) : base(navigationContext)
        {
            this.RaiseExternalCommandChanges = raiseCommandChange;
            this._vesselId = _vesId;
            this._recordId = recordId;
        }

        /// <summary>
        /// Rows come only from AddItems and Create, so refreshing just completes after a 1 ms
        /// delay.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            await Task.Delay(1);
        }


        /// <summary>
        /// Marks the collection dirty and returns a new row preset with this collection's vessel,
        /// record id and flags; the row is not in Items when SetActualCount runs here.
        /// </summary>
        public override object Create()
        {
            AddIsDirty();
            var item = new UniqueIdentifierSerialNumberDetailViewModel(new UniqueIdentifierSerialNumberDetail(), NavigationContext, false);
            item.PropertyChanged += RaiseExtCommandChange;
            item.VesselId = this._vesselId;
            item.IsAdded = this.IsPartAdded;
            item.IsDischargedToAtmos = this.IsDischargeMode;
            item.LocationLookup.VesselId = this._vesselId;
            item.VivId = this._recordId;
            item.SetStartMarkDirty();
            SetActualCount();
            return item;
        }

        void RaiseExtCommandChange(object sender, PropertyChangedEventArgs e)
        {
            if (this.RaiseExternalCommandChanges != null)
            {
                this.RaiseExternalCommandChanges();
            }
            if (this.DeleteCommand != null)
            {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The count is updated before the base raises the change, so listeners see the new
            // ActualCount.
            SetActualCount();
            base.OnCollectionChanged(e);
        }

        protected override void UpdateItem(UniqueIdentifierSerialNumberDetailViewModel updatedItem)
        {
            base.UpdateItem(updatedItem);
        }

        protected override bool CanDelete()
        {
            return this.SelectedItem != null;
        }

        protected override void ExecuteDelete()
        {
            // Soft delete: the row stays in the collection and only stops counting toward
            // ActualCount.
            this.SelectedItem.IsDeleted = true;
            SetActualCount();
        }

        public void SetActualCount()
        {
            ActualCount = this.Items != null ? this.Items.Count(x => !x.IsDeleted) : 0;
        }

        /// <summary>
        /// The loop after AddRange runs over every row, not only itemList, so rows added earlier
        /// also receive the new added and discharge flags.
        /// </summary>
        public void AddItems(List<UniqueIdentifierSerialNumberDetailViewModel> itemList, bool IsAddedMode, bool IsDischargeMode)
        {
            AddRange(itemList);

            this.ToList().ForEach(x =>
            {
                x.IsAdded = IsAddedMode;
                x.IsDischargedToAtmos = IsDischargeMode;
                x.IsSelectionChanged += SelectionChanged;
                x.SetFinalROB();
                x.PropertyChanged += RaiseExtCommandChange;
                x.SetStartMarkDirty();
            });

            SetActualCount();
        }

        public void SelectionChanged()
        {
            // True only for a non-empty collection where every row is selected; an empty
            // collection gives false.
            if (this != null && this.Any() && !this.Any(x => !x.IsSelected))
            {
                _isAllSelected = true;
                RaisePropertyChanged(() => IsAllSelected);
            }
            else
            {
                _isAllSelected = false;
                RaisePropertyChanged(() => IsAllSelected);
            }

            if (this.RaiseExternalCommandChanges != null)
            {
                this.RaiseExternalCommandChanges();
            }
        }



        /// <summary>
        /// Detaches the forwarding handler from each row; dirty flags are cleared only on rows
        /// whose DocumentItems is not null.
        /// </summary>
        public override void Cleanup()
        {

            if (this.Any())
            {
                this.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= RaiseExtCommandChange;

                    if (x.DocumentItems != null)
                    {
                        x.DocumentItems.ToList().ForEach(y => y.ClearIsDirty());
                        x.ClearIsDirty();
                    }
                });
            }
            base.Cleanup();
        }


    }
}
