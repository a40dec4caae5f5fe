/*
 * Wraps a GenericSpareSearchResponse as a bindable row. Its mapped properties read and write the
 * entity through BaseEntityWrapper, marking it dirty on real changes and raising PropertyChanged
 * on every write while an entity exists. Alongside them it keeps view-only state in private
 * fields, such as selection and whether multiple components are mapped, and this state never
 * reaches the entity or the dirty state. Every constructor ends in one of two base calls followed
 * by OnInitialised. The UI constructor then derives HasMultipleMappedComponents from
 * MappedComponentsCount and stores the SelectionChanged callback. ViewSpareCommand opens the spare
 * in view mode through the module navigation service, and Cleanup drops the callback and the
 * cached command before base cleanup.
 */
using System;
using System.Collections.Generic;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericSpareSearchResponseViewModel : BaseEntityWrapper<GenericSpareSearchResponse>
    {
        /// <summary>
        /// Convenience overload that forwards true as isStartMarkingDirty to the three-argument
        /// constructor, so callers who omit the flag get true.
        /// </summary>
        public GenericSpareSearchResponseViewModel(GenericSpareSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Properties
        public string SpareId
        {
            get
            {
                // With no entity attached the id reads as null, which also disables
                // ViewSpareCommand through CanViewSpare.
                return Entity == null ? default(string) : Entity.SpareId;
            }
            set
            {
                if (Entity != null)
                {
                    // Same write-through pattern as every mapped property. A value that
                    // Object.Equals finds equal skips the dirty mark, yet PropertyChanged still
                    // fires while an entity exists. With no entity the write is dropped without
                    // notification.
                    if (!Object.Equals(Entity.SpareId, value))
                    {
                        Entity.SpareId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SpareId);
                }
            }
        }
        public string VesselInventoryName
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselInventoryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselInventoryName);
                }
            }
        }
        public bool IsConsumable
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsConsumable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsConsumable, value))
                    {
                        Entity.IsConsumable = value;
                        this.AddConditionalIsDirty();
                        // Runs only on a real change, after the dirty mark and before the
                        // notification. Because OnIsConsumableChanged is a partial method, C#
                        // removes this call when no other part of the class implements it.
                        this.OnIsConsumableChanged();
                    }

                    RaisePropertyChanged(() => this.IsConsumable);
                }
            }
        }
        public bool IsDangerousGoods
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDangerousGoods;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        }
        public int MappedComponentsCount
        {
            get
            {
                // HasMultipleMappedComponents is derived from this count only once, in the UI
                // constructor; later writes here do not recompute it.
                return Entity == null ? default(int) : Entity.MappedComponentsCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MappedComponentsCount, value))
                    {
                        Entity.MappedComponentsCount = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MappedComponentsCount);
                }
            }
        }
        public bool IsCertificateRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsCertificateRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCertificateRequired);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get
            {
                return Entity == null ? default(string) : Entity.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }
        public string PlateSheetNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }
        public string MeasurementUnit
        {
            get
            {
                return Entity == null ? default(string) : Entity.MeasurementUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }
        public int? MinimumStock
        {
            get
            {
                // default(int?) is null, so a missing entity reads as no value rather than 0.
                return Entity == null ? default(int ?) : Entity.MinimumStock;
            }
            set
            {
                if (Entity != null)
                {
                    // For int? Object.Equals treats null and null as equal but null and 0 as
                    // different, so clearing a stored 0 to null marks the entity dirty.
                    if (!Object.Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MinimumStock);
                }
            }
        }
        public int? TechnicalMinimumStock
        {
            get
            {
                return Entity == null ? default(int ?) : Entity.TechnicalMinimumStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalMinimumStock, value))
                    {
                        Entity.TechnicalMinimumStock = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TechnicalMinimumStock);
                }
            }
        }
        public int? OperationalMinimumStock
        {
            get
            {
                return Entity == null ? default(int ?) : Entity.OperationalMinimumStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OperationalMinimumStock);
                }
            }
        }
        public int? RecommendedROB
        {
            get
            {
                return Entity == null ? default(int ?) : Entity.RecommendedROB;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecommendedROB, value))
                    {
                        Entity.RecommendedROB = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RecommendedROB);
                }
            }
        }
        public bool IsCritical
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }
        public int? MinimumReorderLevel
        {
            get
            {
                return Entity == null ? default(int ?) : Entity.MinimumReorderLevel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MinimumReorderLevel, value))
                    {
                        Entity.MinimumReorderLevel = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MinimumReorderLevel);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                // Only the entity flag changes; nothing else in this view model reacts to
                // IsDeleted.
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        public int? NumberFitted
        {
            get
            {
                return Entity == null ? default(int ?) : Entity.NumberFitted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NumberFitted, value))
                    {
                        Entity.NumberFitted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NumberFitted);
                }
            }
        }
        public bool IsTechnicalCritical
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsTechnicalCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsTechnicalCritical);
                }
            }
        }
        public bool IsOperationalCritical
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsOperationalCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOperationalCritical);
                }
            }
        }
        public string ParId
        {
            get
            {
                return Entity == null ? default(string) : Entity.ParId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParId, value))
                    {
                        Entity.ParId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ParId);
                }
            }
        }
        public string ComponentMakerName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentMakerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentMakerName, value))
                    {
                        Entity.ComponentMakerName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ComponentMakerName);
                }
            }
        }
        public string ComponentModelType
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentModelType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentModelType, value))
                    {
                        Entity.ComponentModelType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ComponentModelType);
                }
            }
        }
        public string PartTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PartTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        }
        #endregion
        #region Properties without mapping
        /// <summary>
        /// Backing field for HasMultipleMappedComponents; it is view-only, so setting it never
        /// marks the entity dirty.
        /// </summary>
        private bool _hasMultipleMappedComponents;

        private string _spareType;
        /// <summary>
        /// Selection lives only in the view model, and OnIsSelectedChanged may force it back to
        /// false.
        /// </summary>
        private bool _isSelected;
        private bool _isFirstTimeAdded = false;
        /// <summary>
        /// Starts true, so a row is selectable until IsPartSelectable is set to false.
        /// </summary>
        private bool _isPartSelectable = true;
        /// <summary>
        /// With _isEnabled starting true and _isDisableSelect starting false, the forced
        /// deselection in OnIsSelectedChanged stays inactive until both values are changed.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isDisableSelect;
        private List<Lookup> _unitList;
        private List<MaintenanceAttributeLookup> _partTypeList;
        private string _unitName;
        private string _partTypeName;

        /// <summary>
        /// These are public delegate fields rather than events, so any holder of the view model can
        /// replace or clear them; Cleanup sets SelectionChanged to null.
        /// </summary>
        public Action SelectionChanged;
        public Action RequestedQuantityChanged;

        #endregion
        #region Constructors
        /// <summary>
        /// Passes false as the base's third argument, whereas the context-only constructor passes
        /// true together with a fresh entity. OnInitialised runs after base construction, so it
        /// sees the entity already in place.
        /// </summary>
        public GenericSpareSearchResponseViewModel(GenericSpareSearchResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Creates its own empty GenericSpareSearchResponse, so Entity starts non-null and every
        /// mapped setter writes through from the first assignment.
        /// </summary>
        public GenericSpareSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new GenericSpareSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion

        #region Commands
        private RelayCommand _viewSpareCommand = null;
        /// <summary>
        /// Created lazily on first read and then cached, so all bindings share one instance. After
        /// Cleanup clears the field, the next read builds a new command.
        /// </summary>
        public RelayCommand ViewSpareCommand
        {
            get
            {
                if (_viewSpareCommand != null) 
                    return _viewSpareCommand;
                else
                    return _viewSpareCommand = new RelayCommand(ViewSpare, CanViewSpare);
            }
        }
        #endregion

        #region UIComponent
        /// <summary>
        /// Chains through the two-argument constructor, so OnInitialised has already run before the
        /// lines below. Because the callback is stored last, nothing during initialisation can
        /// invoke it.
        /// </summary>
        public GenericSpareSearchResponseViewModel(GenericSpareSearchResponse entity, INavigationContext navigationContext, Action selectionChanged, bool isSparesListingView) : this(entity, navigationContext)
        {
            // The spares listing view needs more than one mapping to count as multiple, while
            // other views need more than zero. With MappedComponentsCount 1, the listing gives
            // false and other views give true; with 0, both give false.
            this.HasMultipleMappedComponents = isSparesListingView ? this.MappedComponentsCount > 1 : this.MappedComponentsCount > 0;
            this.SelectionChanged = selectionChanged;
        }

        #region Methods
        /// <summary>
        /// The spare opens when the row names it.
        /// </summary>
        private bool CanViewSpare()
        {
            // Whitespace-only ids count as missing, so a row whose SpareId is "  " cannot open the
            // spare.
            return !string.IsNullOrWhiteSpace(this.SpareId);
        }

        private void ViewSpare()
        {
            // The parameter carries only the id and the view-mode flag, so the spare screen opens
            // in view mode for this SpareId.
            var navigationParameter = new PMSLibraryNavigationParameter
            {
                SpareId = this.SpareId,
                IsViewMode = true
            };

            // ViewSpare itself does not check SpareId; the only guard is CanViewSpare, which the
            // command consults.
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditSpare(navigationParameter);
        } 
        
        private void OnIsSelectedChanged()
        {
            // Undoes a selection when selection is disabled for a row that is not enabled. With
            // _isDisableSelect true, _isEnabled false and _isSelected true, _isSelected becomes
            // false and IsSelected is raised so the bound control clears. If any of the three
            // differs, the value stands.
            if (_isDisableSelect && !_isEnabled && _isSelected)
            {
                _isSelected = false;
                this.RaisePropertyChanged(() => this.IsSelected);
            }

            // The callback fires in every case, including after a forced reset, so listeners are
            // called even when the row ends up unselected.
            this.RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            // SelectionChanged is set only by the UI constructor or by outside callers and is
            // cleared by Cleanup, so it can be null here.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        #endregion
        #endregion

        public override void Cleanup()
        {
            if (SelectionChanged != null)
            {
                // Dropping the delegate means this view model no longer calls back into its
                // listener after cleanup.
                SelectionChanged = null;
            }
            // Clearing the cached command lets ViewSpareCommand build a fresh one if it is read
            // again; base.Cleanup runs after both references are released.
            _viewSpareCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Declaration only; an implementation may come from another part of this partial class,
        /// and without one the call in the IsConsumable setter is removed.
        /// </summary>
        partial void OnIsConsumableChanged();

        public bool HasMultipleMappedComponents
        {
            get { return _hasMultipleMappedComponents; }
            // Raises PropertyChanged on every set, even for the same value, and never touches the
            // dirty state because the value is view-only.
            set
            {
                _hasMultipleMappedComponents = value;
                RaisePropertyChanged(() => HasMultipleMappedComponents);
            }
        }

        public bool IsPartSelectable
        {
            get { return _isPartSelectable; }
            // Follows the same pattern as HasMultipleMappedComponents: no equality check, a
            // notification on every set, and no dirty marking.
            set
            {
                _isPartSelectable = value;
                RaisePropertyChanged(() => IsPartSelectable);
            }
        }

    }
}
