/*
 * Holds the company wrappers mapped to a pay centre and accepts drag-and-drop onto the collection.
 * Dropped or mapped items are filtered to wrapper instances and added only when their CompanyId is
 * new, with PSMDefaultValue reset to false. The TransferMapping callback then receives the whole
 * original selection. Finally the collection is marked dirty and OnSelectedItemsChanged is raised.
 * Unmapping only removes the wrapper items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class PayCenterSignCompanyCollectionViewModel : SpecialisedObservableCollection<PayCenterSignCompanyDetailWrapperViewModel>,
        IDropTarget
    {
        /// <summary>
        /// Optional callback. It receives the unfiltered selection, including items skipped as
        /// duplicates or dropped for having another type. Cleanup sets it to null.
        /// </summary>
        public Action<IEnumerable> TransferMapping;

        public PayCenterSignCompanyCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            var wrappedItems = selectedItems.OfType<PayCenterSignCompanyDetailWrapperViewModel>().ToList();

            foreach (var role in wrappedItems)
            {
                // Duplicates are matched by CompanyId against the live Items. For example, if two
                // dropped items both have CompanyId 5 and none is present yet, the first is added
                // and the second is skipped.
                bool alreadyAdded = Items.Any(x => x.CompanyId == role.CompanyId);

                if (!alreadyAdded)
                {
                    role.PSMDefaultValue = false;
                    Add(role);
                }
            }

            if (TransferMapping != null)
            {
                TransferMapping(selectedItems);
            }

            // These steps run even when nothing new was added.
            AddIsDirty();
            if (OnSelectedItemsChanged != null)
                OnSelectedItemsChanged();
        }

        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
            var wrappedItems = selectedItems.OfType<PayCenterSignCompanyDetailWrapperViewModel>().ToList();

            // Unlike mapping, removal does not mark the collection dirty or raise
            // OnSelectedItemsChanged.
            RemoveRange(wrappedItems);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Every drop is accepted. Non-wrapper drag data is discarded by the type filter in
            // MapSelectedItems.
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        public override void Cleanup()
        {
            TransferMapping = null;
            base.Cleanup();
        }
    }
}
