/*
 * Holds the editable grid of spare-part rows for a bulk import into one vessel's inventory and
 * turns those rows into inventory records to send to the vessel service. Rows are merged by part
 * name, maker reference, plate sheet and drawing position, and each distinct location becomes a
 * location entry on the merged record. Before saving, ValidateBulkImport sends the merged list to
 * the server in batches to find duplicates, then flags the matching rows and updates the duplicate
 * counters. Components picked in the hierarchy explorer come back through a Messenger registration
 * keyed on this instance's ID, and every saved spare carries them. ValidateBulkImport and Save
 * each rebuild the merged list from the current rows, and Cleanup removes the Messenger
 * registration made in the constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.IO;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares

{
    public class BulkImportSparesCollectionViewModel : BaseEditableCollection<BulkImportVesselInventoryViewModel>
    {
        /// <summary>
        /// Optional callback that RaiseCommandChanges invokes before the base refresh, so a hosting
        /// view can re-evaluate its own commands whenever the grid's commands change.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        /// <summary>
        /// Optional callback invoked on every range change of the collection, before the base
        /// handler runs.
        /// </summary>
        public Action OnChanged;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Working value for Create only; it is reset from Items.Count on each call, so it carries
        /// no state between calls.
        /// </summary>
        private int _counter;
        private string _defaultCondition;
        private string _componentId;
        /// <summary>
        /// Number of spares sent per server validation call. Zero or less means it has not been
        /// loaded or could not be parsed, and ValidateBulkImport then tries to load it again.
        /// </summary>
        private int _bulkImportValidationBatchSize;
        #region Public property
        /// <summary>
        /// Components to be linked to every spare at save. It stays null until the first components
        /// arrive from the hierarchy explorer.
        /// </summary>
        private SpecialisedObservableCollection<VesselInventoryEquipViewModel> _mappedComponents;
        public SpecialisedObservableCollection<VesselInventoryEquipViewModel> MappedComponents
        {
            get { return _mappedComponents; }
            set { Set(() => MappedComponents, ref _mappedComponents, value); }
        }

        /// <summary>
        /// ValidateBulkImport writes this field directly and then raises the change notification
        /// itself.
        /// </summary>
        bool _showDuplicateSpareValidationProgressBar;
        public bool ShowDuplicateSpareValidationProgressBar
        {
            get { return _showDuplicateSpareValidationProgressBar; }
            set { Set(() => ShowDuplicateSpareValidationProgressBar, ref _showDuplicateSpareValidationProgressBar, value); }
        }

        private double _progressBarValue;
        public double ProgressBarValue
        {
            get { return _progressBarValue; }
            set { Set(() => ProgressBarValue, ref _progressBarValue, value); }
        }

        int _duplicateSpareCountInImportedList;
        public int DuplicateSpareCountInImportedList
        {
            get { return _duplicateSpareCountInImportedList; }
            set { Set(() => DuplicateSpareCountInImportedList, ref _duplicateSpareCountInImportedList, value); }
        }

        /// <summary>
        /// Number of flagged rows that clash with spares already on the vessel rather than with
        /// other rows in this import.
        /// </summary>
        int _existingVesselDuplicateSpareCount;
        public int ExistingVesselDuplicateSpareCount
        {
            get { return _existingVesselDuplicateSpareCount; }
            set { Set(() => ExistingVesselDuplicateSpareCount, ref _existingVesselDuplicateSpareCount, value); }
        }

        /// <summary>
        /// Incremented once for each component newly added by AddComponents. Components skipped as
        /// already mapped are not counted, and nothing here decrements it.
        /// </summary>
        private int _additionalComponentsCount;
        public int AdditionalComponentsCount
        {
            get { return _additionalComponentsCount; }
            set { Set(() => AdditionalComponentsCount, ref _additionalComponentsCount, value); }
        }

        #endregion

        #region Public Command  
        private RelayCommand _addMultipleLocationsCommand;
        public RelayCommand AddMultipleLocationsCommand
        {
            get { return _addMultipleLocationsCommand ?? (_addMultipleLocationsCommand = new RelayCommand(NavigateAddMultipleLocations)); }
        }

        private RelayCommand _mapComponentCommand;
        public RelayCommand MapComponentCommand
        {
            get
            {
                return _mapComponentCommand ?? (_mapComponentCommand = new RelayCommand(NavigateMapComponent));
            }
        }
        private RelayCommand _navigateAdditionalComponentsCommand;
        public RelayCommand NavigateAdditionalComponentsCommand
        {
            get { return _navigateAdditionalComponentsCommand ?? (_navigateAdditionalComponentsCommand = new RelayCommand(NavigateAdditionalComponents)); }
        }
        #endregion

        /// <summary>
        /// The Messenger token built from ID plus the Additional selection description must match
        /// the one used in Cleanup and the one NavigateMapComponent hands to the explorer through
        /// base.ID, or selected components will not reach AddComponents.
        /// </summary>
        public BulkImportSparesCollectionViewModel(INavigationContext navigationContext, string vesselId, string vesselName, string componentId, bool fromBulkImport = true) : base(navigationContext)
        {
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.Additional), AddComponents);
            _vesselId = vesselId;
            _vesselName = vesselName;
            // Stored condition key for Normal. SetSave looks up the same key itself rather than
            // reading this field.
            _defaultCondition = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Normal);
            _componentId = componentId;
            // RefreshItems in this class returns an already completed task without loading rows,
            // so a refresh here does not fetch any spares.
            if (fromBulkImport)
            {
                Refresh();
            }
        }
        /// <summary>
        /// Design-time constructor. It adds four sample rows only when running inside a designer,
        /// and at runtime it leaves the collection empty.
        /// </summary>
        public BulkImportSparesCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            int estimatedCost = 50;
            if (IsInDesignMode)
            {
                int counter = 0;
                string defaultValue = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Normal);
                Add(new BulkImportVesselInventoryViewModel
                {
                    Index = (++counter),
                    MlaId = defaultValue,
                    VesselInventoryName = "Part 1",
                    MakerReferenceNumber = "Maker Ref 01",
                    PlateSheetNumber = "Plate Sheet 1",
                    DrawingPosition = "DRAW POS 1",
                    EstimatedCost = estimatedCost,
                    MinimumStock = 15,
                    OperationalMinimumStock = 8,
                    RecommendedROB = 10,
                    MinimumReorderLevel = 5,
                    LocationDescription = "BOX NO M 19",
                    RemainingOnBoard = 10
                });
                Add(new BulkImportVesselInventoryViewModel
                {
                    Index = (++counter),
                    MlaId = defaultValue,
                    VesselInventoryName = "Part 3",
                    MakerReferenceNumber = "Maker Ref 03",
                    PlateSheetNumber = "Plate Sheet 3",
                    DrawingPosition = "DRAW POS 3",
                    EstimatedCost = estimatedCost,
                    MinimumStock = 10,
                    OperationalMinimumStock = 5,
                    MinimumReorderLevel = 5,
                    LocationDescription = "BOX NO M 19",
                    RemainingOnBoard = 6

                });
                Add(new BulkImportVesselInventoryViewModel
                {
                    Index = (++counter),
                    MlaId = defaultValue,
                    VesselInventoryName = "Part 3",
                    MakerReferenceNumber = "Maker Ref 03",
                    PlateSheetNumber = "Plate Sheet 3",
                    DrawingPosition = "DRAW POS 3",
                    EstimatedCost = estimatedCost,
                    MinimumStock = 15,
                    OperationalMinimumStock = 12,
                    RecommendedROB = 10,
                    MinimumReorderLevel = 5,
                    LocationDescription = "BOX NO M 19",
                    RemainingOnBoard = 14
                });
                Add(new BulkImportVesselInventoryViewModel
                {
                    Index = (++counter),
                    MlaId = defaultValue,
                    VesselInventoryName = "Part 4",
                    MakerReferenceNumber = "Maker Ref 04",
                    PlateSheetNumber = "Plate Sheet 4",
                    DrawingPosition = "DRAW POS 4",
                    EstimatedCost = estimatedCost,
                    MinimumStock = 4,
                    OperationalMinimumStock = 3,
                    MinimumReorderLevel = 5,
                    LocationDescription = "BOX NO M 19",
                    RemainingOnBoard = 23

                });

            }
        }
        /// <summary>
        /// The context menu has a single Remove entry bound to DeleteCommand, so its enabled state
        /// follows CanDelete.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem {Label = "Remove",     Command = DeleteCommand,        Icon = new ResourceIcon("RemoveGeometry") }
            };
        }
        /// <summary>
        /// Editing a row changes nothing structural, but commands such as save in a hosting view
        /// may depend on row contents, so command states are refreshed.
        /// </summary>
        protected override void UpdateItem(BulkImportVesselInventoryViewModel item)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// The new row's Index is one past the current row count. For example, with three rows
        /// _counter becomes 3 and the new row gets Index 4. Indexes are not renumbered after
        /// deletions, so values can repeat.
        /// </summary>
        public override object Create()
        {
            _counter = 0;
            if (Items != null && Items.Any())
            {
                _counter = Items.Count;
            }
            // Each new row defaults to the current vessel and to a criticality lookup described as
            // "No".
            BulkImportVesselInventoryViewModel model = new BulkImportVesselInventoryViewModel(base.NavigationContext, true)
            {
                VesId = _vesselId,
                Index = (++_counter),
                SelectedCriticality = new Lookup { Description = "No", Identifier = "2" }
            };
            RaiseCommandChanges();
            return model;
        }
        /// <summary>
        /// The row must pass its own validation, and no two rows may share both part name and maker
        /// reference. That comparison is exact and case-sensitive, and it ignores plate sheet and
        /// drawing position.
        /// </summary>
        protected override bool ValidateItem(BulkImportVesselInventoryViewModel item, IDictionary<string, object> oldValues)
        {
            bool valid = true;
            valid = valid && item is object && item.Validate();
            // More than one match for the pair fails the item, shows an error dialog and returns
            // at once.
            int count = Items.Count(x => x.VesselInventoryName == item.VesselInventoryName && x.MakerReferenceNumber == item.MakerReferenceNumber);
            if (count > 1)
            {
                valid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Spare with same maker ref no and same part name already entered.");
                return false;
            }
            return valid;
        }
        /// <summary>
        /// Deletion is only allowed when idle, not editing, and at least one row is selected.
        /// </summary>
        protected override bool CanDelete()
        {
            return !IsBusy && !IsInEditMode && SelectedItems is object && SelectedItems.Any();
        }
        /// <summary>
        /// Returns an already completed task with a null result, so refreshing never replaces the
        /// rows held in memory.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<VesselInventoryViewModel>(null);
        }
        protected override void ExecuteDelete()
        {
            if (SelectedItems is object && SelectedItems.Any())
            {
                RemoveRange(SelectedItems);
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// The external callback runs before the base implementation, so a host sees the change in
        /// the same pass.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            this.RaiseExternalCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<BulkImportVesselInventoryViewModel> items)
        {
            this.OnChanged?.Invoke();
            base.OnCollectionRangeChanged(action, items);
        }
        /// <summary>
        /// Opens the add-multiple-locations screen for this vessel, passing null as the third
        /// argument.
        /// </summary>
        private void NavigateAddMultipleLocations()
        {
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddMultipleLocations(base.NavigationContext, _vesselId, null);
        }

        /// <summary>
        /// Builds one inventory record per distinct combination of part name, maker reference,
        /// plate sheet and drawing position, comparing values exactly. Rows with a blank part name
        /// are skipped. The first row of a group supplies the record's data and quantity. Later
        /// rows in the group only add their location, and only if that trimmed location name is not
        /// already on the record. For example, rows A/M1 at "BOX 1" with quantity 2 and A/M1 at
        /// "BOX 2" with quantity 3 give one record with RemainingOnBoard 2 and two locations of 2
        /// and 3.
        /// </summary>
        private List<VesselInventoryViewModel> SetSave()
        {
            VesselInventoryViewModel vesselInventory = null;
            List<VesselInventoryViewModel> bulkSpares = new List<VesselInventoryViewModel>();
            foreach (var item in Items)
            {
                if (!string.IsNullOrWhiteSpace(item.VesselInventoryName))
                {
                    // Matches against records already built in this pass, so the first matching
                    // row always wins.
                    var spareWithSameName = bulkSpares.Where(x => x.VesselInventoryName == item.VesselInventoryName && x.MakerReferenceNumber == item.MakerReferenceNumber && x.PlateSheetNumber == item.PlateSheetNumber && x.DrawingPosition == item.DrawingPosition);
                    if (spareWithSameName != null && spareWithSameName.Any())
                    {
                        vesselInventory = spareWithSameName.FirstOrDefault();
                        if (!String.IsNullOrWhiteSpace(item.LocationDescription))
                        {
                            // A repeated row adds a location only when its location name is not
                            // blank and not already present. A repeat at the same location is
                            // dropped, and its quantity is not added.
                            if (vesselInventory.Entity.VesselInventoryLocationDetails != null && !vesselInventory.Entity.VesselInventoryLocationDetails.Any(x => item.LocationDescription.Trim().Equals(x.LocationName)))
                            {
                                // Every merged location is stored with the Normal condition key,
                                // whatever condition the row carries.
                                vesselInventory.Entity.VesselInventoryLocationDetails.Add(new VesselInventoryLocation
                                {
                                    LocationName = !string.IsNullOrWhiteSpace(item.LocationDescription) ? item.LocationDescription.Trim() : item.LocationDescription,
                                    MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Normal),
                                    PltId = item.PltId,
                                    Quantity = item.Quantity
                                });
                            }
                        }
                    }
                    else
                    {
                        // The new record wraps the row's entity, so field values come from that
                        // row.
                        vesselInventory = new VesselInventoryViewModel(item.Entity, base.NavigationContext);
                        vesselInventory.VesId = _vesselId;
                        // Critical flags are derived only from whether the minimum-stock values
                        // are present, not from their size.
                        vesselInventory.IsTechnicalCritical = item.TechnicalMinimumStock.HasValue;
                        vesselInventory.IsOperationalCritical = item.OperationalMinimumStock.HasValue;
                        vesselInventory.RemainingOnBoard = item.Quantity;

                        if (item.MlaId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Normal))
                        {
                            vesselInventory.RemainingOnBoard = item.Quantity;
                        }

                        // The location list is replaced with a fresh one, so locations come only
                        // from the import rows.
                        vesselInventory.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                        if (!string.IsNullOrWhiteSpace(item.LocationDescription))
                        {
                            if (vesselInventory.Entity != null && vesselInventory.Entity.VesselInventoryLocationDetails != null && !vesselInventory.Entity.VesselInventoryLocationDetails.Any(x => item.LocationDescription.Trim().Equals(x.LocationName)))
                            {
                                vesselInventory.Entity.VesselInventoryLocationDetails.Add(new VesselInventoryLocation
                                {
                                    LocationName = !string.IsNullOrWhiteSpace(item.LocationDescription) ? item.LocationDescription.Trim() : item.LocationDescription,
                                    MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Normal),
                                    PltId = item.PltId,
                                    Quantity = item.Quantity
                                });
                            }
                        }
                        // Every record gets the same list of mapped component entities. When
                        // nothing is mapped, MappedComponents on the entity is left as it was.
                        if (MappedComponents != null && MappedComponents.Any())
                        {
                            vesselInventory.Entity.MappedComponents = new List<VesselInventoryEquip>();
                            MappedComponents.ForEach(component =>
                            {
                                vesselInventory.Entity.MappedComponents.Add(component.Entity);
                            });

                        }
                        // The part name is trimmed without a null check, which relies on the
                        // blank-name skip above. The optional fields are trimmed only when they
                        // have content.
                        vesselInventory.VesselInventoryName = vesselInventory.VesselInventoryName.Trim();
                        if (!string.IsNullOrWhiteSpace(vesselInventory.MakerReferenceNumber))
                        {
                            vesselInventory.MakerReferenceNumber = vesselInventory.MakerReferenceNumber.Trim();
                        }
                        if (!string.IsNullOrWhiteSpace(vesselInventory.PlateSheetNumber))
                        {
                            vesselInventory.PlateSheetNumber = vesselInventory.PlateSheetNumber.Trim();
                        }
                        if (!string.IsNullOrWhiteSpace(vesselInventory.DrawingPosition))
                        {
                            vesselInventory.DrawingPosition = vesselInventory.DrawingPosition.Trim();
                        }
                        bulkSpares.Add(vesselInventory);
                    }
                }
            }

            return bulkSpares;
        }

        /// <summary>
        /// Marks the view busy, cancels any earlier operation, and sends the merged entities in one
        /// call. It returns the service's response string, or null if the call was cancelled. Busy
        /// state is released even when an exception other than cancellation escapes.
        /// </summary>
        public async Task<string> Save()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();

            CancellationToken cancelToken = base.CreateCurrentCancelationToken();

            List<VesselInventoryViewModel> bulkSpares = SetSave();
            string response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.ImportSpareParts(bulkSpares.Select(x => x.Entity).ToList(), cancelToken);
            }

            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Returns true with no server call when there is nothing to validate. Otherwise it checks
        /// the merged list against the server in batches, flags rows that come back as duplicates,
        /// and returns false after showing an error if any were found. When no batch size can be
        /// obtained, no server check runs and the result is true.
        /// </summary>
        public async Task<bool> ValidateBulkImport()
        {
            List<VesselInventoryViewModel> bulkSpares = SetSave();
            if (bulkSpares == null || bulkSpares.Count == 0 || Items == null || Items.Count == 0)
            {
                return true;
            }

            // Clears flags from any earlier run, so only duplicates found in this run stay
            // highlighted.
            Items.ForEach(x => x.ShowDuplicateAlert = false); // resetting the flag if duplicate spare name alert is opened earlier
            ProgressBarValue = 0;

            bool isValid = true;
            List<ValidateSpareBulkImportResponse> duplicateSpares = null;
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            try
            {
                // The batch size is loaded once and reused. It is fetched again only while it is
                // still zero or less, for example after a cancelled or unparsable lookup.
                if (_bulkImportValidationBatchSize <= 0)
                {
                    await GetBulkImportValidationBatchSize(cancelToken);
                }

                if (_bulkImportValidationBatchSize > 0)
                {
                    _showDuplicateSpareValidationProgressBar = true;
                    RaisePropertyChanged(() => ShowDuplicateSpareValidationProgressBar);
                    int counter = 1;
                    int fromIndex = 0;
                    int toIndex = 0;
                    int _numberOfBatches = 0;
                    // Integer ceiling division. For example, 250 spares with a batch size of 100
                    // give (250 + 99) / 100 = 3 batches.
                    _numberOfBatches = (bulkSpares.Count + (_bulkImportValidationBatchSize - 1)) / _bulkImportValidationBatchSize;
                    // Cancellation stops the loop between batches. Duplicates already collected
                    // are still applied to the rows afterwards.
                    while (counter <= _numberOfBatches && !cancelToken.IsCancellationRequested)
                    {
                        // Batch bounds are 1-based positions in the merged list. With a size of
                        // 100 they are 1–100, 101–200 and 201–300, and the last batch simply holds
                        // fewer items.
                        fromIndex = toIndex + 1;
                        toIndex = _bulkImportValidationBatchSize * (counter);
                        // Positions are found with IndexOf on the merged list. Each merged entry
                        // is its own record, so each lands in exactly one batch.
                        var sparesToBeValidated = bulkSpares.Where(y => ((bulkSpares.IndexOf(y) + 1) >= fromIndex) && ((bulkSpares.IndexOf(y) + 1) <= toIndex));

                        if (sparesToBeValidated != null && sparesToBeValidated.Any())
                        {
                            // Only part name and maker reference are sent per spare, together with
                            // the vessel and component ids.
                            ValidateSpareBulkImportRequest request = new ValidateSpareBulkImportRequest()
                            {
                                VesselId = _vesselId,
                                PtrId = _componentId,
                                PartList = sparesToBeValidated.Select(x => new ValidateSpareBulkImportResponse()
                                {
                                    PartName = x.VesselInventoryName,
                                    MakerRefNo = x.MakerReferenceNumber
                                }).ToList()
                            };

                            var response = await this.VMService.DataService.SSMarinePMSInventoryAPI.ValidateSpareBulkImport(request, cancelToken);

                            if (response != null && response.Any())
                            {
                                if (duplicateSpares == null)
                                    duplicateSpares = new List<ValidateSpareBulkImportResponse>();

                                duplicateSpares.AddRange(response);
                            }

                            response = null;
                        }
                        // Progress is the share of batches completed, truncated to a whole
                        // percent. With three batches it goes 33, 66, then 100.
                        ProgressBarValue = (int)((counter / (double)_numberOfBatches) * 100);
                        counter++;
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }

            // Server results are matched back to the grid rows case-insensitively on part name and
            // maker reference. Every row with that pair is flagged, including rows that were
            // merged away in SetSave.
            if (duplicateSpares != null && duplicateSpares.Any())
            {
                isValid = false;
                duplicateSpares.ForEach(x =>
                {
                    Items.Where(i => string.Equals(i.VesselInventoryName?.ToLower(), x.PartName?.ToLower()) && string.Equals(i.MakerReferenceNumber?.ToLower(), x.MakerRefNo?.ToLower()))
                    .ToList().ForEach(spare =>
                    {
                        spare.ShowDuplicateAlert = true;
                    });
                });
                VMService.DialogService.AlertOnUI(MessageType.Error, "The list contain duplicate spare item highlighted in amber.");
            }
            // The counters are recalculated even when nothing was flagged, so earlier counts are
            // cleared. The progress bar is hidden only after the busy state has been released.
            UpdateDuplicateSpareCount();
            _showDuplicateSpareValidationProgressBar = false;
            RaisePropertyChanged(() => ShowDuplicateSpareValidationProgressBar);
            return isValid;
        }

        /// <summary>
        /// Resets the batch size to zero, then reads the vessel-specific attribute for spare bulk
        /// import validation batch size. The vessel value is preferred when it is not null, and the
        /// global value is used otherwise. If the call is cancelled, the attribute is missing or
        /// the text does not parse, the size stays zero, because TryParse writes zero on failure.
        /// </summary>
        private async Task GetBulkImportValidationBatchSize(CancellationToken token)
        {
            _bulkImportValidationBatchSize = 0;
            List<VesselAttributeSpecificValue> attributes = null;
            var vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string> { EnumsHelper.GetKeyValue(VesSpecificAttributeType.SpareBulkImportValidationBatchSize) }
            };
            try
            {
                attributes = await this.VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (attributes != null)
            {
                var spareBulkImportValidationBatchSizeAttribute = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.SpareBulkImportValidationBatchSize));

                if (spareBulkImportValidationBatchSizeAttribute != null)
                {
                    Int32.TryParse(spareBulkImportValidationBatchSizeAttribute.VesselSpecificValue ?? spareBulkImportValidationBatchSizeAttribute.GlobalValue, out _bulkImportValidationBatchSize);
                }
            }
        }

        /// <summary>
        /// Messenger handler for the explorer's selection. Anything other than a list of mapping
        /// details is ignored. Components are added by PtrId with no duplicates, and existing
        /// entries are never removed here.
        /// </summary>
        private void AddComponents(object selectedItem)
        {
            if (selectedItem is List<HierarchyExplorerMappingDetailViewModel>)
            {
                var selectedComponents = selectedItem as List<HierarchyExplorerMappingDetailViewModel>;
                if (selectedComponents != null && selectedComponents.Any())
                {
                    if (MappedComponents == null)
                    {
                        // The collection is created lazily, so it stays null until the first real
                        // selection arrives.
                        MappedComponents = new SpecialisedObservableCollection<VesselInventoryEquipViewModel>(base.NavigationContext);
                    }
                    foreach (var component in selectedComponents)
                    {
                        if (!MappedComponents.Any(x => string.Equals(x.PtrId, component.PtrId)))
                        {
                            VesselInventoryEquipViewModel componentModel = new VesselInventoryEquipViewModel(base.NavigationContext)
                            {
                                ComponentName = component.ComponentName,
                                ComponentPosition = component.Position,
                                PtrId = component.PtrId,
                                SystemAreaName = component.SystemArea,
                                ComponentMaker = component.Maker,
                                IsSelected = false
                            };
                            MappedComponents.Add(componentModel);
                            AdditionalComponentsCount++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the hierarchy explorer with the current component disabled and the already mapped
        /// components preselected. The selection returns through the Messenger token registered in
        /// the constructor, because base.ID and the Additional selection are passed here.
        /// </summary>
        private void NavigateMapComponent()
        {
            var exploreParam = new HierarchyExplorerParameter(_vesselId, _vesselName, base.ID, HierarchySelection.Additional)
            {
                IsDisableComponent = true,
                SelectedComponents = GetSelectedComponents(),
                ComponentId = _componentId,
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.BulkImportSummary)
            };
            this.VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(base.NavigationContext, exploreParam);
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no mapped components that are not
        /// deleted.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            List<HierarchyExplorerMappingDetailViewModel> selectedComponents = null;
            if (MappedComponents != null && MappedComponents.Any(item => !item.Deleted))
            {
                selectedComponents = new List<HierarchyExplorerMappingDetailViewModel>();
                MappedComponents.Where(item => !item.Deleted).ForEach(component =>
                        selectedComponents.Add(new HierarchyExplorerMappingDetailViewModel(new EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail()
                        {
                            PtrId = component.PtrId,
                            SystemArea = component.SystemAreaName,
                            ComponentName = component.ComponentName,
                            Maker = component.ComponentMaker
                        }, base.NavigationContext)));
            }
            return selectedComponents;
        }

        /// <summary>
        /// Splits the flagged rows into those duplicated within the imported list and those
        /// clashing with existing vessel spares. Rows without ShowDuplicateAlert are not counted in
        /// either total.
        /// </summary>
        public void UpdateDuplicateSpareCount()
        {
            DuplicateSpareCountInImportedList = Items.Count(x => x.ShowDuplicateAlert && x.DuplicateInImportedList);
            ExistingVesselDuplicateSpareCount = Items.Count(x => x.ShowDuplicateAlert && !x.DuplicateInImportedList);
        }

        /// <summary>
        /// Opens the bulk import summary in edit mode and passes this instance as the shared
        /// object, so the summary works on the same rows and mapped components.
        /// </summary>
        private void NavigateAdditionalComponents()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateBulkImportSummaryView(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
            {
                IsInEditMode = true,
                ComponentId = _componentId,
                SharedObject = this
            });
        }
        /// <summary>
        /// Unregisters with the same token used in the constructor, so the explorer's messages no
        /// longer reach a disposed instance. It then releases the callbacks, cleans up and clears
        /// the mapped components, and drops the lazily created commands, so their getters would
        /// create new ones if they were used again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.Additional), AddComponents);
            if (RaiseExternalCommandChanges != null)
                RaiseExternalCommandChanges = null;
            if (MappedComponents != null)
            {
                if (MappedComponents.Any())
                    MappedComponents.ForEach(x => x.Cleanup());
                MappedComponents.Clear();
                MappedComponents = null;
            }
            if (_addMultipleLocationsCommand != null)
                _addMultipleLocationsCommand = null;
            if (OnChanged != null)
                OnChanged = null;
            _mapComponentCommand = null;
            _navigateAdditionalComponentsCommand = null;
            base.Cleanup();
        }
    }
}
