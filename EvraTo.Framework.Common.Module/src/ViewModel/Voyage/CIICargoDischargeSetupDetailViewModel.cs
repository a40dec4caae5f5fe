/*
 * Wraps a cargo discharge setup detail entity for the UI and builds two child collections from it:
 * TypeList, made of nested view models of this same class, and AttributeList, one equipment row
 * per attribute. Each constructor ends in OnInitialised, which records CompareValue and starts
 * GetData without awaiting it. GetData fills the collections and, when DefaultPgrId is set, loads
 * the vessel's equipment components and hands them, the unit list, the vessel name and a deletion
 * handler to every row. After that, EquipmentCount and the live rows in AttributeList stay in
 * step: raising the count adds blank rows, and deleting a row lowers the count. Lowering the count
 * by hand is refused with a warning.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    /// <summary>
    /// ViewModel class for 'CIICargoDischargeSetupDetailViewModel' entity.
    /// </summary>
    public partial class CIICargoDischargeSetupDetailViewModel : BaseEntityWrapper<CIICargoDischargeSetupDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CIICargoDischargeSetupDetailViewModel(CIICargoDischargeSetupDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CIICargoDischargeSetupDetailViewModel(CIICargoDischargeSetupDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Without a unit list or callback, child rows get a null unit list and no
            // external-change notification.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CIICargoDischargeSetupDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Constructor
        /// <summary>
        /// Called after each accepted equipment count change. GetData passes it on to every nested
        /// TypeList view model and AttributeList row, and OnEquipmentCountChanged passes it to each
        /// new row. It is null-checked before each call and set to null by Cleanup.
        /// </summary>
        public Action RaiseExternalChange;
        /// <summary>	
        /// This constructor is used to initialize the View Model for the entity 'B_VCM_CargoDischargeSetup' when its opened from the grid.
        /// </summary>
        /// <param name="entity">'CIICargoDischargeSetupDetail' model object that needs to be wrapped.</param>
        /// <param name="context">The context to navigate to</param>
        public CIICargoDischargeSetupDetailViewModel(CIICargoDischargeSetupDetail entity, INavigationContext context, bool isStartMarkingDirty, List<PosAttributeLookupDetail> unitName, Action raiseCommandChanges)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // These must be assigned before OnInitialised, because GetData passes both to the
            // child view models it creates.
            _unitList = unitName;
            RaiseExternalChange = raiseCommandChanges;
            OnInitialised();
        }

        /// <summary>
        /// This constructor is used to initialize the View Model for the entity 'B_VCM_CargoDischargeSetup' when its opened as a new form.
        /// </summary>
        public CIICargoDischargeSetupDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CIICargoDischargeSetupDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs before OnInitialised, so anything it sets on the new entity is already there
            // when CompareValue is read and GetData starts.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Rebuilds both collections from the entity. TypeList is only replaced when the entity has
        /// a TypeList, so otherwise it stays null. AttributeList is always set, to an empty
        /// collection when there are no details. Children are built with isStartMarkingDirty false.
        /// </summary>
        private async Task GetData()
        {
            if (Entity != null && Entity.TypeList != null)
            {
                // Each nested view model uses the five-argument constructor, so it runs its own
                // OnInitialised and GetData, loading its own rows and equipment. It shares this
                // instance's unit list reference and callback.
                TypeList = new SpecialisedObservableCollection<CIICargoDischargeSetupDetailViewModel>(NavigationContext, Entity.TypeList.Select(x => new CIICargoDischargeSetupDetailViewModel(x, NavigationContext, false, _unitList, RaiseExternalChange)).ToList());

            }

            if (Entity != null && Entity.AttributeDetails != null)
            {
                AttributeList = new SpecialisedObservableCollection<CIICargoDischargeSetupAttributeDetailViewModel>(NavigationContext, Entity.AttributeDetails.Select(x => new CIICargoDischargeSetupAttributeDetailViewModel(x, NavigationContext, false, RaiseExternalChange)).ToList());
            }
            else
            {
                AttributeList = new SpecialisedObservableCollection<CIICargoDischargeSetupAttributeDetailViewModel>(NavigationContext);
            }

            // With a blank DefaultPgrId no equipment is fetched and SetAttributeData never runs.
            // Existing rows then get no component list, unit list, vessel name or deletion handler
            // from here.
            if (!string.IsNullOrWhiteSpace(DefaultPgrId))
            {
                await GetVesselEquipmentListByPgrIdAsync();
            }
        }

        /// <summary>
        /// Fetches the equipment components for the vessel in VesId that match DefaultPgrId, then
        /// wires the attribute rows to the result.
        /// </summary>
        private async Task GetVesselEquipmentListByPgrIdAsync()
        {
            // Replaces the token from any earlier call, so each request runs under its own fresh
            // token.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy indicator is released on
            // success, on cancellation and on error.
            AddIsBusy();
            try
            {
                // The request carries a single component id, DefaultPgrId. _componentList keeps
                // its earlier value if this call throws.
                _componentList = await VMService.DataService.VesselServiceCoreAPI.GetVesselEquipmentListByPgrId(new GetVesselEquipmentListByPgrIdRequest() { VesselId = VesId, ComponentIds = new List<string>() { DefaultPgrId } }, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Cancellation is swallowed without a message. Any other failure is shown as a
                // warning instead of being rethrown, because nothing awaits OnInitialised's task.
                VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs outside the try block, so rows are wired even after a failed or cancelled
            // fetch, using whatever _componentList then holds.
            SetAttributeData();
        }

        /// <summary>
        /// Gives each attribute row the component list, the unit list, this view model's deletion
        /// handler and the current vessel name. Rows only pick up VesselName here and when they are
        /// created, not when it changes later.
        /// </summary>
        private void SetAttributeData()
        {
            if (AttributeList != null)
            {
                AttributeList.ForEach(x =>
                {
                    x.InitialiseComponentList(_componentList);
                    x.InitialiseUnitList(_unitList);
                    // Subscribes with +=, whereas OnEquipmentCountChanged assigns the handler on
                    // new rows.
                    x.OnEquipmentDeleted += OnEquipmentDeleted;
                    x.VesselName = VesselName;
                });
            }
        }

        /// <summary>
        /// Handles a row's delete request and then recomputes EquipmentCount from the rows that are
        /// not deleted.
        /// </summary>
        private void OnEquipmentDeleted(CIICargoDischargeSetupAttributeDetailViewModel attribute)
        {
            // A row with a CdaId is flagged IsDeleted and kept in the list, so the flag can be
            // saved. A row without a CdaId is removed outright.
            if (!string.IsNullOrWhiteSpace(attribute.CdaId))
            {
                attribute.IsDeleted = true;
            }
            else
            {
                if (AttributeList != null && AttributeList.Count > 0)
                {
                    AttributeList.Remove(attribute);
                }
            }
            // A null IsDeleted counts as live. Example: three live rows, and an unsaved one is
            // deleted, so it is removed and EquipmentCount becomes 2. The setter then runs
            // OnEquipmentCountChanged, where 2 live rows is not more than 2. No rows are added and
            // RaiseExternalChange fires. If AttributeList is null, the count becomes null.
            EquipmentCount = AttributeList?.Count(x => !x.IsDeleted ?? true);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Invoked after the View Model has been fully initialized and after the creation of the entity.
        /// </summary>
        public void OnInitialised()
        {
            // Snapshot of the starting count, with null taken as 0. OnEquipmentCountChanged
            // refreshes it after each accepted change.
            CompareValue = EquipmentCount ?? 0;
            // Fire and forget. The constructor returns before the equipment list arrives; a failed
            // equipment lookup is reported by GetVesselEquipmentListByPgrIdAsync.
            _ = GetData();
        }
        #endregion
        /// <summary>
        /// Filled by GetVesselEquipmentListByPgrIdAsync and handed to every attribute row. It stays
        /// null until that fetch succeeds.
        /// </summary>
        private List<EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsResponse> _componentList = null;
        /// <summary>
        /// The same list instance the caller passed in, shared by reference with the nested
        /// TypeList view models.
        /// </summary>
        private List<PosAttributeLookupDetail> _unitList = null;
        /// <summary>
        /// The 'CdsId' property mapping to the database column 'CdsId'.
        /// </summary>
        public string CdsId
        {
            get
            {
                return Entity != null ? Entity.CdsId : null;
            }
            // Every wrapped property setter follows this pattern. It does nothing when Entity is
            // null. The Changing hook may rewrite the value. The entity is written, the item
            // marked dirty and the Changed hook called only when the value really differs.
            // PropertyChanged is raised even when the value is unchanged.
            set
            {
                if (Entity != null)
                {
                    OnCdsIdChanging(ref value);
                    if (!object.Equals(Entity.CdsId, value))
                    {
                        Entity.CdsId = value;
                        AddConditionalIsDirty();

                        OnCdsIdChanged();
                    }
                    RaisePropertyChanged(() => this.CdsId);
                }
            }
        }
        /// <summary>
        /// The 'PlkIdCategory' property mapping to the database column 'PlkIdCategory'.
        /// </summary>
        public string PlkIdCategory
        {
            get
            {
                return Entity != null ? Entity.PlkIdCategory : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdCategoryChanging(ref value);
                    if (!object.Equals(Entity.PlkIdCategory, value))
                    {
                        Entity.PlkIdCategory = value;
                        AddConditionalIsDirty();

                        OnPlkIdCategoryChanged();
                    }
                    RaisePropertyChanged(() => this.PlkIdCategory);
                }
            }
        }

        /// <summary>
        /// The 'PlkIdType' property mapping to the database column 'PlkIdType'.
        /// </summary>
        public string PlkIdType
        {
            get
            {
                return Entity != null ? Entity.PlkIdType : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdTypeChanging(ref value);
                    if (!object.Equals(Entity.PlkIdType, value))
                    {
                        Entity.PlkIdType = value;
                        AddConditionalIsDirty();

                        OnPlkIdTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PlkIdType);
                }
            }
        }
        /// <summary>
        /// The 'CategoryName' property mapping to the database column 'CategoryName'.
        /// </summary>
        public string CategoryName
        {
            get
            {
                return Entity != null ? Entity.CategoryName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryNameChanging(ref value);
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();

                        OnCategoryNameChanged();
                    }
                    RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        /// <summary>
        /// The 'TypeName' property mapping to the database column 'TypeName'.
        /// </summary>
        public string TypeName
        {
            get
            {
                return Entity != null ? Entity.TypeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeNameChanging(ref value);
                    if (!object.Equals(Entity.TypeName, value))
                    {
                        Entity.TypeName = value;
                        AddConditionalIsDirty();

                        OnTypeNameChanged();
                    }
                    RaisePropertyChanged(() => this.TypeName);
                }
            }
        }

        /// <summary>
        /// The 'EquipmentCount' property mapping to the database column 'EquipmentCount'.
        /// </summary>
        public int? EquipmentCount
        {
            get
            {
                // default for int? is null, so a missing entity reads as no count.
                return Entity != null ? Entity.EquipmentCount : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnEquipmentCountChanging(ref value);
                    if (!object.Equals(Entity.EquipmentCount, value))
                    {
                        Entity.EquipmentCount = value;
                        AddConditionalIsDirty();

                        // This is the public OnEquipmentCountChanged below, not a partial hook.
                        // Each real change to the count therefore runs the row-syncing logic,
                        // including changes made by OnEquipmentDeleted and by that method itself.
                        OnEquipmentCountChanged();
                    }
                    RaisePropertyChanged(() => this.EquipmentCount);
                }
            }
        }

        /// <summary>
        /// The 'VesId' property mapping to the database column 'VesId'.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();

                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// The 'DefaultPgrId' property mapping to the database column 'DefaultPgrId'.
        /// </summary>
        public string DefaultPgrId
        {
            get
            {
                return Entity != null ? Entity.DefaultPgrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefaultPgrIdChanging(ref value);
                    if (!object.Equals(Entity.DefaultPgrId, value))
                    {
                        Entity.DefaultPgrId = value;
                        AddConditionalIsDirty();

                        OnDefaultPgrIdChanged();
                    }
                    RaisePropertyChanged(() => this.DefaultPgrId);
                }
            }
        }

        /// <summary>
        /// The 'IsDeleted' property mapping to the database column 'IsDeleted'.
        /// </summary>
        public bool? IsDeleted
        {
            get
            {
                // Returns null when Entity is null, just as a null database value would.
                return Entity != null ? Entity.IsDeleted : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();

                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Null until GetData finds a TypeList on the entity. Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<CIICargoDischargeSetupDetailViewModel> _typeList = null;
        /// <summary>
        /// The reference property 'TypeList' mapping to the foreign key columns CdsId in the database.
        /// </summary>
        public SpecialisedObservableCollection<CIICargoDischargeSetupDetailViewModel> TypeList
        {
            get
            {
                return _typeList;
            }
            set
            {
                // MvvmLight's Set only stores the value and raises PropertyChanged when it differs
                // from the current one.
                Set(() => TypeList, ref _typeList, value);
            }
        }
        /// <summary>
        /// The rows kept in step with EquipmentCount. Deleted saved rows stay in it, flagged
        /// IsDeleted.
        /// </summary>
        private SpecialisedObservableCollection<CIICargoDischargeSetupAttributeDetailViewModel> _attributeList = null;
        /// <summary>
        /// The reference property 'CIICargoDischargeSetupAttributeDetail' mapping to the foreign key columns CdaId in the database.
        /// </summary>
        public SpecialisedObservableCollection<CIICargoDischargeSetupAttributeDetailViewModel> AttributeList
        {
            get
            {
                return _attributeList;
            }
            set
            {
                Set(() => AttributeList, ref _attributeList, value);
            }
        }

        /// <summary>
        /// The last accepted equipment count, with null taken as 0. This class only writes it and
        /// never compares against it.
        /// </summary>
        private int _compareValue;
        public int CompareValue
        {
            get
            {
                return _compareValue;
            }
            set
            {
                Set(() => CompareValue, ref _compareValue, value);
            }
        }

        /// <summary>
        /// Passed to attribute rows when they are wired or created.
        /// </summary>
        private string _vesselName = null;
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// Makes AttributeList match EquipmentCount. A count lower than the number of live rows is
        /// refused. A higher count adds blank rows for the difference.
        /// </summary>
        public void OnEquipmentCountChanged()
        {
            // Counts rows whose IsDeleted is null or false, which matches the !GetValueOrDefault()
            // test below. A null EquipmentCount makes the comparison false, so clearing the count
            // never raises this warning. After the warning the count is set back to the number of
            // live rows.
            if (AttributeList != null && AttributeList.Any() && AttributeList?.Count(x => x.IsDeleted == null || x.IsDeleted == false) > EquipmentCount)
            {
                // Shown only when the list has rows and the new count is below the number of live
                // rows.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Equipment Count cannot be reduced.Kindly remove individual equipments");
                // Setting the count again re-enters the setter. On that second pass the live rows
                // equal the count, so the else branch runs, adds no rows and still fires
                // RaiseExternalChange. Example: 3 live rows, user enters 1, warning shown, count
                // back to 3.
                EquipmentCount = AttributeList.Count(x => x.IsDeleted == null || x.IsDeleted == false);
            }
            else
            {
                CompareValue = EquipmentCount ?? 0;
                // Same test as the warning branch, written with GetValueOrDefault: a null
                // IsDeleted counts as live.
                int newCount = AttributeList?.Count(x => !x.IsDeleted.GetValueOrDefault()) ?? 0;
                // Example: EquipmentCount 5 with 3 live rows gives 2, so two blank rows are
                // appended. A zero or negative difference adds nothing.
                int count = (EquipmentCount ?? 0) - newCount;
                if (EquipmentCount != null && count > 0 && AttributeList != null)
                {
                    for (int i = 1; i <= count; i++)
                    {
                        // A new row wraps a new entity and gets the same component list, unit
                        // list, handlers, vessel and vessel name as the rows wired in
                        // SetAttributeData.
                        CIICargoDischargeSetupAttributeDetailViewModel attributeViewModel = new CIICargoDischargeSetupAttributeDetailViewModel(NavigationContext);
                        attributeViewModel.InitialiseComponentList(_componentList);
                        attributeViewModel.InitialiseUnitList(_unitList);
                        attributeViewModel.OnEquipmentDeleted = OnEquipmentDeleted;
                        attributeViewModel.RaiseExternalChange = RaiseExternalChange;
                        attributeViewModel.VesId = VesId;
                        attributeViewModel.VesselName = VesselName;
                        AttributeList.Add(attributeViewModel);
                    }
                }

                // Still fires when no rows were added, or when AttributeList is null.
                if (RaiseExternalChange != null)
                {
                    RaiseExternalChange();
                }
            }
        }

        #region Cleanup
        /// <summary>
        /// Called to perform cleanup when the ViewModel is unloaded.
        /// </summary>
        public override void Cleanup()
        {
            // The callback reference is dropped first. The child collections are then cleaned up
            // and released before the base cleanup runs.
            RaiseExternalChange = null;
            if (_typeList != null)
            {
                _typeList.Cleanup(); _typeList = null;
            }
            if (_attributeList != null)
            {
                _attributeList.Cleanup(); _attributeList = null;
            }
            if (_unitList != null)
            {
                // Clears the caller's list instance, which the nested TypeList view models also
                // hold.
                _unitList.Clear(); _unitList = null;
            }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called by the property setters. Any that have no implementation in the
        /// class's other parts are left out by the compiler along with their calls. Equipment count
        /// changes have no partial Changed hook here; they go to the public
        /// OnEquipmentCountChanged.
        /// </summary>
        partial void OnCdsIdChanging(ref string value);
        partial void OnCdsIdChanged();
        partial void OnPlkIdCategoryChanging(ref string value);
        partial void OnPlkIdCategoryChanged();
        partial void OnPlkIdTypeChanging(ref string value);
        partial void OnPlkIdTypeChanged();
        partial void OnCategoryNameChanging(ref string value);
        partial void OnCategoryNameChanged();
        partial void OnTypeNameChanging(ref string value);
        partial void OnTypeNameChanged();
        partial void OnEquipmentCountChanging(ref int? value);
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnDefaultPgrIdChanging(ref string value);
        partial void OnDefaultPgrIdChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();
    }
}
