/*
 * Presents one item row of a receive landing form and routes its attachments and stock-location
 * allocation. OnItemInitialised decides from PtrId and VivId whether the row is a component or an
 * inventory item. For inventory it either loads the locations that can take stock (a new row, with
 * LfdId blank) or rebuilds a per-location summary from the entity's saved details. The allocation
 * result comes back as a messenger message sent with this row's ID as token. AllocateLocation then
 * replaces the received quantity, the entity's location details and the summary. Cleanup undoes
 * the messenger registration and the attachment event wiring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Entity, ID, LfdId, VivId, PtrId, ReceivedQuantity and the other item fields used here are
    /// not declared in this class, so they come from LandingFormItemDetailViewModel.
    /// </summary>
    public class ReceiveItemDetailViewModel : LandingFormItemDetailViewModel
    {
        public ReceiveItemDetailViewModel()
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public ReceiveItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public ReceiveItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public ReceiveItemDetailViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public ReceiveItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        /// <value>The attachments.</value>
        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            // MvvmLight's Set stores the value and raises PropertyChanged only when the new value
            // differs from the old one.
            set => Set(() => Attachments, ref _attachments, value);
        }

        /// <summary>
        /// Gets or sets the available location for received items
        /// </summary>
        public int? AvailableLocationCount
        {
            // Holds the number of distinct LocationId values returned by
            // GetAvailableLocationDetails. It stays null until a non-empty result arrives.
            get => _availableLocationCount;
            set
            {
                Set(() => AvailableLocationCount, ref _availableLocationCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the location details.
        /// </summary>
        /// <value>The location details.</value>
        public SpecialisedObservableCollection<LandingFormItemLocationDetailViewModel> LocationDetails
        {
            get => _locationDetails;
            set => Set(() => LocationDetails, ref _locationDetails, value);
        }

        /// <summary>
        /// True if remaining quantity can be received
        /// </summary>
        public bool RemainingQtyReceiveApplicable
        {
            get => _remainingQtyReceiveApplicable;
            set => Set(() => RemainingQtyReceiveApplicable, ref _remainingQtyReceiveApplicable, value);
        }

        /// <summary>
        /// Gets or sets the selected adjustment reason
        /// </summary>
        public MaintenanceAttributeLookup SelectedAdjustmentReason
        {
            get => _selectedAdjustmentReason;
            set => Set(() => SelectedAdjustmentReason, ref _selectedAdjustmentReason, value);
        }
        /// <summary>
        /// Gets or sets the allocated location list.
        /// </summary>
        /// <value>The allocated location.</value>
        public List<LandingFormItemLocationDetailViewModel> AllocatedLocationList
        {
            get { return _allocatedLocationList; }
            set { Set(() => AllocatedLocationList, ref _allocatedLocationList, value); }
        }

        /// <summary>
        /// Set to ReceivedQuantity after locations are allocated or rebuilt from saved details. The
        /// validation below treats null or zero as not allocated.
        /// </summary>
        public int? AllocatedLocationCount
        {
            get => _allocatedLocationCount;
            set
            {
                Set(() => AllocatedLocationCount, ref _allocatedLocationCount, value);
            }
        }

        public bool IsManageActionViewOnly
        {
            get => _isManageActionViewOnly;
            set => Set(() => IsManageActionViewOnly,ref _isManageActionViewOnly,value);
        }
        /// <summary>
        /// Get or set the component received type
        /// </summary>
        public List<Lookup> ComponentReceivedTypes
        {
            get => _componentReceivedTypes;
            set => Set(() => ComponentReceivedTypes, ref _componentReceivedTypes, value);
        }
         public Lookup SelectedComponentReceivedType
        {
            get => _selectedComponentReceivedType;
            set
            {
                // Set returns true only on a real change, so re-selecting the same lookup does not
                // recompute the flag. Only new rows (LfdId blank) derive IsReplacementComponent
                // here. Selecting the Replacement lookup sets it true, any other lookup sets it
                // false, and null leaves it unchanged.
                if(Set(() => SelectedComponentReceivedType, ref _selectedComponentReceivedType, value))
                {
                    if(SelectedComponentReceivedType!=null && string.IsNullOrWhiteSpace(LfdId))
                        IsReplacementComponent = SelectedComponentReceivedType.Identifier == EnumsHelper.GetKeyValue<Enumerations.ComponentReceivedType>(Enumerations.ComponentReceivedType.Replacement);                    
                }
            }
        }
        #endregion

        #region Command

        /// <summary>
        /// Gets the view attachments command.
        /// </summary>
        /// <value>The view attachments command.</value>
        public RelayCommand ViewAttachmentsCommand => _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new RelayCommand(ViewAttachments, CanViewAttachments));

        /// <summary>
        /// Gets the allocate location command
        /// </summary>
        public RelayCommand AllocateLocationCommand => _allocateLocationCommand ?? (_allocateLocationCommand = new RelayCommand(NavigateToAllocateLocation, CanNavigateToAllocateLocation));
        #endregion

        #region Method

        /// <summary>
        /// Creates the validations.
        /// </summary>
        protected override void CreateValidations()
        {
            // Each rule returns an empty string when valid and an error message otherwise.
            AddPropertyValidation(() => ItemName, () =>
            {
                if (string.IsNullOrWhiteSpace(ItemName))
                    return "Item name cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => ReceivedQuantity, () =>              
            {

                // Quantity rules apply to non-component rows and to replacement components;
                // same-equipment components skip them entirely. With LandingQuantity 5, a quantity
                // of 6 fails and 5 passes. When LandingQuantity is null there is no upper bound.
                if (!IsComponent || IsReplacementComponent)
                {
                    if (!ReceivedQuantity.HasValue)
                    {
                        return "Receiving qty. cannot be blank";
                    }
                    else if (ReceivedQuantity <= 0)
                    {
                        return "Receiving qty. should be greater than zero.";
                    }
                    else if (LandingQuantity.HasValue && ReceivedQuantity > LandingQuantity)
                    {
                        return "Receiving qty. should be less than or equal to landed quantity.";
                    }
                }


                return string.Empty;
            });

            // Only inventory rows (VivId set) are checked. A new inventory row fails here until
            // AllocateLocation has set a non-zero AllocatedLocationCount.
            AddPropertyValidation(() => AllocatedLocationCount, () =>
            {
                if (!string.IsNullOrWhiteSpace(VivId) && (AllocatedLocationCount == null || AllocatedLocationCount == 0))
                {
                    return "Receiving qty. should be should be allocated to a location.";
                }

                return string.Empty;
            });
            AddPropertyValidation(() => SelectedComponentReceivedType, () =>
            {
                // Saved component rows pass this rule because OnItemInitialised gives them a
                // non-null description-only lookup.
                if(IsComponent && SelectedComponentReceivedType == null)
                {
                    return "Select Received component type.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Called after the item has been initialised
        /// </summary>
        protected override void OnItemInitialised()
        {
            // The token ID limits delivery to messages sent for this row. The registration must be
            // matched by the Unregister in Cleanup, or the messenger keeps calling
            // AllocateLocation.
            Messenger.Default.Register<List<LandingFormItemLocationDetailViewModel>>(this, ID, AllocateLocation);
            // The two flags come from independent ids. If both are set, the inventory branch below
            // wins.
            IsComponent = !string.IsNullOrWhiteSpace(PtrId);
            IsInventory = !string.IsNullOrWhiteSpace(VivId);

            InitialiseAttachments();
            InitialiseRowIdentifier();
            // Attachments and the row identifier are set up for every row before the type-specific
            // branches run.
            if (IsInventory) //load available locations
            {
               
                // The task is discarded, so initialisation continues before the load ends.
                // LocationDetails stays null until results arrive.
                if (string.IsNullOrWhiteSpace(LfdId))
                    _ = GetAvailableLocationDetails();

                else
                {
                    // Saved rows rebuild one summary entry per Location with a quantity per
                    // condition. Entries (A,New,3), (A,Repaired,2) and (B,New,1) give A with New 3
                    // and Used 2, and B with New 1. Only the first entry per condition in a
                    // location is taken.
                    if (Entity.LocationDetail != null && Entity.LocationDetail.Any())
                    {
                        //Group the data by LocationName
                        var locationDetails = Entity.LocationDetail.GroupBy(x => x.Location);

                        if (locationDetails != null && locationDetails.Any())
                        {
                            AllocatedLocationList = new List<LandingFormItemLocationDetailViewModel>();
                            foreach (var locations in locationDetails)
                            {
                                AllocatedLocationList.Add(new LandingFormItemLocationDetailViewModel(NavigationContext, false)
                                {
                                    Location = locations.Key,
                                    NewConditionStock = locations.FirstOrDefault(x => x.ConditionId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.New))?.ReceivedQuantity,
                                    ReconditionedConditionStock = locations.FirstOrDefault(x => x.ConditionId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Reconditioned))?.ReceivedQuantity,
                                    UsedConditionStock = locations.FirstOrDefault(x => x.ConditionId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Repaired))?.ReceivedQuantity
                                });
                            }

                            // Mirrors the saved quantity so the allocation validation passes for
                            // rows already stored with a non-zero quantity.
                            AllocatedLocationCount = ReceivedQuantity;
                        }
                    }

                }
            }
            else if (IsComponent)
            {
                if (string.IsNullOrWhiteSpace(LfdId))
                {
                    // New component rows start as not-replacement and get the full list of
                    // received types to choose from.
                    Entity.IsReplacementComponent = false;
                    GetComponentReceivedType();
                }
                else
                {
                    // Saved rows only need a displayed description. Identifier stays unset, and
                    // because LfdId is not blank the setter leaves IsReplacementComponent alone.
                    SelectedComponentReceivedType = new Lookup()
                    {
                        Description = IsReplacementComponent ?
                                                EnumsHelper.GetDescription(Enumerations.ComponentReceivedType.Replacement) :
                                                EnumsHelper.GetDescription(Enumerations.ComponentReceivedType.SameEquipment),

                    };
                }

            }
        }


        /// <summary>
        /// Raises the Received quantity changed event. 
        /// </summary>
        protected override void OnReceivedQtyChanged()
        {

            // The getter creates the command if needed. Refreshing CanExecute here keeps the
            // allocate button in step with ReceivedQuantity having a value.
            if (AllocateLocationCommand != null)
            {
                AllocateLocationCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// An attachment was added or removed: the owner is told about the change.
        /// </summary>
        private void OnDocumentCollectionChanged()
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// A property of an attachment changed: the owner is told about the change.
        /// </summary>
        private void OnPropertyValuesChanged()
        {
            RaiseExternalChanges();
        }

        private void InitialiseRowIdentifier()
        {
            // Only rows without a RowIdentifier get one. ID must be in a Guid format, or the Guid
            // constructor throws FormatException.
            if (!RowIdentifier.HasValue)
            {
                RowIdentifier = new Guid(ID);
            }
        }

        /// <summary>
        /// Initialises the attachments.
        /// </summary>
        private void InitialiseAttachments()
        {
            // The handlers are attached before Refresh, so any change events raised while loading
            // are forwarded to the owner.
            this.Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext, this.GetAttachmentParameters());
            this.Attachments.OnDocumentCollectionChanged += new Action(this.OnDocumentCollectionChanged);
            this.Attachments.OnPropertyValuesChanged += new Action(this.OnPropertyValuesChanged);
            // Refresh runs after both handlers are attached.
            this.Attachments.Refresh();
        }

        /// <summary>
        /// Gets the attachment parameters.
        /// </summary>
        /// <returns>AttachmentParameters.</returns>
        private AttachmentParameters GetAttachmentParameters()
        {
            // The values are read at call time, so each call reflects the current LfiId and VesId.
            // The collection keeps the instance made during InitialiseAttachments, which is why
            // UploadAttachments patches that copy.
            return new AttachmentParameters
            {
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.ItemReceived,
                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.Landing,
                SourceId = this.LfiId,
                VesselId = this.VesId,
                EtxId = "GLAS00000162"
            };
        }

        /// <summary>
        /// Stores the ids on this row and on the collection's parameters, then uploads with those
        /// ids. The method does nothing once Cleanup has cleared the collection.
        /// </summary>
        public async Task UploadAttachments(string vesselId, string lfiId)
        {
            this.VesId = vesselId;
            this.LfiId = lfiId;

            if (_attachments != null)
            {
                if (_attachments.Parameters != null)
                {
                    _attachments.Parameters.SourceId = lfiId;
                    _attachments.Parameters.VesselId = vesselId;
                }

                await _attachments.UploadAttachments(VesId, LfiId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.LandingItem);
            }
        }
        public bool IsAnyAttachmentDirty()
        {
            // True when the collection itself or any single attachment is dirty. It is false when
            // there is no collection.
            return  _attachments != null ? _attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty) : false;
        }
        /// <summary>
        /// View attachments
        /// </summary>
        private bool CanViewAttachments()
        {
            // Enabled only when the collection exists and holds at least one attachment.
            return _attachments != null && _attachments.Any();
        }

        private void ViewAttachments()
        {
            // Shows the already-loaded collection in the common attachments dialog without a
            // delete button. ReceiveItemAttachmentViewModel renders each entry for this row.
            ViewDocumentsParameters parameters = new ViewDocumentsParameters(this.NavigationContext)
            {
                Attachments = this._attachments,
                HasDeleteButton = false,
                AttachmentsParameters = this.GetAttachmentParameters(),
                HasPreloadedAttachments = true,
                ParentId = this.ID,
                SourceId = this.OrderLineId,
                TemplateViewModel = new ReceiveItemAttachmentViewModel(this.NavigationContext, this),
            };

            this.VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(this.NavigationContext, parameters);
        }

        private async Task GetAvailableLocationDetails()
        {
            // The busy marker is added before any await and removed in finally, so it is released
            // on success, cancellation and failure.
            AddIsBusy();
            // Releasing the previous token before creating a new one ties each load to its own
            // token.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();
            List<LandingFormItemLocationDetail> locations = null;

            try
            {
                // With VivId blank no request is made and locations stays null.
                if(!string.IsNullOrWhiteSpace(VivId))
                    locations = await VMService.DataService.VesselPMSService.GetLandingFormItemAvailableLocation(VivId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null result keeps the previous LocationDetails and
            // AvailableLocationCount. Three rows over two location ids give a count of 2.
            if (locations != null && locations.Any())
            {
                LocationDetails = new SpecialisedObservableCollection<LandingFormItemLocationDetailViewModel>(NavigationContext, locations.Select(x => new LandingFormItemLocationDetailViewModel(x, NavigationContext, VesId)));
                AvailableLocationCount = locations.Select(x => x.LocationId).Distinct().Count();
            }
        }

        /// <summary>
        /// Determines whether this instance [can navigate to allocate location].
        /// </summary>
        /// <returns>True if we can navigate to allocate location</returns>
        private bool CanNavigateToAllocateLocation()
        {
            // Any value, including zero or negative, enables navigation. The quantity rules are
            // enforced by validation, not here.
            return ReceivedQuantity.HasValue;
        }

        /// <summary>
        /// Navigates to the allocate location.
        /// </summary>
        private void NavigateToAllocateLocation()
        {
            LandingFormNavigationParameter navigationParameter = new LandingFormNavigationParameter()
            {
                LocationDetails = LocationDetails != null && LocationDetails.Any() ? LocationDetails.ToList() : null,
                ParentId = ID,
                LandedQuantity = LandingQuantity,
                ItemName = ItemName,
                VesselId = VesId,
                ReceivedQuantity = ReceivedQuantity
            };


            VMService.ModuleNavigationService.InventoryLandingForm.NavigateItemLocationDetail(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Allocates the locations.
        /// </summary>
        /// <param name="locations">The locations.</param>
        private void AllocateLocation(List<LandingFormItemLocationDetailViewModel> locations)
        {
            // A null or empty message is ignored, so the previous allocation stays in force.
            if (locations != null && locations.Any())
            {
                // Null quantities count as zero. Rows of 2, null and 3 give a ReceivedQuantity of
                // 5.
                ReceivedQuantity = locations.Sum(x => x.ReceivedQuantity ?? 0);
                // The entity receives every allocated row ungrouped; only AllocatedLocationList is
                // grouped.
                Entity.LocationDetail = locations.Select(x => x.Entity).ToList();

                //Group the data by LocationName
                var locationDetails = locations.GroupBy(x => x.Location);

                if (locationDetails != null && locationDetails.Any())
                {
                    AllocatedLocationList = new List<LandingFormItemLocationDetailViewModel>();
                    foreach (var loc in locationDetails)
                    {
                        AllocatedLocationList.Add(new LandingFormItemLocationDetailViewModel(NavigationContext, false)
                        {
                            Location = loc.Key,
                            NewConditionStock = loc.FirstOrDefault(x => x.ConditionId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.New))?.ReceivedQuantity,
                            ReconditionedConditionStock = loc.FirstOrDefault(x => x.ConditionId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Reconditioned))?.ReceivedQuantity,
                            UsedConditionStock = loc.FirstOrDefault(x => x.ConditionId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.Repaired))?.ReceivedQuantity
                        });
                    }
                    // Mirrors the new total so the allocation validation sees the allocation as
                    // done.
                    AllocatedLocationCount = ReceivedQuantity;
                }

            }


        }

        /// <summary>
        /// Builds one Lookup per enum value, pairing its key value with its description.
        /// ComponentReceivedTypes stays unchanged if no values are returned.
        /// </summary>
        private void GetComponentReceivedType()
        {
            var lookUps = EnumsHelper.GetValues<Enumerations.ComponentReceivedType>();

            if(lookUps!=null && lookUps.Any())
            {
                ComponentReceivedTypes = new List<Lookup>();
                foreach(var lookUp in lookUps)
                {
                    ComponentReceivedTypes.Add(new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(lookUp),
                        Description = EnumsHelper.GetDescription(lookUp),
                    });
                }
            }
        }

        #endregion

        #region Overrides




        /// <summary>
        /// Disposes all resources
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same recipient, token and handler as the Register call, which is required
            // for the registration to be removed.
            Messenger.Default.Unregister<List<LandingFormItemLocationDetailViewModel>>(this, ID, AllocateLocation);

            if (_attachments != null)
            {
                // A new Action over the same target and method compares equal to the subscribed
                // one, so these removals detach the handlers added in InitialiseAttachments.
                this.Attachments.OnDocumentCollectionChanged -= new Action(this.OnDocumentCollectionChanged);
                this.Attachments.OnPropertyValuesChanged -= new Action(this.OnPropertyValuesChanged);
                this.Attachments.Cleanup();
                // Nulling the field makes UploadAttachments, IsAnyAttachmentDirty and
                // CanViewAttachments treat the row as having no attachments.
                _attachments = null;
            }

            if (_locationDetails != null)
            {
                _locationDetails.Cleanup();
                _locationDetails = null;
            }

            ExternalChanges = null;

            // Clearing the cached commands means a later access builds fresh ones.
            _viewAttachmentsCommand = null;
            _allocateLocationCommand = null;


            // The base cleanup runs last, after this class has released its own subscriptions.
            base.Cleanup();
        }
        #endregion

        #region Fields

        /// <summary>
        /// The attachments
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// The allocated location
        /// </summary>
        private List<LandingFormItemLocationDetailViewModel> _allocatedLocationList;

        /// <summary>
        /// The available location count
        /// </summary>
        private int? _availableLocationCount;

        /// <summary>
        /// The location details
        /// </summary>
        private SpecialisedObservableCollection<LandingFormItemLocationDetailViewModel> _locationDetails;

        /// <summary>
        /// Count of allocated quantity
        /// </summary>
        private int? _allocatedLocationCount;

        /// <summary>
        /// Can the remaining quantity be received
        /// </summary>
        private bool _remainingQtyReceiveApplicable;

        /// <summary>
        /// Stores the selected adjustment reason
        /// </summary>
        private MaintenanceAttributeLookup _selectedAdjustmentReason;

        /// <summary>
        /// Stores IsManageActionOnlyView property
        /// </summary>
        private bool _isManageActionViewOnly;

        /// <summary>
        /// Store the component received types
        /// </summary>
        private List<Lookup> _componentReceivedTypes;

        /// <summary>
        /// Store slected component received type
        /// </summary>
        private Lookup _selectedComponentReceivedType;

        /// <summary>
        /// The view attachments command.
        /// </summary>
        private RelayCommand _viewAttachmentsCommand;

        /// <summary>
        /// The allocate location command.
        /// </summary>
        private RelayCommand _allocateLocationCommand;
        #endregion

        private bool _isComponent;

        /// <summary>
        /// Unlike the Set-based properties, this raises PropertyChanged on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        private bool _isInventory;

        /// <summary>
        /// Also raises PropertyChanged on every assignment. It is set once from VivId during
        /// OnItemInitialised.
        /// </summary>
        public bool IsInventory
        {
            get { return _isInventory; }
            set
            {
                _isInventory = value;
                RaisePropertyChanged(() => IsInventory);
            }
        }

    }
}
