/*
 * Wraps a LinkBilgeSludgeEventDetailResponse entity for data binding. Each property reads through
 * to the entity. On set, it writes back only when the value differs, marks the wrapper dirty
 * through AddConditionalIsDirty, and raises PropertyChanged. While Entity is null the setters do
 * nothing and the getters return null, 0 or false. EventStatusColor is derived from StatusId:
 * every constructor computes it once, and the StatusId setter recomputes it on each real change.
 * NavigateViewEventCommand opens the linked discharge record in view and approve mode, choosing
 * the oily waste or sludge waste screen from EntId.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkBilgeSludgeEventDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<LinkBilgeSludgeEventDetailResponse>
    {
        public Action<LinkBilgeSludgeEventDetailResponseViewModel> OnSelectionChanged;
        private bool _isDeleted;
        private bool _isSelected;
        private bool _isSelectionEnabled;
        /// <summary>
        /// EnhId is sent as the discharge record id when navigating. NavigateViewEvent does nothing
        /// while it is null, empty or whitespace.
        /// </summary>
        public string EnhId
        {
            get { return Entity?.EnhId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so setting null over null neither
                    // writes to the entity nor marks the wrapper dirty.
                    if (!object.Equals(Entity.EnhId, value))
                    {
                        Entity.EnhId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised on every set while an entity exists, even when the value is
                    // unchanged. Only the dirty mark depends on a real change.
                    this.RaisePropertyChanged(() => EnhId);
                }
            }
        }
        /// <summary>
        /// VesselId goes into the navigation parameter twice: as the menu item's Identifier and as
        /// the parameter's own VesselId.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// EntId is compared with the BilgeWater key of DischargeTypeMaster to pick both the
        /// discharge type and the target screen. Any other value, null included, takes the sludge
        /// path.
        /// </summary>
        public string EntId
        {
            get { return Entity?.EntId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EntId);
                }
            }
        }
        /// <summary>
        /// Backing field for EventStatusColor. OnInitialised fills it from StatusId; it is never
        /// read from the entity, and setting it does not mark the wrapper dirty.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _eventStatusColor;
        public int EntCode
        {
            // EntCode is a value type on the entity, so with no entity the getter falls back to 0.
            get { return Entity?.EntCode ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.EntCode.Equals(value))
                    {
                        Entity.EntCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EntCode);
                }
            }
        }

        public bool IsAtSea
        {
            // With no entity this reads false, the same as a wrapped entity whose IsAtSea is
            // false.
            get { return Entity?.IsAtSea ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsAtSea.Equals(value))
                    {
                        Entity.IsAtSea = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAtSea);
                }
            }
        }
        /// <summary>
        /// Each start and end position is kept as separate degree, minute and direction properties.
        /// Nothing here combines them or checks ranges, so any decimal, negative or out of range,
        /// is passed through as given.
        /// </summary>
        public decimal? StartLatitudeDeg
        {
            get { return Entity?.StartLatitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, so 12.5 replaced by 12.50 counts as
                    // unchanged and does not mark the wrapper dirty. Null over null is also
                    // unchanged.
                    if (!Entity.StartLatitudeDeg.Equals(value))
                    {
                        Entity.StartLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartLatitudeDeg);
                }
            }
        }
        public decimal? StartLatitudeMin
        {
            get { return Entity?.StartLatitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.StartLatitudeMin.Equals(value))
                    {
                        Entity.StartLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartLatitudeMin);
                }
            }
        }
        /// <summary>
        /// Direction is free text; the setter does not check its content.
        /// </summary>
        public string StartLatDirection
        {
            get { return Entity?.StartLatDirection; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatDirection, value))
                    {
                        Entity.StartLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartLatDirection);
                }
            }
        }
        public decimal? EndLatitudeDeg
        {
            get { return Entity?.EndLatitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.EndLatitudeDeg.Equals(value))
                    {
                        Entity.EndLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndLatitudeDeg);
                }
            }
        }
        public decimal? EndLatitudeMin
        {
            get { return Entity?.EndLatitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.EndLatitudeMin.Equals(value))
                    {
                        Entity.EndLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndLatitudeMin);
                }
            }
        }
        public string EndLatDirection
        {
            get { return Entity?.EndLatDirection; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatDirection, value))
                    {
                        Entity.EndLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndLatDirection);
                }
            }
        }
        public decimal? StartLongitudeDeg
        {
            get { return Entity?.StartLongitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.StartLongitudeDeg.Equals(value))
                    {
                        Entity.StartLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartLongitudeDeg);
                }
            }
        }
        public decimal? StartLongitudeMin
        {
            get { return Entity?.StartLongitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.StartLongitudeMin.Equals(value))
                    {
                        Entity.StartLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartLongitudeMin);
                }
            }
        }
        public string StartLongDirection
        {
            get { return Entity?.StartLongDirection; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongDirection, value))
                    {
                        Entity.StartLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartLongDirection);
                }
            }
        }
        public decimal? EndLongitudeDeg
        {
            get { return Entity?.EndLongitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.EndLongitudeDeg.Equals(value))
                    {
                        Entity.EndLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndLongitudeDeg);
                }
            }
        }
        public decimal? EndLongitudeMin
        {
            get { return Entity?.EndLongitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.EndLongitudeMin.Equals(value))
                    {
                        Entity.EndLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndLongitudeMin);
                }
            }
        }
        public string EndLongDirection
        {
            get { return Entity?.EndLongDirection; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongDirection, value))
                    {
                        Entity.EndLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndLongDirection);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only. The same instant given with a different
        /// DateTimeKind counts as unchanged and is not written.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.StartDate.Equals(value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }
        /// <summary>
        /// EndDate is not checked against StartDate here, so an end before the start is stored as
        /// given.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.EndDate.Equals(value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// PortId and PortName are set independently; changing one does not update the other.
        /// </summary>
        public string PortId
        {
            get { return Entity?.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortId);
                }
            }
        }
        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string TankName
        {
            get { return Entity?.TankName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TankName);
                }
            }
        }
        /// <summary>
        /// InitialQuantity, FinalQuantity and Quantity are stored separately. Quantity is not
        /// derived from the other two here, so each keeps whatever its setter receives.
        /// </summary>
        public decimal? InitialQuantity
        {
            get { return Entity?.InitialQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.InitialQuantity.Equals(value))
                    {
                        Entity.InitialQuantity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InitialQuantity);
                }
            }
        }
        public decimal? FinalQuantity
        {
            get { return Entity?.FinalQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.FinalQuantity.Equals(value))
                    {
                        Entity.FinalQuantity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FinalQuantity);
                }
            }
        }
        public decimal? Quantity
        {
            get { return Entity?.Quantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.Quantity.Equals(value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Quantity);
                }
            }
        }
        /// <summary>
        /// StatusId is the value the status colour is derived from. Changing it after construction
        /// marks the wrapper dirty and recomputes the colour.
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        // This runs only on a real change, and only after the entity already holds
                        // the new id, so OnInitialised reads the updated StatusId.
                        OnInitialised();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// StatusShortCode and StatusDescription do not feed the colour; only StatusId does.
        /// Changing them leaves EventStatusColor as it is.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// Plain pass-through to the entity; navigation does not use it.
        /// </summary>
        public string VmaId
        {
            get { return Entity?.VmaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VmaId);
                }
            }
        }
        /// <summary>
        /// Wraps an existing entity with dirty marking on from the start, by passing true as
        /// isStartMarkingDirty to the three-argument constructor.
        /// </summary>
        public LinkBilgeSludgeEventDetailResponseViewModel(LinkBilgeSludgeEventDetailResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity.
        /// </summary>
        public LinkBilgeSludgeEventDetailResponseViewModel(LinkBilgeSludgeEventDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The entity arrives without going through the StatusId setter. This call is therefore
            // the only thing that sets the colour for the wrapped entity's initial status.
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh, empty entity. It passes true as the third base argument, where the
        /// constructor that wraps an existing entity passes false.
        /// </summary>
        public LinkBilgeSludgeEventDetailResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkBilgeSludgeEventDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // This runs straight after the base constructor. The colour is recomputed again
            // whenever StatusId changes later.
            OnInitialised();
        }
        /// <summary>
        /// Maps StatusId to a colour. Disapproved and Archived give Amber. Done, Verified and
        /// Approved give Green, and so do an unlisted id and a null or blank id. For example, an id
        /// equal to the Archived key gives Amber, while an id matching no listed status keeps the
        /// Green set first. Each test is an exact, case-sensitive string comparison with the key
        /// EnumsHelper.GetKeyValue returns.
        /// </summary>
        private void OnInitialised()
        {
            // Green is set first so that a blank or unmatched id ends up Green. This also covers a
            // change from an Amber status to an unlisted one, which would otherwise keep the old
            // Amber.
            EventStatusColor = EvraTo.Framework.Common.Model.KPI.Green;
            if (!string.IsNullOrWhiteSpace(this.StatusId))
            {
                if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Done))
                { EventStatusColor = EvraTo.Framework.Common.Model.KPI.Green; }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified))
                { EventStatusColor = EvraTo.Framework.Common.Model.KPI.Green; }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved))
                { EventStatusColor = EvraTo.Framework.Common.Model.KPI.Green; }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Disapproved))
                { EventStatusColor = EvraTo.Framework.Common.Model.KPI.Amber; }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Archived))
                { EventStatusColor = EvraTo.Framework.Common.Model.KPI.Amber; }
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateViewEventCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateViewEventCommand
        {
            get
            {
                // The command is created on first read and cached, so bindings always get the same
                // instance. It is built without a CanExecute, so it stays enabled, and the
                // blank-EnhId case is handled inside NavigateViewEvent instead.
                return _navigateViewEventCommand ?? (_navigateViewEventCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateViewEvent));
            }
        }
        /// <summary>
        /// Opens the linked discharge record. Without an EnhId there is nothing to open, so the
        /// method returns without navigating.
        /// </summary>
        private void NavigateViewEvent()
        {
            if (!string.IsNullOrWhiteSpace(this.EnhId))
            {
                // ParentId carries this wrapper's ID from the base class. The view, approve and
                // non-edit flags are the same on every call. DischargedType is OverBoardDischarge
                // when EntId equals the BilgeWater key and ShoreDisposal for any other value.
                var navigationParam = new EnvironmentalManagementParameter()
                {
                    MenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                    {
                        UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.EnvironmentalManagement,
                        Identifier = VesselId
                    },
                    VesselId = VesselId,
                    WasteDischargeId = EnhId,
                    DischargedType = (EntId == EnumsHelper.GetKeyValue(DischargeTypeMaster.BilgeWater) ? DischargeType.OverBoardDischarge : DischargeType.ShoreDisposal),
                    ParentId = ID,
                    IsViewMode = true,
                    IsForApprove = true,
                    IsEditMode = false

                };

                // This repeats the test used for DischargedType, so the two stay paired. A
                // BilgeWater event goes to the oily waste screen with OverBoardDischarge, and
                // anything else goes to the sludge screen with ShoreDisposal.
                if (EntId == EnumsHelper.GetKeyValue(DischargeTypeMaster.BilgeWater))
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOilyWasteDischarge(NavigationContext, navigationParam);
                }
                else // SLUDGEWATER
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSludgeWasteDischarge(NavigationContext, navigationParam);
                }
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the colour is
        /// unchanged. One OnInitialised run therefore raises it once or twice: once for an
        /// unmatched or blank id, and twice for a listed status, since Green is assigned first.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI EventStatusColor
        {
            get { return _eventStatusColor; }
            set
            {
                _eventStatusColor = value;
                RaisePropertyChanged(() => EventStatusColor);
            }
        }

        /// <summary>
        /// Gets or sets whether the item is marked for removal from the list it is mapped in.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            // Held on the wrapper, not on the entity, so changing it neither writes to the entity
            // nor calls AddConditionalIsDirty.
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// Gets or sets whether the item can be selected; an item already mapped cannot be picked again.
        /// </summary>
        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            // Like IsDeleted, this is wrapper-only state. It is not derived from the entity and
            // not written to it.
            set { Set(() => IsSelectionEnabled, ref _isSelectionEnabled, value); }
        }

        /// <summary>
        /// Wraps a new, empty entity with dirty marking on. It chains to the two-argument
        /// constructor, which also computes the initial colour.
        /// </summary>
        public LinkBilgeSludgeEventDetailResponseViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }
    }
}
