/*
 * Edits one landed ODS gas item that arrives as the SharedObject of an
 * EnvironmentalManagementParameter. RefreshAsync reads the parameter into a working copy, sets up
 * the attachment collection, loads the condition lookups and the vessel header in parallel, and
 * then builds the location lookup. Save validates the copy, merges the current attachments into
 * its SerialNumberForDocuments and passes it to a save function supplied by the caller. The page
 * closes only when that function returns true. Change events from the item and the attachments
 * call RaiseCommandChanges so that the Save command's enabled state follows dirtiness, and Cleanup
 * detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    public class EditOdsGasLandedItemViewModel : BaseNavigationViewModel
    {
        string _vesselId;
        string _parentId;
        /// <summary>
        /// Copied from the item's SsnId. Whether it is blank decides whether attachments are copied
        /// from the item in memory or reloaded through Refresh.
        /// </summary>
        private string _ssnId;
        /// <summary>
        /// Save callback taken from FuncToBeExecutedOnSave. It receives Identifier and returns
        /// whether the save succeeded. While it is null, every Save ends in the failure alert.
        /// </summary>
        Func<object, bool> ExecutSave;
        /// <summary>
        /// Kept after ExtractParameters so that InitialiseAttachments can read SharedObject again.
        /// </summary>
        private EnvironmentalManagementParameter _parameter;
        private string _partName;
        public string PartName
        {
            get
            {
                return _partName;
            }

            set
            {
                Set(() => this.PartName, ref _partName, value);
            }
        }
        private string _makerRefNo;
        public string MakerRefNo
        {
            get
            {
                return _makerRefNo;
            }


            set
            {
                Set(() => this.MakerRefNo, ref _makerRefNo, value);
            }
        }


        private string _plateSheetNo;
        public string PlateSheetNo
        {
            get
            {
                return _plateSheetNo;
            }

            set
            {
                Set(() => this.PlateSheetNo, ref _plateSheetNo, value);
            }
        }

        private string _drawingPosition;
        public string DrawingPosition
        {
            get
            {
                return _drawingPosition;
            }

            set
            {
                Set(() => this.DrawingPosition, ref _drawingPosition, value);
            }
        }

        private DocumentDetailCollectionViewModel _attachments;

        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                Set(() => this.Attachments, ref _attachments, value);
            }
        }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        private LocationLookupControlViewModel _locationLookup;
        public LocationLookupControlViewModel LocationLookup
        {
            get
            {
                return _locationLookup;
            }
            set
            {
                Set(() => this.LocationLookup, ref _locationLookup, value);
            }
        }
        /// <summary>
        /// Working copy built in ExtractParameters rather than the shared object itself. Edits land
        /// here, and this object is what ExecutSave receives.
        /// </summary>
        private LandedInventoryItemForODSResponseViewModel _identifier;
        public LandedInventoryItemForODSResponseViewModel Identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                Set(() => this.Identifier, ref _identifier, value);
            }
        }

        private List<MaintenanceAttributeLookupViewModel> _conditionList;
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get
            {
                return _conditionList;
            }
            set
            {
                Set(() => this.ConditionList, ref _conditionList, value);
            }
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// Created lazily on first access. RaiseCommandChanges checks the field so that it never
        /// creates the command just to raise an event.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public EditOdsGasLandedItemViewModel() : base("Edit Landed Item") { }

        /// <summary>
        /// Order matters: ExtractParameters sets _vesselId and _ssnId, which the attachments, the
        /// vessel header and the location lookup all read. SetStartMarkDirty runs only after every
        /// loading step has finished.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            InitialiseAttachments();

            var token = GetCurrentCancellationToken();
            // Both loads run concurrently, but only the condition list receives the cancellation
            // token. A non-cancellation exception from either load surfaces here and stops the
            // remaining steps.
            await Task.WhenAll(GetConditionList(token), GetVesselHeaderDetail(_vesselId));

            InitialiseLocationLookup();

            _identifier?.SetStartMarkDirty();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The item is validated before the &amp;&amp; short-circuit, so base.Validate and the
        /// item's Validate both run. With no item, only the base result counts.
        /// </summary>
        public override bool Validate()
        {
            var itemValid = true;
            if (_identifier != null)
            {
                itemValid = _identifier.Validate();
            }
            return base.Validate() && itemValid;
        }
        /// <summary>
        /// Enabled when any of three sources is dirty: the item, any attachment that is dirty or
        /// new, or the navigation context.
        /// </summary>
        private bool CanSave() => (_identifier != null && _identifier.IsDirty) || (Attachments != null && Attachments.Any(x => x.IsDirty || x.IsNew)) || (NavigationContext != null && NavigationContext.IsDirty);

        /// <summary>
        /// If validation fails, nothing happens here and no message is shown.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                if (Identifier != null)
                {
                    // An existing non-empty document list is cleaned up and then refilled.
                    // Otherwise a fresh container with an empty collection is created, so the
                    // AddRange below always has a target.
                    if (Identifier.SerialNumberForDocuments != null && Identifier.SerialNumberForDocuments.DocumentItems != null && Identifier.SerialNumberForDocuments.DocumentItems.Any())
                    {
                        Identifier.SerialNumberForDocuments.DocumentItems.Cleanup();
                    }
                    else
                    {
                        Identifier.SerialNumberForDocuments = new ODSGasPartSerialNumberDetailViewModel()
                        {
                            DocumentItems = new DocumentDetailCollectionViewModel()
                        };
                    }

                    Identifier.SerialNumberForDocuments.DocumentItems.AddRange(Attachments);
                }
                // A missing callback and a false result both show the same error and leave the
                // page open.
                if (ExecutSave != null && ExecutSave(Identifier))
                {
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save data.");
                }


            }
        }

        /// <summary>
        /// The collection is created on the first refresh only. Later refreshes reuse it, but
        /// VesselId and SourceId are applied again each time.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    IsFinalSave = false,
                    DocumentSubModule = SubModule.ODSGasManagement,
                    Category = DocumentCategory.ODSGAS_PartDocuments,
                    IsLinkButtonVisible=false,
                    EtxId = "GLAS00000151"
                });
            }
            if (_attachments != null && _attachments.Parameters != null)
            {
                _attachments.Parameters.VesselId = _vesselId;
                _attachments.Parameters.SourceId = _ssnId;
            }

            // An item with no SsnId has nothing stored to reload, so its attachments are copied
            // from the shared item's in-memory documents. An item with an SsnId reloads through
            // Refresh, and OnRefreshComplete then merges in the local changes.
            if (string.IsNullOrWhiteSpace(_ssnId) && _parameter != null && _parameter.SharedObject != null && _parameter.SharedObject is LandedInventoryItemForODSResponseViewModel)
            {
                var identifier = _parameter.SharedObject as LandedInventoryItemForODSResponseViewModel;
                if (identifier != null && identifier.SerialNumberForDocuments != null)
                    Attachments.AddRange(identifier.SerialNumberForDocuments.DocumentItems);
            }
            else
                Attachments.Refresh();

            // Removing before adding keeps repeated RefreshAsync calls from subscribing the same
            // handler twice.
            Attachments.OnRefreshComplete -= OnRefreshComplete;
            Attachments.OnRefreshComplete += OnRefreshComplete;

            Attachments.OnDocumentCollectionChanged -= RaiseCommandChanges;
            Attachments.OnDocumentCollectionChanged += RaiseCommandChanges;

        }
        /// <summary>
        /// Runs after the attachment collection finishes refreshing. For an item with an SsnId, it
        /// appends local documents that have no DatId and copies IsDeleted flags onto loaded
        /// documents with the same DatId. For example, three loaded documents, one of them flagged
        /// deleted locally, plus one local document without a DatId give four entries and an
        /// AttachmentCount of 3.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (_attachments != null)
            {
                // Remove-then-add keeps a single subscription even if this handler runs on every
                // refresh.
                _attachments.OnPropertyValuesChanged -= RaiseCommandChanges;
                _attachments.OnPropertyValuesChanged += RaiseCommandChanges;
                if (!string.IsNullOrWhiteSpace(_ssnId) && _identifier!=null && _identifier.SerialNumberForDocuments!=null && _identifier.SerialNumberForDocuments.DocumentItems!=null)
                {
                    // Documents without a DatId are taken here to be local additions, so they are
                    // added alongside the loaded list.
                    if (_identifier.SerialNumberForDocuments.DocumentItems.Any(x => string.IsNullOrWhiteSpace(x.DatId)))
                    {
                        Attachments.AddRange(_identifier.SerialNumberForDocuments.DocumentItems.Where(x => string.IsNullOrWhiteSpace(x.DatId)));
                    }
                    _identifier.SerialNumberForDocuments.DocumentItems.ToList().ForEach(item =>
                {
                    void ApplyDeletedState()
                    {
                        // Only the first attachment with a matching DatId takes the flag.
                        var matchedItems = Attachments.Where(x => x.DatId == item.DatId).FirstOrDefault();
                        if (matchedItems != null)
                        {
                            matchedItems.IsDeleted = item.IsDeleted;
                        }
                    }
                    ;
                    ApplyDeletedState();
                });
                    // The count excludes entries flagged deleted, including those just updated
                    // above.
                    Attachments.AttachmentCount = Attachments.Where(x => !x.IsDeleted).Count();
                }
            }
        }
        private void Identifier_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Uploads the collection's documents under the vessel and SSN with the ODS gas part
        /// category, then closes the page. It closes even when there is no collection to upload.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (_attachments != null)
            {
                AddIsBusy();
                await _attachments.UploadAttachments(_vesselId, _ssnId, DocumentCategory.ODSGAS_PartDocuments);
                RemoveIsBusy();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// Any parameter that is not an EnvironmentalManagementParameter is ignored, and the fields
        /// keep their previous values.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                _parameter = parameter as EnvironmentalManagementParameter;

                if (_parameter.SharedObject != null && _parameter.SharedObject is LandedInventoryItemForODSResponseViewModel)
                {
                    var item = _parameter.SharedObject as LandedInventoryItemForODSResponseViewModel;

                    // Scalar fields are copied into a new view model so that edits do not touch
                    // the shared object's own properties. The item's ID becomes UinqueIdentifier,
                    // and serial number validation is switched on.
                    Identifier = new LandedInventoryItemForODSResponseViewModel(NavigationContext, false)
                    {
                        SerialNumber = item.SerialNumber,
                        LocationId = item.LocationId,
                        Location = item.Location,
                        Condition = item.Condition,
                        ConditionId = item.ConditionId,
                        Volume = item.Volume,
                        SsnId = item.SsnId,
                        IsValidateSerialNumber = true,
                        UinqueIdentifier = item.ID,
                        ManufacturerName = item.ManufacturerName,
                        SerialNumberForDocuments = item.SerialNumberForDocuments
                    };

                    _vesselId = item.VesselId;
                    _ssnId = item.SsnId;
                    PartName = item.PartName;
                    MakerRefNo = item.Maker;
                    DrawingPosition = item.DrawingPosition;
                    PlateSheetNo = item.PlateSheetNumber;
                }

                if (_parameter.FuncToBeExecutedOnSave != null)
                {
                    // The explicit cast requires the supplied delegate to be exactly Func<object,
                    // bool>; any other delegate type makes the cast throw.
                    ExecutSave = (Func<object, bool>)_parameter.FuncToBeExecutedOnSave;
                }
                if (_identifier != null)
                {
                    // Each property change on the working copy re-evaluates SaveCommand.
                    _identifier.PropertyChanged += Identifier_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The header view model is created once and then only retargeted to the vessel. Each
        /// AddIsBusy is paired with a RemoveIsBusy.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        /// <summary>
        /// The lookup is built only once. Its initial selection comes from the item's LocationId
        /// and Location, so a later refresh does not reset it.
        /// </summary>
        private void InitialiseLocationLookup()
        {
            if (_locationLookup == null)
            {
                LocationLookup = new LocationLookupControlViewModel(NavigationContext, _vesselId, OnSelectedLocationChanged);
                if (_identifier != null && !string.IsNullOrWhiteSpace(_identifier.LocationId))
                {
                    LocationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup
                    {
                        Identifier = _identifier.LocationId,
                        Description = _identifier.Location
                    });
                }

            }

        }
        /// <summary>
        /// Both location fields are cleared first, so a null selection or an entity without data
        /// leaves the item with no location rather than the old one.
        /// </summary>
        private void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            if (_identifier != null)
            {
                _identifier.Location = null;
                _identifier.LocationId = null;
                if (selectedLocation != null && selectedLocation.Entity != null)
                {
                    _identifier.Location = selectedLocation.Entity.Description;
                    _identifier.LocationId = selectedLocation.Entity.Identifier;
                }
            }

        }
        /// <summary>
        /// The busy flag is released in finally on every path. A cancellation is swallowed and
        /// leaves ConditionList as it was, as does a null or empty result, while other exceptions
        /// propagate to RefreshAsync.
        /// </summary>
        private async Task GetConditionList(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> conditionData = null;
            try
            {
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.ConditionNormalAbnormal }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //DO NOTHING
            }
            finally
            {
                RemoveIsBusy();
            }
            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }
        /// <summary>
        /// Event handlers are detached before each child is cleaned up, and the fields are nulled.
        /// Because the command field is reset, the next access to SaveCommand creates a new one.
        /// The item itself is kept, with only its dirty state cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (Attachments != null)
            {
                Attachments.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Attachments.OnPropertyValuesChanged -= RaiseCommandChanges;
                Attachments.OnRefreshComplete -= OnRefreshComplete;
                Attachments.Cleanup();
                _attachments = null;
            }
            if (_identifier != null)
            {
                _identifier.ClearIsDirty();
            }
            if (_locationLookup != null)
            {
                _locationLookup.Cleanup();
                _locationLookup = null;
            }
            if (_conditionList != null)
            {
                _conditionList.Clear();
                _conditionList = null;
            }
            ExecutSave = null;

            _saveCommand = null;
            base.Cleanup();
        }
    }
}
