/*
 * Wraps one spare-part search result for landing and lets the user open that spare's detail
 * screen. The entity-backed properties mirror the search row and write back with the usual change
 * check. IsLocationAvailable is derived once, at construction, from whether the row has a PilId.
 * ViewSpareDetailCommand is built on first use and enabled only when VivId is non-blank. It
 * navigates to the planned maintenance add-or-edit spares screen for the row's vessel, VivId and
 * PtrId with isReadOnly set. Selection changes are reported through the SelectionChanged delegate
 * field by RaiseOnSelectionChange.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchSpareForLandingResponseViewModel : BaseEntityWrapper<SearchSpareForLandingResponse>
    {
        /// <summary>
        /// Skips OnInitialised, so IsLocationAvailable stays false regardless of the entity.
        /// </summary>
        public SearchSpareForLandingResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SearchSpareForLandingResponseViewModel(SearchSpareForLandingResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SearchSpareForLandingResponseViewModel(SearchSpareForLandingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so the PilId check reflects
            // the loaded row.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SearchSpareForLandingResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SearchSpareForLandingResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchSpareForLandingResponse(), context, true, isStartMarkingDirty, true)
        {
            // For a fresh SearchSpareForLandingResponse, IsLocationAvailable becomes true only if
            // the new entity already carries a non-blank PilId.
            OnInitialised();
        }

        /// <summary>
        /// A public delegate field rather than an event. Any holder can replace or clear it by
        /// assignment, and += adds handlers that all run on each raise.
        /// </summary>
        public Action SelectionChanged;
        private bool _isSelected;
        /// <summary>
        /// Derived from PilId by OnInitialised. It can also be overwritten through
        /// IsLocationAvailable.
        /// </summary>
        private bool _isLocationAvailable;


        #region Has Changes
        /// <summary>
        /// The entity-backed setters below share one rule. No Entity means no write and no
        /// notification. An unequal value is written and marks dirty. An equal value only raises
        /// PropertyChanged.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string VivId
        {
            get { return Entity?.VivId; }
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

        public string InventoryName
        {
            get { return Entity?.InventoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InventoryName, value))
                    {
                        Entity.InventoryName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InventoryName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity?.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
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
            get { return Entity?.PlateSheetNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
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
            get { return Entity?.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string MeasurementUnit
        {
            get { return Entity?.MeasurementUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnit, value))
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
            get { return Entity?.PartType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartType, value))
                    {
                        Entity.PartType = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartType);
                }
            }
        }

        /// <summary>
        /// Falls back to false with no Entity, and then a set call changes nothing.
        /// </summary>
        public bool IsDangerousGood
        {
            get { return Entity?.IsDangerousGood ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGood, value))
                    {
                        Entity.IsDangerousGood = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDangerousGood);
                }
            }
        }

        public string SsnId
        {
            get { return Entity?.SsnId; }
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

        public string SerialNumber
        {
            get { return Entity?.SerialNumber; }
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

        /// <summary>
        /// Setting PilId after construction does not refresh IsLocationAvailable, because only
        /// OnInitialised derives it.
        /// </summary>
        public string PilId
        {
            get { return Entity?.PilId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilId);
                }
            }
        }

        public string LocationId
        {
            get { return Entity?.LocationId; }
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

        public string Location
        {
            get { return Entity?.Location; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string ConditionId
        {
            get { return Entity?.ConditionId; }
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
            get { return Entity?.Condition; }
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
        /// Nullable comparison: 0 over null counts as a change, while 3 over 3 does not.
        /// </summary>
        public int? AvailableStock
        {
            get { return Entity?.AvailableStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailableStock, value))
                    {
                        Entity.AvailableStock = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AvailableStock);
                }
            }
        }
        #endregion
        /// <summary>
        /// IsNullOrWhiteSpace makes null, "" and "  " all give false, while any text with a
        /// non-space character gives true. The field is set directly, so the notification is raised
        /// by hand.
        /// </summary>
        private void OnInitialised()
        {
            _isLocationAvailable = !string.IsNullOrWhiteSpace(PilId);
            RaisePropertyChanged(() => IsLocationAvailable);
        }

        /// <summary>
        /// Backing field for the lazily built command. It stays null until ViewSpareDetailCommand
        /// is first read.
        /// </summary>
        private RelayCommand _viewSpareDetailCommand;
        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // The ??= pattern builds the command on the first read and returns the same
                // instance afterwards. CanViewSpareDetail is evaluated whenever the command's
                // CanExecute is queried, so it reflects VivId at that moment.
                return _viewSpareDetailCommand ??
                    (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail)); ;
            }
        }

        /// <summary>
        /// Invokes SelectionChanged when at least one handler is attached. With none attached it
        /// does nothing instead of throwing.
        /// </summary>
        private void RaiseOnSelectionChange()
        {
            if (SelectionChanged is not null)
                SelectionChanged();
        }

        /// <summary>
        /// Execute action of ViewSpareDetailCommand. It builds a menu item keyed by the row's
        /// vessel and then hands over to the planned maintenance navigation service.
        /// </summary>
        private void ViewSpareDetail()
        {
            var selectedData = new UserMenuItem
            {
                Identifier = this.VesselId,
                UserMenuItemType = UserMenuItemType.ComponentMaintenance
            };

            // VivId and PtrId identify the spare to open, and isReadOnly is passed as true, so the
            // row's data is shown rather than edited from here.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, selectedData, this.VivId, this.PtrId, null, isReadOnly: true);
        }

        /// <summary>
        /// Lets callers override the value derived from PilId. It is not stored on the entity and
        /// does not mark the wrapper dirty.
        /// </summary>
        public bool IsLocationAvailable
        {
            get { return _isLocationAvailable; }
            set
            {
                _isLocationAvailable = value;
                RaisePropertyChanged(() => IsLocationAvailable);
            }
        }

        /// <summary>
        /// The spare can only be opened when the row has an inventory id.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // Example: a VivId of null or "   " disables the command, while any non-blank VivId
            // enables it even when PtrId or VesselId is empty.
            return !string.IsNullOrWhiteSpace(this.VivId);
        }
    }
}
