/*
 * Lets the user choose, for each catalogue item on a requisition, one vessel-inventory candidate
 * from a list of scored potential matches, then turns the choices into inventory details for order
 * lines. Refresh reads the request and the already-mapped parts from the navigation parameters and
 * loads _localPartList. When loading ends, PartListLoaded pads texts, auto-selects candidates and
 * has UpdatePartList copy the sorted items into the bound PartList, so both collections hold the
 * same item objects. Adding maps the selected candidates through the purchasing service, gathers
 * inventory ids, fetches their details, publishes them under the "Order Lines" message token and
 * closes the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class PotentialMatchesFromInventoryViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Full set of loaded candidates; PartList is rebuilt from it, so filtering PartList never
        /// drops items from here.
        /// </summary>
        private ValidateCatalogueResponseScrollCollection _localPartList;
        /// <summary>
        /// Parts passed in under "MappedVesselInventoryIds"; entries with a VivId and a positive
        /// RequiredQuantity go straight to the detail lookup, and every entry can copy its quantity
        /// and order line data onto fetched details.
        /// </summary>
        private List<CatalogueDetailsResponseViewModel> _parts;
        private ValidateCatalogueRequest _request;
        /// <summary>
        /// Inventory ids collected for the detail lookup, from _parts and from the mapping
        /// response.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest> _unMappedCatalogues;
        #endregion

        #region Public Properties
        /// <summary>
        /// Bound list holding a sorted, optionally filtered arrangement of the items in
        /// _localPartList.
        /// </summary>
        private ValidateCatalogueResponseScrollCollection _partList;
        public ValidateCatalogueResponseScrollCollection PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }
        /// <summary>
        /// Read from _localPartList rather than PartList, so showing only selected lines does not
        /// change it.
        /// </summary>
        public int PartListCount
        {
            get
            {
                return _localPartList == null ? 0 : _localPartList.ItemsCount;
            }
        }
        /// <summary>
        /// Distinct catalogue items among the candidates; e.g. candidates with ids A, A, B, C, C
        /// give 3.
        /// </summary>
        public int CatalogueItems { get
            {
                return _localPartList == null ? 0 : _localPartList.Select(x => x.CatalogueItemId).Distinct().Count();
            }
        }



        private int _linesSelectedCount;
        public int LinesSelectedCount
        {
            get
            {
                return _linesSelectedCount;
            }
            set
            {
                Set(() => LinesSelectedCount, ref _linesSelectedCount, value);
            }
        }

        /// <summary>
        /// When true, UpdatePartList keeps only selected candidates in PartList.
        /// </summary>
        private bool _showSelectedLinesParts;
        public bool ShowSelectedLinesParts
        {
            get
            {
                return _showSelectedLinesParts;
            }
            set
            {
                Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value);
            }
        }

        private ImageSource _componentImageSource;
        public ImageSource ComponentImageSource
        {
            get
            {
                return _componentImageSource;
            }
            set
            {
                Set(() => ComponentImageSource, ref _componentImageSource, value);
            }
        }
        #endregion

        #region Commands
        private RelayCommand _addPotentialMatchesCommand;
        public RelayCommand AddPotentialMatchesCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field so a later access builds a new
                // command.
                return _addPotentialMatchesCommand ?? (_addPotentialMatchesCommand = new RelayCommand(AddPotentialMatches, CanAddPotentialMatches));
            }
        }

        private RelayCommand _viewHideSelectedPartsCommand;
        public RelayCommand ViewHideSelectedPartsCommand
        {
            get
            {
                return _viewHideSelectedPartsCommand ?? (_viewHideSelectedPartsCommand = new RelayCommand(ViewHideSelectedParts, CanViewHideSelectedParts));
            }
        }

        private RelayCommand<ValidateCatalogueResponseViewModel> _viewDocumentCommand;
        public RelayCommand<ValidateCatalogueResponseViewModel> ViewDocumentCommand
        {
            get
            {
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<ValidateCatalogueResponseViewModel>(ViewDocument));
            }
        }
        #endregion

        #region Constructors
        public PotentialMatchesFromInventoryViewModel() : base("Potential Matches from Inventory", "Potential Matches from Inventory")
        {
            // Design mode gets an empty list so bindings have something to show.
            if (IsInDesignMode)
            {
                PartList = new ValidateCatalogueResponseScrollCollection();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Depends on the navigation context reporting changes; PartListLoaded calls
        /// SetStartMarkDirty on each candidate, and RaiseCommandChanges makes the view re-query
        /// this.
        /// </summary>
        private bool CanAddPotentialMatches()
        {
            return NavigationContext != null
                    && NavigationContext.IsDirty;
        }

        private void AddPotentialMatches()
        {
            // Mapping runs only when every catalogue item has a chosen candidate. The trailing
            // spaces added in PartListLoaded are removed first so the service gets the plain
            // texts. MapCatalogueItemAndInventory is started without being awaited, so this method
            // returns before its service calls finish.
            if (IsAllPotencialMatchSelected())
            {
                if (_localPartList != null)
                {
                    _localPartList.ToList().ForEach(x =>
                    {
                        x.CatalogueItemName = x.CatalogueItemName.Trim();
                        x.CatalogueMakerReference = x.CatalogueMakerReference.Trim();
                        x.CatalogueMeasurementUnitId = x.CatalogueMeasurementUnitId.Trim();
                    });
                }
                MapCatalogueItemAndInventory();
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Please map all the catalogue items.");
            }
        }

        /// <summary>
        /// Groups by CatalogueItemId and returns false at the first group without a selected
        /// candidate; an empty list has no groups and also returns false. E.g. group A with one
        /// selected and group B with none gives false.
        /// </summary>
        private bool IsAllPotencialMatchSelected()
        {
            var isSelected = false;
            var orderLines = _localPartList.GroupBy(x => x.CatalogueItemId).ToList();
            foreach (var lines in orderLines)
            {
                if (lines.Any(x => x.IsSelected))
                {
                    isSelected = true;
                }
                else
                {
                    isSelected = false;
                    break;
                }
            }
            return isSelected;
        }

        /// <summary>
        /// Callback attached to every candidate in PartListLoaded. Selecting one candidate clears
        /// the others with the same CatalogueItemId, so at most one match per catalogue item stays
        /// selected; deselecting changes nothing else.
        /// </summary>
        private void OnSelectVesselInventory(ValidateCatalogueResponseViewModel selectedItems)
        {
            if (selectedItems != null && selectedItems.IsSelected)
            {
                PartList.Where(x => x.CatalogueItemId == selectedItems.CatalogueItemId
                && x != selectedItems).ToList().ForEach(x => x.IsSelected = false);
            }
            // Counts selections in PartList; UpdatePartList counts in _localPartList instead,
            // which holds the same objects.
            RefreshOrderLineSelected();
            RaiseCommandChanges();
        }

        /// <summary>
        /// While the filter is on, the toggle stays available so the user can switch back even with
        /// nothing selected; turning it on needs at least one selected candidate.
        /// </summary>
        private bool CanViewHideSelectedParts()
        {
            return PartList != null
                && PartList.Any()
                && (ShowSelectedLinesParts || PartList.Any(x => x.IsSelected));
        }

        private void ViewHideSelectedParts()
        {
            ShowSelectedLinesParts = !ShowSelectedLinesParts;
            this.RaisePropertyChanged(() => ShowSelectedLinesParts);
            UpdatePartList();
            RaiseCommandChanges();
        }

        private void UpdatePartList()
        {

            if (_localPartList != null && PartList != null)
            {
                // Keeps only selected items when the filter is on, groups by CatalogueSequence in
                // descending order so catalogue items with more candidates come first, then orders
                // each group by PotentialMatchScore descending. Candidates of different catalogue
                // items that share a count are sorted together. E.g. sequences 3,3,3,1 with scores
                // 0.4,0.9,0.7,1.0 give 0.9, 0.7, 0.4, then 1.0.
                var groupedPartList = _localPartList.Where(z => _showSelectedLinesParts
                                ? z.IsSelected : true).OrderByDescending(x => x.CatalogueSequence).GroupBy(x => x.CatalogueSequence).ToList();

                var partTempList = new List<ValidateCatalogueResponseViewModel>();

                foreach (var g in groupedPartList)
                {
                    var catalogueItemWise = new List<ValidateCatalogueResponseViewModel>();
                    foreach (var item in g)
                    {
                        catalogueItemWise.Add(item);
                    }

                    partTempList.AddRange(catalogueItemWise.OrderByDescending(x => x.PotentialMatchScore));
                }

                // Contents are replaced in place, so the bound collection instance stays the same.
                PartList.Clear();
                PartList.AddRange(partTempList);
                LinesSelectedCount = _localPartList.Count(x => x.IsSelected);
                this.RaisePropertyChanged(() => PartListCount);
                this.RaisePropertyChanged(() => CatalogueItems);

                RaiseCommandChanges();
            }
        }

        private void RefreshOrderLineSelected()
        {
            if (PartList != null
                && PartList.Any())
            {
                LinesSelectedCount = PartList.Count(x => x.IsSelected);
            }
            else
            {
                LinesSelectedCount = 0;
            }
        }

        /// <summary>
        /// Handler for _localPartList finishing its load; it runs three padding passes, then builds
        /// PartList.
        /// </summary>
        private void PartListLoaded()
        {
            var cnt = 1;
            // Within each group of equal names, each distinct CatalogueItemId gets one more
            // trailing space than the one before: ids A and B both named "Valve" become "Valve "
            // and "Valve  ". This keeps equal texts apart per catalogue item until
            // AddPotentialMatches trims them.
            var catalogueItem = _localPartList.GroupBy(x => x.CatalogueItemName).ToList();
            foreach (var item in catalogueItem)
            {
                var tempCatDrawingPosition = item.GroupBy(x => x.CatalogueItemId).ToList();
                foreach (var position in tempCatDrawingPosition)
                {
                    foreach (var wrapper in position)
                    {
                        // Only the name append depends on the repeat count; the other assignments
                        // give the same result on every pass.
                        for (int i = 0; i < cnt; i++)
                        {
                            wrapper.CatalogueItemName = new StringBuilder(wrapper.CatalogueItemName).Append(" ").ToString();
                            wrapper.OnSelectVesselInventory = OnSelectVesselInventory;
                            // A catalogue item with one candidate is selected automatically; with
                            // several, none is. CatalogueSequence stores the candidate count used
                            // for sorting.
                            wrapper.IsSelected = position.Count() == 1;
                            wrapper.CatalogueSequence = position.Count();
                            wrapper.SetStartMarkDirty();
                        }
                    }
                    cnt++;
                }
                // The counter restarts for each name group, so ids in different name groups can
                // get the same number of spaces.
                cnt = 1;
            }
            cnt = 1;
            // Same padding for maker references: within equal references, each catalogue item id
            // gets one more space.
            catalogueItem = _localPartList.GroupBy(x => x.CatalogueMakerReference).ToList();
            foreach (var item in catalogueItem)
            {
                var tempCatEsnNo = item.GroupBy(x => x.CatalogueItemId).ToList();
                foreach (var esnNo in tempCatEsnNo)
                {
                    foreach (var item1 in esnNo)
                    {
                        for (int i = 0; i < cnt; i++)
                        {
                            item1.CatalogueMakerReference = new StringBuilder(item1.CatalogueMakerReference).Append(" ").ToString();
                        }
                    }
                    cnt++;
                }
                cnt = 1;
            }
            cnt = 1;
            // Same padding for measurement units.
            catalogueItem = _localPartList.GroupBy(x => x.CatalogueMeasurementUnitId).ToList();
            foreach (var item in catalogueItem)
            {
                var tempCatUnitid = item.GroupBy(x => x.CatalogueItemId).ToList();
                foreach (var unit in tempCatUnitid)
                {
                    foreach (var item1 in unit)
                    {
                        for (int i = 0; i < cnt; i++)
                        {
                            item1.CatalogueMeasurementUnitId = new StringBuilder(item1.CatalogueMeasurementUnitId).Append(" ").ToString();
                        }
                    }
                    cnt++;
                }

                cnt = 1;
            }

            // PartList is filled only after padding and selection are set; the busy indicator is
            // then cleared.
            UpdatePartList();
            RaiseCommandChanges();
            RemoveIsBusy();
        }

        private async Task MapCatalogueItemAndInventory()
        {
            // Parts that already have an inventory id and a positive quantity skip mapping and go
            // straight to the detail lookup.
            _unMappedCatalogues.AddRange(_parts.Where(x => !string.IsNullOrWhiteSpace(x.VivId)
            && x.RequiredQuantity > 0).Select(y =>
            new EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest
            {
                VesselId = _request.VesselId,
                ComponentId = _request.PtrId,
                VesselInventoryId = y.VivId,
            }).ToList());

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<ValidateCatalogueResponse>> response = null;
            var parts = new List<ValidateCatalogueResponse>();
            // Only selected candidates are mapped. PartList holds the same objects as
            // _localPartList, so these carry the trimmed texts.
            parts.AddRange(PartList.Where(x => x.IsSelected).Select(y => new ValidateCatalogueResponse
            {
                CatalogueDrawingPosition = y.DrawingPosition,
                CatalogueItemId = y.CatalogueItemId,
                CatalogueItemName = y.CatalogueItemName,
                CatalogueMakerReference = y.CatalogueMakerReference,
                CatalogueMeasurementUnitId = y.CatalogueMeasurementUnitId,
                CataloguePlateSheetNumber = y.PlateSheetNumber
            }).ToList());

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // With nothing selected, the service is not called and response stays null.
            if (parts != null && parts.Any())
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.PurchasingDataserviceAPI.MapCatalogueItemAndInventory(new EvraTo.Framework.Common.Model.Purchasing.MapCatalogueItemAndInventoryRequest
                    {
                        VesselId = _request.VesselId,
                        ComponentId = _request.PtrId,
                        Request = parts
                    }, cancelToken);
                }
                catch (OperationCanceledException) { }//Just Ignore.
                finally { RemoveIsBusy(); }

            }
            // A skipped or cancelled call leaves response null, so only the ids taken from _parts
            // remain.
            if (response != null)
            {
                _unMappedCatalogues.AddRange(response.Result.Select(y =>
                new EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest
                {
                    VesselId = _request.VesselId,
                    ComponentId = _request.PtrId,
                    VesselInventoryId = y.VivId,
                }).ToList());
            }

            // With no inventory ids there is nothing to enrich, so the view closes straight away.
            if (_unMappedCatalogues.Any())
            {
                await GetSparePartsWithDetails(_unMappedCatalogues);
            }
            else
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Fetches details for the gathered inventory ids, copies quantities and order line data
        /// from _parts onto them, publishes them and closes the view.
        /// </summary>
        private async Task GetSparePartsWithDetails(List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest> request)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();

            List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse> data = null;

            if (request != null)
            {
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetails(request, cancelToken);
                }
                catch (OperationCanceledException) { }//Just Ignore.
                finally { RemoveIsBusy(); }
            }
            if (data != null && data.Any())
            {
                // For each part, the first detail with a matching catalogue item id receives its
                // required quantity and order line number and id. If several parts share that id,
                // the last one processed sets the values.
                _parts.ToList().ForEach(x =>
                {
                    if (data.Any(y => y != null && y.CatalogueItemId == x.CidId))
                    {
                        data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).QuantityRequired = x.RequiredQuantity;
                        data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).OrderLineNumber = x.OrderLineNumber;
                        data.FirstOrDefault(y => y.CatalogueItemId == x.CidId).OrderLineId = x.OrderLineId;
                    }
                });
                // Receivers registered for the "Order Lines" token get every non-null detail,
                // wrapped and preselected. The view closes only here, so an empty or cancelled
                // lookup leaves it open.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(data.Where(y => y != null).Select(x
                    => new VesselInventoryResponseWrapper(x, NavigationContext, true) { IsSelected = true }).ToList(), "Order Lines");
                CloseAfterSave();
            }
        }

        private void ViewDocument(ValidateCatalogueResponseViewModel selectedDoc)
        {
            if (selectedDoc != null)
            {
                // The download task is started without being awaited.
                var result = DowonloadDocumnent(selectedDoc);
            }
        }

        private async Task DowonloadDocumnent(ValidateCatalogueResponseViewModel selectedDoc)
        {
            if (selectedDoc != null &&
                !string.IsNullOrWhiteSpace(selectedDoc.CatalogueItemId))
            {
                // Starts as null. If no documents are found or the lookup is cancelled, the
                // download below does not run.
                DocumentDetail previousComponentImage = null;
                // Uses the current token rather than creating a new one.
                var cancelToken = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    // Documents are looked up by catalogue item id under the CatalogueItem
                    // sub-module, and only the first one returned is shown.
                    var documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest
                    {
                        SourceId = selectedDoc.CatalogueItemId,
                        SsmId = SubModule.CatalogueItem.GetKeyValue<SubModule>()
                    }, cancelToken);

                    if (documents != null && documents.Any())
                    {
                        previousComponentImage = documents.FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (previousComponentImage != null)
                {
                    var request = new EvraTo.Contracts.Custom.Document.CloudDocumentDownloadRequest();
                    request.Identifier = previousComponentImage.EttId;
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.CatalogueItem;
                    // The file type is the enum value whose key equals the cloud file name's
                    // extension as Path.GetExtension returns it, dot included, e.g. ".png" for
                    // "x.png". With no match, FirstOrDefault gives the enum's default value.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>()
                        .Where(x => x.GetKeyValue() == Path.GetExtension(previousComponentImage.CloudFileName)).FirstOrDefault();
                    AddIsBusy();
                    try
                    {
                        // Assigned to the backing field, so the change is raised by hand below.
                        // The editor opens even if this load was cancelled, using whatever the
                        // field then holds.
                        _componentImageSource = await VMService.DataService.DocumentService
                            .GetCloudImageEntityDocument(request, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                    this.RaisePropertyChanged(() => ComponentImageSource);
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", selectedDoc.CatalogueItemName, true);
                }
            }
        }
        #endregion

        #region Base Methods
        /// <summary>
        /// Starts with empty lists; Refresh replaces _parts with the list passed in.
        /// </summary>
        protected override void Initialise()
        {
            _parts = new List<CatalogueDetailsResponseViewModel>();
            _unMappedCatalogues = new List<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest>();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Expects a string-keyed dictionary; each of the two keys is optional and gives
                // null when missing.
                var parameters = parameter as Dictionary<string, object>;
                _request = parameters.ContainsKey("PotentialMatchRequest")
                        ? (ValidateCatalogueRequest)parameters["PotentialMatchRequest"] : null;

                var vesselInVIds = parameters.ContainsKey("MappedVesselInventoryIds") ? parameters["MappedVesselInventoryIds"] : null;
                _parts = (List<CatalogueDetailsResponseViewModel>)vesselInVIds;
                // Both collections are built from the same context and request, but only
                // _localPartList is refreshed. PartList is filled from it once PartListLoaded
                // runs.
                _localPartList = new ValidateCatalogueResponseScrollCollection(NavigationContext, _request);
                PartList = new ValidateCatalogueResponseScrollCollection(NavigationContext, _request);
                _localPartList.OnRefreshComplete += PartListLoaded;
                _localPartList.Refresh();
            }
        }

        /// <summary>
        /// Makes the view re-query both commands' can-execute state after selection or list
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddPotentialMatchesCommand != null) { AddPotentialMatchesCommand.RaiseCanExecuteChanged(); }
            if (ViewHideSelectedPartsCommand != null) { ViewHideSelectedPartsCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (_localPartList != null)
            {
                // Detaches the handler so this collection no longer calls PartListLoaded.
                _localPartList.OnRefreshComplete -= PartListLoaded;
                _localPartList.Cleanup();
                _localPartList = null;
            }
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            if (_parts != null)
            {
                _parts.Clear();
                _parts = null;
            }
            if (_unMappedCatalogues != null)
            {
                _unMappedCatalogues.Clear();
                _unMappedCatalogues = null;
            }
            if (_componentImageSource != null)
            {
                _componentImageSource = null;
            }
            // Nulled so the getters build new commands if the view model is used again.
            _addPotentialMatchesCommand = null;
            _viewHideSelectedPartsCommand = null;
            _viewDocumentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
