/*
 * Manages an editable list of ODS gas part serial number view models tied to one vessel id and one
 * record id. Items arrive through AddItems, which copies each detail into a fresh model and then
 * hooks change events and merges attachment lists, or through Create, which stamps blank entries
 * with both ids. Any item property change calls the owner's RaiseExternalCommandChanges action and
 * re-evaluates the delete command. ActualCount counts items not flagged deleted. Deleting an item
 * that has an SsnId navigates away with a message token, and a true reply on ID plus that token,
 * registered in the constructor, opens the spares screen.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using System.ComponentModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class PartSerialNumberCollectionViewModel : BaseEditableCollection<ODSGasPartSerialNumberDetailViewModel>
    {
        /// <summary>
        /// Set by the constructor and may be null; it is invoked on every property change of any
        /// hooked item.
        /// </summary>
        public Action RaiseExternalCommandChanges;

        private string _recordId;
        public string RecordId
        {
            get
            {
                return _recordId;
            }
            set
            {
                Set(() => this.RecordId, ref _recordId, value);
            }
        }

        private string _vesselId;

        /// <summary>
        /// Deleted items stay in the collection with IsDeleted set, so this can be lower than
        /// Count: three items with one flagged deleted give 2.
        /// </summary>
        private int _actualCount;
        public int ActualCount
        {
            get
            {
                return _actualCount;
            }
            set
            {
                Set(() => this.ActualCount, ref _actualCount, value);
            }
        }

        private string _scaId;
        public string ScaId
        {
            get
            {
                return _scaId;
            }
            set
            {
                Set(() => this.ScaId, ref _scaId, value);
            }
        }
        public PartSerialNumberCollectionViewModel(INavigationContext navigationContext, string _vesId, string recordId, Action raiseCommandChange) : base(navigationContext)
        {
            // The key includes this instance's ID, so only the reply meant for this collection
            // reaches NavigateSparesView; Cleanup unregisters the same key.
            Messenger.Default.Register<bool>(this, ID + "NavigateSpareViewAlertPopup", NavigateSparesView);
            RaiseExternalCommandChanges = raiseCommandChange;
            _vesselId = _vesId;
            _recordId = recordId;
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // No loading happens here; items come only from AddItems and Create, and the
            // one-millisecond delay just yields a completed awaitable.
            await Task.Delay(1);
        }

        public override object Create()
        {
            AddIsDirty();
            ODSGasPartSerialNumberDetailViewModel vm = new ODSGasPartSerialNumberDetailViewModel(new ODSGasPartSerialNumberDetail(), NavigationContext, false);
            vm.PropertyChanged += RaiseExtCommandChange;
            vm.VesselId = _vesselId;
            // The location lookup gets the same vessel id as the item itself.
            vm.LocationLookup.VesselId = _vesselId;
            vm.VivId = _recordId;
            vm.SetStartMarkDirty();
            // Runs before the new item is in Items, so it is not counted yet; the recount in
            // OnCollectionChanged counts it once it is added.
            SetActualCount();
            return vm;
        }

        private void RaiseExtCommandChange(object sender, PropertyChangedEventArgs e)
        {
            if (RaiseExternalCommandChanges != null)
                RaiseExternalCommandChanges();
            // Item edits can change whether deletion is allowed, so the delete command is asked to
            // re-query CanExecute.
            if (DeleteCommand!=null)
                DeleteCommand.RaiseCanExecuteChanged();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
          
            // Recounting before the base call means CollectionChanged listeners already see the
            // new ActualCount.
            SetActualCount();
            base.OnCollectionChanged(e);
        }




        protected override void UpdateItem(ODSGasPartSerialNumberDetailViewModel updatedItem)
        {

            base.UpdateItem(updatedItem);
        }
        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        private void NavigateSparesView(bool token)
        {
            // A false reply does nothing; a true one reads SelectedItem.VivId, so an item must
            // still be selected when the reply arrives.
            if (token)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.PlannedMaintenanceSpare }, SelectedItem.VivId, null, null, true);

        }

        protected override void ExecuteDelete()
        {
                // Items with an SsnId are not flagged here but routed through the navigation
                // above; items without one are only marked deleted and stay in the collection.
                if (!string.IsNullOrWhiteSpace(SelectedItem.SsnId))
                {
                   VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, new EnvironmentalManagementParameter { ParentId = ID }, "NavigateSpareViewAlertPopup");
                }
                else
                {
                    SelectedItem.IsDeleted = true;
                    SetActualCount();
                }
        }

        public void SetActualCount()
        {
            // A null Items yields 0.
            this.ActualCount = Items != null ? Items.Count(x => !x.IsDeleted) : 0;
        }

        public void AddItems(List<ODSGasPartSerialNumberDetail> itemList, List<ODSGasPartSerialNumberDetailViewModel> DocumentsList)
        {
            // Each incoming detail is copied field by field into a new detail object, so the view
            // models do not hold the caller's instances.
            this.AddRange(itemList.Select(x => new ODSGasPartSerialNumberDetailViewModel(new ODSGasPartSerialNumberDetail()
            {
                AttachmentCount = x.AttachmentCount,
                Condition = x.Condition,
                ConditionId = x.ConditionId,
                Description = x.Description,
                IsCertificateReceived = x.IsCertificateReceived,
                IsDeleted = x.IsDeleted,
                IsNewEntity = x.IsNewEntity,
                IsRented = x.IsRented,
                Location = x.Location,
                LocationId = x.LocationId,
                ManufacturerName = x.ManufacturerName,
                Mass = x.Mass,
                MlaIdStatus = x.MlaIdStatus,
                MlaIdUISource = x.MlaIdUISource,
                PilId = x.PilId,
                SerialNumber = x.SerialNumber,
                SnhId = x.SnhId,
                SsnId = x.SsnId,
                StatusDescription = x.StatusDescription,
                VesselId = x.VesselId,
                VivId = x.VivId
            }, NavigationContext, false)));

            // Not awaited: the merge runs synchronously up to any RefreshItems await inside its
            // per-item lambdas, which completes later.
            var t = GetDocumentItems(DocumentsList);
        }


        private async Task GetDocumentItems(List<ODSGasPartSerialNumberDetailViewModel> documentsList)
        {
            this.ToList().ForEach(async x =>
            {
                x.PropertyChanged += RaiseExtCommandChange;
                // Matching is by SerialNumber against non-deleted entries, and only the first
                // match's documents are appended.
                if (documentsList != null && documentsList.Any(y => y.SerialNumber == x.SerialNumber && !y.IsDeleted))
                {
                    x.DocumentItems.AddRange(documentsList.FirstOrDefault(y => y.SerialNumber == x.SerialNumber && !y.IsDeleted).DocumentItems);
                    if (x.DocumentItems != null)
                        x.DocumentItems.AttachmentCount = x.DocumentItems.Count(doc => !doc.IsDeleted);
                    x.AttachmentCount = x.DocumentItems != null ? x.DocumentItems.AttachmentCount : 0;
                }
                else if (x.AttachmentCount > 0 && (documentsList == null || !documentsList.Any(y => y.SerialNumber == x.SerialNumber && !y.IsDeleted)))
                {
                    if (x.DocumentItems != null)
                    {

                        await x.DocumentItems.RefreshItems(GetCurrentCancellationToken());
                    }
                }
                x.SetStartMarkDirty();
            });
            SetActualCount();

        }
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID + "NavigateSpareViewAlertPopup", NavigateSparesView);
            if (this.Any())
            {
                this.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= RaiseExtCommandChange;
                    if (x.DocumentItems != null)
                    {
                        // The dirty flags of the documents and of the item itself are cleared only
                        // when the item has a DocumentItems collection.
                        x.DocumentItems.ToList().ForEach(y => y.ClearIsDirty());
                        x.ClearIsDirty();
                    }
                });
            }
            base.Cleanup();
        }

    }
}
