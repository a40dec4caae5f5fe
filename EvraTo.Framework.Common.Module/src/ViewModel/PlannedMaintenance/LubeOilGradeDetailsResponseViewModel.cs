/*
 * Wraps a lube oil grade detail record for binding, exposing its fields as change-notifying
 * properties and tracking which unit of measure the grade is mapped to. Entity-backed setters run
 * a Changing hook, write to the entity and mark it dirty only on a real change, then run a Changed
 * hook. The stored unit is copied from the entity into MappedUnit and recorded as a module
 * association carrying its VmaId; assigning Units afterwards quietly preselects the matching unit.
 * A user change of SelectedUnit may show an alert, then flags every association deleted except the
 * one for the new unit, which is revived or added.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;
    using System.Linq;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine;
    using EvraTo.Framework.Common.Model.Marine.PMSInventory;
    using EvraTo.Framework.Common.Model.Marine.PMSSpares;
    using EvraTo.Framework.Common.Model.Port;
    using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    [Serializable]
    public partial class LubeOilGradeDetailsResponseViewModel : BaseEntityWrapper<LubeOilGradeDetailsResponse>
    {
        /// <summary>
        /// Optional callback run after every effective change of SelectedUnit, once the alert has
        /// been handled and the dirty flag set; Cleanup clears it.
        /// </summary>
        public Action RaiseExternalCommandChanges;

        #region Fields

        private string _vesselId;
        private string _ptrId;
        /// <summary>
        /// Description of the unit loaded from the entity's mapped unit; while it is null or blank,
        /// RaiseAlert never shows the unit-change alert.
        /// </summary>
        private string _dbUnitDesc;
        private bool _isDeleted;
        private string _ppvId;
        private SpecialisedObservableCollection<GradeConsumableDetailViewModel> _mappedConsumablesCollection;
        private int _mappedGradesCount;
        /// <summary>
        /// Created on first use by InitializeModuleAssociation; no code here removes entries, and
        /// UpdateModuleAssociation retires them through IsDeleted instead.
        /// </summary>
        private List<VesModuleAssociationDetail> _moduleAssociations;
        private OilBrandLinkedUnitDetailsReponse _mappedUnit;
        private UnitOfMeasureResponse _selectedUnit;
        private List<UnitOfMeasureResponse> _units;
        private RelayCommand _navigateToMappedConsumablesDialogCommand;

        #endregion Fields

        #region Properties

        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }

        public string PpvId
        {
            get
            {
                return _ppvId;
            }
            set
            {
                Set(() => PpvId, ref _ppvId, value);
            }
        }

        public SpecialisedObservableCollection<GradeConsumableDetailViewModel> MappedConsumablesCollection
        {
            get
            {
                return _mappedConsumablesCollection;
            }
            set
            {
                Set(() => MappedConsumablesCollection, ref _mappedConsumablesCollection, value);
            }
        }

        public int MappedGradesCount
        {
            get
            {
                return _mappedGradesCount;
            }
            set
            {
                Set(() => MappedGradesCount, ref _mappedGradesCount, value);
            }
        }

        public List<VesModuleAssociationDetail> ModuleAssociations
        {
            get
            {
                return _moduleAssociations;
            }
            set
            {
                Set(() => ModuleAssociations, ref _moduleAssociations, value);
            }
        }

        public OilBrandLinkedUnitDetailsReponse MappedUnit
        {
            get
            {
                return _mappedUnit;
            }
            set
            {
                Set(() => MappedUnit, ref _mappedUnit, value);
            }
        }

        /// <summary>
        /// Set returns true only when the new value differs, so re-selecting the current unit
        /// triggers no alert, dirty mark or association update. SetSelectedUnit writes the backing
        /// field directly to stay out of this block.
        /// </summary>
        public UnitOfMeasureResponse SelectedUnit
        {
            get
            {
                return _selectedUnit;
            }
            set
            {
                if (Set(() => SelectedUnit, ref _selectedUnit, value))
                {
                    // RaiseAlert may defer the association update until its dialog closes, while
                    // the dirty mark and callback below run immediately, before that update.
                    RaiseAlert(value);

                    AddIsDirty();

                    RaiseExternalCommandChanges?.Invoke();
                }
            }
        }

        public List<UnitOfMeasureResponse> Units
        {
            get
            {
                return _units;
            }
            set
            {
                if (Set(() => Units, ref _units, value))
                {
                    // Each new list reselects the unit matching MappedUnit; if MappedUnit is still
                    // null at this point, the current selection is left as it was.
                    SetSelectedUnit();
                }
            }
        }

        /// <summary>
        /// When Entity is null the getter yields null and the setter does nothing, not even a
        /// change notification. Otherwise the Changing hook may replace the incoming value, the
        /// entity and dirty flag change only if the result differs, and PropertyChanged is raised
        /// in either case. The other entity-backed properties repeat this pattern. GrdId also
        /// becomes the SourceId of associations created later; existing ones keep the old value.
        /// </summary>
        public string GrdId
        {
            get
            {
                return this.Entity?.GrdId;
            }

            set
            {
                if (this.Entity != null)
                {
                    OngrdIdChanging(ref value);
                    if (!object.Equals(this.Entity.GrdId, value))
                    {
                        this.Entity.GrdId = value;
                        this.AddConditionalIsDirty();
                        this.OngrdIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.GrdId);
                }
            }
        }

        public int? ObrandId
        {
            get
            {
                return this.Entity?.ObrandId;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnobrandIdChanging(ref value);
                    if (!object.Equals(this.Entity.ObrandId, value))
                    {
                        this.Entity.ObrandId = value;
                        this.AddConditionalIsDirty();
                        this.OnobrandIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.ObrandId);
                }
            }
        }

        public int? OilGradeId
        {
            get
            {
                return this.Entity?.OilGradeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnoilGradeIdChanging(ref value);
                    if (!object.Equals(this.Entity.OilGradeId, value))
                    {
                        this.Entity.OilGradeId = value;
                        this.AddConditionalIsDirty();
                        this.OnoilGradeIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.OilGradeId);
                }
            }
        }

        public string OilManufacturer
        {
            get
            {
                return this.Entity?.OilManufacturer;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnoilManufacturerChanging(ref value);
                    if (!object.Equals(this.Entity.OilManufacturer, value))
                    {
                        this.Entity.OilManufacturer = value;
                        this.AddConditionalIsDirty();
                        this.OnoilManufacturerChanged();
                    }

                    this.RaisePropertyChanged(() => this.OilManufacturer);
                }
            }
        }

        public string Grade
        {
            get
            {
                return this.Entity?.Grade;
            }

            set
            {
                if (this.Entity != null)
                {
                    OngradeChanging(ref value);
                    if (!object.Equals(this.Entity.Grade, value))
                    {
                        this.Entity.Grade = value;
                        this.AddConditionalIsDirty();
                        this.OngradeChanged();
                    }

                    this.RaisePropertyChanged(() => this.Grade);
                }
            }
        }

        public string OilBrand
        {
            get
            {
                return this.Entity?.OilBrand;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnoilBrandChanging(ref value);
                    if (!object.Equals(this.Entity.OilBrand, value))
                    {
                        this.Entity.OilBrand = value;
                        this.AddConditionalIsDirty();
                        this.OnoilBrandChanged();
                    }

                    this.RaisePropertyChanged(() => this.OilBrand);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity, the same as a stored zero.
        /// </summary>
        public int TotalRecordCount
        {
            get
            {
                return this.Entity?.TotalRecordCount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    OntotalRecordCountChanging(ref value);
                    if (!object.Equals(this.Entity.TotalRecordCount, value))
                    {
                        this.Entity.TotalRecordCount = value;
                        this.AddConditionalIsDirty();
                        this.OntotalRecordCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.TotalRecordCount);
                }
            }
        }

        public string LubeOilCategory
        {
            get
            {
                return this.Entity?.LubeOilCategory;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnLubeOilCategoryChanging(ref value);
                    if (!object.Equals(this.Entity.LubeOilCategory, value))
                    {
                        this.Entity.LubeOilCategory = value;
                        this.AddConditionalIsDirty();
                        this.OnLubeOilCategoryChanged();
                    }

                    this.RaisePropertyChanged(() => this.LubeOilCategory);
                }
            }
        }

        /// <summary>
        /// Reads as false without an entity; GradeCategoryCaptureCylinderOilFeedRate behaves the
        /// same way.
        /// </summary>
        public bool GradeCategoryCaptureSumpOilInSystem
        {
            get
            {
                return this.Entity?.GradeCategoryCaptureSumpOilInSystem ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnGradeCategoryCaptureSumpOilInSystemChanging(ref value);
                    if (!object.Equals(this.Entity.GradeCategoryCaptureSumpOilInSystem, value))
                    {
                        this.Entity.GradeCategoryCaptureSumpOilInSystem = value;
                        this.AddConditionalIsDirty();
                        this.OnGradeCategoryCaptureSumpOilInSystemChanged();
                    }

                    this.RaisePropertyChanged(() => this.GradeCategoryCaptureSumpOilInSystem);
                }
            }
        }

        public bool GradeCategoryCaptureCylinderOilFeedRate
        {
            get
            {
                return this.Entity?.GradeCategoryCaptureCylinderOilFeedRate ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnGradeCategoryCaptureCylinderOilFeedRateChanging(ref value);
                    if (!object.Equals(this.Entity.GradeCategoryCaptureCylinderOilFeedRate, value))
                    {
                        this.Entity.GradeCategoryCaptureCylinderOilFeedRate = value;
                        this.AddConditionalIsDirty();
                        this.OnGradeCategoryCaptureCylinderOilFeedRateChanged();
                    }

                    this.RaisePropertyChanged(() => this.GradeCategoryCaptureCylinderOilFeedRate);
                }
            }
        }

        public RelayCommand NavigateToMappedConsumablesDialogCommand
        {
            get
            {
                // Created on first access and cached; Cleanup drops the cached instance, so a
                // later access builds a new one.
                return _navigateToMappedConsumablesDialogCommand ?? (_navigateToMappedConsumablesDialogCommand = new RelayCommand(NavigateToMappedConsumablesDialog));
            }
        }
        #endregion Properties

        #region Singleton
        /// <summary>
        /// Viewmodel for LubeOilGradeDetailsResponse
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">Flag to determine if isdirty property should be marked on new value assignment/changed</param>
        public LubeOilGradeDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                 : base(new LubeOilGradeDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // The base constructor receives a newly created empty entity; the partial OnCreated
            // and OnInitialised hooks then run in that order.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public LubeOilGradeDetailsResponseViewModel(LubeOilGradeDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public LubeOilGradeDetailsResponseViewModel(LubeOilGradeDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Same hook order as the parameterless-entity constructor, but around the supplied
            // entity.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Viewmodel for LubeOilGradeDetailsResponse
        /// </summary>
        /// <param name="entity">LubeOilGradeDetailsResponse Entity</param>
        /// <param name="context">Navigation context</param>
        /// <param name="vesselId">VesselId</param>
        /// <param name="ptrId">PtrId</param>
        public LubeOilGradeDetailsResponseViewModel(LubeOilGradeDetailsResponse entity, INavigationContext context, string vesselId, string ptrId) : this(entity, context)
        {
            // The delegated constructor, including OnCreated and OnInitialised, has already
            // finished here, so those hooks see _vesselId and _ptrId unset; both are assigned only
            // now.
            _vesselId = vesselId;
            _ptrId = ptrId;
        }

        #endregion Singleton

        #region Public and internal Methods


        /// <summary>
        /// Wraps each mapped consumable of the entity in its own view model and sets
        /// MappedGradesCount from the new collection. With no entity, a null list or an empty list,
        /// both the collection and the count keep their previous values, so the collection can
        /// remain null.
        /// </summary>
        private void SetMappedConsumablesList()
        {
            if (Entity != null && Entity.MappedConsumables != null && Entity.MappedConsumables.Any())
            {
                MappedConsumablesCollection = new SpecialisedObservableCollection<GradeConsumableDetailViewModel>(Entity.MappedConsumables.Select(x => new GradeConsumableDetailViewModel(x, NavigationContext)));
                MappedGradesCount = MappedConsumablesCollection.ItemsCount;
            }
        }

        /// <summary>
        /// Copies the entity's mapped unit into MappedUnit, keeps its description for the alert
        /// text, and records it as an association carrying the stored VmaId, which is how
        /// GetOriginalUnitMapped later recognises the loaded unit. GrdId and _vesselId are read at
        /// the time of the call, and Units must be assigned after this for the matching unit to be
        /// preselected.
        /// </summary>
        private void SetMappedUnit()
        {
            if (Entity != null && Entity.MappedUnit != null)
            {
                MappedUnit = Entity.MappedUnit;

                _dbUnitDesc = MappedUnit.UomDesc;

                AddModuleAssociation(new VesModuleAssociationDetail
                {
                    VmaId = MappedUnit.VmaId,
                    VesId = _vesselId,
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Fuel_OilGrade),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PMS_FUEL_OIL_GRADES),
                    SourceId = GrdId,
                    RelatedId = MappedUnit.UomId,
                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PMS_UPN_UOM_UNITS)
                });
            }
        }

        /// <summary>
        /// Assigns the backing field instead of the property so the initial selection shows no
        /// alert, marks nothing dirty and leaves the associations unchanged. FirstOrDefault yields
        /// null when no unit has MappedUnit's UomId, leaving the selection empty so that
        /// CreateUnitValidation reports it.
        /// </summary>
        private void SetSelectedUnit()
        {
            if (MappedUnit != null && Units != null && Units.Any())
            {
                _selectedUnit = Units.FirstOrDefault(x => x.UomId == MappedUnit.UomId);
                RaisePropertyChanged(() => SelectedUnit);
            }
        }

        /// <summary>
        /// The list is created even when the item is null; a null item is simply not added.
        /// </summary>
        private void AddModuleAssociation(VesModuleAssociationDetail item)
        {
            InitializeModuleAssociation();

            if (item != null)
            {
                _moduleAssociations.Add(item);
            }
        }

        /// <summary>
        /// Decides whether the user must be warned before the unit change is recorded in the
        /// associations.
        /// </summary>
        private void RaiseAlert(UnitOfMeasureResponse updatedValue)
        {
            // Clearing the selection leaves the associations as they are.
            if (updatedValue == null)
            {
                return;
            }

            // Example: the grade was loaded with unit id U1 and a stored description. Picking U2
            // shows the alert and updates the associations only after it closes; picking U1 again
            // skips the alert, as does any change when no stored association or description
            // exists.
            string originalUnitid = GetOriginalUnitMapped();
            // updatedValue is non-null here; a cleared selection returns above.
            if (!string.IsNullOrWhiteSpace(originalUnitid) && !string.IsNullOrWhiteSpace(_dbUnitDesc) && !originalUnitid.Equals(updatedValue.UomId))
            {
                var originalUnit = string.Concat(_dbUnitDesc, " (", originalUnitid, ")");
                var newUnit = string.Concat(updatedValue.UomDesc, " (", updatedValue.UomId, ")");

                // The dialog result passed to Closed is ignored, so the associations are updated
                // however the alert is dismissed.
                VMService.DialogService.Alert(new DialogParameters()
                {
                    Content = string.Format("Consumption quantity has already been entered for the selected fuel grade in {0}. If the unit is changed to {1}, the consumption quantity will be reset to 0. You will then need to enter the total ROB (Remaining On Board) through an adjustment entry.", originalUnit, newUnit),
                    Closed = new Action<bool?>((bool? value) =>
                    {
                        UpdateModuleAssociation(updatedValue);
                    })
                });

                // Returning here keeps the immediate update below from running in addition to the
                // deferred one.
                return;

            }
            UpdateModuleAssociation(updatedValue);
        }

        private string GetOriginalUnitMapped()
        {
            // Returns the RelatedId of the first association with a non-blank VmaId, or null if
            // none has one. Only entries copied from storage by SetMappedUnit carry a VmaId, since
            // UpdateModuleAssociation adds entries without it, and IsDeleted is not checked, so
            // the stored unit remains the reference after any number of changes.
            return ModuleAssociations?.Any(x => !string.IsNullOrWhiteSpace(x.VmaId)) == true ? ModuleAssociations?.FirstOrDefault(y => !string.IsNullOrWhiteSpace(y.VmaId))?.RelatedId : null;
        }

        /// <summary>
        /// Flags every existing entry deleted, then revives the first entry for the chosen unit or
        /// adds a new one. Example: from the stored entry for U1, choosing U2 flags U1 and adds U2;
        /// choosing U1 flags both and revives U1; choosing U2 again revives the existing U2 entry
        /// rather than adding a duplicate.
        /// </summary>
        private void UpdateModuleAssociation(UnitOfMeasureResponse value)
        {
            InitializeModuleAssociation();

            if (_moduleAssociations.Any())
            {
                _moduleAssociations.ForEach(x =>
                {
                    x.IsDeleted = true;
                });
            }

            // Entries are matched by RelatedId against the chosen UomId.
            if (_moduleAssociations.Any(x => x.RelatedId == value.UomId))
            {
                _moduleAssociations.FirstOrDefault(x => x.RelatedId == value.UomId).IsDeleted = false;
            }
            else
            {
                // New entries get no VmaId, which keeps GetOriginalUnitMapped pointing at the
                // stored association.
                AddModuleAssociation(new VesModuleAssociationDetail
                {
                    VesId = _vesselId,
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Fuel_OilGrade),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PMS_FUEL_OIL_GRADES),
                    SourceId = GrdId,
                    RelatedId = value.UomId,
                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PMS_UPN_UOM_UNITS)
                });
            }
        }

        /// <summary>
        /// Writes the field directly, so creating the list raises no change notification for
        /// ModuleAssociations.
        /// </summary>
        private void InitializeModuleAssociation()
        {
            if (_moduleAssociations == null)
            {
                _moduleAssociations = new List<VesModuleAssociationDetail>();
            }
        }

        private void NavigateToMappedConsumablesDialog()
        {
            // Copies the current consumable view models' entities back into the entity before it
            // is passed as the shared object, so the dialog sees the collection's state.
            // MappedConsumablesCollection must be non-null here, otherwise Select throws;
            // SetMappedConsumablesList only builds it when the entity has at least one consumable.
            Entity.MappedConsumables = MappedConsumablesCollection.Select(x => x.Entity).ToList();
            // The dialog opens in view mode with the vessel id and PtrId held by this instance.
            VMService.ModuleNavigationService.PlannedMaintenance.LubeOilMappedConsumablesDialog(NavigationContext, new Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
            {
                SharedObject = Entity,
                IsInViewMode = true,
                VesselId = _vesselId,
                PtrId = _ptrId
            });
        }

        public void CreateUnitValidation()
        {
            // A null selection yields the message, any selection an empty string. The constructors
            // here do not call this method, so the rule applies only once it has run.
            AddPropertyValidation(() => SelectedUnit,
                () => SelectedUnit == null ? "Unit is mandatory for mapped grade" : string.Empty);
        }

        #endregion Public and internal Methods
        #region Cleanup    
        /// <summary>
        /// Cleanup all instances explicitly
        /// Method overridden from baseviewmodel
        /// </summary>
        public override void Cleanup()
        {

            // The collection is cleaned up before the property is nulled; going through the
            // property raises a change notification, while the fields below are cleared directly
            // without one.
            if (MappedConsumablesCollection != null)
            {
                MappedConsumablesCollection.Cleanup();
                MappedConsumablesCollection = null;
            }

            if (_moduleAssociations != null)
            {
                _moduleAssociations = null;
            }

            if (_mappedUnit != null)
            {
                _mappedUnit = null;
            }

            if (_selectedUnit != null)
            {
                _selectedUnit = null;
            }

            if (_units != null)
            {
                _units = null;
            }

            // The cached command holds a delegate to this instance; clearing it and the callback
            // drops those references before the base cleanup runs.
            _navigateToMappedConsumablesDialogCommand = null;

            RaiseExternalCommandChanges = null;

            base.Cleanup();
        }
        #endregion
        #region Partial Methods

        #region grdId

        /// <summary>
        /// Each Changing hook receives the incoming value by reference and may replace it before
        /// the equality check; each Changed hook runs only after the entity actually changed. A
        /// partial method with no implementing declaration does nothing, and calls to it have no
        /// effect.
        /// </summary>
        partial void OngrdIdChanging(ref string newValue);

        partial void OngrdIdChanged();

        #endregion


        #region obrandId

        partial void OnobrandIdChanging(ref int? newValue);

        partial void OnobrandIdChanged();

        #endregion


        #region oilGradeId

        partial void OnoilGradeIdChanging(ref int? newValue);

        partial void OnoilGradeIdChanged();

        #endregion


        #region oilManufacturer

        partial void OnoilManufacturerChanging(ref string newValue);

        partial void OnoilManufacturerChanged();

        #endregion


        #region grade

        partial void OngradeChanging(ref string newValue);

        partial void OngradeChanged();

        #endregion


        #region oilBrand

        partial void OnoilBrandChanging(ref string newValue);

        partial void OnoilBrandChanged();

        #endregion


        #region totalRecordCount

        partial void OntotalRecordCountChanging(ref int newValue);

        partial void OntotalRecordCountChanged();

        #endregion


        #region lubeOilCategory

        partial void OnLubeOilCategoryChanging(ref string newValue);

        partial void OnLubeOilCategoryChanged();

        #endregion


        #region gradeCategoryCaptureSumpOilInSystem

        partial void OnGradeCategoryCaptureSumpOilInSystemChanging(ref bool newValue);

        partial void OnGradeCategoryCaptureSumpOilInSystemChanged();

        #endregion


        #region gradeCategoryCaptureCylinderOilFeedRate

        partial void OnGradeCategoryCaptureCylinderOilFeedRateChanging(ref bool newValue);

        partial void OnGradeCategoryCaptureCylinderOilFeedRateChanged();

        #endregion


        #endregion

        /// <summary>
        /// Raises PropertyChanged on every assignment, even of the same value. A new id only
        /// reaches associations created afterwards, since existing entries keep their VesId, and it
        /// is passed on to the consumables dialog.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Notifies like VesselId; the value is used only when opening the consumables dialog.
        /// </summary>
        public string PtrId
        {
            get { return _ptrId; }
            set
            {
                _ptrId = value;
                RaisePropertyChanged(() => PtrId);
            }
        }
    }
}
