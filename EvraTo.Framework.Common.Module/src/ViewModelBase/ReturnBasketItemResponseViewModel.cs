/*
 * Wraps one ReturnBasketItemResponse entity for data binding. Its properties read through to the
 * entity and, on write, update it, mark the wrapper dirty when the value changed and raise change
 * notifications. Four lazily built RelayCommands pass the order number, company id, vessel id and
 * component ids held on the wrapper to the purchasing and planned-maintenance navigation services.
 * OnInitialised reads the two source keys and the landing form reference number once to set four
 * flags that live in fields, not in the entity. Cleanup drops the cached spare-detail and
 * component-detail commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows;
using EvraTo.Contracts.Custom.ReturnBasket;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReturnBasketItemResponseViewModel : BaseEntityWrapper<ReturnBasketItemResponse>
    {
        /// <summary>
        /// The two Can* flags are wrapper-only state, not stored in the entity. Setting them raises
        /// a notification but never calls AddConditionalIsDirty, and each is read when its command
        /// is first built.
        /// </summary>
        private bool _canViewSpareDetail;
        private bool _canNavigateComponentDetail;
        /// <summary>
        /// Backing fields for the flags derived in OnInitialised. OnInitialised writes
        /// _isInventory, _isComponent and _isItemAddedInlandingForm directly and raises their
        /// notifications itself, while it sets _isNewItem through the IsNewItem property.
        /// </summary>
        bool _isItemAddedInlandingForm;
        bool _isInventory;
        bool _isComponent;
        bool _isNewItem;
        /// <summary>
        /// The vessel id is held on the wrapper rather than the entity. Both detail navigations
        /// wrap it in a UserMenuItem typed as Fleet, and nothing checks it for null first.
        /// </summary>
        string _vesId;
        /// <summary>
        /// Command caches: each stays null until its property is first read. After that the same
        /// instance is returned on every read until something sets the field back to null.
        /// </summary>
        RelayCommand _viewOrderCommand;
        RelayCommand _viewSpareDetailCommand;
        RelayCommand _navigateComponentDetailCommand;
        RelayCommand _viewInvoiceCommand;
        public RelayCommand ViewOrderCommand
        {
            get
            {
                // The null-coalescing assignment builds the command only on the first read.
                // Because it is created with an execute action alone, the null check inside
                // ViewOrder is the only guard on what it does.
                return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder));
            }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // The value of CanViewSpareDetail at the moment of the first read is passed as the
                // second constructor argument. Because the instance is then cached, later changes
                // to that property are not passed again until Cleanup clears the field and a new
                // command is built.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Same lazy pattern as the spare command. CanNavigateComponentDetail is read once,
                // when the instance is created, and again only after Cleanup has cleared the
                // field.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail, CanNavigateComponentDetail));
            }
        }

        public RelayCommand ViewInvoiceCommand
        {
            get
            {
                // Built with only an execute action, like ViewOrderCommand. Cleanup does not clear
                // this field, so the same instance survives a cleanup.
                return _viewInvoiceCommand ?? (_viewInvoiceCommand = new RelayCommand(ViewOrderInvoiceTab));
            }
        }
        /// <summary>
        /// Calls the purchasing navigation with OrderNumber and CoyId. Only a null OrderNumber is
        /// skipped; an empty or whitespace string still reaches PurchasingNavigateItem, unlike
        /// NavigateComponentDetail, which rejects whitespace too.
        /// </summary>
        private void ViewOrder()
        {
            if (OrderNumber != null)
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrderNumber, CoyId);
            }
        }

        /// <summary>
        /// Calls NavigateAddOrEditSpares with the navigation context, a Fleet menu item built from
        /// VesId, then VivId and ComponentId, a null and true. There is no guard here, so null
        /// values in any of these are passed on as they are.
        /// </summary>
        private void ViewSpareDetail()
        {
            var vessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = VesId, UserMenuItemType = UserMenuItemType.Fleet }; //Basket spare detail can't be view from vessel.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, vessel, VivId,ComponentId, null, true);
        }

        /// <summary>
        /// Opens the add-or-edit component navigation for LandingComponentId, passing the wrapper's
        /// ID first. A null, empty or whitespace LandingComponentId makes the command do nothing;
        /// for example, "  " is skipped, while "C1" navigates.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(LandingComponentId))
            {
                var vessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = VesId, UserMenuItemType = UserMenuItemType.Fleet }; //Basket comp detail can't be view from vessel.
                // The nulls and the trailing true, false, false are positional arguments to
                // NavigateAddOrEditComponent. Reordering them changes which parameter receives
                // each value, so match them against that method's parameter list before editing.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, LandingComponentId, null, vessel, null, true, false, false);
            }
        }

        /// <summary>
        /// Uses the same null-only guard as ViewOrder. It then calls
        /// PurchasingNavigateItemInvoicesTabSelection with OrderNumber, CoyId and true, so empty
        /// strings still pass through.
        /// </summary>
        private void ViewOrderInvoiceTab()
        {
            if (OrderNumber != null)
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItemInvoicesTabSelection(OrderNumber, CoyId, true);
            }
        }

        /// <summary>
        /// Clears only the spare-detail and component-detail command caches. The next read of those
        /// properties builds fresh instances and reads the Can* flags again. The null checks skip
        /// an assignment that would leave the field unchanged anyway, and base.Cleanup runs after
        /// both fields are cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (this._viewSpareDetailCommand != null)
            {
                this._viewSpareDetailCommand = null;
            }
            if (this._navigateComponentDetailCommand != null)
            {
                this._navigateComponentDetailCommand = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter returns the entity
        /// value, or null, false or 0 when Entity is null. The setter does nothing when Entity is
        /// null. Otherwise it calls AddConditionalIsDirty only when object.Equals reports a change,
        /// and it raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public string ComponentId
        {
            get
            {
                // Example: with Entity.ComponentId "C1", setting "C1" again skips
                // AddConditionalIsDirty but still raises the notification. Setting "C2" stores it,
                // calls AddConditionalIsDirty, then raises the notification.
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content.
                    // Assigning null over null, or an equal string, therefore never marks the
                    // wrapper dirty.
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the change check, so bindings refresh on every
                    // assignment while Entity is set. With Entity null, no notification is raised
                    // at all.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        /// <summary>
        /// Stored on the entity only. Nothing here links it to ComponentId, so changing one leaves
        /// the other as it was.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string PgrId
        {
            get
            {
                return Entity?.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        /// <summary>
        /// One of the two keys OnInitialised compares to derive IsInventory. Changing it later
        /// updates the entity and dirty state but does not recompute that flag.
        /// </summary>
        public string MlaIdLandingItemSource
        {
            get
            {
                return Entity?.MlaIdLandingItemSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdLandingItemSource, value))
                    {
                        Entity.MlaIdLandingItemSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdLandingItemSource);
                }
            }
        }
        /// <summary>
        /// ViewSpareDetail passes this to NavigateAddOrEditSpares, just ahead of ComponentId.
        /// </summary>
        public string VivId
        {
            get
            {
                return Entity?.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public string ItemName
        {
            get
            {
                return Entity?.ItemName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ItemName, value))
                    {
                        Entity.ItemName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get
            {
                return Entity?.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string PlateSheetNumber
        {
            get
            {
                return Entity?.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get
            {
                return Entity?.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        /// <summary>
        /// Stored as free text on the entity; no check against a list of units is made here.
        /// </summary>
        public string MeasurementUnit
        {
            get
            {
                return Entity?.MeasurementUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        public string PartType
        {
            get
            {
                return Entity?.PartType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartType, value))
                    {
                        Entity.PartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartType);
                }
            }
        }
        /// <summary>
        /// The bool getters use ?? false because the null-conditional read yields bool? when Entity
        /// may be null. With no entity this reports false, and the setter ignores assignments.
        /// </summary>
        public bool IsDangerousGood
        {
            get
            {
                return Entity?.IsDangerousGood ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGood, value))
                    {
                        Entity.IsDangerousGood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGood);
                }
            }
        }

        /// <summary>
        /// Nullable, so unlike the plain bool flags it reports null rather than false when either
        /// Entity or the entity value is null. object.Equals treats null and false as different, so
        /// changing null to false marks the wrapper dirty.
        /// </summary>
        public bool? IsReceiveApplicable
        {
            get
            {
                return Entity?.IsReceiveApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReceiveApplicable, value))
                    {
                        Entity.IsReceiveApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReceiveApplicable);
                }
            }
        }
        /// <summary>
        /// Both order navigations send this value together with OrderNumber.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// This is the guard for ViewOrder and ViewOrderInvoiceTab: setting it to null makes both
        /// commands do nothing, while any non-null string lets them navigate.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// Stored independently of OrderNumber. Neither order navigation reads it.
        /// </summary>
        public string OrderId
        {
            get
            {
                return Entity?.OrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        public string OrderLineId
        {
            get
            {
                return Entity?.OrderLineId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }
        /// <summary>
        /// A plain bool flag. Nothing here ties it to IsDamagedGood or to DamagedOrIncorrectQty, so
        /// the flags and the quantity can disagree.
        /// </summary>
        public bool IsIncorrectItem
        {
            get
            {
                return Entity?.IsIncorrectItem ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsIncorrectItem, value))
                    {
                        Entity.IsIncorrectItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncorrectItem);
                }
            }
        }

        /// <summary>
        /// Set independently of IsIncorrectItem; both can be true at once.
        /// </summary>
        public bool IsDamagedGood
        {
            get
            {
                return Entity?.IsDamagedGood ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDamagedGood, value))
                    {
                        Entity.IsDamagedGood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDamagedGood);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return Entity?.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// Separate from DateReceived further down. Each maps to its own entity field, and setting
        /// one leaves the other untouched.
        /// </summary>
        public DateTime? ReceivedDate
        {
            get
            {
                return Entity?.ReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
        /// <summary>
        /// The int? value is boxed for object.Equals. For example, 3 over 3 is unchanged, while
        /// null over 0, or 0 over null, counts as a change and marks the wrapper dirty.
        /// </summary>
        public int? DamagedOrIncorrectQty
        {
            get
            {
                return Entity?.DamagedOrIncorrectQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DamagedOrIncorrectQty, value))
                    {
                        Entity.DamagedOrIncorrectQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamagedOrIncorrectQty);
                }
            }
        }

        /// <summary>
        /// A plain string pass-through; its only side effects are the dirty mark on change and the
        /// notification.
        /// </summary>
        public string SsnId
        {
            get
            {
                return Entity?.SsnId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }
        public string SerialNumber
        {
            get
            {
                return Entity?.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        public string PilId
        {
            get
            {
                return Entity?.PilId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }
        /// <summary>
        /// LocationId and Location are separate entity fields, so setting the id does not refresh
        /// the display text, and the reverse holds too.
        /// </summary>
        public string LocationId
        {
            get
            {
                return Entity?.LocationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }
        public string Location
        {
            get
            {
                return Entity?.Location;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        /// <summary>
        /// ConditionId and Condition are kept apart in the same way as LocationId and Location.
        /// </summary>
        public string ConditionId
        {
            get
            {
                return Entity?.ConditionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionId, value))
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
            get
            {
                return Entity?.Condition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        /// <summary>
        /// No range check is made here, so negative values, or a LandingQuantity above
        /// AvailableStock, are stored as given.
        /// </summary>
        public int? AvailableStock
        {
            get
            {
                return Entity?.AvailableStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailableStock, value))
                    {
                        Entity.AvailableStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableStock);
                }
            }
        }

        /// <summary>
        /// Independent of AvailableStock and DamagedOrIncorrectQty. No quantity is derived from
        /// another in this class.
        /// </summary>
        public int? LandingQuantity
        {
            get
            {
                return Entity?.LandingQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingQuantity, value))
                    {
                        Entity.LandingQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingQuantity);
                }
            }
        }

        public string MlaIdReason
        {
            get
            {
                return Entity?.MlaIdReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }
        public string LandingReason
        {
            get
            {
                return Entity?.LandingReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingReason, value))
                    {
                        Entity.LandingReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingReason);
                }
            }
        }

        /// <summary>
        /// This key drives IsNewItem, IsComponent and part of IsInventory in OnInitialised. The
        /// flags are snapshots, so a later change here leaves them as they were until OnInitialised
        /// runs again.
        /// </summary>
        public string MlaIdLandingBasketSource
        {
            get
            {
                return Entity?.MlaIdLandingBasketSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdLandingBasketSource, value))
                    {
                        Entity.MlaIdLandingBasketSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdLandingBasketSource);
                }
            }
        }
        public string ItemType
        {
            get
            {
                return Entity?.ItemType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ItemType, value))
                    {
                        Entity.ItemType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemType);
                }
            }
        }
        public string LandingBasketSourceId
        {
            get
            {
                return Entity?.LandingBasketSourceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingBasketSourceId, value))
                    {
                        Entity.LandingBasketSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingBasketSourceId);
                }
            }
        }
        /// <summary>
        /// Only sets the entity flag and the dirty state. It is a field on the entity like any
        /// other, and nothing else reacts to it in this class.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string LandingFormId
        {
            get
            {
                return Entity?.LandingFormId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormId, value))
                    {
                        Entity.LandingFormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormId);
                }
            }
        }
        public string LandingFormItemId
        {
            get
            {
                return Entity?.LandingFormItemId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormItemId, value))
                    {
                        Entity.LandingFormItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormItemId);
                }
            }
        }
        /// <summary>
        /// IsItemAddedInlandingForm is derived from this value only in OnInitialised. Editing the
        /// reference number afterwards does not refresh that flag.
        /// </summary>
        public string LandingFormReferenceNumber
        {
            get
            {
                return Entity?.LandingFormReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormReferenceNumber, value))
                    {
                        Entity.LandingFormReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormReferenceNumber);
                }
            }
        }

        public string ComponentPosition
        {
            get
            {
                return Entity?.ComponentPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        public string ComponentMaker
        {
            get
            {
                return Entity?.ComponentMaker;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }
        public string ComponentModel
        {
            get
            {
                return Entity?.ComponentModel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentModel, value))
                    {
                        Entity.ComponentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentModel);
                }
            }
        }
        public DateTime? ComponentWarrantyDate
        {
            get
            {
                return Entity?.ComponentWarrantyDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentWarrantyDate, value))
                    {
                        Entity.ComponentWarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentWarrantyDate);
                }
            }
        }
        public string ComponentClassCode
        {
            get
            {
                return Entity?.ComponentClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
        /// <summary>
        /// Like the other bool pass-throughs, this reads false with no entity, so a missing entity
        /// looks the same as an inactive component.
        /// </summary>
        public bool IsComponentActive
        {
            get
            {
                return Entity?.IsComponentActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsComponentActive, value))
                    {
                        Entity.IsComponentActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsComponentActive);
                }
            }
        }
        /// <summary>
        /// Both the guard and the target for NavigateComponentDetail. A whitespace-only value
        /// counts as missing there.
        /// </summary>
        public string LandingComponentId
        {
            get
            {
                return Entity?.LandingComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingComponentId, value))
                    {
                        Entity.LandingComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingComponentId);
                }
            }
        }

        public string SupplierId
        {
            get
            {
                return Entity?.SupplierId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        /// <summary>
        /// UnitCost, TotalCost and TotalCostBase are stored independently. For example, setting
        /// UnitCost to 10 with LandingQuantity 2 leaves TotalCost unchanged.
        /// </summary>
        public decimal? UnitCost
        {
            get
            {
                return Entity?.UnitCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }
        public string Currency
        {
            get
            {
                return Entity?.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        /// <summary>
        /// Reads false when Entity is null, which looks the same as an entity whose OnHire is
        /// false.
        /// </summary>
        public bool OnHire
        {
            get
            {
                return Entity?.OnHire ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnHire, value))
                    {
                        Entity.OnHire = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnHire);
                }
            }
        }
        public decimal? TotalCost
        {
            get
            {
                return Entity?.TotalCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCost);
                }
            }
        }
        public decimal? TotalCostBase
        {
            get
            {
                return Entity?.TotalCostBase;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCostBase, value))
                    {
                        Entity.TotalCostBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCostBase);
                }
            }
        }
        public DateTime? DateReceived
        {
            get
            {
                return Entity?.DateReceived;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateReceived, value))
                    {
                        Entity.DateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateReceived);
                }
            }
        }
        public string PortReceived
        {
            get
            {
                return Entity?.PortReceived;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortReceived, value))
                    {
                        Entity.PortReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortReceived);
                }
            }
        }
        /// <summary>
        /// The ?? default gives 0 when Entity is null, so a missing entity looks like one with no
        /// attachments.
        /// </summary>
        public int AttachmentCount
        {
            get
            {
                return Entity?.AttachmentCount ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }
        public string VesselComments
        {
            get
            {
                return Entity?.VesselComments;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselComments, value))
                    {
                        Entity.VesselComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselComments);
                }
            }
        }
        /// <summary>
        /// Like AttachmentCount, this reads 0 without an entity, and it is set and stored with no
        /// link to OrderInvoiceCount.
        /// </summary>
        public int InvoiceComparatorCount
        {
            get
            {
                return Entity?.InvoiceComparatorCount ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceComparatorCount, value))
                    {
                        Entity.InvoiceComparatorCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceComparatorCount);
                }
            }
        }
        /// <summary>
        /// Stored only; ViewInvoiceCommand does not read it, so the command still navigates when
        /// this is 0.
        /// </summary>
        public int OrderInvoiceCount
        {
            get
            {
                return Entity?.OrderInvoiceCount ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderInvoiceCount, value))
                    {
                        Entity.OrderInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderInvoiceCount);
                }
            }
        }
        /// <summary>
        /// Tri-state like IsReceiveApplicable: null, false and true are distinct, and any move
        /// between them counts as a change.
        /// </summary>
        public bool? SupplierContacted
        {
            get
            {
                return Entity?.SupplierContacted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierContacted, value))
                    {
                        Entity.SupplierContacted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierContacted);
                }
            }
        }
        /// <summary>
        /// Derives the four item flags from the entity keys at one point in time. It raises a
        /// notification for each flag, so bindings pick up the new values. Nothing here calls it
        /// again when the source keys change.
        /// </summary>
        private void OnInitialised()
        {
            // Assigned through the property, which raises its own notification. The three flags
            // below write their fields and raise the notification separately.
            IsNewItem = MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.New);
            // True if the basket source key matches InventoryOverReceipt or None, or the item
            // source key matches AddToInventoryOverReceipt or Inventory. For example, a Component
            // basket source with an Inventory item source gives both IsComponent and IsInventory
            // true, and IsNewItem false.
            _isInventory = MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.InventoryOverReceipt) || MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.None) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.AddToInventoryOverReceipt) || MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Inventory);
            RaisePropertyChanged(() => IsInventory);
            _isComponent = MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.Component);
            RaisePropertyChanged(() => IsComponent);
            // IsNullOrWhiteSpace means a reference number of null, "" or "   " gives false. Any
            // other text, such as "LF1", gives true.
            _isItemAddedInlandingForm = !string.IsNullOrWhiteSpace(LandingFormReferenceNumber);
            RaisePropertyChanged(() => IsItemAddedInlandingForm);
        }
        /// <summary>
        /// Not backed by the entity, so setting it never marks the wrapper dirty. It raises a
        /// notification even when the value is unchanged.
        /// </summary>
        public string VesId
        {
            get { return _vesId; }
            set
            {
                _vesId = value;
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// The derived flags can also be set directly. A value set here stays until OnInitialised
        /// runs again and overwrites it, and the entity is never touched.
        /// </summary>
        public bool IsNewItem
        {
            get { return _isNewItem; }
            set
            {
                _isNewItem = value;
                RaisePropertyChanged(() => IsNewItem);
            }
        }

        /// <summary>
        /// OnInitialised bypasses this setter and writes _isInventory directly, then raises the
        /// same notification itself.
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

        public bool IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        /// <summary>
        /// Reflects LandingFormReferenceNumber only as of the last OnInitialised call, unless it is
        /// set directly through this property.
        /// </summary>
        public bool IsItemAddedInlandingForm
        {
            get { return _isItemAddedInlandingForm; }
            set
            {
                _isItemAddedInlandingForm = value;
                RaisePropertyChanged(() => IsItemAddedInlandingForm);
            }
        }

        /// <summary>
        /// Only reaches ViewSpareDetailCommand when that command is built. Changing it afterwards
        /// raises a notification but does not alter the cached command.
        /// </summary>
        public bool CanViewSpareDetail
        {
            get { return _canViewSpareDetail; }
            set
            {
                _canViewSpareDetail = value;
                RaisePropertyChanged(() => CanViewSpareDetail);
            }
        }

        /// <summary>
        /// Read once when NavigateComponentDetailCommand is created, in the same way as
        /// CanViewSpareDetail. NavigateComponentDetail itself still checks LandingComponentId on
        /// each run.
        /// </summary>
        public bool CanNavigateComponentDetail
        {
            get { return _canNavigateComponentDetail; }
            set
            {
                _canNavigateComponentDetail = value;
                RaisePropertyChanged(() => CanNavigateComponentDetail);
            }
        }
    }
}
