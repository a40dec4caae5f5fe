/*
 * Keeps the certificate and training documents mapped to a task, and for each document, which
 * required-by options are checked. The constructor starts loading the shared option list from the
 * marine service without waiting for it. MapItems and SetItemsForEdit then give each incoming
 * document its own copy of that list as fresh view models. UpdateItem turns a document's checked
 * options into its SelectedRequiredByList. Mapping changes call the externally set
 * OnSelectedItemChange and UpdateItemsCount callbacks. UnMapselectedItems flags documents with
 * saved mappings as deleted but removes all other documents outright.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Enumerations;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CertificationAndTrainingEditableCollectionViewModel : BaseEditableCollection<CertificateDocumentForMappingResponseViewModel>
    {
        #region Public Fields

        public Action OnSelectedItemChange;
        public Action<IEnumerable> TransferItemsAction;
        public Action UpdateItemsCount;

        #endregion Public Fields

        #region Private Fields

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _requiredByCertificatesList;
        private int _mappedCertCount;

        #endregion Private Fields

        #region Public Properties

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> RequiredByCertificatesList => _requiredByCertificatesList;
        public int MappedCertCount { get => _mappedCertCount; set => _mappedCertCount = value; }

        #endregion Public Properties

        #region Constructor

        public CertificationAndTrainingEditableCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // This call is not awaited. The list field is created before the first await, so it
            // exists when the constructor returns, but it stays empty until the service answers;
            // documents mapped before then copy an empty option list.
            var rtnTask = GetRequiredByCertificatesList();
        }

        #endregion Constructor

        #region Public Methods

        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is loaded here; rows come only from MapItems and SetItemsForEdit.
            return Task.FromResult<CertificateDocumentForMappingResponseViewModel>(null);
        }
        #endregion Public Methods
        #region Protected Methods
        protected override void UpdateItem(CertificateDocumentForMappingResponseViewModel item)
        {
            // A document with no options keeps its SelectedRequiredByList untouched, but the
            // callbacks below still run.
            if (item != null && item.RequiredCertificatesList != null && item.RequiredCertificatesList.Any())
            {
                if (item.SelectedRequiredByList == null)
                {
                    item.SelectedRequiredByList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                }

                if (item.SelectedRequiredByList != null)
                {
                    item.SelectedRequiredByList.Clear();
                    // The list is rebuilt from scratch: with options X, Y and Z, and X and Z
                    // checked, SelectedRequiredByList holds the entities of X and Z and
                    // SelectedItemCount becomes 2.
                    item.SelectedRequiredByList.AddRange(item.RequiredCertificatesList.Where(x => x.IsSelected).Select(x => x.Entity));
                    item.AddIsDirty();
                    item.RequiredCertificatesList.SelectedItemCount = item.RequiredCertificatesList.Count(cert => cert.IsSelected);
                }
            }

            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange.Invoke();
            }

            if (UpdateItemsCount != null)
            {
                UpdateItemsCount.Invoke();
            }
            base.UpdateItem(item);
        }

        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            // A selection change raises the same two callbacks as an item edit, ahead of the base
            // handling.
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange.Invoke();
            }

            if (UpdateItemsCount != null)
            {
                UpdateItemsCount.Invoke();
            }
            base.OnSelectedItemsChanged(items);
        }

        #endregion Protected Methods

        #region Private Methods

        private async Task GetRequiredByCertificatesList()
        {
            if (RequiredByCertificatesList == null)
            {
                _requiredByCertificatesList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // The request names a single lookup code, with Param1 taken from the ScheduleTask
            // value of WorkOrderCertificateMapping.
            var request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string>() { MaintenanceAttributeLookupCode.CertificatesAndTrainingOrdersTasks.GetKeyValue() },
                Param1 = Enumerations.WorkOrderCertificateMapping.ScheduleTask.GetKeyValue()
            };
            List<MaintenanceAttributeLookup> result = null;

            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty reply leaves the option list empty; results are appended to any
            // entries already there.
            if (result != null && result.Any())
            {
                RequiredByCertificatesList.AddRange(result);
            }
        }

        #endregion Private Methods

        #region Public Methods

        public void MapItems(IEnumerable selectedItems)
        {
            var crewsSelected = selectedItems.OfType<CertificateDocumentForMappingResponseViewModel>().ToList();
            foreach (var item in crewsSelected)
            {
                // A document whose DocId is already listed is skipped and keeps its existing
                // option list.
                var hasItem = Items.Any(x => x.DocId == item.DocId);
                if (!hasItem)
                {
                    if (item.RequiredCertificatesList == null)
                    {
                        item.RequiredCertificatesList = new SpecialisedObservableCollection<MaintenanceAttributeLookupsViewModel>(NavigationContext);
                    }
                    if (_requiredByCertificatesList != null)
                    {
                        item.RequiredCertificatesList.Clear();
                        // Each document gets new wrapper objects, so checking an option on one
                        // document does not check it on another.
                        item.RequiredCertificatesList.AddRange(_requiredByCertificatesList.Select(x => new MaintenanceAttributeLookupsViewModel(x, NavigationContext)));
                    }
                    item.AddIsDirty();
                    Add(item);
                }
            }

            if (TransferItemsAction != null)
            {
                // The callback receives the whole selection, including documents skipped above as
                // duplicates.
                TransferItemsAction(selectedItems);
            }

            // The collection is marked dirty even when every selected document was already
            // present.
            AddIsDirty();

            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange.Invoke();
            }

            if (UpdateItemsCount != null)
            {
                UpdateItemsCount.Invoke();
            }
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var crewsSelected = selectedItems.OfType<CertificateDocumentForMappingResponseViewModel>().ToList();
            foreach (var item in crewsSelected)
            {
                // A document with a PstId and mapping details stays in the list, with it and each
                // of its details flagged deleted and the row unselected; any other document is
                // removed outright.
                if (!string.IsNullOrWhiteSpace(item.PstId) && item.CertificateMappingDetail != null && item.CertificateMappingDetail.Any())
                {
                    item.CertificateMappingDetail.ForEach(x => x.IsDeleted = true);
                    item.IsDeleted = true;
                    item.IsSelected = false;
                }
                else
                {
                    Remove(item);
                }
            }
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange.Invoke();
            }

            if (UpdateItemsCount != null)
            {
                UpdateItemsCount.Invoke();
            }
        }

        public void SetItemsForEdit(List<CertificateDocumentForMappingResponseViewModel> alreadyMappedCertificatesList)
        {
            // Unlike MapItems, this adds each document without a DocId check and does not mark the
            // document dirty.
            foreach (var item in alreadyMappedCertificatesList)
            {
                if (item.RequiredCertificatesList == null)
                {
                    item.RequiredCertificatesList = new SpecialisedObservableCollection<MaintenanceAttributeLookupsViewModel>(NavigationContext);
                }

                if (_requiredByCertificatesList != null)
                {
                    item.RequiredCertificatesList.Clear();
                    item.RequiredCertificatesList.AddRange(_requiredByCertificatesList.Select(x => new MaintenanceAttributeLookupsViewModel(x, NavigationContext)));
                }
                if (item.CertificateMappingDetail != null && item.CertificateMappingDetail.Any())
                {
                    // Options are checked by matching AttributeId to each mapping's
                    // MlaIdAttribute: details with attributes 5 and 9, against options 5, 7 and 9,
                    // check 5 and 9 and leave 7 unchecked.
                    var listAttributes = item.CertificateMappingDetail.Select(x => x.MlaIdAttribute).ToList();
                    if (listAttributes != null && listAttributes.Any())
                    {
                        listAttributes.ToList().ForEach(x =>
                        {
                            if (item.RequiredCertificatesList.Any(y => y.AttributeId.Equals(x)))
                            {
                                var selectedItem = item.RequiredCertificatesList.Where(y => y.AttributeId.Equals(x)).ToList();
                                if (selectedItem != null && selectedItem.Any())
                                {
                                    foreach (var selected in selectedItem)
                                    {
                                        selected.IsSelected = true;
                                    }
                                }
                            }
                        });
                    }
                }

                // SelectedRequiredByList and SelectedItemCount are rebuilt as in UpdateItem, but
                // only when at least one option is checked.
                if (item != null && item.RequiredCertificatesList != null && item.RequiredCertificatesList.Any(x => x.IsSelected))
                {
                    if (item.SelectedRequiredByList == null)
                    {
                        item.SelectedRequiredByList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                    }

                    if (item.SelectedRequiredByList != null)
                    {
                        item.SelectedRequiredByList.Clear();
                        item.SelectedRequiredByList.AddRange(item.RequiredCertificatesList.Where(x => x.IsSelected).Select(x => x.Entity));
                        item.RequiredCertificatesList.SelectedItemCount = item.RequiredCertificatesList.Count(cert => cert.IsSelected);
                    }
                }
                Add(item);
            }
            // Only UpdateItemsCount is raised here, once after all documents are added;
            // OnSelectedItemChange is not.
            if (UpdateItemsCount != null)
            {
                UpdateItemsCount.Invoke();
            }
        }
        #endregion Public Methods
        public override void Cleanup()
        {
            if (_requiredByCertificatesList != null)
            {
                // The shared option list is cleaned up and dropped, and the callbacks are cleared,
                // so the collection keeps no reference to their owners once base cleanup runs.
                _requiredByCertificatesList.Cleanup();
                _requiredByCertificatesList = null;
            }
            OnSelectedItemChange = null;
            TransferItemsAction = null;
            UpdateItemsCount = null;
            base.Cleanup();
        }
    }
}
