/*
 * Wraps one SpareSerialNumberDetailResponse entity as a bindable view model. While Entity is set,
 * each scalar property reads and writes the entity, calls AddConditionalIsDirty only when the
 * value changes, and raises a change notification. The initialising constructors run
 * OnInitialised, which registers validation rules, builds the location, company and attachment
 * child view models, ensures a RowIdentifier, and sets IsEnabled and StatusColor. Lookup
 * selections come back through callbacks that clear, then refill, the matching id and description
 * fields. ExecuteSave sends the entity to the vessel PMS data service,
 * CopyPropertiesAndAttachments clones another instance with rebuilt attachments, and Cleanup
 * releases children and delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using System.Threading;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SpareSerialNumberDetailResponseViewModel : BaseEntityWrapper<SpareSerialNumberDetailResponse>
    {
        /// <summary>
        /// Starts from a new, empty entity. Like the other entity-taking constructors it ends with
        /// OnInitialised, so validations, lookups, attachments and RowIdentifier exist before the
        /// caller uses the instance.
        /// </summary>
        public SpareSerialNumberDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new SpareSerialNumberDetailResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same new-entity start, but through the shorter base overload that takes no
        /// isStartMarkingDirty argument.
        /// </summary>
        public SpareSerialNumberDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new SpareSerialNumberDetailResponse(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, so InitialiseRowIdentifiers keeps its RowIdentifier unless it
        /// is default(Guid), and IsEnabled and StatusColor reflect the loaded SsnId and StatusId.
        /// </summary>
        public SpareSerialNumberDetailResponseViewModel(SpareSerialNumberDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation: no validation rules, lookups, attachment collection or row
        /// identifier are set up, and the base class is built through its parameterless
        /// constructor.
        /// </summary>
        public SpareSerialNumberDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity through the shortest base overload, then initialises as the
        /// other constructors do.
        /// </summary>
        public SpareSerialNumberDetailResponseViewModel(SpareSerialNumberDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Read by OnIsDamagedChanged to choose between the Damaged and Serviceable status keys.
        /// </summary>
        private bool _isDamaged;
        /// <summary>
        /// InitialiseCompanyLookup tests this for null so the lookup is built once; Cleanup calls
        /// Cleanup on it and clears it.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup = null;
        /// <summary>
        /// Backing for SelectedLocation; the parameterless OnSelectedLocationChanged copies its
        /// Identifier and Description into the entity.
        /// </summary>
        private Lookup _selectedLocation = null;
        private Lookup _selectedUnit = null;
        /// <summary>
        /// Created by InitialiseAttachments, replaced by CopyPropertiesAndAttachments, and handed
        /// to the dialog and the upload as the same object.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Written by SetStatusColor at initialisation or copied from another instance; nothing
        /// else shown derives it.
        /// </summary>
        private KPI _statusColor;
        private MaintenanceAttributeLookupViewModel _selectedCondition;
        private MaintenanceAttributeLookupViewModel _selectedStatus;
        private LocationLookupControlViewModel _locationLookup;
        private bool _isSelected;
        private bool _isEnabled;
        /// <summary>
        /// Built lazily by ViewAttachmentsCommand; Cleanup nulls it, so a later access builds a new
        /// command.
        /// </summary>
        private RelayCommand _viewAttachmentsCommand;
        /// <summary>
        /// Backing for ConditionList; Cleanup calls Cleanup on it before clearing the reference.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _conditionList = null;
                
        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter returns null or the
        /// type's default while Entity is null. The setter ignores the value entirely when Entity
        /// is null. Otherwise it writes and calls AddConditionalIsDirty only when static Equals
        /// says the value differs, and raises PropertyChanged on every assignment. Example: setting
        /// SsnId to "A" twice writes and calls AddConditionalIsDirty once but notifies twice.
        /// </summary>
        public string SsnId
        {
            get => Entity?.SsnId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VivId
        {
            get => Entity?.VivId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string SerialNumber
        {
            get => Entity?.SerialNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string SerialNumberDescription
        {
            get => Entity?.SerialNumberDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumberDescription, value))
                    {
                        Entity.SerialNumberDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNumberDescription);
                }
            }
        }

        public string MlaIdSource
        {
            get => Entity?.MlaIdSource;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }

        public string SourceDescription
        {
            get => Entity?.SourceDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceDescription);
                }
            }
        }

        public string PilIdLocation
        {
            get => Entity?.PilIdLocation;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilIdLocation, value))
                    {
                        Entity.PilIdLocation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdLocation);
                }
            }
        }

        public string LocationId
        {
            get => Entity?.LocationId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string LocationDescription
        {
            get => Entity?.LocationDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationDescription, value))
                    {
                        Entity.LocationDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationDescription);
                }
            }
        }

        public string ConditionId
        {
            get => Entity?.ConditionId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }

        public string Condition
        {
            get => Entity?.Condition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        /// <summary>
        /// The ?? default yields false when Entity is null. This flag also decides whether the
        /// CompanyId validation rule applies at all.
        /// </summary>
        public bool IsRented
        {
            get => Entity?.IsRented ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRented, value))
                    {
                        Entity.IsRented = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRented);
                }
            }
        }

        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public bool IsCertificateReceived
        {
            get => Entity?.IsCertificateReceived ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateReceived, value))
                    {
                        Entity.IsCertificateReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCertificateReceived);
                }
            }
        }

        public bool IsCertificateUploaded
        {
            get => Entity?.IsCertificateUploaded ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateUploaded, value))
                    {
                        Entity.IsCertificateUploaded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCertificateUploaded);
                }
            }
        }

        /// <summary>
        /// Equals on boxed decimals compares values, so assigning 1.00m over a stored 1.0m counts
        /// as no change: the entity keeps 1.0m and AddConditionalIsDirty is not called, though
        /// PropertyChanged still fires.
        /// </summary>
        public decimal? Volume
        {
            get => Entity?.Volume;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Volume);
                }
            }
        }

        public string Manufacturer
        {
            get => Entity?.Manufacturer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Manufacturer, value))
                    {
                        Entity.Manufacturer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Manufacturer);
                }
            }
        }

        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Also written by the handler InitialiseAttachments adds to the attachment collection, so
        /// a changed document count reaches the entity and AddConditionalIsDirty like a user edit.
        /// </summary>
        public int AttachmentCount
        {
            get => Entity?.AttachmentCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// InitialiseRowIdentifiers replaces default(Guid) through this setter, so a fresh
        /// identifier goes through AddConditionalIsDirty like any other change.
        /// </summary>
        public Guid RowIdentifier
        {
            get => Entity?.RowIdentifier ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        public string UnitId
        {
            get => Entity?.UnitId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        public string UnitDescription
        {
            get => Entity?.UnitDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitDescription, value))
                    {
                        Entity.UnitDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitDescription);
                }
            }
        }

        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// Equals compares references here unless InventoryBarcode overrides it.
        /// CopyPropertiesAndAttachments does not copy this value.
        /// </summary>
        public InventoryBarcode BarcodeDetail
        {
            get => Entity?.BarcodeDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BarcodeDetail, value))
                    {
                        Entity.BarcodeDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BarcodeDetail);
                }
            }
        }

        /// <summary>
        /// Filled from LongDescription by the lookup-item overload of OnSelectedLocationChanged and
        /// cleared with it. The parameterless overload and CopyPropertiesAndAttachments leave it
        /// untouched.
        /// </summary>
        public string LocationHierarchy
        {
            get => Entity?.LocationHierarchy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationHierarchy, value))
                    {
                        Entity.LocationHierarchy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationHierarchy);
                }
            }
        }   
        
        public DateTime? ExpiryDate
        {
            get => Entity?.ExpiryDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        /// <summary>
        /// Public delegate fields that callers assign. SelectionChanged is raised through
        /// RaiseOnSelectionChange and SelectedLocationChanged through RaiseSelectedLocationChange,
        /// each behind a null check. Cleanup sets all three to null, so the instance stops
        /// referencing its subscribers.
        /// </summary>
        public Action ExternalChanges;
        public Action SelectionChanged;
        /// <summary>
        /// Receives the chosen location together with this instance, so one handler can serve many
        /// serial-number rows.
        /// </summary>
        public Action<Lookup, SpareSerialNumberDetailResponseViewModel> SelectedLocationChanged;

        /// <summary>
        /// The child builders read VesId and SsnId, so they capture the values present at
        /// construction. UploadAttachments later refreshes the attachment parameters, but the
        /// location lookup keeps its VesId.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            InitialiseLocationLookup();
            InitialiseAttachments();
            InitialiseRowIdentifiers();
            InitialiseCompanyLookup();
            // Null, empty or whitespace SsnId gives false. The SsnId setter does not update
            // IsEnabled afterwards.
            IsEnabled = !string.IsNullOrWhiteSpace(SsnId);
            // The StatusId setter does not call SetStatusColor, so the colour reflects the
            // StatusId present at this point.
            SetStatusColor();
        }

        /// <summary>
        /// The command is built on first access. CanViewAttachments enables it only while SsnId is
        /// not blank.
        /// </summary>
        public RelayCommand ViewAttachmentsCommand
        {
            get
            {
                return _viewAttachmentsCommand
                       ?? (_viewAttachmentsCommand = new RelayCommand(
                           ViewAttachments,
                           CanViewAttachments));
            }
        }

        /// <summary>
        /// Passes the entity and token straight to SaveSpareUniqueIdentifierDetails with a fixed
        /// true argument and returns that service's response unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<SpareSerialNumberDetailResponse>> ExecuteSave(
            SpareSerialNumberDetailResponse entity,
            CancellationToken token)
        {
            return await VMService.DataService.VesselPMSService.SaveSpareUniqueIdentifierDetails(entity, true, token);
        }

        /// <summary>
        /// True maps to the Damaged key and false to Serviceable. Both go through the StatusId
        /// setter, so the entity changes and AddConditionalIsDirty runs only when the key differs.
        /// StatusColor is not touched here.
        /// </summary>
        private void OnIsDamagedChanged()
        {
            if (_isDamaged)
            {
                StatusId = EnumsHelper.GetKeyValue(SpareSerialNoStatus.Damaged);
            }
            else
            {
                StatusId = EnumsHelper.GetKeyValue(SpareSerialNoStatus.Serviceable);
            }
        }

        /// <summary>
        /// Built once, limited to principal manager, manager-owner and supplier companies, with no
        /// preset selection and the currency hidden. Choices come back through
        /// OnSelectedCompanyChanged.
        /// </summary>
        private void InitialiseCompanyLookup()
        {
            if (_companyLookup == null)
            {
                CompanyLookup = new CompanyLookupControlViewModel(
                    NavigationContext,
                    new CompanyLookupParameters()
                    {
                        CompanyType = null,
                        SelectedItem = null,
                        CompanyTypes =  new List<CompanyTypeEnum> { CompanyTypeEnum.PrincipalManager,   CompanyTypeEnum.ManagerOwner, CompanyTypeEnum.Supplier},
                        ShowCurrency = false,
                    },
                    OnSelectedCompanyChanged
                );
            }
        }

        /// <summary>
        /// Clearing first means a null selection leaves CompanyId and Manufacturer null, and a new
        /// company never keeps the old one's values. Switching from company X to Y sets CompanyId
        /// to null, then to Y's id.
        /// </summary>
        private void OnSelectedCompanyChanged(
           BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            ClearCompanyDetails();

            if (selectedCompany != null)
            {
                SetCompany(selectedCompany.Entity);
            }
        }

        /// <summary>
        /// Clears what SetCompany fills: the company id and the manufacturer name.
        /// </summary>
        public void ClearCompanyDetails()
        {
            CompanyId = null;
            Manufacturer = null;
        }

        /// <summary>
        /// A null argument changes nothing, so a caller that wants a reset must call
        /// ClearCompanyDetails. Manufacturer takes the company's name.
        /// </summary>
        public void SetCompany(CompanySearchResponse selectedCompany)
        {
            if (selectedCompany != null)
            {
                CompanyId = selectedCompany.CompanyId;
                Manufacturer = selectedCompany.CompanyName;
            }
        }

        /// <summary>
        /// A non-default identifier, such as one loaded with an existing entity, is kept.
        /// </summary>
        private void InitialiseRowIdentifiers()
        {
            if (RowIdentifier == default(Guid))
            {
                RowIdentifier = Guid.NewGuid();
            }
        }

        /// <summary>
        /// The parameters were filled during InitialiseAttachments with that moment's SsnId and
        /// VesId. Copying them again here picks up any identifier assigned since. When _attachments
        /// or its Parameters is null, nothing is uploaded and the task completes.
        /// </summary>
        public async Task UploadAttachments()
        {
            if (_attachments != null && _attachments.Parameters != null)
            {
                _attachments.Parameters.SourceId = SsnId;
                _attachments.Parameters.VesselId = VesId;
                await _attachments.UploadAttachments(VesId, SsnId, DocumentCategory.Attachment);
            }
        }

        /// <summary>
        /// Clears both fields before refilling, so a null SelectedLocation leaves them null. Unlike
        /// the lookup-item overload, it leaves LocationHierarchy alone and raises
        /// SelectedLocationChanged with SelectedLocation and this instance.
        /// </summary>
        private void OnSelectedLocationChanged()
        {
            LocationId = null;
            LocationDescription = null;

            if (_selectedLocation != null)
            {
                LocationId = _selectedLocation.Identifier;
                LocationDescription = _selectedLocation.Description;
            }
            RaiseSelectedLocationChange(SelectedLocation);
        }

        /// <summary>
        /// Same clear-then-fill rule from _selectedUnit. A null selection leaves UnitId and
        /// UnitDescription null.
        /// </summary>
        private void OnSelectedUnitChanged()
        {
            UnitId = null;
            UnitDescription = null;

            if (_selectedUnit != null)
            {
                UnitId = _selectedUnit.Identifier;
                UnitDescription = _selectedUnit.Description;
            }
        }

        /// <summary>
        /// Creates the collection with fixed attachment parameters only when none exists, then
        /// stamps the current VesId and SsnId onto whichever collection is present.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(
                    NavigationContext,
                    new AttachmentParameters
                    {
                        IsFinalSave = false,
                        DocumentSubModule = SubModule.UniqueIdentifier,
                        Category = DocumentCategory.Attachment,
                        IsLinkButtonVisible = false,
                        EtxId = "GLAS00000151"
                    });
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = VesId;
                Attachments.Parameters.SourceId = SsnId;
            }

            // Each call adds a handler. The handler reads the Attachments property when it runs,
            // so after Attachments is replaced it reports the new collection's Count.
            Attachments.OnDocumentCollectionChanged += () =>
            {
                AttachmentCount = Attachments.Count;
            };
        }

        /// <summary>
        /// Fills StatusId and StatusDescription from AttributeId and AttributeName, or leaves both
        /// null when nothing is selected. StatusColor is not recomputed here.
        /// </summary>
        private void OnSelectedStatusChanged()
        {
            StatusId = null;
            StatusDescription = null;

            if (_selectedStatus != null)
            {
                StatusId = _selectedStatus.AttributeId;
                StatusDescription = _selectedStatus.AttributeName;
            }
        }

        /// <summary>
        /// Fills Condition and ConditionId from the selected attribute, or leaves both null. Runs
        /// only when the SelectedCondition setter reports a real change.
        /// </summary>
        private void OnSelectedConditionChanged()
        {
            ConditionId = null;
            Condition = null;

            if (_selectedCondition != null)
            {
                Condition = _selectedCondition.AttributeName;
                ConditionId = _selectedCondition.AttributeId;
            }
        }

        /// <summary>
        /// Built once and given the VesId current at initialisation. Cleanup releases it.
        /// </summary>
        private void InitialiseLocationLookup()
        {
            if (_locationLookup == null)
            {
                // The compiler picks whichever OnSelectedLocationChanged overload matches the
                // lookup's callback parameter type.
                LocationLookup =
                    new LocationLookupControlViewModel(NavigationContext, VesId, OnSelectedLocationChanged);
            }
        }

        /// <summary>
        /// Takes Description, Identifier and LongDescription from the chosen Lookup. A null item or
        /// a null Entity clears all three. Unlike the parameterless overload, it neither sets
        /// SelectedLocation nor raises SelectedLocationChanged.
        /// </summary>
        private void OnSelectedLocationChanged(
            BaseScrollItem<Lookup> selectedLocation)
        {
            LocationDescription = null;
            LocationId = null;
            if (selectedLocation != null && selectedLocation.Entity != null)
            {
                LocationDescription = selectedLocation.Entity.Description;
                LocationId = selectedLocation.Entity.Identifier;
                LocationHierarchy = selectedLocation.Entity.LongDescription;
            }
            else
            {
                LocationDescription = null;
                LocationId = null;
                LocationHierarchy = null;
            }
        }

        /// <summary>
        /// A StatusId that matches none of the four keys, including null, leaves StatusColor as it
        /// was. Serviceable shows Green, ServiceDue shows Red, OutOfService shows Warning and
        /// Damaged shows Purple.
        /// </summary>
        private void SetStatusColor()
        {
            // Static Equals is used, so a null StatusId falls through each branch without
            // throwing.
            if (Equals(StatusId, EnumsHelper.GetKeyValue(SpareSerialNoStatus.Serviceable)))
            {
                StatusColor = KPI.Green;
            }
            else if (Equals(StatusId, EnumsHelper.GetKeyValue(SpareSerialNoStatus.ServiceDue)))
            {
                StatusColor = KPI.Red;
            }
            else if (Equals(StatusId, EnumsHelper.GetKeyValue(SpareSerialNoStatus.OutOfService)))
            {
                StatusColor = KPI.Warning;
            }
            else if (Equals(StatusId, EnumsHelper.GetKeyValue(SpareSerialNoStatus.Damaged)))
            {
                StatusColor = KPI.Purple;
            }
        }

        /// <summary>
        /// Each rule returns a message when its check fails and string.Empty when it passes.
        /// Whitespace-only SerialNumber or LocationId counts as blank. The condition rule tests
        /// SelectedCondition, not ConditionId, so a ConditionId set directly, as
        /// CopyPropertiesAndAttachments does, still reports blank until SelectedCondition is
        /// assigned.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SerialNumber, () => string.IsNullOrWhiteSpace(SerialNumber)
            ? "Unique Identifier/Serial Number cannot be blank."
            : string.Empty);

            AddPropertyValidation(() => LocationId, () => string.IsNullOrWhiteSpace(LocationId)
            ? "Location cannot be blank."
            : string.Empty);

            AddPropertyValidation(() => SelectedCondition, () => SelectedCondition == null
            ? "Condition cannot be blank."
            : string.Empty);

            // With IsRented true and CompanyId "  ", the message is returned. With IsRented false,
            // the rule passes for any CompanyId, null included.
            AddPropertyValidation(() => CompanyId, () => IsRented && string.IsNullOrWhiteSpace(CompanyId)
            ? "Rented company cannot be blank."
            : string.Empty);
        }

        /// <summary>
        /// The null check covers instances with no subscriber and those already cleaned up, since
        /// Cleanup sets the field to null.
        /// </summary>
        private void RaiseOnSelectionChange()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Passes this instance along with the location, so a shared handler knows which row
        /// changed.
        /// </summary>
        private void RaiseSelectedLocationChange(Lookup selectedLocation)
        {
            if (SelectedLocationChanged != null)
            {
                SelectedLocationChanged(selectedLocation, this);
            }
        }

        /// <summary>
        /// Same blank test as IsEnabled, but evaluated on each query, so it follows the current
        /// SsnId.
        /// </summary>
        private bool CanViewAttachments()
        {
            return !string.IsNullOrWhiteSpace(SsnId);
        }

        /// <summary>
        /// ParentId comes from the base class's ID. The parameters are built fresh by the
        /// parameterless GetAttachmentParameters, which sets no VesselId. The existing collection
        /// object is passed itself, not a copy.
        /// </summary>
        private void ViewAttachments()
        {
            var payload = new Dictionary<string, object>()
            {
                {"ParentId", ID},
                {"SourceId", SsnId},
                {"AttachmentParameters", GetAttachmentParameters()},
                {"Attachments", _attachments}
            };
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, payload);
        }

        /// <summary>
        /// SourceId is the current SsnId. Unlike the ssnId overload below, it sets no VesselId, and
        /// neither overload sets IsLinkButtonVisible.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.UniqueIdentifier,
                Category = DocumentCategory.Attachment,
                SourceId = SsnId,
                EtxId = "GLAS00000151"
            };
        }

        /// <summary>
        /// Copies through the public setters, so each differing value is written to the entity,
        /// passed through AddConditionalIsDirty and notified. A null argument throws
        /// NullReferenceException at the first assignment. BarcodeDetail, LocationHierarchy, the
        /// selected lookups and IsEnabled stay as they were.
        /// </summary>
        public void CopyPropertiesAndAttachments(SpareSerialNumberDetailResponseViewModel serialNumberToCopy)
        {
            AttachmentCount = serialNumberToCopy.AttachmentCount;
            CompanyId = serialNumberToCopy.CompanyId;
            SsnId = serialNumberToCopy.SsnId;
            Condition = serialNumberToCopy.Condition;
            ConditionId = serialNumberToCopy.ConditionId;
            IsCertificateReceived = serialNumberToCopy.IsCertificateReceived;
            IsCertificateUploaded = serialNumberToCopy.IsCertificateUploaded;
            IsDeleted = serialNumberToCopy.IsDeleted;
            IsRented = serialNumberToCopy.IsRented;
            LocationDescription = serialNumberToCopy.LocationDescription;
            LocationId = serialNumberToCopy.LocationId;
            Manufacturer = serialNumberToCopy.Manufacturer;
            MlaIdSource = serialNumberToCopy.MlaIdSource;
            PilIdLocation = serialNumberToCopy.PilIdLocation;
            Remarks = serialNumberToCopy.Remarks;
            // Both instances end up with the same RowIdentifier after this line.
            RowIdentifier = serialNumberToCopy.RowIdentifier;
            SerialNumber = serialNumberToCopy.SerialNumber;
            SerialNumberDescription = serialNumberToCopy.SerialNumberDescription;
            SourceDescription = serialNumberToCopy.SourceDescription;
            StatusDescription = serialNumberToCopy.StatusDescription;
            StatusId = serialNumberToCopy.StatusId;
            UnitDescription = serialNumberToCopy.UnitDescription;
            UnitId = serialNumberToCopy.UnitId;
            // VesId is copied before Attachments, so GetAttachmentParameters(ssnId) inside
            // CopyAttachments reads the source's VesId.
            VesId = serialNumberToCopy.VesId;
            VivId = serialNumberToCopy.VivId;
            Volume = serialNumberToCopy.Volume;
            ExpiryDate = serialNumberToCopy.ExpiryDate;
            // The colour is taken as-is, not recomputed from the copied StatusId.
            StatusColor = serialNumberToCopy.StatusColor;
            Attachments = CopyAttachments(serialNumberToCopy.Attachments, serialNumberToCopy.SsnId);
        }

        /// <summary>
        /// A null or empty source returns an empty collection with fresh parameters for ssnId.
        /// Otherwise each item gets a new DocumentDetail, copied field by field, wrapped in a new
        /// DocumentDetailViewModel. A source with two documents yields a new collection of two new
        /// view models whose entity objects are distinct from the source's.
        /// </summary>
        private DocumentDetailCollectionViewModel CopyAttachments(DocumentDetailCollectionViewModel attachments, string ssnId)
        {
            if (attachments != null && attachments.Any())
            {
                // AttachmentCount is taken from the source's AttachmentCount property, not from
                // counting the items.
                DocumentDetailCollectionViewModel documentDetails = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(ssnId)) { AttachmentCount = attachments.AttachmentCount };
                foreach (var item in attachments)
                {
                    DocumentDetail documentDetail = new DocumentDetail()
                    {
                        CanRequestDocument = item.CanRequestDocument,
                        CategoryName = item.CategoryName,
                        CloudDocumentStatus = item.CloudDocumentStatus,
                        CloudFileName = item.CloudFileName,
                        CreatedOn = item.CreatedOn,
                        DatId = item.DatId,
                        DctId = item.DctId,
                        Description = item.Description,
                        DocumentType = item.DocumentType,
                        EttId = item.EttId,
                        FilePath = item.FilePath,
                        IsDeleted = item.IsDeleted,
                        IsNewDocument = item.IsNewDocument,
                        Originator = item.Originator,
                        ReplicateToVessel = item.ReplicateToVessel,
                        RequiredToSync = item.RequiredToSync,
                        SourceId = item.SourceId,
                        SsmId = item.SsmId,
                        ThbId = item.ThbId,
                        Title = item.Title,
                        UniqueIdentifier = item.UniqueIdentifier,
                        VesId = item.VesId,
                        WebAddress = item.WebAddress
                    };

                    // Each item view model gets the source collection's Parameters, the item's
                    // FilePath and this instance's ID. The new collection itself holds the
                    // parameters built for ssnId.
                    DocumentDetailViewModel documentDetailViewModel = new DocumentDetailViewModel(NavigationContext, attachments.Parameters, item.FilePath, ID)
                    {
                        Entity = documentDetail,
                        Group = item.Group,
                        Index = item.Index,
                        IsCategoryMandatory = item.IsCategoryMandatory,
                        IsDocumentUploaded = item.IsDocumentUploaded,
                        IsOpen = item.IsOpen,
                        IsReplicateToVesssel = item.IsReplicateToVesssel,
                        SelectedCategory = item.SelectedCategory,
                        UploadState = item.UploadState
                    };

                    documentDetails.Add(documentDetailViewModel);
                }
                return documentDetails;
            }
            else
            {
                return new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(ssnId));
            }
        }

        /// <summary>
        /// Same fixed values as the parameterless overload, but SourceId comes from the argument
        /// and VesselId from this instance's current VesId.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string ssnId)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.UniqueIdentifier,
                Category = DocumentCategory.Attachment,
                SourceId = ssnId,
                VesselId = VesId,
                EtxId = "GLAS00000151"                
            };
        }

        /// <summary>
        /// Each owned child is cleaned up and nulled, and the null checks skip children already
        /// released. The delegates are cleared so subscribers are no longer referenced.
        /// base.Cleanup runs last, after the children are gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_locationLookup != null)
            {
                _locationLookup.Cleanup();
                _locationLookup = null;
            }
            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }
            if (_selectedCondition != null)
            {
                _selectedCondition.Cleanup();
                _selectedCondition = null;
            }
            if (_selectedStatus != null)
            {
                _selectedStatus.Cleanup();
                _selectedStatus = null;
            }
            if (_conditionList != null)
            {
                _conditionList.Cleanup();
                _conditionList = null;
            }
            ExternalChanges = null;
            SelectionChanged = null;
            SelectedLocationChanged = null;
            _viewAttachmentsCommand = null;           
            base.Cleanup();
        }

        /// <summary>
        /// A plain setter: it notifies on every assignment, even of the same object, and does not
        /// clean up the lookup it replaces.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }

        /// <summary>
        /// Assigning only stores and notifies. LocationId and LocationDescription change only when
        /// the parameterless OnSelectedLocationChanged copies from this value.
        /// </summary>
        public Lookup SelectedLocation
        {
            get { return _selectedLocation; }
            set
            {
                _selectedLocation = value;
                RaisePropertyChanged(() => SelectedLocation);
            }
        }

        /// <summary>
        /// The setter adds no OnDocumentCollectionChanged handler to the new collection. The
        /// handler from InitialiseAttachments stays on the collection it was attached to.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Notifies on every assignment. Its value comes from SetStatusColor or from
        /// CopyPropertiesAndAttachments.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        /// <summary>
        /// Set in OnInitialised from SsnId. The setter holds no further logic.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            // Set stores and notifies only when the new collection differs from the current one.
            set { Set(() => ConditionList, ref _conditionList, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceAttributeLookupViewModel SelectedCondition
        {
            get { return _selectedCondition; }
            set
            {
                // OnSelectedConditionChanged runs only when Set reports a different value, so
                // reassigning the same item leaves ConditionId and Condition as they are. The
                // condition validation rule also reads this property.
                if (Set(() => SelectedCondition, ref _selectedCondition, value))
                {
                    OnSelectedConditionChanged();
                }
            }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceAttributeLookupViewModel SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                // Same change-only rule. The status fields are refilled, but StatusColor stays as
                // it was.
                if (Set(() => SelectedStatus, ref _selectedStatus, value))
                {
                    OnSelectedStatusChanged();
                }
            }
        }
    }
}
