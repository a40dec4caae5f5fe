/*
 * Keeps an editable list of spare serial-number rows for one vessel inventory item on one vessel,
 * and passes row-level changes to its owner through three Action fields. Create builds new rows
 * stamped with the vessel and inventory ids, an on-board status and a fresh row GUID.
 * AddNewIdentifiers takes in rows built elsewhere, and both paths hook each row's PropertyChanged
 * to ExternalChanges. Deleting only flags the selected row, so ActualCount counts rows not flagged
 * deleted. That count is recomputed on every collection change, every create and every delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Rows stay in Items after deletion, so code reading Items must check IsDeleted itself or use
    /// ActualCount.
    /// </summary>
    public class SpareUniqueIdentifierEditableCollection : BaseEditableCollection<SpareSerialNumberDetailResponseViewModel>
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext">Defined navigation context object. </param>
        /// <param name="vivId">Id of vesselInventory</param>
        /// <param name="vesselId">Id of vessel</param>
        public SpareUniqueIdentifierEditableCollection(INavigationContext navigationContext,
        string vivId, string vesselId) : base(navigationContext)
        {
            // Both ids are kept only so that Create can stamp them onto each new row.
            _vivId = vivId;
            _vesselId = vesselId;
        }

        #endregion

        #region Compensations for generic functionality

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// Create a new entity
        /// </summary>
        /// <returns>The new entity</returns>
        public override object Create()
        {
            AddIsDirty();
            // StatusId holds the same OnBoard key used for SelectedStatus below, so the entity and
            // the status lookup agree. RowIdentifier gives an unsaved row a distinct key.
            SpareSerialNumberDetailResponseViewModel responseViewModel = new SpareSerialNumberDetailResponseViewModel(
                new SpareSerialNumberDetailResponse
                {
                    VesId = _vesselId,
                    VivId = _vivId,
                    StatusId = EnumsHelper.GetKeyValue(SpareSerialNoStatus.OnBoard),
                    RowIdentifier = Guid.NewGuid()
                }, NavigationContext);

            // Location picks on the row go through RaiseSelectedLocationChange to this
            // collection's SelectedLocationChanged, which passes on both the chosen lookup and the
            // row.
            responseViewModel.SelectedLocationChanged = RaiseSelectedLocationChange;
            responseViewModel.SelectedStatus = new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup
            {
                AttributeId = EnumsHelper.GetKeyValue(SpareSerialNoStatus.OnBoard),
                AttributeName = EnumsHelper.GetDescription(SpareSerialNoStatus.OnBoard)
            }, NavigationContext);

            // Any property change on the row raises ExternalChanges. The handler is an anonymous
            // lambda, so it cannot be detached later.
            responseViewModel.PropertyChanged += (sender, eventArgs) =>
            {
                RaiseExternalChanges();
            };

            // Recounts before the caller adds the returned row; OnCollectionChanged recounts again
            // once it is added.
            SetActualCount();
            return responseViewModel;
        }

        /// <summary>
        /// The count is updated before the base raises the event, so handlers already read the new
        /// ActualCount.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SetActualCount();
            base.OnCollectionChanged(e);
        }

        protected override void UpdateItem(SpareSerialNumberDetailResponseViewModel updatedItem)
        {
            base.UpdateItem(updatedItem);
            RaiseItemChanged();
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Soft delete: the row stays in Items with IsDeleted set, and the Reset event makes bound
        /// views rebuild the whole list. Example: three rows with one flagged gives ActualCount 2,
        /// and the Reset passes through OnCollectionChanged, which recounts once more.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
                SetActualCount();
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
                RaiseItemChanged();
            }
        }

        /// <summary>
        /// Validate the selected item
        /// </summary>
        /// <param name="item">The item to validate</param>
        /// <param name="oldValues">The old values of the selected item</param>
        /// <returns>Returns whether the item is valid (true) or not (false).</returns>
        protected override bool ValidateItem(SpareSerialNumberDetailResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Validity is decided entirely by the row's own Validate.
            return item.Validate();
        }

        private void RaiseItemChanged()
        {
            ItemChanged?.Invoke();
        }
        #endregion

        #region Action

        #region ExternalChanges : Action
        /// <summary>
        /// The <see cref="ExternalChanges" /> event.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// A null or empty list does nothing. Otherwise each row gets its PropertyChanged hook
        /// before AddRange, so changes made after the add reach ExternalChanges.
        /// </summary>
        public void AddNewIdentifiers(List<SpareSerialNumberDetailResponseViewModel> newIdentifiers)
        {
            if (newIdentifiers?.Any() == true)
            {
                newIdentifiers.ForEach(i =>
                {
                    i.PropertyChanged += (sender, eventArgs) =>
                    {
                        RaiseExternalChanges();
                    };
                });
                AddRange(newIdentifiers);
            }
        }

        /// <summary>
        /// Method to invoke the <see cref="ExternalChanges" /> event.
        /// </summary>
        public void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        public void SetActualCount()
        {
            // A null Items gives 0 rather than throwing.
            ActualCount = Items?.Count(x => x.IsDeleted == false) ?? 0;
        }

        #endregion

        #region SelectedLocationChanged : Action
        /// <summary>
        /// Gets called when Selected location is changed. It passes selected location and location id of the spare serial no view model.
        /// </summary>
        public Action<Lookup, SpareSerialNumberDetailResponseViewModel> SelectedLocationChanged;

        // Arguments of event SelectedLocationChanged
        private void RaiseSelectedLocationChange(Lookup selectedLocation, SpareSerialNumberDetailResponseViewModel selectedSerialNumber)
        {
            SelectedLocationChanged?.Invoke(selectedLocation, selectedSerialNumber);
        }

        #endregion
        #region ItemChanged : Action
        /// <summary>
        /// Gets called Item is changed.
        /// </summary>
        public Action ItemChanged;

        #endregion

        /// <summary>
        /// Drops the subscribers of ExternalChanges and SelectedLocationChanged, so the owner's
        /// handlers are no longer reached, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            SelectedLocationChanged = null;
            base.Cleanup();
        }
        #endregion

        private string _vivId;
        private string _vesselId;

        private int _actualCount;

        /// <summary>
        /// Written only through Set, so bindings are told when the count of rows not flagged
        /// deleted changes.
        /// </summary>
        public int ActualCount
        {
            get { return _actualCount; }
            set { Set(() => ActualCount, ref _actualCount, value); }
        }
    }
}
