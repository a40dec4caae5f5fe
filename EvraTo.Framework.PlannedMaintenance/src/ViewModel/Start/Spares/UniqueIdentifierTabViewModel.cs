/*
 * Shows the serial-number rows of one spare part on one vessel as a tab, filtered by status. Rows
 * already saved are fetched from VesselPMSService into _allIdentifiers. Rows added in the add
 * dialog arrive by Messenger and are held in _newIdentifiers until the part is saved. Each load or
 * change recomputes the per-status counts and rebuilds Identifiers, which holds saved rows first
 * and then unsaved ones. Before a save, SetSave copies the unsaved rows into the shared inventory
 * entity; after the save, UploadAttachments gives them their new SsnId and uploads their
 * attachments. Cleanup must run to remove the three Messenger registrations made in the
 * constructor.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    /// <summary>
    /// Tab view model whose Messenger tokens all start with the base ID, the same value it passes
    /// to dialogs as ParentId.
    /// </summary>
    public class UniqueIdentifierTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked after new identifiers are added or an unsaved one is edited, and only when a
        /// handler is attached.
        /// </summary>
        public Action ValueChanged;
        #region Private Variables

        private UserMenuItem _selectedVessel;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Saved rows from the last service load. A reload replaces this list; a cancelled load
        /// leaves the previous list in place.
        /// </summary>
        private List<SpareSerialNumberDetailResponse> _allIdentifiers;
        /// <summary>
        /// Unsaved rows received from the add dialog. Reloading does not clear this list, so
        /// unsaved rows stay listed and counted after a refresh.
        /// </summary>
        private List<SpareSerialNumberDetailResponseViewModel> _newIdentifiers;
        private string _parentNavigationId;

        /// <summary>
        /// Backing fields for the status counters. UpdateCounts sets them from both lists whatever
        /// status filter is shown.
        /// </summary>
        private int _allCount;
        private int _availableCount;
        private int _mountedCount;
        private int _landedCount;
        private int _damagedCount;
        /// <summary>
        /// The rows bound to the view. It is created lazily by InitialiseIdentifiers and refilled
        /// by each Show method.
        /// </summary>
        private SpecialisedObservableCollection<SpareSerialNumberDetailResponseViewModel> _identifiers;
        private SpareSerialNumberDetailResponseViewModel _selectedIdentifier;
        /// <summary>
        /// Spare part being edited. Its VivId and the vessel id together decide whether a load
        /// request is sent at all.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;
        private bool _isInEditMode;
        private bool _isInViewMode;

        private RelayCommand _addIdentifierCommand;
        private RelayCommand _editIdentiferCommand;
        private RelayCommand _showAllIdentifiersCommand;
        private RelayCommand _showAvailableIdentifiersCommand;
        private RelayCommand _showMountedIdentifiersCommand;
        private RelayCommand _showLandedIdentifiersCommand;
        private RelayCommand _showDamagedIdentifiersCommand;
        private RelayCommand _deleteSerialNumberCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// The five counts cover every row in both lists and do not depend on the active filter.
        /// UpdateCounts writes them, and each setter notifies the view.
        /// </summary>
        public int AllCount
        {
            get { return _allCount; }
            set { Set(() => AllCount, ref _allCount, value); }
        }

        public int AvailableCount
        {
            get { return _availableCount; }
            set { Set(() => AvailableCount, ref _availableCount, value); }
        }

        public int MountedCount
        {
            get { return _mountedCount; }
            set { Set(() => MountedCount, ref _mountedCount, value); }
        }

        public int LandedCount
        {
            get { return _landedCount; }
            set { Set(() => LandedCount, ref _landedCount, value); }
        }

        public int DamagedCount
        {
            get { return _damagedCount; }
            set { Set(() => DamagedCount, ref _damagedCount, value); }
        }

        public SpecialisedObservableCollection<SpareSerialNumberDetailResponseViewModel> Identifiers
        {
            get { return _identifiers; }
            set { Set(() => Identifiers, ref _identifiers, value); }
        }

        /// <summary>
        /// The setter re-evaluates the edit and delete commands only when Set reports that the
        /// value actually changed.
        /// </summary>
        public SpareSerialNumberDetailResponseViewModel SelectedIdentifier
        {
            get { return _selectedIdentifier; }
            set { if (Set(() => SelectedIdentifier, ref _selectedIdentifier, value)) OnSelectedIdentifierChanged(); }
        }

        public VesselInventoryViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { if (Set(() => IsInViewMode, ref _isInViewMode, value)) { } }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access. Cleanup nulls the backing fields, so the next
        /// access builds a fresh command.
        /// </summary>
        public RelayCommand AddIdentifierCommand
        {
            get { return _addIdentifierCommand ?? (_addIdentifierCommand = new RelayCommand(AddIdentifier, CanAddIdentifier)); }
        }

        public RelayCommand EditIdentifierCommand
        {
            get { return _editIdentiferCommand ?? (_editIdentiferCommand = new RelayCommand(EditIdentifier, CanEditIdentifier)); }
        }

        public RelayCommand ShowAllIdentifiersCommand
        {
            get { return _showAllIdentifiersCommand ?? (_showAllIdentifiersCommand = new RelayCommand(ShowAllIdentifiers)); }
        }

        public RelayCommand ShowAvailableIdentifiersCommand
        {
            get { return _showAvailableIdentifiersCommand ?? (_showAvailableIdentifiersCommand = new RelayCommand(ShowAvailableIdentifiers)); }
        }

        public RelayCommand ShowMountedIdentifiersCommand
        {
            get { return _showMountedIdentifiersCommand ?? (_showMountedIdentifiersCommand = new RelayCommand(ShowMountedIdentifiers)); }
        }

        public RelayCommand ShowLandedIdentifiersCommand
        {
            get { return _showLandedIdentifiersCommand ?? (_showLandedIdentifiersCommand = new RelayCommand(ShowLandedIdentifiers)); }
        }

        public RelayCommand ShowDamagedIdentifiersCommand
        {
            get { return _showDamagedIdentifiersCommand ?? (_showDamagedIdentifiersCommand = new RelayCommand(ShowDamagedIdentifiers)); }
        }

        /// <summary>
        /// Enabled only for a selected row with Available status (see CanDeleteSerialNumber).
        /// </summary>
        public RelayCommand DeleteSerialNumberCommand
        {
            get { return _deleteSerialNumberCommand ?? (_deleteSerialNumberCommand = new RelayCommand(DeleteSerialNumber, CanDeleteSerialNumber)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The three registrations use ID-based tokens, so only messages addressed to this tab's ID
        /// reach it. Cleanup must unregister them with the same tokens.
        /// </summary>
        public UniqueIdentifierTabViewModel(INavigationContext navigationContext, UserMenuItem selectedVessel, VesselInventoryViewModel sharedObject, string parentNavigationId)
             : base(navigationContext, "UNIQUE IDENTIFIER/SERIAL NO.", true, false)
        {
            Messenger.Default.Register<List<SpareSerialNumberDetailResponseViewModel>>(this, ID, AddNewIdentifiers);
            Messenger.Default.Register<SpareSerialNumberDetailResponseViewModel>(this, ID + "EditUnsaveSpareSerialNumberToken", UpdateSerialNumber);
            Messenger.Default.Register<bool>(this, ID + "RefreshUniqueIdentifiers", RefreshTab);
            _selectedVessel = selectedVessel;
            // The null-conditional lets a null vessel leave the id and name null. GetRequest then
            // sends no request.
            _vesselId = _selectedVessel?.Identifier;
            _vesselName = _selectedVessel?.DisplayText;
            SharedObject = sharedObject;
            // The base Parameter points at the same shared inventory object.
            Parameter = SharedObject;
        }
        #endregion

        #region Design Constructor

        /// <summary>
        /// Used by the designer. It fills sample data only when IsInDesignMode is true, so at
        /// runtime it leaves the tab empty.
        /// </summary>
        public UniqueIdentifierTabViewModel()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GENERAL", true)
        {
            if (IsInDesignMode)
            {
                IsInEditMode = true;
                SharedObject = new VesselInventoryViewModel(new VesselInventory()
                {
                    VivId = "GLAS00084658",
                    IsConsumable = false,
                    VesselInventoryName = "Exhaust valve stud",
                    MakerReferenceNumber = "A1242605400123156489",
                    PlateSheetNumber = " P90101-0181-125",
                    DrawingPosition = " P90101-0181-125",
                    Comments = "Spare part",
                    HarmonizedNumber = "HN-154",
                    HarmonizedWeight = 56,
                    EstimatedCost = 35,
                    MeasurementUnit = "GLAS00000001",
                    IsCritical = true,
                    RemainingOnBoard = 1,
                    IsCertificateRequired = true,
                    CertificateName = "Certificate",
                    IsDangerousGoods = true,
                    DangerousGoods = "Flammable",
                    DglId = "GLAS00000001",
                    MinimumStock = 5,
                    OperationalMinimumStock = 4,
                    MinimumReorderLevel = 5,
                    LastPurchaseDate = DateTime.Now,
                    AverageCost = 33,
                    MappedComponents = new List<VesselInventoryEquip>()
                    {
                        new VesselInventoryEquip()
                        {
                            ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                            ComponentType = "BO 0 510 525 006",
                            ComponentPosition = "ER",
                            NumberFitted = 4,
                            SystemAreaName = "Main Propulsion Engine"
                        }
                    },
                    VesselInventoryLocationDetails = new List<VesselInventoryLocation>()
                    {
                        new VesselInventoryLocation()
                        {
                            MlaId = "1",
                            Quantity = 1,
                            PltId = "CPSS00000145",
                            VivId = "1"
                        },
                        new VesselInventoryLocation()
                        {
                            MlaId = "2",
                            Quantity = 2,
                            PltId = "CPSS00000144",
                            VivId = "2"
                        }
                    },
                    AlternativePartNumberDetails = new List<AlternativePartNumber>()
                    {
                        new AlternativePartNumber()
                        {
                            MlaId = "1",
                            ApnValue = "11"
                        },
                          new AlternativePartNumber()
                        {
                            MlaId = "2",
                            ApnValue = "11"
                        }
                    }
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                // Builds a label-to-value map from the sample part's fields when the sample has a
                // VivId.
                if (!string.IsNullOrWhiteSpace(SharedObject.VivId))
                {
                    Dictionary<string, string> descriptions = new Dictionary<string, string>
                    {
                        { "Part ID:", SharedObject.VivId },
                        { "Part Name:", SharedObject.VesselInventoryName },
                        { "Maker's Ref No.:", SharedObject.MakerReferenceNumber },
                        { "Plate/Sheet No.:", SharedObject.PlateSheetNumber },
                        { "Drawing Position:", SharedObject.DrawingPosition }
                    };
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Starts a reload without awaiting it and ignores the parameter. Busy state and
        /// cancellation are handled inside GetSpareSerialNumberDetails.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _ = GetSpareSerialNumberDetails();
        }

        /// <summary>
        /// Checks all listed rows for repeated serial numbers and counts only rows that are not
        /// deleted. Two live rows with the same serial number give a count of 2: an alert is shown,
        /// the loop stops and the method returns false. If one of the two is deleted, each count is
        /// 1 and validation passes. The result is also combined with the base validation.
        /// </summary>
        public override bool Validate()
        {
            var hasValidationError = true;
            if (Identifiers != null && Identifiers.Any())
            {
                foreach (var serialNumber in Identifiers)
                {
                    var count = Identifiers.Count(x => x.SerialNumber == serialNumber.SerialNumber && !x.IsDeleted);
                    hasValidationError = count <= 1 && hasValidationError;
                    if (count > 1)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Spare has duplicate serial numbers.");
                        break;
                    }
                }
            }
            return base.Validate() && hasValidationError;
        }

        /// <summary>
        /// Handler for the ID + "RefreshUniqueIdentifiers" token. A false payload does nothing.
        /// </summary>
        private void RefreshTab(bool shouldRefresh)
        {
            if (shouldRefresh)
            {
                _ = GetSpareSerialNumberDetails();
            }
        }

        /// <summary>
        /// Copies only the unsaved rows (those with a blank SsnId) onto the entity. The entity's
        /// list is replaced, not appended to. If there are no unsaved rows, UniqueIdentifiers is
        /// left as it was.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null && _identifiers != null && _identifiers.Any(i => string.IsNullOrWhiteSpace(i.SsnId)))
            {
                SharedObject.Entity.UniqueIdentifiers = new List<SpareSerialNumberDetailResponse>();
                // Each row's Entity is the object handed to the save. UploadAttachments later
                // matches the saved results back by RowIdentifier.
                SharedObject.Entity.UniqueIdentifiers.AddRange(_identifiers.Where(i => string.IsNullOrWhiteSpace(i.SsnId)).Select(i => i.Entity).ToList());
            }
        }

        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Handler for messages sent on the plain ID token. The incoming rows are copied into new
        /// view models, so the sender's instances are not kept. The counts and the "all" view are
        /// then rebuilt, which resets any status filter.
        /// </summary>
        private void AddNewIdentifiers(List<SpareSerialNumberDetailResponseViewModel> identifiers)
        {
            if (_newIdentifiers == null)
            {
                _newIdentifiers = new List<SpareSerialNumberDetailResponseViewModel>();
            }
            if (_newIdentifiers != null && identifiers != null)
            {
                AddIsDirty();
                _newIdentifiers.AddRange(TransformList(identifiers));

                UpdateCounts();
                ShowAllIdentifiers();
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// Handler for edits of unsaved rows. It finds the listed unsaved row with the same
        /// RowIdentifier and copies the edited properties and attachments into it. Saved rows
        /// (non-blank SsnId) are never matched here. ValueChanged is raised even when no row
        /// matched.
        /// </summary>
        private void UpdateSerialNumber(SpareSerialNumberDetailResponseViewModel updatedSerialNumber)
        {
            if (updatedSerialNumber != null && Identifiers != null && Identifiers.Any())
            {
                var unsavedSerialNumber = Identifiers.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.SsnId) && x.RowIdentifier == updatedSerialNumber.RowIdentifier);
                if (unsavedSerialNumber != null)
                {
                    unsavedSerialNumber.CopyPropertiesAndAttachments(updatedSerialNumber);
                }
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// Returns one new view model per input row, built with the false flag and filled by
        /// CopyPropertiesAndAttachments. A null or empty input returns null.
        /// </summary>
        private List<SpareSerialNumberDetailResponseViewModel> TransformList(List<SpareSerialNumberDetailResponseViewModel> identifiers)
        {
            if (identifiers != null && identifiers.Any())
            {
                var serialNumbers = new List<SpareSerialNumberDetailResponseViewModel>();
                foreach (var identifier in identifiers)
                {
                    var response = new SpareSerialNumberDetailResponseViewModel(base.NavigationContext, false);
                    response.CopyPropertiesAndAttachments(identifier);
                    serialNumbers.Add(response);
                }
                return serialNumbers;
            }
            return null;
        }

        /// <summary>
        /// Makes a new collection whose parameters point at the given ssnId and copies each
        /// document's entity fields and view-model state into new objects. Each copied document
        /// view model is still built with the source collection's Parameters. Null or empty input
        /// gives an empty collection with the new parameters.
        /// </summary>
        private DocumentDetailCollectionViewModel CopyAttachments(DocumentDetailCollectionViewModel attachments, string ssnId)
        {
            if (attachments != null && attachments.Any())
            {
                var documents = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(ssnId))
                {
                    AttachmentCount = attachments.AttachmentCount
                };
                foreach (var attachment in attachments)
                {
                    DocumentDetail details = new DocumentDetail()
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
                    var detailsViewModel =
                        new DocumentDetailViewModel(NavigationContext, attachments.Parameters, attachment.FilePath, base.ID, false)
                        {
                            Entity = details,
                            Group = attachment.Group,
                            Index = attachment.Index,
                            IsCategoryMandatory = attachment.IsCategoryMandatory,
                            IsDocumentUploaded = attachment.IsDocumentUploaded,
                            IsOpen = attachment.IsOpen,
                            IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                            SelectedCategory = attachment.SelectedCategory,
                            UploadState = attachment.UploadState
                        };
                    documents.Add(detailsViewModel);
                }
                return documents;
            }
            return new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(ssnId));
        }

        /// <summary>
        /// Attachment settings for one serial number: the spare serial number sub-module and
        /// category, not a final save, keyed by ssnId and the current vessel.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string ssnId)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.SpareSerialNo,
                Category = DocumentCategory.SpareSerialNoCrating,
                SourceId = ssnId,
                VesselId = _vesselId,
                EtxId = "GLAS00000151"
            };
        }

        private void OnSelectedIdentifierChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks the backing fields first, so the edit and delete commands are not created just to
        /// raise CanExecuteChanged. Each loaded row's SelectionChanged also points here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editIdentiferCommand != null)
            {
                EditIdentifierCommand.RaiseCanExecuteChanged();
            }
            if (_deleteSerialNumberCommand != null)
            {
                DeleteSerialNumberCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanEditIdentifier()
        {
            return _selectedIdentifier != null;
        }

        /// <summary>
        /// Opens the add/edit view with the part's details. For an unsaved row (blank SsnId) the
        /// row object itself is passed, because it has no id to load by. Edits to it come back
        /// through the EditUnsaveSpareSerialNumberToken message to UpdateSerialNumber.
        /// </summary>
        private void EditIdentifier()
        {
            if (_selectedIdentifier != null)
            {
                // Each part field falls back to null when no shared object is set, so navigation
                // still works without a part.
                var partName = _sharedObject != null ? _sharedObject.VesselInventoryName : null;
                var makerRefNo = _sharedObject != null ? _sharedObject.MakerReferenceNumber : null;
                var plateSheetNo = _sharedObject != null ? _sharedObject.PlateSheetNumber : null;
                var drawingPosition = _sharedObject != null ? _sharedObject.DrawingPosition : null;
                var vivId = _sharedObject != null ? _sharedObject.VivId : null;

                base.VMService.ModuleNavigationService.PlannedMaintenance
                      .NavigateAddEditUniqueIdentifierView(base.NavigationContext, new PMSNavigationParameter
                      {
                          VesselId = _vesselId,
                          ParentId = base.ID,
                          PartName = partName,
                          DrawingPosition = drawingPosition,
                          MakerRefNo = makerRefNo,
                          PlateSheetNo = plateSheetNo,
                          VivId = vivId,
                          UniqueIdentifierId = _selectedIdentifier.SsnId,
                          SelectedSpareSerialNumberToEdit = string.IsNullOrWhiteSpace(_selectedIdentifier.SsnId) ? _selectedIdentifier : null
                      });
            }
        }

        private bool CanAddIdentifier()
        {
            return true;
        }

        /// <summary>
        /// Opens the add dialog with the same part details as edit, but with no row. Rows created
        /// there return as a list on the plain ID token and reach AddNewIdentifiers.
        /// </summary>
        private void AddIdentifier()
        {
            var partName = _sharedObject != null ? _sharedObject.VesselInventoryName : null;
            var makerRefNo = _sharedObject != null ? _sharedObject.MakerReferenceNumber : null;
            var plateSheetNo = _sharedObject != null ? _sharedObject.PlateSheetNumber : null;
            var drawingPosition = _sharedObject != null ? _sharedObject.DrawingPosition : null;
            var vivId = _sharedObject != null ? _sharedObject.VivId : null;

            base.VMService.ModuleNavigationService.PlannedMaintenance
                      .NavigateAddUniqueIdentifierDialogView(base.NavigationContext, new PMSNavigationParameter
                      {
                          VesselId = _vesselId,
                          ParentId = base.ID,
                          PartName = partName,
                          DrawingPosition = drawingPosition,
                          MakerRefNo = makerRefNo,
                          PlateSheetNo = plateSheetNo,
                          VivId = vivId
                      });
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the saved rows for the current vessel and part. A new cancellation token is
        /// created for each load.
        /// </summary>
        private async Task GetSpareSerialNumberDetails()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();
            var request = GetRequest();

            try
            {
                // GetRequest returns null without a vessel id or VivId. No call is made then, and
                // the previous _allIdentifiers stays, or becomes empty if it was null.
                if (request != null)
                {
                    _allIdentifiers = await base.VMService.DataService.VesselPMSService
                                    .GetSpareSerialNumberDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy state is released in finally, so it is cleared even if the service call
                // throws.
                base.RemoveIsBusy();
            }
            if (_allIdentifiers == null)
            {
                _allIdentifiers = new List<SpareSerialNumberDetailResponse>();
            }
            // Counts are recomputed before the view is rebuilt. A load always ends on the
            // unfiltered view.
            UpdateCounts();
            ShowAllIdentifiers();
        }

        /// <summary>
        /// Appends five fixed sample rows with various statuses to _allIdentifiers, creating the
        /// list if needed.
        /// </summary>
        private void AddDummyItems()
        {
            if (_allIdentifiers == null)
            {
                _allIdentifiers = new List<SpareSerialNumberDetailResponse>();
            }
            _allIdentifiers.Add(new SpareSerialNumberDetailResponse() { AttachmentCount = 1, Condition = "New", IsCertificateReceived = true, IsCertificateUploaded = true, IsRented = true, LocationDescription = "Engine Room Store", Remarks = "Adjusted", SerialNumber = "2345920", SerialNumberDescription = "2345920 at Engine Room Store", StatusDescription = "Available", StatusId = SpareSerialNoStatus.Available.GetKeyValue() });
            _allIdentifiers.Add(new SpareSerialNumberDetailResponse() { AttachmentCount = 2, Condition = "New", IsCertificateReceived = true, IsCertificateUploaded = true, IsRented = false, LocationDescription = "Engine Room Store", Remarks = "Part received in order 4907 - 90633 on 03 Apr 2021", SerialNumber = "2345900", SerialNumberDescription = "2345900 at Engine Room Store", StatusDescription = "Available", StatusId = SpareSerialNoStatus.Available.GetKeyValue() });
            _allIdentifiers.Add(new SpareSerialNumberDetailResponse() { AttachmentCount = 3, Condition = "New", IsCertificateReceived = false, IsCertificateUploaded = false, IsRented = false, Remarks = "Used in WO Cylinder Liner Jacket inspection on Reported Date 08 May 2021", SerialNumber = "2345890", SerialNumberDescription = "2345890", StatusDescription = "Mounted", StatusId = SpareSerialNoStatus.Mounted.GetKeyValue() });
            _allIdentifiers.Add(new SpareSerialNumberDetailResponse() { AttachmentCount = 4, Condition = "New", LocationDescription = "Box MS -3", Remarks = "Part received in order on 31 Mar 2021", SerialNumber = "2345801", SerialNumberDescription = "2345920 at Box MS -3", StatusDescription = "Damaged", StatusId = SpareSerialNoStatus.Damaged.GetKeyValue() });
            _allIdentifiers.Add(new SpareSerialNumberDetailResponse() { AttachmentCount = 5, Condition = "New", IsCertificateReceived = true, Remarks = "Part landed on Port -Madeira, Portugal,EOSP - 18 Nov 2020 08:00 and FAOP - 25 Nov 2020 13:00, Landing Form", SerialNumber = "2345775", SerialNumberDescription = "2345775", StatusDescription = "Landed", StatusId = SpareSerialNoStatus.Landed.GetKeyValue() });
        }

        /// <summary>
        /// Resets the counts to zero and then adds the matches from both lists. For example, three
        /// loaded rows (two Available, one Mounted) plus one new Available row give All 4,
        /// Available 3, Mounted 1 and Damaged and Landed 0.
        /// </summary>
        private void UpdateCounts()
        {
            AllCount = 0;
            AvailableCount = 0;
            DamagedCount = 0;
            MountedCount = 0;
            LandedCount = 0;

            if (_allIdentifiers != null && _allIdentifiers.Any())
            {
                AllCount = _allIdentifiers.Count();
                AvailableCount = _allIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Available.GetKeyValue());
                DamagedCount = _allIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Damaged.GetKeyValue());
                MountedCount = _allIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Mounted.GetKeyValue());
                LandedCount = _allIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Landed.GetKeyValue());
            }
            if (_newIdentifiers != null && _newIdentifiers.Any())
            {
                AllCount += _newIdentifiers.Count();
                AvailableCount += _newIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Available.GetKeyValue());
                DamagedCount += _newIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Damaged.GetKeyValue());
                MountedCount += _newIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Mounted.GetKeyValue());
                LandedCount += _newIdentifiers.Count(i => i.StatusId == SpareSerialNoStatus.Landed.GetKeyValue());
            }
        }

        /// <summary>
        /// Builds a request only when the shared part has a non-blank VivId and the vessel id is
        /// non-blank; otherwise returns null.
        /// </summary>
        private SpareSerialNumberDetailRequest GetRequest()
        {
            if (_sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.VivId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new SpareSerialNumberDetailRequest
                {
                    VesselId = _vesselId,
                    VivId = _sharedObject.VivId
                };
            }
            return null;
        }

        /// <summary>
        /// Each status filter follows the same steps: clear the collection, make sure it exists,
        /// then add wrappers of matching saved rows followed by the matching unsaved rows.
        /// </summary>
        private void ShowDamagedIdentifiers()
        {
            ResetIdentifiers();
            InitialiseIdentifiers();

            if (_allIdentifiers != null && _allIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Damaged.GetKeyValue())
                && _identifiers != null)
            {
                // A new view model is built for each saved row on every rebuild, so a selection
                // from an earlier rebuild is not the same instance. Only these wrappers get the
                // SelectionChanged hook.
                Identifiers.AddRange(_allIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Damaged.GetKeyValue())
                           .Select(identifier => new SpareSerialNumberDetailResponseViewModel(identifier, base.NavigationContext)
                           {
                               SelectionChanged = RaiseCommandChanges
                           }));
            }

            if (_newIdentifiers != null && _newIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Damaged.GetKeyValue())
                && _identifiers != null)
            {
                // Unsaved rows are added as the same instances kept in _newIdentifiers, so edits
                // made through UpdateSerialNumber remain after switching filters.
                Identifiers.AddRange(_newIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Damaged.GetKeyValue()));
            }
        }

        /// <summary>
        /// Same steps as the damaged filter, matching the Landed status.
        /// </summary>
        private void ShowLandedIdentifiers()
        {
            ResetIdentifiers();
            InitialiseIdentifiers();

            if (_allIdentifiers != null && _allIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Landed.GetKeyValue()) 
                && _identifiers != null)
            {
                Identifiers.AddRange(_allIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Landed.GetKeyValue())
                           .Select(identifier => new SpareSerialNumberDetailResponseViewModel(identifier, base.NavigationContext)
                           {
                               SelectionChanged = RaiseCommandChanges
                           }));
            }

            if (_newIdentifiers != null && _newIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Landed.GetKeyValue())
                && _identifiers != null)
            {
                Identifiers.AddRange(_newIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Landed.GetKeyValue()));
            }
        }

        /// <summary>
        /// Same steps as the damaged filter, matching the Mounted status.
        /// </summary>
        private void ShowMountedIdentifiers()
        {
            ResetIdentifiers();
            InitialiseIdentifiers();

            if (_allIdentifiers != null && _allIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Mounted.GetKeyValue())
                && _identifiers != null)
            {
                Identifiers.AddRange(_allIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Mounted.GetKeyValue())
                           .Select(identifier => new SpareSerialNumberDetailResponseViewModel(identifier, base.NavigationContext)
                           {
                               SelectionChanged = RaiseCommandChanges
                           }));
            }

            if (_newIdentifiers != null && _newIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Mounted.GetKeyValue())
                && _identifiers != null)
            {
                Identifiers.AddRange(_newIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Mounted.GetKeyValue()));
            }
        }

        /// <summary>
        /// Same steps as the damaged filter, matching the Available status.
        /// </summary>
        private void ShowAvailableIdentifiers()
        {
            ResetIdentifiers();
            InitialiseIdentifiers();
            if (_allIdentifiers != null && _allIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Available.GetKeyValue())
                && _identifiers != null)
            {
                Identifiers.AddRange(_allIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Available.GetKeyValue())
                           .Select(identifier => new SpareSerialNumberDetailResponseViewModel(identifier, base.NavigationContext)
                           {
                               SelectionChanged = RaiseCommandChanges
                           }));
            }

            if (_newIdentifiers != null && _newIdentifiers.Any(i => i.StatusId == SpareSerialNoStatus.Available.GetKeyValue())
                && _identifiers != null)
            {
                Identifiers.AddRange(_newIdentifiers.Where(i => i.StatusId == SpareSerialNoStatus.Available.GetKeyValue()));
            }
        }

        /// <summary>
        /// Unfiltered view. Saved rows are wrapped with the extra false constructor flag, unlike in
        /// the status filters, and all unsaved rows are appended after them.
        /// </summary>
        private void ShowAllIdentifiers()
        {
            ResetIdentifiers();
            InitialiseIdentifiers();

            if (_allIdentifiers != null && _allIdentifiers.Any() && _identifiers != null)
            {
                Identifiers.AddRange(_allIdentifiers.Select(identifier => new SpareSerialNumberDetailResponseViewModel(identifier, base.NavigationContext, false)
                {
                    SelectionChanged = RaiseCommandChanges
                }));
            }
            if (_newIdentifiers != null && _identifiers != null)
            {
                Identifiers.AddRange(_newIdentifiers);
            }
        }

        /// <summary>
        /// Assigns through the Identifiers property so the view is notified when the collection is
        /// first created.
        /// </summary>
        private void InitialiseIdentifiers()
        {
            if (_identifiers == null)
            {
                Identifiers = new SpecialisedObservableCollection<SpareSerialNumberDetailResponseViewModel>(base.NavigationContext);
            }
        }

        /// <summary>
        /// Runs after a save. Each listed unsaved row is matched by RowIdentifier to the saved
        /// entity, takes its new SsnId and VesId, and then uploads its own attachments. The uploads
        /// run one after another because each one is awaited.
        /// </summary>
        public async Task UploadAttachments(VesselInventory details)
        {
            if (details != null && details.UniqueIdentifiers != null && details.UniqueIdentifiers.Any())
            {
                foreach (var item in _identifiers.Where(i => string.IsNullOrWhiteSpace(i.SsnId)))
                {
                    var savedIdenfitier = details.UniqueIdentifiers.FirstOrDefault(i => i.RowIdentifier == item.RowIdentifier);
                    if (savedIdenfitier != null)
                    {
                        item.SsnId = savedIdenfitier.SsnId;
                        item.VesId = savedIdenfitier.VesId;

                        await item.UploadAttachments();
                    }
                }
            }
        }

        /// <summary>
        /// Empties the existing collection in place rather than replacing it, so the view keeps its
        /// binding to the same instance.
        /// </summary>
        private void ResetIdentifiers()
        {
            if (_identifiers != null)
            {
                _identifiers.Reset();
            }
        }

        private bool CanDeleteSerialNumber()
        {
            return SelectedIdentifier != null && SelectedIdentifier.StatusId == SpareSerialNoStatus.Available.GetKeyValue();
        }

        /// <summary>
        /// Asks for confirmation first. A saved row is deleted through the service and the list is
        /// reloaded. An unsaved row is only removed from both local lists and the counts are
        /// recomputed, with no service call.
        /// </summary>
        private void DeleteSerialNumber()
        {
            if (SelectedIdentifier != null)
            {
                base.VMService.DialogService.Confirm("Are you sure you want to delete selected serial number?"
                                                    , (confirm) =>
                                                    {
                                                        if (confirm == true)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(SelectedIdentifier.SsnId))
                                                            {
                                                                _ = DeleteSerialNumberAsync();
                                                            }
                                                            else
                                                            {
                                                                _newIdentifiers.Remove(SelectedIdentifier);
                                                                _identifiers.Remove(SelectedIdentifier);
                                                                UpdateCounts();

                                                            }
                                                        }
                                                    });
            }
        }

        /// <summary>
        /// Deletes the row that is selected when this runs. On a true result it shows a message and
        /// reloads, which refreshes both the list and the counts. A false result or a cancellation
        /// does nothing.
        /// </summary>
        private async Task DeleteSerialNumberAsync()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                if (SelectedIdentifier != null)
                {
                    response = await base.VMService.DataService.VesselPMSService
                                                       .DeleteSpareSerialNumber(SelectedIdentifier.Entity, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (response != null && response.Result)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Serail number deleted successfully.");
                await GetSpareSerialNumberDetails();
            }
        }
        #endregion

        /// <summary>
        /// Removes the three Messenger registrations with the exact tokens used in the constructor,
        /// so no message reaches this tab once it is closed. Also cleans up the shared part object
        /// and the row collection, and drops the cached commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<SpareSerialNumberDetailResponseViewModel>>(this, ID, AddNewIdentifiers);
            Messenger.Default.Unregister<SpareSerialNumberDetailResponseViewModel>(this, ID + "EditUnsaveSpareSerialNumberToken", UpdateSerialNumber);
            Messenger.Default.Unregister<bool>(this, ID + "RefreshUniqueIdentifiers", RefreshTab);
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (_identifiers != null)
            {
                _identifiers.Cleanup();
                _identifiers = null;
            }

            _showAllIdentifiersCommand = null;
            _showAvailableIdentifiersCommand = null;
            _showDamagedIdentifiersCommand = null;
            _showLandedIdentifiersCommand = null;
            _showMountedIdentifiersCommand = null;
            _addIdentifierCommand = null;
            _editIdentiferCommand = null;
            _deleteSerialNumberCommand = null;
            base.Cleanup();
        }
    }
}
