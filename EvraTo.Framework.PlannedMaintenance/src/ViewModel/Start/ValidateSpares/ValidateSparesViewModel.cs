/*
 * Lets the user choose, for each vessel inventory item, one catalogue candidate from a list of
 * potential matches, saves those mappings, and then sends the mapped items on to order lines or
 * back to a spares screen. Refresh reads the navigation parameters and builds two candidate
 * collections, PartListLoaded pads repeated text and preselects lone candidates, and
 * UpdatePartList rebuilds the visible list from the full one. OnSelectVesselInventory is handed to
 * each row as its selection callback and keeps one selection per inventory item.
 * AddPotentialMatches strips the padding and starts MapCatalogueItemAndInventory; its results and
 * the ids added by CloseValidateSparesView gather in one shared request list, which
 * GetSparePartsWithDetails turns into order lines. The mode flags read in Refresh decide which
 * message is sent and how the view closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ValidateSpares
{
    /// <summary>
    /// Navigation view model whose candidate collections, mode flags and shared inventory request
    /// list are filled by Refresh and released by Cleanup. The mapping and close paths append to
    /// the request list that Initialise creates, so Initialise has to run first.
    /// </summary>
    public class ValidateSparesViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Taken from IsFromEditSpares in Refresh. When this flag or _isEditSparesPopup is set,
        /// mapping and closing skip the order line path and return the result by message instead.
        /// </summary>
        private bool _isFromEditSpares;
        private bool _isEditSparesPopup;
        /// <summary>
        /// Holds every candidate for every inventory item. PartList is rebuilt from it and may hold
        /// only the selected rows, so the counts and the all-selected check read this collection.
        /// </summary>
        private ValidateCatalogueResponseScrollCollection _localPartList;
        private ValidateCatalogueResponseScrollCollection _partList;
        private ValidateCatalogueRequest _request;
        /// <summary>
        /// Inventory requests gathered from mapping results and, on close, from the request's
        /// VivIds. Entries are only ever appended, so a second mapping or close call adds to the
        /// earlier ones.
        /// </summary>
        private List<VesselInventoryRequest> _unMappedCatalogues;
        /// <summary>
        /// Chooses the message token used when sending order lines: "Order Lines" when set,
        /// "AddToWorkingOrderLine" otherwise.
        /// </summary>
        private bool _isOrderLineViewClosing;
        private bool _isFromSpare;
        private bool _isConsumable;
        /// <summary>
        /// Matched by Identifier against VesselInventoryId. Description holds the order line number
        /// and LongDescription the required quantity, and both are parsed as integers.
        /// </summary>
        private List<Lookup> _orederLineNumbers;
        private ImageSource _componentImageSource;
        private int _linesSelectedCount;
        private bool _showSelectedLinesParts;

        private RelayCommand _addPotentialMatchesCommand;
        private RelayCommand _viewHideSelectedPartsCommand;
        private RelayCommand _closeCommand;
        private RelayCommand<ValidateCatalogueResponseViewModel> _viewDocumentCommand;
        #endregion

        #region Properties
        public ValidateCatalogueResponseScrollCollection PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        public ImageSource ComponentImageSource
        {
            get { return _componentImageSource; }
            set { Set(() => ComponentImageSource, ref _componentImageSource, value); }
        }

        /// <summary>
        /// Counts inventory items rather than rows: five candidates spread over two VivIds give 2.
        /// </summary>
        public int PartListCount
        {
            get
            {
                return _localPartList == null
                        ? 0
                        : _localPartList
                            .Select(x => x.VivId)
                            .Distinct()
                            .Count();
            }
        }

        /// <summary>
        /// Row total as reported by the collection's own ItemsCount. It is 0 until Refresh has
        /// built the list.
        /// </summary>
        public int CatalogueItems
        {
            get
            {
                return _localPartList == null
                        ? 0
                        : _localPartList.ItemsCount;
            }
        }

        /// <summary>
        /// UpdatePartList counts from _localPartList, while RefreshOrderLineSelected counts from
        /// the visible PartList.
        /// </summary>
        public int LinesSelectedCount
        {
            get { return _linesSelectedCount; }
            set { Set(() => LinesSelectedCount, ref _linesSelectedCount, value); }
        }

        /// <summary>
        /// When true, UpdatePartList keeps only the selected rows in PartList.
        /// </summary>
        public bool ShowSelectedLinesParts
        {
            get { return _showSelectedLinesParts; }
            set { Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value); }
        }

        public RelayCommand AddPotentialMatchesCommand
        {
            // The commands are created lazily on first read, so the null checks in
            // RaiseCommandChanges always find a command once the property is read.
            get { return _addPotentialMatchesCommand ?? (_addPotentialMatchesCommand = new RelayCommand(AddPotentialMatches, CanAddPotentialMatches)); }
        }

        public RelayCommand ViewHideSelectedPartsCommand
        {
            get { return _viewHideSelectedPartsCommand ?? (_viewHideSelectedPartsCommand = new RelayCommand(ViewHideSelectedParts, CanViewHideSelectedParts)); }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                // The async lambda means the command returns before the close work finishes, and
                // any later exception is not seen by the caller.
                return _closeCommand ?? (_closeCommand = new RelayCommand(async () => await CloseValidateSparesView(), CanClose));
            }
        }

        public RelayCommand<ValidateCatalogueResponseViewModel> ViewDocumentCommand
        {
            // Has no CanExecute. A null argument is ignored in ViewDocument.
            get { return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<ValidateCatalogueResponseViewModel>(ViewDocument)); }
        }
        #endregion

        #region Constructor
        public ValidateSparesViewModel()
            : base("Potential Matches from Catalogue", "Potential Matches from Catalogue", null)
        {
            // Gives the designer an empty bound list, because Refresh never runs at design time.
            if (IsInDesignMode)
            {
                PartList = new ValidateCatalogueResponseScrollCollection();
            }
        }
        #endregion

        #region Command Actions
        /// <summary>
        /// Starts the download without awaiting it. The task is dropped, so the caller returns at
        /// once, and only cancellation is caught inside.
        /// </summary>
        private void ViewDocument(ValidateCatalogueResponseViewModel selectedDoc)
        {
            if (selectedDoc != null)
            {
                Task DowonloadDocumnentTask = DowonloadDocumnent(selectedDoc);
            }
        }

        private async Task DowonloadDocumnent(ValidateCatalogueResponseViewModel selectedDoc)
        {
            // Rows without a CatalogueItemId have nothing to look up and are ignored.
            if (selectedDoc != null && !string.IsNullOrWhiteSpace(selectedDoc.CatalogueItemId))
            {
                DocumentDetail previousComponentImage = null;
                // Both service calls below share the view's current token, so cancelling it stops
                // whichever call is in flight.
                CancellationToken cancelToken = GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    // Looks up the documents attached to the catalogue item under the vessel
                    // catalogue items submodule. Only the first record returned is used.
                    List<DocumentDetail> documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest()
                    {
                        SourceId = selectedDoc.CatalogueItemId,
                        SsmId = EnumsHelper.GetKeyValue(SubModule.VesselCatalogueItems)
                    }, cancelToken);

                    if (documents != null && documents.Any())
                    {
                        previousComponentImage = documents.FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty lookup leaves this null, and no editor opens.
                if (previousComponentImage != null)
                {
                    CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest();
                    request.Identifier = previousComponentImage.EttId;
                    request.DocumentCategory = DocumentCategory.VesselCatalogueItems;
                    // Picks the file type whose key value equals the string Path.GetExtension
                    // returns, dot included; "pump.png" gives ".png". With no match,
                    // FirstOrDefault yields the enum's default value.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(previousComponentImage.CloudFileName)).FirstOrDefault();

                    AddIsBusy();
                    try
                    {
                        // Writes the backing field, and the change is raised once below. If this
                        // call is cancelled, the previous image stays and the editor still opens
                        // with it.
                        _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    RaisePropertyChanged(() => ComponentImageSource);
                    // Opens the image editor with the loaded image and the candidate's
                    // CatalogueItemName.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, "CategoryId", selectedDoc.CatalogueItemName, true);
                }
            }
        }

        private bool CanAddPotentialMatches()
        {
            // Enabled as soon as any visible row is selected. The stricter one-per-inventory-item
            // check is made in AddPotentialMatches.
            return PartList != null && PartList.Any(part => part.IsSelected);
        }

        private void AddPotentialMatches()
        {
            // Every inventory item needs a chosen candidate. Otherwise a warning is shown and
            // nothing is saved.
            if (IsAllPotencialMatchSelected())
            {
                if (_localPartList != null)
                {
                    // Strips from these six fields the trailing spaces that PartListLoaded
                    // appended, before the mapping is sent.
                    _localPartList.ToList().ForEach(x =>
                    {
                        x.VivName = x.VivName.Trim();
                        x.MakerReference = x.MakerReference.Trim();
                        x.MeasurementUnitId = x.MeasurementUnitId.Trim();
                        x.ComponentName = x.ComponentName.Trim();
                        x.DrawingPosition = x.DrawingPosition.Trim();
                        x.PlateSheetNumber = x.PlateSheetNumber.Trim();
                    });
                }

                // Not awaited. The mapping runs on its own and closes the view when it finishes.
                Task MapCatalogueItemAndInventoryTask = MapCatalogueItemAndInventory();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please map all the inventory items.");
            }
        }

        /// <summary>
        /// Walks the candidates grouped by inventory item and stops at the first group that has no
        /// selected row.
        /// </summary>
        private bool IsAllPotencialMatchSelected()
        {
            // Stays false for an empty list, because the loop never runs.
            bool isAllPotencialMatchSelected = false;

            List<IGrouping<string, ValidateCatalogueResponseViewModel>> partsGroupByInventoryId = _localPartList.GroupBy(x => x.VivId).ToList();

            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> inventory in partsGroupByInventoryId)
            {
                if (inventory.Any(x => x.IsSelected))
                {
                    isAllPotencialMatchSelected = true;
                }
                else
                {
                    isAllPotencialMatchSelected = false;
                    break;
                }
            }

            return isAllPotencialMatchSelected;
        }

        /// <summary>
        /// Picking a row clears the other candidates of the same VivId in the visible list, so at
        /// most one candidate per inventory item is selected there. Unselecting a row only
        /// refreshes the count and the commands.
        /// </summary>
        private void OnSelectVesselInventory(ValidateCatalogueResponseViewModel selectedItems)
        {
            if (selectedItems != null && selectedItems.IsSelected)
            {
                PartList.Where(x => x.VivId == selectedItems.VivId && x != selectedItems).ToList().ForEach(x => x.IsSelected = false);
            }

            // Counts from PartList, so while only selected rows are shown this equals the rows
            // visible.
            RefreshOrderLineSelected();

            RaiseCommandChanges();
        }

        private bool CanViewHideSelectedParts()
        {
            // Stays enabled while the filter is on, so the user can switch back even after
            // clearing every selection. Turning the filter on requires at least one selected row.
            return PartList != null && PartList.Any() && (ShowSelectedLinesParts || PartList.Any(x => x.IsSelected));
        }

        private void ViewHideSelectedParts()
        {
            ShowSelectedLinesParts = !ShowSelectedLinesParts;
            RaisePropertyChanged(() => ShowSelectedLinesParts);
            // Re-applies the filter, so the visible list follows the toggled flag.
            UpdatePartList();
            RaiseCommandChanges();
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Rebuilds PartList from _localPartList. Rows are optionally cut to the selected ones,
        /// ordered by CatalogueSequence from high to low, and within each sequence by
        /// PotentialMatchScore from high to low. Example: sequences 3, 1 and 3 with scores 0.5, 0.9
        /// and 0.8 give the two sequence-3 rows (0.8, then 0.5), followed by the sequence-1 row.
        /// </summary>
        private void UpdatePartList()
        {
            if (_localPartList != null && PartList != null)
            {
                List<IGrouping<int, ValidateCatalogueResponseViewModel>> groupByPartList = _localPartList
                    .Where(z => _showSelectedLinesParts ? z.IsSelected : true)
                    .OrderByDescending(x => x.CatalogueSequence)
                    .GroupBy(x => x.CatalogueSequence)
                    .ToList();

                List<ValidateCatalogueResponseViewModel> localPartList = new List<ValidateCatalogueResponseViewModel>();
                foreach (IGrouping<int, ValidateCatalogueResponseViewModel> partList in groupByPartList)
                {
                    List<ValidateCatalogueResponseViewModel> partItemList = new List<ValidateCatalogueResponseViewModel>();
                    foreach (ValidateCatalogueResponseViewModel innerPartList in partList)
                    {
                        partItemList.Add(innerPartList);
                    }
                    localPartList.AddRange(partItemList.OrderByDescending(x => x.PotentialMatchScore));
                }

                // Clear followed by AddRange replaces the contents in place, so the bound
                // collection object stays the same. Afterwards PartList holds the row objects of
                // _localPartList.
                PartList.Clear();
                PartList.AddRange(localPartList);
                // Counted over the full list, so selected rows count even when they are not
                // visible.
                LinesSelectedCount = _localPartList.Count(x => x.IsSelected);
                RaisePropertyChanged(() => PartListCount);
                RaisePropertyChanged(() => CatalogueItems);
                RaiseCommandChanges();

                // Called on every row after the rebuild, including rows filtered out of view.
                _localPartList.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        private void RefreshOrderLineSelected()
        {
            if (PartList != null && PartList.Any())
            {
                LinesSelectedCount = PartList.Count(x => x.IsSelected);
            }
            else
            {
                LinesSelectedCount = 0;
            }
        }

        /// <summary>
        /// Runs once after Refresh builds the lists, inside the busy marker that Refresh added, and
        /// removes that marker at the end. For six text fields it groups rows by the field's value,
        /// then by VivId, and appends n trailing spaces to every row of the n-th VivId group,
        /// restarting at 1 for each value. Rows of different inventory items with equal text
        /// therefore end up with unequal strings, while rows of the same item stay equal.
        /// </summary>
        private void PartListLoaded()
        {
            int counter = 1;
            // Example: VivName "Filter" shared by VivId A with two rows and VivId B with one row
            // gives "Filter " on A's rows and "Filter  " on B's row.
            List<IGrouping<string, ValidateCatalogueResponseViewModel>> sameNameList = _localPartList.GroupBy(x => x.VivName).ToList();
            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> nameList in sameNameList)
            {
                List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarIdList = nameList.GroupBy(x => x.VivId).ToList();
                foreach (IGrouping<string, ValidateCatalogueResponseViewModel> idList in similarIdList)
                {
                    foreach (ValidateCatalogueResponseViewModel value in idList)
                    {
                        // The body runs counter times, so it appends counter spaces. The other
                        // three assignments just repeat with the same values.
                        for (int i = 0; i < counter; i++)
                        {
                            value.VivName = new StringBuilder(value.VivName).Append(" ").ToString();
                            value.OnSelectVesselInventory = OnSelectVesselInventory;
                            // A row is preselected only when it is the sole row of its
                            // name-and-VivId group. CatalogueSequence is that group's row count,
                            // which UpdatePartList sorts on; in the example above, A's rows get 2
                            // and stay unselected, while B's row gets 1 and is selected.
                            value.IsSelected = idList.Count() == 1;
                            value.CatalogueSequence = idList.Count();
                        }
                    }
                    counter++;
                }
                // Each distinct name restarts the numbering, so padding only separates items that
                // share the same text.
                counter = 1;
            }

            counter = 1;
            // Applies the same padding to MakerReference. The passes below repeat it for
            // MeasurementUnitId, DrawingPosition, PlateSheetNumber and ComponentName, each grouped
            // independently of the others.
            List<IGrouping<string, ValidateCatalogueResponseViewModel>> localList = _localPartList.GroupBy(x => x.MakerReference).ToList();
            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> maker in localList)
            {
                List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarIdList = maker.GroupBy(x => x.VivId).ToList();
                foreach (IGrouping<string, ValidateCatalogueResponseViewModel> idList in similarIdList)
                {
                    foreach (ValidateCatalogueResponseViewModel value in idList)
                    {
                        for (int i = 0; i < counter; i++)
                        {
                            value.MakerReference = new StringBuilder(value.MakerReference).Append(" ").ToString();
                        }
                    }
                    counter++;
                }
                counter = 1;
            }

            counter = 1;
            List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarMeasurementList = _localPartList.GroupBy(x => x.MeasurementUnitId).ToList();
            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> measurement in similarMeasurementList)
            {
                List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarIdList = measurement.GroupBy(x => x.VivId).ToList();
                foreach (IGrouping<string, ValidateCatalogueResponseViewModel> idList in similarIdList)
                {
                    foreach (ValidateCatalogueResponseViewModel value in idList)
                    {
                        for (int i = 0; i < counter; i++)
                        {
                            value.MeasurementUnitId = new StringBuilder(value.MeasurementUnitId).Append(" ").ToString();
                        }
                    }
                    counter++;
                }
                counter = 1;
            }

            counter = 1;
            List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarPositionList = _localPartList.GroupBy(x => x.DrawingPosition).ToList();
            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> drawingPositionList in similarPositionList)
            {
                List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarIdList = drawingPositionList.GroupBy(x => x.VivId).ToList();
                foreach (IGrouping<string, ValidateCatalogueResponseViewModel> idList in similarIdList)
                {
                    foreach (ValidateCatalogueResponseViewModel value in idList)
                    {
                        for (int i = 0; i < counter; i++)
                        {
                            value.DrawingPosition = new StringBuilder(value.DrawingPosition).Append(" ").ToString();
                        }
                    }
                    counter++;
                }
                counter = 1;
            }

            counter = 1;
            List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarSheetList = _localPartList.GroupBy(x => x.PlateSheetNumber).ToList();
            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> sheetList in similarSheetList)
            {
                List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarIdList = sheetList.GroupBy(x => x.VivId).ToList();
                foreach (IGrouping<string, ValidateCatalogueResponseViewModel> idList in similarIdList)
                {
                    foreach (ValidateCatalogueResponseViewModel value in idList)
                    {
                        for (int i = 0; i < counter; i++)
                        {
                            value.PlateSheetNumber = new StringBuilder(value.PlateSheetNumber).Append(" ").ToString();
                        }
                    }
                    counter++;
                }
                counter = 1;
            }

            counter = 1;
            List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarComponentList = _localPartList.GroupBy(x => x.ComponentName).ToList();
            foreach (IGrouping<string, ValidateCatalogueResponseViewModel> componentList in similarComponentList)
            {
                List<IGrouping<string, ValidateCatalogueResponseViewModel>> similarIdList = componentList.GroupBy(x => x.VivId).ToList();
                foreach (IGrouping<string, ValidateCatalogueResponseViewModel> idList in similarIdList)
                {
                    foreach (ValidateCatalogueResponseViewModel value in idList)
                    {
                        for (int i = 0; i < counter; i++)
                        {
                            value.ComponentName = new StringBuilder(value.ComponentName).Append(" ").ToString();
                        }
                    }
                    counter++;
                }
                counter = 1;
            }

            // Builds the visible list from the padded rows, which also replaces the initial
            // PartList contents built in Refresh.
            UpdatePartList();
            RaiseCommandChanges();

            // Balances the AddIsBusy that Refresh calls just before this method.
            RemoveIsBusy();
        }

        private async Task MapCatalogueItemAndInventory()
        {
            UpdateResponse<List<ValidateCatalogueResponse>> result = null;

            List<ValidateCatalogueResponse> parts = new List<ValidateCatalogueResponse>();
            // Sends the entities of the selected visible rows. AddPotentialMatches has already
            // checked that every inventory item has one.
            parts.AddRange(PartList.Where(x => x.IsSelected)
                .Select(x => x.Entity)
                .ToList());

            // Replaces the current cancellation token before the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            if (parts != null && parts.Any())
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.MapCatalogueItemAndInventory(
                        new MapCatalogueItemAndInventoryRequest()
                        {
                            VesselId = _request.VesselId,
                            ComponentId = null,
                            Request = parts
                        }, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            // A cancelled call leaves result null and adds nothing. Each returned mapping becomes
            // an inventory request with the request's PtrId as its component.
            if (result != null)
            {
                _unMappedCatalogues.AddRange(result.Result
                .Select(y => new VesselInventoryRequest()
                {
                    VesselId = _request.VesselId,
                    ComponentId = _request.PtrId,
                    VesselInventoryId = y.VivId

                }));
            }

            // Order lines are built only when there are inventory requests and none of the three
            // mode flags is set.
            if (_unMappedCatalogues != null && _unMappedCatalogues.Any() && !_isFromSpare && !_isFromEditSpares && !_isEditSparesPopup)
            {
                await GetSparePartsWithDetails(_unMappedCatalogues);
            }
            else if (result != null && result.Result.Any() && (_isFromEditSpares || _isEditSparesPopup))
            {
                // The edit modes send back only the first mapped item, under SpareValidatedToken
                // when opened from edit spares and SparePartEditedToken from the popup, and then
                // close.
                Messenger.Default.Send(result.Result.FirstOrDefault(), _isFromEditSpares ? "SpareValidatedToken" : (_isEditSparesPopup ? "SparePartEditedToken" : null));
                VMService.DialogService.AlertOnUI(MessageType.Info, "Spare part validated successfully.");
                CloseAfterSave();
            }
            else
            {
                // Every other case, including a cancelled or empty mapping in an edit mode,
                // announces completion on the spares token with an empty string and closes.
                Messenger.Default.Send(string.Empty, Constant.SparesToken);
                VMService.DialogService.AlertOnUI(MessageType.Info, "Spare part(s) validated successfully.");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Loads full inventory details for the requests, stamps order line numbers and quantities
        /// from _orederLineNumbers, and sends wrappers on one of two message tokens before closing.
        /// When nothing comes back, no message is sent and the view stays open.
        /// </summary>
        private async Task GetSparePartsWithDetails(List<VesselInventoryRequest> request)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            List<VesselInventoryResponse> data = null;

            if (request != null)
            {
                try
                {
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            if (data != null && data.Any())
            {
                if (_orederLineNumbers != null)
                {
                    data.ForEach(x =>
                    {
                        // Rows without a matching lookup keep their own OrderLineNumber and
                        // QuantityRequired. Convert.ToInt32 turns a null string into 0 and throws
                        // on text that is not a number.
                        if (_orederLineNumbers.Any(y => y.Identifier == x.VesselInventoryId))
                        {
                            x.OrderLineNumber = Convert.ToInt32(_orederLineNumbers.FirstOrDefault(y => y.Identifier == x.VesselInventoryId).Description);
                            x.QuantityRequired = Convert.ToInt32(_orederLineNumbers.FirstOrDefault(y => y.Identifier == x.VesselInventoryId).LongDescription);
                        }
                    });
                }

                // The count in the message is the number of lookups passed in, not the number of
                // rows returned.
                VMService.DialogService.AlertOnUI(MessageType.Info, String.Format(_isConsumable ? "{0} Consumable(s) successfully added to the order lines." : "{0} Part(s) successfully added to the order lines.",
                    _orederLineNumbers != null && _orederLineNumbers.Any() ? _orederLineNumbers.Count() : 0));

                // Null rows are left out of the wrappers sent on either token.
                if (_isOrderLineViewClosing)
                {
                    Messenger.Default.Send(data.Where(y => y != null)
                        .Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, true)).ToList(), "Order Lines");
                }
                else
                {
                    Messenger.Default.Send(data.Where(y => y != null)
                        .Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, true)).ToList(), "AddToWorkingOrderLine");
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Closing adds every id in the request's VivIds as an inventory request, so those items
        /// still reach the order lines when no mode flag is set. With an edit-mode flag it just
        /// closes; when only IsFromSpare is set, or the list is empty, it first sends true on
        /// AddOrderlineFromValidateSpareView. Without a request or VivIds it only closes.
        /// </summary>
        private async Task CloseValidateSparesView()
        {
            if (_request != null && _request.VivIds != null)
            {
                _unMappedCatalogues.AddRange(_request.VivIds
                .Select(y => new VesselInventoryRequest()
                {
                    VesselId = _request.VesselId,
                    ComponentId = _request.PtrId,
                    VesselInventoryId = y
                }));

                if (_unMappedCatalogues != null && _unMappedCatalogues.Any() && !_isFromSpare && !_isFromEditSpares && !_isEditSparesPopup)
                {
                    await GetSparePartsWithDetails(_unMappedCatalogues);
                }
                else if (_isFromEditSpares || _isEditSparesPopup)
                {
                    CloseAfterSave();
                }
                else
                {
                    Messenger.Default.Send(true, "AddOrderlineFromValidateSpareView");
                    CloseAfterSave();
                }
            }
            else
            {
                CloseAfterSave();
            }
        }
        #endregion

        #region Overriden Methods
        protected override void Initialise()
        {
            // Creates the shared request list that the mapping and close paths append to. Cleanup
            // sets it back to null.
            _unMappedCatalogues = new List<VesselInventoryRequest>();
        }

        protected override void Refresh(object parameter)
        {
            // Every key is optional: a missing flag reads false and a missing list reads null. A
            // value present under a key must have the cast type, or the cast throws.
            if (parameter != null)
            {
                Dictionary<string, object> navigationparameter = parameter as Dictionary<string, object>;
                _request = navigationparameter.ContainsKey("PotentialMatchRequest") ? (ValidateCatalogueRequest)navigationparameter["PotentialMatchRequest"] : null;
                _isOrderLineViewClosing = navigationparameter.ContainsKey("IsOrderLineViewClosing") ? (bool)navigationparameter["IsOrderLineViewClosing"] : false;
                _isFromSpare = navigationparameter.ContainsKey("IsFromSpare") ? (bool)navigationparameter["IsFromSpare"] : false;
                _isConsumable = navigationparameter.ContainsKey("IsConsumable") ? (bool)navigationparameter["IsConsumable"] : false;
                _isFromEditSpares = navigationparameter.ContainsKey("IsFromEditSpares") ? (bool)navigationparameter["IsFromEditSpares"] : false;
                _isEditSparesPopup = navigationparameter.ContainsKey("IsEditSparesPopup") ? (bool)navigationparameter["IsEditSparesPopup"] : false;
                // This local hides the PartList property, hence the this.PartList below.
                List<ValidateCatalogueResponse> PartList = navigationparameter.ContainsKey("PartList") ? (List<ValidateCatalogueResponse>)navigationparameter["PartList"] : null;
                _orederLineNumbers = navigationparameter.ContainsKey("OrderLineNumbers") ? (List<Lookup>)navigationparameter["OrderLineNumbers"] : null;

                // Both collections are built from the same source list. PartListLoaded then,
                // through UpdatePartList, fills PartList with the row objects of _localPartList.
                _localPartList = new ValidateCatalogueResponseScrollCollection(NavigationContext, _request, PartList);
                this.PartList = new ValidateCatalogueResponseScrollCollection(NavigationContext, _request, PartList);

                // This AddIsBusy is matched by the RemoveIsBusy at the end of PartListLoaded, so
                // the two calls must stay paired. An empty list skips both.
                if (_localPartList != null && _localPartList.Any())
                {
                    AddIsBusy();
                    PartListLoaded();
                }
            }
        }

        /// <summary>
        /// Raise Command Changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Re-evaluates the two commands whose CanExecute depends on the current selection and
            // filter state.
            if (AddPotentialMatchesCommand != null)
            {
                AddPotentialMatchesCommand.RaiseCanExecuteChanged();
            }

            if (ViewHideSelectedPartsCommand != null)
            {
                ViewHideSelectedPartsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans both collections, empties the lists and drops the commands. Reading a command
        /// property afterwards creates a new command, because the getters build them lazily.
        /// Clearing _orederLineNumbers empties the same list object that came in through the
        /// navigation parameters.
        /// </summary>
        public override void Cleanup()
        {
            if (_localPartList != null)
            {
                _localPartList.Cleanup();
                _localPartList = null;
            }

            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            if (_unMappedCatalogues != null)
            {
                _unMappedCatalogues.Clear();
                _unMappedCatalogues = null;
            }

            if (_orederLineNumbers != null)
            {
                _orederLineNumbers.Clear();
                _orederLineNumbers = null;
            }

            if (_componentImageSource != null)
            {
                _componentImageSource = null;
            }

            _addPotentialMatchesCommand = null;
            _viewHideSelectedPartsCommand = null;
            _closeCommand = null;
            _viewDocumentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
