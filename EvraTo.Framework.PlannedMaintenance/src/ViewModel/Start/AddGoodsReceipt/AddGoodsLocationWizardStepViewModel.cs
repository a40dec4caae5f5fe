/*
 * Lets the user allocate inventory locations to the goods-receipt lines of a wizard and writes
 * those allocations back into the shared receipt data. When the step is selected, GetLocationList
 * loads stored vessel locations for newly selected parts and builds or refreshes one wrapper row
 * per part in _localParts. Parts, the list the view binds to, is rebuilt from those rows as either
 * the lines still awaiting allocation or every line, depending on IsAllocatedSparePart. Messenger
 * messages for a default location or a single line's allocation are handled by AddDefaultLocation
 * and AllocateLocation, which update the rows, rebuild Parts and recount. CanGoNext holds the
 * wizard until no visible line has a pending quantity, GoNext copies locations, statuses, serial
 * identifiers and inventory attributes into SharedData, and Cleanup unregisters the messages and
 * row handlers.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    /// <summary>
    /// This view model implements the Steps Wizard for Adding Goods Receipt
    /// </summary>
    public class AddGoodsLocationWizardStepViewModel : WizardStepViewModel<GoodReceiptViewModelWrapper>
    {

        #region Fields

        /// <summary>
        /// Every row this step has built, one per selected part and keyed by VivId. Parts is only a
        /// filtered, ordered view of it, and each handler edits these rows and then rebuilds Parts
        /// from them. Only the main constructor creates it, and Cleanup sets it to null, which
        /// makes the message handlers do nothing.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _localParts;
        /// <summary>
        /// Backs Parts. GetLocationList creates it on its first run, and every later rebuild clears
        /// and refills this same instance instead of replacing it.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _parts;
        /// <summary>
        /// True means Parts lists every row. False means it lists only rows still partially
        /// received whose received quantity differs from the damaged quantity.
        /// </summary>
        private bool _isAllocatedSparePart;
        /// <summary>
        /// Number of rows whose IsPartiallyReceived is true; recomputed after each load or
        /// allocation.
        /// </summary>
        private int _unallocatedCount;
        /// <summary>
        /// Number of rows whose IsPartiallyReceived is false. Together with the unallocated count
        /// it always adds up to the number of rows in _localParts.
        /// </summary>
        private int _allocatedCount;
        private RelayCommand _addNewLocationCommand;
        private RelayCommand _setDefaultLocationCommand;
        private RelayCommand<GoodReceiptDetailResponseViewModelWrapper> _showLocationDetailsCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the parts associated with the Goods Receipt
        /// </summary>
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> Parts
        {
            get
            {
                return _parts;
            }
            set
            {
                Set(() => Parts, ref _parts, value);
            }
        }

        public bool IsAllocatedSparePart
        {
            get
            {
                return _isAllocatedSparePart;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value leaves Parts as it is. Callers that want a rebuild either change the flag
                // or refill Parts themselves.
                if (Set(() => IsAllocatedSparePart, ref _isAllocatedSparePart, value))
                {
                    // Skipped while there are no rows or Parts has not been created yet, so
                    // setting the flag during the first load changes nothing here.
                    if (_localParts != null && _localParts.Any() && Parts != null)
                    {
                        Parts.Clear();

                        if (IsAllocatedSparePart)
                        { 
                            // Show-all mode lists every row in order-line order.
                            Parts.AddRange(_localParts.OrderBy(x => x.OrderLineNumber));
                        }
                        else
                        {
                            // Pending mode leaves out rows where received equals damaged, because
                            // nothing is left to place. Example: a row with ReceivedQty 5 and
                            // DamagedQuantity 2 that is still partially received is listed; one
                            // with 4 and 4 is not.
                            Parts.AddRange(_localParts.Where(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity).OrderBy(x => x.OrderLineNumber));
                        }

                        // The visible rows changed, so the set-default command and the wizard's
                        // navigation commands are re-evaluated.
                        RaiseCommandChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the unallocated count
        /// </summary>
        public int UnallocatedCount
        {
            get
            {
                return _unallocatedCount;
            }
            set
            {
                Set(() => UnallocatedCount, ref _unallocatedCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the allocated count
        /// </summary>
        public int AllocatedCount
        {
            get
            {
                return _allocatedCount;
            }
            set
            {
                Set(() => AllocatedCount, ref _allocatedCount, value);
            }
        }

        
        /// <summary>
        /// True only when SharedData and its PartList exist and no part is selected, enabled for
        /// goods receipt and of a unit other than "serv". A null SharedData or PartList gives
        /// false. OnSelected uses it to skip loading locations.
        /// </summary>
        public bool IsPartNotApplicableForAllocation
        {
            get
            {
                return SharedData != null 
                        && SharedData.PartList != null 
                        && !SharedData.PartList.Any(x => x.IsSelect && x.Unit != "serv" && x.IsGoodsReceiptEnable);
            }
        }

        /// <summary> 
        /// Sets and gets Add new inventory location command.
        /// </summary>
        public RelayCommand AddNewLocationCommand
        {
            get
            {
                // Created on first access and reused after that. Cleanup nulls the field, so a
                // later access would build a new command.
                return _addNewLocationCommand
                    ?? (_addNewLocationCommand = new RelayCommand(NavigateAddNewLocation));
            }
        }

        /// <summary> 
        /// Sets and gets set default location command.
        /// </summary>
        public RelayCommand SetDefaultLocationCommand
        {
            get
            {
                // Enabled through CanNavigateSetDefaultLocation, which RaiseCommandChanged
                // re-evaluates after every change to the rows.
                return _setDefaultLocationCommand
                    ?? (_setDefaultLocationCommand = new RelayCommand(NavigateSetDefaultLocation, CanNavigateSetDefaultLocation));
            }
        }

        /// <summary> 
        /// Sets and gets show location details command.
        /// </summary>
        public RelayCommand<GoodReceiptDetailResponseViewModelWrapper> ShowLocationDetailsCommand
        {
            get
            {
                // The command parameter is the row that was tapped. ShowLocationDetails ignores a
                // null parameter.
                return _showLocationDetailsCommand
                    ?? (_showLocationDetailsCommand = new RelayCommand<GoodReceiptDetailResponseViewModelWrapper>(ShowLocationDetails));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor, initializes the light <see cref="AddGoodsLocationWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context"><see cref="INavigationContext"/> with information how to navigate the app and what the source was.</param>
        public AddGoodsLocationWizardStepViewModel(
                                           INavigationContext context, Action raiseCommandChangesAction, GoodReceiptViewModelWrapper sharedObject, int index)
                                    : base(context, "Allocate Location", raiseCommandChangesAction, sharedObject, index)
        {
            // Messages of this type sent with the DefaultLocation token go to AddDefaultLocation.
            // The registration lasts until Cleanup removes it with the same token.
            Messenger.Default.Register<BaseScrollItem<Lookup>>(this, Constant.DefaultLocation, AddDefaultLocation);

            // Messages carrying a single line's allocation, sent with the AllocateLocation token,
            // go to AllocateLocation.
            Messenger.Default.Register<GoodReceiptDetailResponseViewModelWrapper>(this, Constant.AllocateLocation, AllocateLocation);

            // Created before any message can arrive, because both handlers and GetLocationList
            // read it without creating it.
            _localParts = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
        }

        /// <summary>
        /// Design Constructor, initializes the light <see cref="AddGoodsLocationWizardStepViewModel"/> class.
        /// </summary>
        public AddGoodsLocationWizardStepViewModel()
                            : base(Common.Services.Default.NavigationContext.DesignContext(), "Allocate Location", null, null, 2)
        {
            // The design constructor has no shared object and never creates _localParts. It only
            // fills dummy rows for the designer.
            if (IsInDesignMode)
            {
                LoadDummyData();
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// This method is used to Allocate Location for added part
        /// </summary>
        /// <param name="locationDetails">
        /// Contains location details
        /// </param>
        private void AllocateLocation(GoodReceiptDetailResponseViewModelWrapper locationDetails)
        {
            // A null message, or a message that arrives after Cleanup (when _localParts is null),
            // is ignored, and no alert is shown.
            if (locationDetails != null && _localParts != null)
            {
                // The success alert is shown before any row is updated.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Location assigned successfully.");

                // Update Locations
                if (_localParts.Any(x => x.VivId == locationDetails.VivId))
                {
                    // Clear Previous Locations
                    _localParts.Where(x => x.VivId == locationDetails.VivId).FirstOrDefault().LocationList.Clear();

                    // Assign New Locations
                    _localParts.Where(x => x.VivId == locationDetails.VivId).FirstOrDefault().LocationList.AddRange(locationDetails.LocationList);
                    // The first row with the message's VivId gets its location list cleared,
                    // refilled from the message's locations, and takes the message's
                    // PendingAllocation. If no row has that VivId, no row changes, but Parts and
                    // the counts below are still rebuilt.
                    _localParts.Where(x => x.VivId == locationDetails.VivId).FirstOrDefault().PendingAllocation = locationDetails.PendingAllocation;


                }


                // Update Parts
                if (Parts != null)
                {
                    // Parts is rebuilt from scratch instead of being patched, so the order-line
                    // ordering and the current filter always hold.
                    Parts.Clear();

                    if (!IsAllocatedSparePart)
                    {
                        //check isallocated
                        if (_localParts.Any(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity))
                        {
                            // Some lines are still pending, so pending mode keeps listing only
                            // those lines.
                            Parts.AddRange(_localParts.Where(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity).OrderBy(x => x.OrderLineNumber));
                        }
                        else
                        {
                            // No line is pending any more. The flag was false on this branch, so
                            // this assignment changes it, and its setter fills Parts with every
                            // row.
                            IsAllocatedSparePart = true;
                        }


                    }
                    else
                    {
                        if (_localParts != null && _localParts.Any())
                        {
                            // Show-all mode lists every row again after the edit.
                            Parts.AddRange(_localParts.OrderBy(x => x.OrderLineNumber));
                        }
                    }
                }

                // The two counts split the rows on IsPartiallyReceived. Example: four rows with
                // one still partially received give 3 allocated and 1 unallocated.
                AllocatedCount = _localParts.Where(x => !x.IsPartiallyReceived).ToList().Count;
                UnallocatedCount = _localParts.Where(x => x.IsPartiallyReceived).ToList().Count;

                // After the counts, the commands are re-evaluated, which lets CanGoNext see the
                // new pending values.
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// This method is used to allocate location for sepcific part
        /// </summary>
        /// <param name="selectedPart">
        /// This parameter contains the selected part
        /// </param>
        private void ShowLocationDetails(GoodReceiptDetailResponseViewModelWrapper selectedPart)
        {
            // A null selection does nothing.
            if (selectedPart != null)
            {
                // Builds a new wrapper for the details view from a new GoodReceiptDetailResponse
                // and new InventoryLocation objects, copying condition-based stock item by item.
                // The row's own location objects are not passed on. The location collection is
                // given received minus used and the damaged quantity. Example: received 10, used
                // 3, damaged 2 gives 7 and 2.
                GoodReceiptDetailResponseViewModelWrapper part = new GoodReceiptDetailResponseViewModelWrapper(new GoodReceiptDetailResponse
                {
                    QuantityOrdered = selectedPart.QuantityOrdered,
                    ReceivedDate = selectedPart.ReceivedDate,
                    ReceivedPort = selectedPart.ReceivedPort,
                    ReceivedQty = selectedPart.ReceivedQty,
                    Unit = selectedPart.Unit,
                    VivId = selectedPart.VivId,
                    Status = selectedPart.Status,
                    DamagedQuantity = selectedPart.DamagedQuantity,
                    PartName = selectedPart.PartName,
                    PartsUsedQuantity = selectedPart.PartsUsedQuantity

                }, new SpareLocationEditableCollection(this.NavigationContext, selectedPart.LocationList != null && selectedPart.LocationList.Any() ? selectedPart.LocationList.Select(y => new InventoryLocationViewModel(new InventoryLocation
                {
                    ConditionBasedStock = y.Entity != null && y.Entity.ConditionBasedStock != null ? y.Entity.ConditionBasedStock.Select(x => new EvraTo.Contracts.Custom.PlannedMaintenance.ConditionBasedStock() { ConditionId = x.ConditionId, Quantity = x.Quantity }).ToList() : null,
                    LocationName = y.LocationName,
                    PltId = y.PltId,
                    Quantity = y.Quantity,
                    VivId = y.VivId
                }, this.NavigationContext, SharedData.VesselId, selectedPart.ReceivedQty.GetValueOrDefault(), false)
                {
                    // Each copied location starts with ReceivedQuantity equal to its Quantity.
                    // TotalReceivedQuantity is its received plus reconditioned quantity, with null
                    // counted as 0. Example: received 3 and reconditioned 1 give 4.
                    ReceivedQuantity = y.Quantity,
                    UsedNoValue = y.UsedNoValue,
                    Reconditioned = y.Reconditioned,                  
                    TotalReceivedQuantity = y.ReceivedQuantity.GetValueOrDefault() + y.Reconditioned.GetValueOrDefault()
                }).ToList() : new List<InventoryLocationViewModel>(), SharedData.VesselId, selectedPart.ReceivedQty.GetValueOrDefault() - selectedPart.PartsUsedQuantity, selectedPart.DamagedQuantity.GetValueOrDefault()), NavigationContext, SharedData.IsService)
                {
                    // TotalQty and PendingAllocation rule each other out. With existing locations,
                    // TotalQty is received − damaged − used and pending is 0. With none, TotalQty
                    // is 0 and pending takes that figure. Example: 10 − 2 − 3 = 5.
                    TotalReceivedQty = selectedPart.ReceivedQty.GetValueOrDefault(),
                    TotalQty = selectedPart.LocationList != null && selectedPart.LocationList.Any() ? selectedPart.ReceivedQty.GetValueOrDefault() - selectedPart.DamagedQuantity.GetValueOrDefault() - selectedPart.PartsUsedQuantity : 0,
                    PendingAllocation = selectedPart.LocationList != null && selectedPart.LocationList.Any() ? 0 : (selectedPart.ReceivedQty.GetValueOrDefault() - selectedPart.DamagedQuantity.GetValueOrDefault() - selectedPart.PartsUsedQuantity),
                    IsSelect = selectedPart.IsSelect,
                };

                // The copy goes to the details view. The row itself changes only when
                // AllocateLocation receives a message.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLocationDetailsView(NavigationContext, part);
            }
        }

        /// <summary>
        /// This method is used to add default location for all parts
        /// </summary>
        /// <param name="location">
        /// This parameter contains default location
        /// </param>
        private void AddDefaultLocation(BaseScrollItem<Lookup> location)
        {
            // A null message, or one that arrives after Cleanup, is ignored.
            if (location != null && _localParts != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Location assigned successfully.");

                // Iterates over a snapshot of the rows, and each row's pending quantity is placed
                // into the chosen location.
                _localParts.ToList().ForEach(x =>
                    {
                        // Only rows with a location list, CanAllocateLocation false and a nonzero
                        // pending quantity get the location. The reset to zero below still runs
                        // for every row.
                        if (x.LocationList != null && !x.CanAllocateLocation && x.PendingAllocation != 0)
                        {
                            // Check if location already exists for this part
                            if (x.LocationList.ToList().Any(y => y.PltId == location.Entity.Identifier))
                            {
                                // Assign values to the existing location.
                                var existingLocation = x.LocationList.ToList().Where(y => y.PltId == location.Entity.Identifier).FirstOrDefault();
                                // A location the row already has, matched by PltId against the
                                // lookup's Identifier, gains the pending amount on
                                // ReceivedQuantity only. Example: 2 already there plus 3 pending
                                // gives 5. Its Quantity and condition stock are left as they were.
                                existingLocation.ReceivedQuantity = existingLocation.ReceivedQuantity + x.PendingAllocation;
                            }
                            else
                            {
                                // Assign this default location to this part.
                                x.LocationList.Add(new InventoryLocationViewModel(new InventoryLocation
                                {
                                    ConditionBasedStock = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ConditionBasedStock>() { new EvraTo.Contracts.Custom.PlannedMaintenance.ConditionBasedStock() { ConditionId = EnumsHelper.GetKeyValue<InventoryLocationConditionType>(InventoryLocationConditionType.UsedGoodCondition), Quantity = x.PendingAllocation } },
                                    LocationName = location.Entity.Description,
                                    Quantity = x.PendingAllocation,
                                    VivId = x.VivId,
                                    PltId = location.Entity.Identifier,

                                }, this.NavigationContext, SharedData.VesselId, x.ReceivedQty.GetValueOrDefault(), false)
                                {
                                    // A new location takes the whole pending amount as quantity
                                    // and as received and total received. Its condition stock is
                                    // one used-good entry of that amount, and UsedNoValue carries
                                    // the row's damaged quantity.
                                    ReceivedQuantity = x.PendingAllocation,
                                    UsedNoValue = x.DamagedQuantity,
                                    TotalReceivedQuantity = x.PendingAllocation

                                });
                            }
                        }

                        // Every row's pending quantity is zeroed, including rows the check above
                        // skipped.
                        x.PendingAllocation = 0;
                    });

                // Update Parts
                Parts.Clear();

                // In pending mode the flag is recomputed. If nothing is pending any more it flips
                // to true, and its setter lists every row. Otherwise the branch below lists the
                // pending rows.
                if (!IsAllocatedSparePart)
                {
                    // Check Not Allocated Items
                    IsAllocatedSparePart = !_localParts.Any(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity);

                    if (!IsAllocatedSparePart)
                    {
                        Parts.AddRange(_localParts.Where(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity).OrderBy(x => x.OrderLineNumber));
                    }
                }
                else
                {
                    // Already in show-all mode, so every row is listed again.
                    Parts.AddRange(_localParts.OrderBy(x => x.OrderLineNumber));
                }

                AllocatedCount = _localParts.Where(x => !x.IsPartiallyReceived).ToList().Count;
                // The counts are recomputed from IsPartiallyReceived after the locations were
                // assigned.
                UnallocatedCount = _localParts.Where(x => x.IsPartiallyReceived).ToList().Count;
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// This method is used to raise the command changes
        /// </summary>
        private void RaiseCommandChanged()
        {
            // The getter creates the command if it does not exist yet, so this also makes sure it
            // exists before its can-execute state is raised.
            if (SetDefaultLocationCommand != null)
            {
                SetDefaultLocationCommand.RaiseCanExecuteChanged();
            }
            // Passes the change to the base wizard so its own commands update too.
            RaiseCommandChanges();
        }

        /// <summary>
        /// This method is used to validate default location can be select or not
        /// </summary>
        /// <returns>
        /// It returns a true or false
        /// </returns>
        private bool CanNavigateSetDefaultLocation()
        {
            // Enabled only while at least one row is still partially received. It is false before
            // the first load and after Cleanup.
            return _localParts != null && _localParts.Any(x => x.IsPartiallyReceived == true);
        }

        /// <summary>
        /// This method is used to set the default location
        /// </summary>
        private void NavigateSetDefaultLocation()
        {
            // Without a vessel id nothing happens, because the default-location screen is opened
            // for a specific vessel.
            if (!string.IsNullOrWhiteSpace(SharedData.VesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSetDefaultLocation(NavigationContext, SharedData.VesselId);
            }
        }

        /// <summary>
        /// This method is used to get the location for part
        /// </summary>
        /// <returns>
        /// It returns a task
        /// </returns>
        private async Task GetLocationList()
        {
            // Stays null when no new part needs locations or the call is cancelled. The code below
            // then builds rows with no stored locations.
            List<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryLocation> data = null;

            // Fetches locations only for parts that are selected, goods-receipt enabled, not
            // CanAllocateLocation, not "serv" and not yet in _localParts. The same filter builds
            // the VivIds of the request below.
            if (SharedData.PartList.Any(x => x.IsSelect && x.IsGoodsReceiptEnable && !x.CanAllocateLocation && x.Unit != "serv" && !_localParts.Any(y => y.VivId == x.VivId)))
            {
                // The busy indicator is raised here and removed in finally, whether the call
                // succeeds, is cancelled or throws.
                AddIsBusy();
                // The previous token is released before a new one is created for this request.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    GetVesselInventoryLocationRequest request = new GetVesselInventoryLocationRequest()
                    {
                        VivIds = SharedData.PartList.Where(x => x.IsSelect && x.IsGoodsReceiptEnable && !x.CanAllocateLocation && x.Unit != "serv" && !_localParts.Any(y => y.VivId == x.VivId)).Select(x => x.VivId).ToList()
                    };

                    // Cancellation is caught and ignored, leaving data null so that row building
                    // continues. Any other exception leaves the method, so no rows are built.
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetVesselInventoryLocation(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // For each selected, enabled, non-service part, only the first returned location with
            // its VivId has its Quantity replaced by received − damaged − used. Example: 10 − 2 −
            // 3 = 5.
            if (data != null)
            {
                // Updated Received Quantity based on order status enabled or not
                SharedData.PartList.ToList()
                .Where(z => z.IsSelect && z.IsGoodsReceiptEnable && z.Unit != "serv")
                .ToList()
                .ForEach(x =>
                {
                    // Parts with no returned location are left unchanged here.
                    if (data.Where(y => y.VivId == x.VivId).FirstOrDefault() != null)
                    {
                        data.Where(y => y.VivId == x.VivId).FirstOrDefault().Quantity = x.ReceivedQty.GetValueOrDefault() - x.DamagedQuantity.GetValueOrDefault() - x.PartsUsedQuantity;
                    }
                });
            }

            //Remove the parts that are not checked
            _localParts.RemoveRange(_localParts.Where(x => SharedData.PartList.Any(y => y.VivId == x.VivId && !y.IsSelect && y.IsGoodsReceiptEnable)));

            //Add the parts that are newly checked
            _localParts.AddRange(SharedData.PartList.Where(x => x.IsSelect && x.IsGoodsReceiptEnable && x.Unit != "serv" && !_localParts.Any(y => y.VivId == x.VivId)).Select(x =>
            {
                // Runs for each part that is newly selected, enabled and not "serv", after rows
                // for parts now unselected but still enabled were removed. Purchase, receipt and
                // inventory fields are copied into a new response.
                GoodReceiptDetailResponse detail = new GoodReceiptDetailResponse()
                {
                    CertificateRequired = x.CertificateRequired,
                    CertificateReceived = x.CertificateReceived,
                    ComponentName = x.ComponentName,
                    DrawingPosition = x.DrawingPosition,
                    IncorrectItem = x.IncorrectItem,
                    IsCritical = x.IsCritical,
                    MakerRefNo = x.MakerRefNo,
                    OrderLineId = x.OrderLineId,
                    OrderLineNumber = x.OrderLineNumber,
                    PartName = x.PartName,
                    PlateSheetNo = x.PlateSheetNo,
                    PoorQuality = x.PoorQuality,
                    Priority = x.Priority,
                    QuantityOrdered = x.QuantityOrdered,
                    ReceivedDate = x.ReceivedDate,
                    ReceivedPort = x.ReceivedPort,
                    ReceivedQty = x.ReceivedQty,
                    Unit = x.Unit,
                    VivId = x.VivId,
                    Status = x.Status,
                    PreviouslyReceivedQuantity = x.PreviouslyReceivedQuantity.GetValueOrDefault(),
                    DamagedQuantity = x.DamagedQuantity,
                    PackingQuality = x.PackingQuality.GetValueOrDefault(),
                    PartsUsedQuantity = x.PartsUsedQuantity,
                    OdsGasTypeId = x.OdsGasTypeId,
                    OdsGasType = x.OdsGasType,
                    SubstanceName = x.SubstanceName,
                    RentedCompanyId = x.RentedCompanyId,
                    RentedCompany = x.RentedCompany,
                    InventoryWeight = x.InventoryWeight,
                    InventoryWeightMeasurementUnit = x.InventoryWeightMeasurementUnit,
                    InventoryVolume = x.InventoryVolume,
                    InventoryVolumeMeasurementUnit = x.InventoryVolumeMeasurementUnit,
                    IncludeInventoryInStockReport = x.IncludeInventoryInStockReport,
                    IsInventoryDangerousGoods = x.IsInventoryDangerousGoods,
                    DangerousGoodsId = x.DangerousGoodsId,
                    DangerousGoodsDescription = x.DangerousGoodsDescription
                };

                // Locations come from the returned data for this VivId, each with ReceivedQuantity
                // set to its Quantity. When data is null the list is empty. The collection is
                // given received − used and the damaged quantity.
                GoodReceiptDetailResponseViewModelWrapper part = new GoodReceiptDetailResponseViewModelWrapper(detail, new SpareLocationEditableCollection(NavigationContext, data == null ? new List<InventoryLocationViewModel>() : data.Where(z => z.VivId == x.VivId).Select(y => new InventoryLocationViewModel(y, this.NavigationContext, SharedData.VesselId, x.ReceivedQty.GetValueOrDefault(), false)
                {
                    ReceivedQuantity = y.Quantity
                }).ToList(), SharedData.VesselId, x.ReceivedQty.GetValueOrDefault() - x.PartsUsedQuantity, x.DamagedQuantity.GetValueOrDefault()), NavigationContext, SharedData.IsService)
                {
                    // When data exists but has no location for the part, TotalQty is 0 and pending
                    // is received − damaged − used, or the full received amount when received
                    // equals damaged. When data is null, TotalQty is received − used and pending
                    // is 0. Example: 10, 2 and 3 with no location give pending 5.
                    TotalQty = data != null && !data.Any(z => z.VivId == x.VivId) ? 0 : x.ReceivedQty.GetValueOrDefault() - x.PartsUsedQuantity,
                    TotalReceivedQty = x.ReceivedQty.GetValueOrDefault() - x.DamagedQuantity.GetValueOrDefault(),
                    PendingAllocation = data != null && !data.Any(z => z.VivId == x.VivId) ? (x.ReceivedQty.GetValueOrDefault() != x.DamagedQuantity.GetValueOrDefault() ? x.ReceivedQty.GetValueOrDefault() - x.DamagedQuantity.GetValueOrDefault() - x.PartsUsedQuantity : x.ReceivedQty.GetValueOrDefault()) : 0,
                    IsSelect = x.IsSelect,
                    IsCertificateSelected = x.IsCertificateSelected,
                    Attachments = x.Attachments,
                    HasDeleteButton = true,
                    HasPreloadedAttachments = true,
                    VesselId = x.VesselId

                };

                // The new rows are added to _localParts in one AddRange after this projection
                // finishes.
                return part;
            }).ToList());

            // New and existing rows alike are refreshed from PartList, because quantities may have
            // changed in earlier wizard steps.
            if (_localParts.Any())
            {
                _localParts.ToList().ForEach(x =>
                {
                    // The matching PartList entry, found by VivId.
                    var part = SharedData.PartList.FirstOrDefault(y => y.VivId == x.VivId);
                    // Computed before the copy below, so it compares the row's old quantities with
                    // PartList. It is true when received, used or damaged changed, or when the
                    // first location has no condition-based stock.
                    bool resetLocations = (part != null && (part.ReceivedQty != x.ReceivedQty || part.PartsUsedQuantity != x.PartsUsedQuantity || part.DamagedQuantity != x.DamagedQuantity)) || (x.LocationList.Any() && x.LocationList.FirstOrDefault().Entity.ConditionBasedStock == null);

                    x.CertificateReceived = part.CertificateReceived;
                    x.IncorrectItem = part.IncorrectItem;
                    x.PoorQuality = part.PoorQuality;
                    x.QuantityOrdered = part.QuantityOrdered;
                    x.ReceivedDate = part.ReceivedDate;
                    x.ReceivedPort = part.ReceivedPort;
                    x.ReceivedQty = part.ReceivedQty;
                    x.DamagedQuantity = part.DamagedQuantity;
                    x.PartsUsedQuantity = part.PartsUsedQuantity;
                    // TotalQty is received − used, and TotalReceivedQty is received − damaged.
                    x.TotalQty = part.ReceivedQty.GetValueOrDefault() - part.PartsUsedQuantity;
                    x.TotalReceivedQty = part.ReceivedQty.GetValueOrDefault() - part.DamagedQuantity.GetValueOrDefault();
                    // Any existing location means nothing is pending. Otherwise pending is
                    // received − damaged − used, or the full received amount when received equals
                    // damaged. Example: received 6 and damaged 6 give pending 6.
                    x.PendingAllocation = x.LocationList.Any() ? 0 : (part.ReceivedQty.GetValueOrDefault() != part.DamagedQuantity.GetValueOrDefault() ? (part.ReceivedQty.GetValueOrDefault() - part.DamagedQuantity.GetValueOrDefault() - part.PartsUsedQuantity) : part.ReceivedQty.GetValueOrDefault());
                    x.IsCertificateSelected = part.IsCertificateSelected;
                    x.OdsGasTypeId = part.OdsGasTypeId;
                    x.OdsGasType = part.OdsGasType;
                    x.SubstanceName = part.SubstanceName;
                    x.RentedCompanyId = part.RentedCompanyId;
                    x.RentedCompany = part.RentedCompany;
                    x.InventoryWeight = part.InventoryWeight;
                    x.InventoryWeightMeasurementUnit = part.InventoryWeightMeasurementUnit;
                    x.InventoryVolume = part.InventoryVolume;
                    x.InventoryVolumeMeasurementUnit = part.InventoryVolumeMeasurementUnit;
                    x.IncludeInventoryInStockReport = part.IncludeInventoryInStockReport;
                    x.IsInventoryDangerousGoods = part.IsInventoryDangerousGoods;
                    x.DangerousGoodsId = part.DangerousGoodsId;
                    x.DangerousGoodsDescription = part.DangerousGoodsDescription;
                    
                    // Rows marked CanAllocateLocation lose all their locations before the reset
                    // check below.
                    if (x.CanAllocateLocation)
                    {
                        //Clear Locations for all unallocated items
                        x.LocationList.Clear();
                    }

                    //Need to Delete the allocated location for existing received quantity
                    if (x.LocationList != null && x.LocationList.Any())
                    {
                        // On a reset, every location and its condition stock are zeroed, and then
                        // the first location alone takes the net quantity. Example: 10 received, 2
                        // damaged, 3 used gives ReceivedQuantity 5, UsedNoValue 2,
                        // TotalReceivedQuantity 8 − 3 = 5, and one used-good stock entry of 5.
                        if (resetLocations)
                        {
                            x.LocationList.ToList().ForEach(z =>
                            {
                                z.Quantity = 0;
                                z.ReceivedQuantity = 0;
                                z.Reconditioned = 0;
                                z.UsedNoValue = 0;
                                z.TotalReceivedQuantity = 0;

                                if (z.Entity.ConditionBasedStock != null)
                                {
                                    z.Entity.ConditionBasedStock.Clear();
                                }
                            });

                            // Later locations stay at zero, and GoNext drops locations whose
                            // TotalReceivedQuantity is 0.
                            x.LocationList.FirstOrDefault().ReceivedQuantity = part.ReceivedQty.GetValueOrDefault() - part.DamagedQuantity.GetValueOrDefault() - part.PartsUsedQuantity;
                            x.LocationList.FirstOrDefault().UsedNoValue = x.DamagedQuantity;
                            x.LocationList.FirstOrDefault().TotalReceivedQuantity = x.TotalReceivedQty - x.PartsUsedQuantity;
                            x.LocationList.FirstOrDefault().Entity.ConditionBasedStock = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ConditionBasedStock>() { new EvraTo.Contracts.Custom.PlannedMaintenance.ConditionBasedStock() { ConditionId = EnumsHelper.GetKeyValue<InventoryLocationConditionType>(InventoryLocationConditionType.UsedGoodCondition), Quantity = x.ReceivedQty.GetValueOrDefault() - x.DamagedQuantity.GetValueOrDefault() - x.PartsUsedQuantity } };
                        }
                    }

                });
            }

            // Set the new List once the parts are added and present in the local list.
            _localParts.ToList().ForEach(x => x.PropertyChanged += Localparts_PropertyChanged);
            // Parts is created on the first load. Later loads clear and reuse the same instance.
            if (Parts == null)
            {
                Parts = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            }
            else
            {
                Parts.Clear();
            }

            // OnSelected set the flag to false first, so this assignment counts as a change when
            // it becomes true, and the setter lists every row. When it stays false, the branch
            // below lists the pending rows.
            IsAllocatedSparePart = !_localParts.Any(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity);

            if (!IsAllocatedSparePart)
            {
                Parts.AddRange(_localParts.Where(x => x.IsPartiallyReceived && x.ReceivedQty != x.DamagedQuantity).OrderBy(x => x.OrderLineNumber));
            }
            // The counts are recomputed from the rows after the load.
            AllocatedCount = _localParts.Where(x => !x.IsPartiallyReceived).ToList().Count;
            UnallocatedCount = _localParts.Where(x => x.IsPartiallyReceived).ToList().Count;

            // The new rows and flag can change CanGoNext and the set-default command, so both are
            // re-evaluated here.
            RaiseCommandChanged();
        }


        /// <summary>
        /// Any property change on a row re-evaluates the commands, so editing a pending quantity
        /// can enable moving on.
        /// </summary>
        private void Localparts_PropertyChanged(object sender, PropertyChangedEventArgs eventAgrs) 
        { 
            RaiseCommandChanged(); 
        }

        /// <summary>
        /// This method is used to Add inventory location for vessel
        /// </summary>
        private void NavigateAddNewLocation()
        {
            // Skipped without shared data or a vessel id.
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(NavigationContext, SharedData.VesselId);
            }
        }

        /// <summary>
        /// It is used to Load Dummy data
        /// </summary>
        private void LoadDummyData()
        {
            // Design-time only. It replaces the shared object so the bindings have data to show.
            SharedData = new GoodReceiptViewModelWrapper();

            // Dummy parts
            SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> parts = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            // Fixed sample rows for the designer. Their location lists are empty.
            parts.Add(new GoodReceiptDetailResponseViewModelWrapper
            {
                OrderLineNumber = 1,
                ComponentName = "Main Engine",
                PartName = "Piston with Piston Rings",
                MakerRefNo = "23556",
                DrawingPosition = "DF 888",
                PlateSheetNo = "P90103-0008",
                VivId = "PHOA00000390",
                ReceivedQty = 6,
                Unit = "PCS",
                DamagedQuantity = 2,
                LocationList = new SpareLocationEditableCollection()
            });
            parts.Add(new GoodReceiptDetailResponseViewModelWrapper
            {
                OrderLineNumber = 2,
                ComponentName = "Main Engine",
                PartName = "Piston with Piston Rings",
                MakerRefNo = "23556",
                DrawingPosition = "UT 866",
                PlateSheetNo = "P90103-0008",
                VivId = "PHOA00000391",
                ReceivedQty = 6,
                Unit = "PCS",
                DamagedQuantity = 1,
                LocationList = new SpareLocationEditableCollection()
            });

            // Assigned directly, bypassing _localParts, which the design constructor never
            // creates.
            Parts = parts;

            // Fixed counts for the designer, not derived from the sample rows.
            UnallocatedCount = 1;
            AllocatedCount = 1;
        }

        /// <summary>
        /// This method is used to get order color
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private KPI GetOrderColor(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? status)
        {
            // Maps a status to a colour: PartiallyAdded gives Warning, Completed gives Success,
            // PartiallyRejected gives Danger, and any other value, including null, gives Info.
            switch (status)
            {
                case EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.PartiallyAdded:
                    return KPI.Warning;

                case EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Completed:
                    return KPI.Success;

                case EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.PartiallyRejected:
                    return KPI.Danger;

                default:
                    return KPI.Info;
            }
        }

        /// <summary>
        /// Allowed in two cases. First, a service receipt where every selected, enabled, non-"serv"
        /// part is CanAllocateLocation. Second, no non-rejected row in Parts still has a nonzero
        /// pending quantity. Only the rows currently shown in Parts are checked.
        /// </summary>
        public override bool CanGoNext()
        {
            return (SharedData != null
                    && SharedData.IsService
                    && SharedData.PartList != null
                    && !SharedData.PartList.Any(x => x.IsSelect && x.Unit != "serv" && x.IsGoodsReceiptEnable && !x.CanAllocateLocation))
                    || (Parts != null 
                    && !Parts.Any(x => !x.IsRejected && x.PendingAllocation != 0));
        }

        /// <summary>
        /// This method is used to navigate to next wizard step
        /// </summary>
        public override void GoNext()
        {
            // With no rows, nothing is copied back and SharedData is left as it was.
            if (_localParts != null && _localParts.ToList().Any())
            {

                // Updating received quantity and location details to main parts list
                SharedData.PartList
                    .Where(z => z.IsSelect && z.IsGoodsReceiptEnable && z.Unit != "serv")
                    .ToList()
                    .ForEach(x =>
                    {
                        // The row for this PartList entry, matched by VivId.
                        var part = _localParts.ToList().Where(y => y.VivId == x.VivId).FirstOrDefault();
                        if (part != null)
                        {
                            // When a location has a null PltId, its Quantity becomes the part's
                            // pending amount. Otherwise the row's own pending amount is used.
                            x.PendingAllocation = part.LocationList.Any(location => location.PltId == null) ? part.LocationList.Where(location => location.PltId == null).FirstOrDefault().Quantity : part.PendingAllocation;

                            // The PartList entry receives the row's collection object itself, so
                            // the removal of zero-quantity locations below also shows in PartList.
                            x.LocationList = part.LocationList;
                            // The status is derived from the row's quantities and identifiers by
                            // GetOrderlineStatus.
                            x.Status = GetOrderlineStatus(part);
                            x.NewIdentifiers = part.NewIdentifiers;
                        }
                    });
                // Colours are set for every PartList entry, including parts that are not selected.
                SharedData.PartList.ToList().ForEach(x => x.OrderStatusColor = GetOrderColor(x.Status));
                _localParts.ToList().ForEach(x =>
                {
                    if (x.LocationList != null)
                    {
                        // Drops locations whose TotalReceivedQuantity is 0, such as the locations
                        // zeroed by a reset in GetLocationList.
                        x.LocationList.RemoveRange(x.LocationList.Where(y => y.TotalReceivedQuantity==0));
                    }
                });

                // Updating info to entity
                SharedData.Entity.GoodReceiptDetails.ForEach(x =>
                {
                    // Each receipt detail gets a new location list. A detail with no matching row
                    // ends up with an empty list.
                    x.InventoryLocations = new List<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryLocation>();

                    //List is not empty then only take whole list
                    x.InventoryLocations.AddRange(_localParts.ToList().Where(y => y.VivId == x.VivId).FirstOrDefault() !=null? _localParts.ToList().Where(y => y.VivId == x.VivId).FirstOrDefault().LocationList.Select(z => new EvraTo.Contracts.Custom.PlannedMaintenance.InventoryLocation
                    {
                        ConditionBasedStock = z.Entity.ConditionBasedStock,
                        LocationName = z.LocationName,
                        PltId = z.PltId,
                        Quantity = z.Quantity,
                        VivId = z.VivId
                    }).ToList(): new List<EvraTo.Contracts.Custom.PlannedMaintenance.InventoryLocation>());

                    // The same row is looked up again, this time to copy its inventory and
                    // certificate attributes.
                    var detail = _localParts.ToList().Where(y => y.VivId == x.VivId).FirstOrDefault();

                    if (detail != null)
                    {
                        // Inventory, hazard and certificate attributes edited on the row are
                        // copied into the receipt detail.
                        x.OdsGasTypeId = detail.OdsGasTypeId;
                        x.OdsGasType = detail.OdsGasType;
                        x.SubstanceName = detail.SubstanceName;
                        x.RentedCompanyId = detail.RentedCompanyId;
                        x.RentedCompany = detail.RentedCompany;
                        x.InventoryWeight = detail.InventoryWeight;
                        x.InventoryWeightMeasurementUnit = detail.InventoryWeightMeasurementUnit;
                        x.InventoryVolume = detail.InventoryVolume;
                        x.InventoryVolumeMeasurementUnit = detail.InventoryVolumeMeasurementUnit;
                        x.IncludeInventoryInStockReport = detail.IncludeInventoryInStockReport;
                        x.IsInventoryDangerousGoods = detail.IsInventoryDangerousGoods;
                        x.DangerousGoodsId = detail.DangerousGoodsId;
                        x.DangerousGoodsDescription = detail.DangerousGoodsDescription;
                        x.CertificateRequired = detail.CertificateRequired;

                        // Tracking is on when any identifier is not deleted. UniqueIdentifiers
                        // copies every identifier, deleted ones included, field by field.
                        if (detail.NewIdentifiers != null && detail.NewIdentifiers.Any())
                        {
                            x.TrackSerialNumber = _localParts.ToList().Where(y => y.VivId == x.VivId).FirstOrDefault().NewIdentifiers.Any(i => !i.IsDeleted);
                       
                            x.UniqueIdentifiers = new List<EvraTo.Contracts.Custom.PlannedMaintenance.SpareSerialNumberDetailResponse>();
                            x.UniqueIdentifiers.AddRange(_localParts.ToList().Where(y => y.VivId == x.VivId).FirstOrDefault().NewIdentifiers.Select(z => new EvraTo.Contracts.Custom.PlannedMaintenance.SpareSerialNumberDetailResponse
                            {
                                AttachmentCount = z.AttachmentCount,
                                CompanyId = z.CompanyId,
                                Condition = z.Condition,
                                ConditionId = z.ConditionId,
                                IsCertificateReceived = z.IsCertificateReceived,
                                IsCertificateUploaded = z.IsCertificateUploaded,
                                IsDeleted = z.IsDeleted,
                                IsRented = z.IsRented,
                                LocationDescription = z.LocationDescription,
                                LocationId = z.LocationId,
                                Manufacturer = z.Manufacturer,
                                MlaIdSource = z.MlaIdSource,
                                PilIdLocation = z.PilIdLocation,
                                Remarks = z.Remarks,
                                RowIdentifier = z.RowIdentifier,
                                SerialNumber = z.SerialNumber,
                                SerialNumberDescription = z.SerialNumberDescription,
                                SourceDescription = z.SourceDescription,
                                SsnId = z.SsnId,
                                StatusDescription = z.StatusDescription,
                                StatusId = z.StatusId,
                                UnitDescription = z.UnitDescription,
                                UnitId = z.UnitId,
                                VesId = z.VesId,
                                VivId = z.VivId,
                                Volume = z.Volume
                            }).ToList());
                        }
                        else
                        {
                            // Without identifiers, tracking is off and the list is empty but not
                            // null.
                            x.TrackSerialNumber = false;
                            x.UniqueIdentifiers = new List<EvraTo.Contracts.Custom.PlannedMaintenance.SpareSerialNumberDetailResponse>();
                        }
                    }

                });
                
            }
        }

        /// <summary>
        /// Checks run in order, and the first match decides. Example: received 4 and damaged 4 give
        /// PartiallyRejected. A null received amount that is not partially added gives Ordered.
        /// Received 5 with certificates required and one identifier lacking its certificate gives
        /// PartiallyAdded.
        /// </summary>
        private EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? GetOrderlineStatus(GoodReceiptDetailResponseViewModelWrapper part)
        {
            // This test comes first. A line with no received and no damaged quantity is skipped
            // here, so it reaches the Ordered check.
            if (part.ReceivedQty == part.DamagedQuantity && part.ReceivedQty.GetValueOrDefault() != 0)
            {
                return EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.PartiallyRejected;
            }
            else if (part.IsPartiallyAdded)
            {
                // A partially added line is reported as such before its received quantity or
                // certificates are checked.
                return EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.PartiallyAdded;
            }
            else if (part.ReceivedQty == 0 || part.ReceivedQty == null)
            {
                return EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Ordered;
            }
            else if (part.CertificateRequired == true && part.NewIdentifiers != null && part.NewIdentifiers.Any(i => i.IsCertificateReceived == false))
            {
                // All quantities are received, but a required certificate is missing on at least
                // one identifier.
                return EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.PartiallyAdded;
            }
            else
            {
                // Any line with a received quantity that passed every check above.
                return EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Completed;
            }
        }

        protected override void OnSelected()
        {
            // When returning from a later step, the rows and allocations are kept as they are.
            if (!SharedData.IsWizardStepBack)
            {
                //If applicable only procced is allocated
                if (!IsPartNotApplicableForAllocation)
                {
                    // Set to false before loading so that GetLocationList's final flag assignment
                    // registers as a change and fills Parts through the setter.
                    IsAllocatedSparePart = false;
                    // The load task is started but not awaited here, so rows appear when the
                    // location request completes.
                    var locationTask = this.GetLocationList();
                }

                // Notifies the view of the applicability flag, which is not a settable property.
                RaisePropertyChanged(() => IsPartNotApplicableForAllocation);
            }
        }

        /// <summary>
        /// Rows marked CanAllocateLocation are removed before going back, so the next visit
        /// rebuilds them from PartList.
        /// </summary>
        public override void GoBack()
        {
            //remove onlyy if the local parts alread has data
            if (_localParts != null && SharedData.PartList != null && _localParts.Any(x => x.CanAllocateLocation))
            {
                _localParts.RemoveRange(_localParts.Where(x => x.CanAllocateLocation));
            }

            base.GoBack();
        }

        #endregion

        #region IDisposable Support

        /// <inheritdoc/>
        public override void Cleanup()
        {
            // Unregisters with the same message types and tokens used in the constructor.
            Messenger.Default.Unregister<BaseScrollItem<Lookup>>(this, Constant.DefaultLocation, AddDefaultLocation);
            Messenger.Default.Unregister<GoodReceiptDetailResponseViewModelWrapper>(this, Constant.AllocateLocation, AllocateLocation);

            if (_localParts != null)
            {
                // Set the new List once the parts are added and present in the local list.
                _localParts.ToList().ForEach(x => x.PropertyChanged -= Localparts_PropertyChanged);
                // Row handlers are detached first, then the collection is cleaned up and dropped.
                // The message handlers and GetLocationList check for this null.
                _localParts.Cleanup();
                _localParts = null;
            }

            if (_parts != null)
            {
                // The bound list is cleaned up and dropped as well. Parts returns null after this.
                _parts.Cleanup();
                _parts = null;
            }

            // Command fields are nulled, so the getters would build new commands if accessed
            // later.
            _addNewLocationCommand = null;
            _setDefaultLocationCommand = null;
            _showLocationDetailsCommand = null;

            // The base cleanup runs after this step has released its own resources.
            base.Cleanup();
        }
        #endregion
    }
}
