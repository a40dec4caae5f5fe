/*
 * Wraps one goods-receipt spare line, adding per-location allocation totals, a list of unique
 * identifiers, and commands that open the unique-identifier dialog in add, view or view-and-edit
 * mode. The constructor registers two messenger handlers under this row's ID as token. One appends
 * copies of incoming identifier lists and recomputes the certificate flag. The other copies extra
 * spare details onto this row. A location-list change event reruns GetPendingAllocation, which
 * refreshes TotalQty, PendingAllocation and the location-derived flags. Cleanup must run to
 * unregister those handlers and detach the event.
 */
#region References

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt;
using EvraTo.Framework.Resource.Properties;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.UniqueIdentifier;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class GoodReceiptDetailResponseViewModelWrapper : GoodReceiptDetailResponseViewModel
    {


        #region Fields

        /// <summary>
        /// Per-location quantities for this spare; null when the constructor received no
        /// collection, and every derived property below treats null like empty.
        /// </summary>
        private SpareLocationEditableCollection _locationList;

        /// <summary>
        /// Set only by GetPendingAllocation, as the sum of Quantity plus Reconditioned over all
        /// locations.
        /// </summary>
        private int _totalQty;
        /// <summary>
        /// Received quantity not yet accounted for by locations or usage; recomputed in
        /// GetPendingAllocation.
        /// </summary>
        private int _pendingAllocation;
        private int _totalReceivedQty;
        /// <summary>
        /// Identifiers received through the messenger, stored as copies; stays null until the first
        /// message arrives, and Cleanup sets it back to null.
        /// </summary>
        private List<SpareSerialNumberDetailResponseViewModel> _newIdentifiers;
        #endregion

        #region Properties
        public int UniqueIdentifierCount
        {
            get
            {
                // Counts only rows not marked deleted, and returns 0 for a null list or one
                // holding only deleted rows. Example: three identifiers with one deleted gives 2.
                return _newIdentifiers == null || !_newIdentifiers.Any(i => i.IsDeleted == false) ? 0 : _newIdentifiers.Count(i => i.IsDeleted == false);
            }
         
        }
        public SpareLocationEditableCollection LocationList
        {
            get { return _locationList; }
            set
            {
                // The setter does not subscribe to OnValueChanged; only the constructor attaches
                // GetPendingAllocation.
                Set(() => LocationList, ref _locationList, value);
            }
        }
        public List<InventoryLocationViewModel> AllocatedLocationList
        {
            get
            {
                // Keeps only locations that hold a nonzero received quantity. A new list is built
                // on every read, so changing the returned list leaves LocationList untouched.
                return LocationList != null && LocationList.Any() ?
                    LocationList.Where(x => x.TotalReceivedQuantity != 0).ToList() :
                    new List<InventoryLocationViewModel>();
            }
        }

        public List<InventoryLocationViewModel> LocationListForAddIdentifiers
        {
            get
            {
                // Unlike AllocatedLocationList, keeps every location, including those with nothing
                // received yet, so the add dialog can offer all of them.
                return LocationList != null && LocationList.Any() ?
                    LocationList.ToList() :
                    new List<InventoryLocationViewModel>();
            }
        }
        public int TotalQty
        {
            get { return _totalQty; }
            set { Set(() => TotalQty, ref _totalQty, value); }
        }
        public int PendingAllocation
        {
            get { return _pendingAllocation; }
            set { Set(() => PendingAllocation, ref _pendingAllocation, value); }
        }
        public int TotalReceivedQty
        {
            get { return _totalReceivedQty; }
            set { Set(() => TotalReceivedQty, ref _totalReceivedQty, value); }
        }
        public bool IsPartiallyReceived
        {
            get
            {
                // Changes only when PendingAllocation changes, and GetPendingAllocation raises its
                // change notification after recomputing.
                return PendingAllocation > 0;
            }
        }

        public bool IsPartiallyAdded
        {
            get
            {
                // True for a selected line not yet in the GoodsAllocated status when either fewer
                // units were received than ordered or the certificate is neither received nor
                // ticked. Example: 10 ordered and 7 received gives true whatever the certificate
                // state.
                return IsSelect && Status != PurchaseOrderStatus.GoodsAllocated && (QuantityOrdered > ReceivedQty || (CertificateReceived == false && !IsCertificateSelected));
            }
        }

        public string PartiallyReceivedToolTip
        {
            get
            {
                // Empty unless the line is selected and partially added; the text picks the reason
                // in GetPartiallyReceivedToolTip.
                return GetPartiallyReceivedToolTip();
            }
        }

        public int AllocatedLocationCount
        {
            get
            {
                // Sums the received quantity across locations. Example: locations holding 3, 0 and
                // 2 give 5.
                return LocationList != null && LocationList.Any() ?
                    LocationList.Sum(x => x.TotalReceivedQuantity) : 0;
            }
        }
        public decimal AvailableLocationCount
        {
            get
            {
                // Counts every location, allocated or not.
                return LocationList != null && LocationList.Any() ?
                    LocationList.Count() : 0;
            }
        }
        public bool IsMoreThaneOneAvailableLocation
        {
            get
            {
                // False only when exactly one location exists; zero locations count as true.
                return AvailableLocationCount > 1 || AvailableLocationCount == 0;
            }
        }

        public List<SpareSerialNumberDetailResponseViewModel> NewIdentifiers
        {
            get { return _newIdentifiers; }
            set
            {
                // Replacing the list here does not raise UniqueIdentifierCount or recompute the
                // certificate flag; AddNewIdentifiers does both.
                Set(() => NewIdentifiers, ref _newIdentifiers, value);


            }
        }
        #endregion

        #region Command


        private RelayCommand _addUniqueIdentifiersCommand;
        /// <summary>
        /// Gets the AddUniqueIdentifiersCommand.
        /// </summary>
        public RelayCommand AddUniqueIdentifiersCommand
        {
            get
            {
                // Created on first read and cached, so bindings share a single command instance.
                return _addUniqueIdentifiersCommand
                    ?? (_addUniqueIdentifiersCommand = new RelayCommand(
                                          AddUniqueIdentifiers,
                                          CanAddUniqueIdentifiers));
            }
        }

        private RelayCommand _viewAndEditCommand;
        /// <summary>
        /// Gets the ViewAndEditCommand.
        /// </summary>
        public RelayCommand ViewAndEditCommand
        {
            get
            {
                // Created lazily on first read, then reused for every later read.
                return _viewAndEditCommand
                    ?? (_viewAndEditCommand = new RelayCommand(
                                          ViewAndEdit,
                                          CanViewAndEdit));
            }
        }

        private RelayCommand _viewIdentifierCommand;
        /// <summary>
        /// Gets the ViewIdentifierCommand.
        /// </summary>
        public RelayCommand ViewIdentifierCommand
        {
            get
            {
                // Created lazily on first read, then reused for every later read.
                return _viewIdentifierCommand
                    ?? (_viewIdentifierCommand = new RelayCommand(
                                          ViewIdentifier,
                                          CanViewIdentifier));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the wrapped row from the entity through the base class, then wires messaging and
        /// the location list.
        /// </summary>
        public GoodReceiptDetailResponseViewModelWrapper(GoodReceiptDetailResponse entity, SpareLocationEditableCollection sparLocation, INavigationContext context, bool isService)
            : base(entity, isService, context)
        {
            // The ID token limits delivery to messages sent for this row, so several wrapped rows
            // can listen at once without receiving each other's identifiers.
            Messenger.Default.Register<List<SpareSerialNumberDetailResponseViewModel>>(this, ID, AddNewIdentifiers);
            Messenger.Default.Register<GoodReceiptDetailResponseViewModel>(this, ID, UpdateSparesAdditionalDetails);
            if (sparLocation != null)
            {
                LocationList = sparLocation;
                // Only attached when a collection is supplied; Cleanup detaches it before
                // releasing the collection.
                LocationList.OnValueChanged += GetPendingAllocation;
            }
        }

        /// <summary>
        /// Design-time constructor: no messenger registration and no location list, so LocationList
        /// stays null.
        /// </summary>
        public GoodReceiptDetailResponseViewModelWrapper() : base(NavigationContext.DesignContext())
        {
        }


        #endregion

        #region Methods

        /// <summary>
        /// Messenger handler that appends rather than replaces, so repeated dialog results
        /// accumulate in _newIdentifiers.
        /// </summary>
        private void AddNewIdentifiers(List<SpareSerialNumberDetailResponseViewModel> identifiers)
        {
            if (_newIdentifiers == null)
            {
                _newIdentifiers = new List<SpareSerialNumberDetailResponseViewModel>();
            }
            if (_newIdentifiers != null && identifiers != null && identifiers.Any())
            {
                // Marks the row dirty only when at least one identifier actually arrives.
                AddIsDirty();
                _newIdentifiers.AddRange(TransformList(identifiers));
            }
            // Runs even for an empty or null message, so the certificate flag and count are
            // refreshed every time a message arrives.
            CheckAndSetCertificatesFlag();
            RaisePropertyChanged(() => UniqueIdentifierCount);
        }

        private void CheckAndSetCertificatesFlag()
        {
            // True only when every non-deleted identifier has a certificate and their number
            // equals TotalReceivedQty. Example: 5 received with 5 certified non-deleted rows gives
            // true; 4 such rows gives false. If every row is deleted, the All test passes on
            // nothing and the result depends on TotalReceivedQty being 0.
            if(_newIdentifiers != null && _newIdentifiers.Any() && 
                _newIdentifiers.Where(i => i.IsDeleted == false).All(i => i.IsCertificateReceived == true) &&
                _newIdentifiers.Count(i => i.IsDeleted == false) == TotalReceivedQty)
            {
                IsCertificateSelected = true;
            }
            else
            {
                IsCertificateSelected = false;
            }
            // Broadcasts this row under the named token whether the flag changed or not.
            Messenger.Default.Send(this, "OnCertificatesRecievedChanged");
        }

        /// <summary>
        /// Builds new view models from a field-by-field copy of each identifier, so the stored rows
        /// are new instances rather than the ones in the message. Returns null for a null or empty
        /// list; AddNewIdentifiers calls it only for non-empty lists.
        /// </summary>
        private List<SpareSerialNumberDetailResponseViewModel> TransformList(List<SpareSerialNumberDetailResponseViewModel> identifiers)
        {
            if (identifiers != null && identifiers.Any())
            {
                var newList = new List<SpareSerialNumberDetailResponseViewModel>();
                foreach (var identifier in identifiers)
                {
                    var newItem = new SpareSerialNumberDetailResponseViewModel(
                        new SpareSerialNumberDetailResponse
                        {
                            AttachmentCount = identifier.AttachmentCount,
                            CompanyId = identifier.CompanyId,
                            SsnId = identifier.SsnId,
                            Condition = identifier.Condition,
                            ConditionId = identifier.ConditionId,
                            IsCertificateReceived = identifier.IsCertificateReceived,
                            IsCertificateUploaded = identifier.IsCertificateUploaded,
                            IsDeleted = identifier.IsDeleted,
                            IsRented = identifier.IsRented,
                            LocationDescription = identifier.LocationDescription,
                            LocationId = identifier.LocationId,
                            Manufacturer = identifier.Manufacturer,
                            MlaIdSource = identifier.MlaIdSource,
                            PilIdLocation = identifier.PilIdLocation,
                            Remarks = identifier.Remarks,
                            RowIdentifier = identifier.RowIdentifier,
                            SerialNumber = identifier.SerialNumber,
                            SerialNumberDescription = identifier.SerialNumberDescription,
                            SourceDescription = identifier.SourceDescription,
                            StatusDescription = identifier.StatusDescription,
                            StatusId = identifier.StatusId,
                            UnitDescription = identifier.UnitDescription,
                            UnitId = identifier.UnitId,
                            VesId = identifier.VesId,
                            VivId = identifier.VivId,
                            Volume = identifier.Volume

                        }, NavigationContext);
                    //Copy Attachments
                    newItem.Attachments=CopyAttachments(identifier.Attachments,identifier.SsnId);
                    // Attachments are copied as well, so each new row owns its own attachment
                    // collection.
                    newList.Add(newItem);
                }
                return newList;
            }
            else
            {
                // Null rather than an empty list.
                return null;
            }
        }

        /// <summary>
        /// Copies each document into a new DocumentDetail and view model. The new collection gets
        /// parameters built for ssnId, while each document view model is built with the source
        /// collection's Parameters. Never returns null: a null or empty source yields an empty
        /// collection.
        /// </summary>
        private DocumentDetailCollectionViewModel CopyAttachments(DocumentDetailCollectionViewModel attachments,string ssnId)
        {
            if (attachments != null && attachments.Any())
            {
                // Carries over the source AttachmentCount rather than recounting the copied
                // documents.
                var newAttachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(ssnId)) { AttachmentCount = attachments.AttachmentCount };
                foreach (var attachment in attachments)
                {
                    var newDocument = new DocumentDetail
                    {
                        CanRequestDocument = attachment.CanRequestDocument,
                        CategoryName = attachment.CategoryName,
                        CloudDocumentStatus = attachment.CloudDocumentStatus,
                        CloudFileName = attachment.CloudFileName,
                        CreatedOn = attachment.CreatedOn,
                        DatId = attachment.DatId,
                        DctId = attachment.DctId,
                        Description = attachment.Description,
                        DocumentType = attachment.DocumentType,
                        EttId = attachment.EttId,
                        FilePath = attachment.FilePath,
                        IsDeleted = attachment.IsDeleted,
                        IsNewDocument = attachment.IsNewDocument,
                        Originator = attachment.Originator,
                        ReplicateToVessel = attachment.ReplicateToVessel,
                        RequiredToSync = attachment.RequiredToSync,
                        SourceId = attachment.SourceId,
                        SsmId = attachment.SsmId,
                        ThbId = attachment.ThbId,
                        Title = attachment.Title,
                        UniqueIdentifier = attachment.UniqueIdentifier,
                        VesId = attachment.VesId,
                        WebAddress = attachment.WebAddress
                    };
                    // Display state such as group, index, selected category and upload state is
                    // copied alongside the entity.
                    var newDocumentViewModel = new DocumentDetailViewModel(NavigationContext, attachments.Parameters, attachment.FilePath, ID)
                    {
                        Entity = newDocument,
                        Group = attachment.Group,
                        Index = attachment.Index,
                        IsCategoryMandatory = attachment.IsCategoryMandatory,
                        IsDocumentUploaded = attachment.IsDocumentUploaded,
                        IsOpen = attachment.IsOpen,
                        IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                        SelectedCategory = attachment.SelectedCategory,
                        UploadState = attachment.UploadState
                    };
                    newAttachments.Add(newDocumentViewModel);
                }
                return newAttachments;
            }
            else
            {
                return new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(ssnId));
            }
        }
        /// <summary>
        /// Parameters for attachments of one unique identifier: not a final save, consumable-spare
        /// sub-module, spare unique identifier category, keyed by the identifier's SsnId and this
        /// row's vessel.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string ssnId)
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.ConsumableSpare,
                Category = DocumentCategory.SpareUniqueIdentifier,
                SourceId = ssnId,
                VesselId = VesselId,
                EtxId = "GLAS00000151"
            };
        }

        /// <summary>
        /// Chooses the reason text. When ordered equals received, the quantity condition in
        /// IsPartiallyAdded is false, so the certificate must be the missing part. Otherwise, the
        /// quantity is short and the certificate check decides between the two longer texts.
        /// Example: 10 ordered, 7 received and no certificate gives the combined text.
        /// </summary>
        private string GetPartiallyReceivedToolTip()
        {
            string partiallyReceivedToolTip = string.Empty;
            if (IsSelect && IsPartiallyAdded)
            {
                if (QuantityOrdered == ReceivedQty)
                {
                    partiallyReceivedToolTip = "Certificate not received";


                }
                else if (CertificateReceived == false && !IsCertificateSelected)
                {
                    partiallyReceivedToolTip = "Quantity partially received and certificate not received";
                }
                else
                {
                    partiallyReceivedToolTip = "Quantity partially received";
                }
            }
            return partiallyReceivedToolTip;
        }
        /// <summary>
        /// Handler for the location list's OnValueChanged event.
        /// </summary>
        private void GetPendingAllocation()
        {
            if (LocationList != null && LocationList.Any())
            {
                // Reconditioned may be null; null counts as 0.
                TotalQty = LocationList.Sum(y => y.Quantity) + LocationList.Sum(y => y.Reconditioned ?? 0);
                // Received quantity minus what locations already hold, minus used-no-value
                // quantities, minus parts used. Example: 10 received, 6 allocated, 1 used with no
                // value and 1 part used leaves 2, making IsPartiallyReceived true. The result can
                // go negative if more is allocated than received.
                PendingAllocation = TotalReceivedQty - LocationList.Sum(y => y.TotalReceivedQuantity) - LocationList.Sum(y => y.UsedNoValue ?? 0) - PartsUsedQuantity;
            }
            // Raised even when the list is empty and the totals above were left unchanged.
            RaisePropertyChanged(() => IsPartiallyReceived);
            RaisePropertyChanged(() => AvailableLocationCount);
            RaisePropertyChanged(() => IsMoreThaneOneAvailableLocation);
        }
        /// <summary>
        /// Always executable; the dialog is opened unconditionally.
        /// </summary>
        private bool CanAddUniqueIdentifiers()
        {
            return true;
        }

        private bool CanViewIdentifier()
        {
            return true;
        }
        /// <summary>
        /// Opens the dialog read-only with only locations holding stock. ParentId carries this
        /// row's ID, the token its messenger handlers listen on. Stored identifiers are passed only
        /// when there are any; otherwise null.
        /// </summary>
        private void ViewIdentifier()
        {
            var navParams = new PMSNavigationParameter
            {
                ParentId = ID,
                VesselId = VesselId,
                VivId = VivId,
                UniqueIdentifierType = UniqueIdentiferDialogType.ViewOnly,
                LocationList = AllocatedLocationList,
                TotalRecievedQuantity = _totalReceivedQty,
                PartName = PartName,
                MakerRefNo = MakerRefNo,
                PlateSheetNo = PlateSheetNo,
                DrawingPosition = DrawingPosition,
                AddedIdentifiers = _newIdentifiers != null && _newIdentifiers.Any() ? _newIdentifiers : null
            };
            // Same navigation call as the other two commands; only the dialog type and parameters
            // differ.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddUniqueIdentifierDialogView(NavigationContext, navParams);
        }
        private bool CanViewAndEdit()
        {
            return true;
        }
        /// <summary>
        /// Same as ViewIdentifier but in edit mode, and it also passes the count of non-deleted
        /// identifiers.
        /// </summary>
        private void ViewAndEdit()
        {
            var navParams = new PMSNavigationParameter
            {
                ParentId = ID,
                VesselId = VesselId,
                VivId = VivId,
                UniqueIdentifierType = UniqueIdentiferDialogType.ViewAndEdit,
                LocationList = AllocatedLocationList,
                TotalRecievedQuantity = _totalReceivedQty,
                PartName = PartName,
                MakerRefNo = MakerRefNo,
                PlateSheetNo = PlateSheetNo,
                DrawingPosition = DrawingPosition,
                AddedIdentifiersQuantity = UniqueIdentifierCount,
                AddedIdentifiers = _newIdentifiers != null && _newIdentifiers.Any() ? _newIdentifiers : null
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddUniqueIdentifierDialogView(NavigationContext, navParams);
        }
        /// <summary>
        /// Opens the dialog in add mode with every location and this row itself. Existing
        /// identifiers are not passed, only their non-deleted count through
        /// AddedIdentifiersQuantity.
        /// </summary>
        private void AddUniqueIdentifiers()
        {
            var navParams = new PMSNavigationParameter
            {
                ParentId = ID,
                VesselId = VesselId,
                VivId = VivId,
                UniqueIdentifierType = UniqueIdentiferDialogType.AddIdentifier,
                LocationList = LocationListForAddIdentifiers,
                TotalRecievedQuantity = _totalReceivedQty,
                PartName = PartName,
                MakerRefNo = MakerRefNo,
                PlateSheetNo = PlateSheetNo,
                DrawingPosition = DrawingPosition,
                AddedIdentifiersQuantity = UniqueIdentifierCount,
                GoodReceiptSpareDetail = this
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddUniqueIdentifierDialogView(NavigationContext, navParams);
        }

        /// <summary>
        /// Messenger handler that copies only the ODS gas, rented company, inventory weight and
        /// volume, stock report and dangerous goods fields; a null message changes nothing.
        /// </summary>
        private void UpdateSparesAdditionalDetails(GoodReceiptDetailResponseViewModel additionalSpareDetails)
        {
            if (additionalSpareDetails != null)
            {
                OdsGasTypeId = additionalSpareDetails.OdsGasTypeId;
                OdsGasType = additionalSpareDetails.OdsGasType;
                SubstanceName = additionalSpareDetails.SubstanceName;
                RentedCompanyId = additionalSpareDetails.RentedCompanyId;
                RentedCompany = additionalSpareDetails.RentedCompany;
                InventoryWeight = additionalSpareDetails.InventoryWeight;
                InventoryWeightMeasurementUnit = additionalSpareDetails.InventoryWeightMeasurementUnit;
                InventoryVolume = additionalSpareDetails.InventoryVolume;
                InventoryVolumeMeasurementUnit = additionalSpareDetails.InventoryVolumeMeasurementUnit;
                IncludeInventoryInStockReport = additionalSpareDetails.IncludeInventoryInStockReport;
                IsInventoryDangerousGoods = additionalSpareDetails.IsInventoryDangerousGoods;
                DangerousGoodsId = additionalSpareDetails.DangerousGoodsId;
                DangerousGoodsDescription = additionalSpareDetails.DangerousGoodsDescription;
            }
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Releases everything the constructor and handlers set up, then defers to the base class
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            // Must use the same token and handler instances as the registrations in the
            // constructor for them to be removed.
            Messenger.Default.Unregister<List<SpareSerialNumberDetailResponseViewModel>>(this, ID, AddNewIdentifiers);
            Messenger.Default.Unregister<GoodReceiptDetailResponseViewModel>(this, ID, UpdateSparesAdditionalDetails);
            if (_locationList != null)
            {
                // Detached before the collection is cleaned up and dropped, so the collection no
                // longer calls back into this row.
                _locationList.OnValueChanged -= GetPendingAllocation;
                _locationList.Cleanup();
                _locationList = null;
            }
            if (AllocatedLocationList != null)
            {
                // Cleans up each location in the list AllocatedLocationList returns at this point,
                // then empties that list.
                AllocatedLocationList.ForEach(x => x.Cleanup());
                AllocatedLocationList.Clear();
            }
            if (_newIdentifiers != null)
            {
                if (_newIdentifiers.Any())
                {
                    // Each stored identifier view model is cleaned up before the list is emptied
                    // and released.
                    _newIdentifiers.ForEach(i => i.Cleanup());

                }
                _newIdentifiers.Clear();
                _newIdentifiers = null;
            }
            // Drops the cached command, so a later read of AddUniqueIdentifiersCommand would
            // create a new one.
            _addUniqueIdentifiersCommand = null;
            base.Cleanup();
        }
        #endregion



    }
}
