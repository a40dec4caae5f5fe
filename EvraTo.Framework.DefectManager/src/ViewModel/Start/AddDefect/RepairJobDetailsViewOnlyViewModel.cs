/*
 * Shows the details of one defect work order as a read-only "REPAIR/JOB DETAILS" tab. It takes a
 * shared DefectWorkOrderViewModel and fills its dropdown lookups (attributes, off-hire types,
 * system areas) and any drydock record from the vessel and drydock API services. It then sets
 * flags that decide which sections are editable, mandatory or shown, based on whether the work
 * order has a DwoId yet and whether it is a guarantee claim. The constructor starts SetupData
 * without awaiting it, so bound properties fill in as each call returns. System-area picks and
 * added or edited actions arrive as Messenger messages registered in the constructor and
 * unregistered in Cleanup. SetSaveData copies the action list and off-hire flag back onto the work
 * order entity.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Contracts.Custom.Drydock;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// Tab view model whose runtime state is built by SetupData and released by Cleanup; the
    /// parameterless constructor only fills sample data for the designer.
    /// </summary>
    public class RepairJobDetailsViewOnlyViewModel : TabItemViewModel
    {
        #region field
        /// <summary>
        /// Captured once in the constructor: _vesselId gates vessel navigation and the drydock
        /// lookup, _userName stamps new action entries, and _userId is handed to the action list.
        /// </summary>
        private string _vesselId, _vesselName, _userId, _userName;
        private DrydockDetailResponse _drydockDetail;
        private bool _isDryDockCalloutOpen;
        private DefectWorkOrderViewModel _sharedObject;
        private ActionTakenCollectionViewModel _actionList;
        /// <summary>
        /// The header starts as "Defect Details" and is replaced with "Guarantee Claim Details"
        /// when the work order is a guarantee claim.
        /// </summary>
        private string _changeSystemAreaComponentLabel, _detailHeader = "Defect Details";
        /// <summary>
        /// _isActionsVisible starts true, but the IsActionsVisible getter overwrites it on every
        /// read, so the field only holds the last computed answer.
        /// </summary>
        private bool _isEditableField, _isPriorityMandatory, _isActionsVisible = true;
        /// <summary>
        /// All seven attribute lists come from one request in GetDropdownData and are split by
        /// LookupCode; a list keeps its previous value when no attribute with its code is returned.
        /// </summary>
        private List<DefectWorkOrderAttribute> _priorityList, _impactList, _staffTypeList, _categoryList, _siteTypeList, _offHirePeriodList, _ownerSpecifics;
        private List<Lookup> _systemAreaList, _subSystemAreaList;
        private Lookup _selectedSystemArea;
        private List<Lookup> _offHireTypeList;
        /// <summary>
        /// Built once near the end of SetupData; the property has no setter, so the change
        /// notification is raised by hand there.
        /// </summary>
        private string _cocRequiredNote;
        /// <summary>
        /// The two toggle commands keep these flags opposite, while SetupData may set each one on
        /// its own.
        /// </summary>
        private bool _showActions, _showDefectCauses;
        private bool _isRelatedEquipmentSparesVisible;
        private DefectRelatedEquipmentSparesCollectionViewModel _equipmentSpareList;
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        /// <summary>
        /// IsDescriptionSelected switches between the description and related-spares panes;
        /// SetupData selects the description for reopened work orders.
        /// </summary>
        private bool _isReopenSectionVisible, _isDescriptionSelected;
        #endregion

        #region property
        public DrydockDetailResponse DrydockDetail { get { return _drydockDetail; } set { Set(() => DrydockDetail, ref _drydockDetail, value); } }
        public bool IsDryDockCalloutOpen { get { return _isDryDockCalloutOpen; } set { Set(() => IsDryDockCalloutOpen, ref _isDryDockCalloutOpen, value); } }
        public DefectWorkOrderViewModel SharedObject { get { return _sharedObject; } set { Set(() => SharedObject, ref _sharedObject, value); } }
        public ActionTakenCollectionViewModel ActionList { get { return _actionList; } set { Set(() => ActionList, ref _actionList, value); } }
        public string ChangeSystemAreaComponentLabel { get { return _changeSystemAreaComponentLabel; } set { Set(() => ChangeSystemAreaComponentLabel, ref _changeSystemAreaComponentLabel, value); } }
        public bool IsEditableField { get { return _isEditableField; } set { Set(() => IsEditableField, ref _isEditableField, value); } }
        public bool IsPriorityMandatory { get { return _isPriorityMandatory; } set { Set(() => IsPriorityMandatory, ref _isPriorityMandatory, value); } }
        public string DetailHeader { get { return _detailHeader; } set { Set(() => DetailHeader, ref _detailHeader, value); } }
        public List<DefectWorkOrderAttribute> PriorityList { get { return _priorityList; } set { Set(() => PriorityList, ref _priorityList, value); } }
        public List<DefectWorkOrderAttribute> ImpactList { get { return _impactList; } set { Set(() => ImpactList, ref _impactList, value); } }
        public List<DefectWorkOrderAttribute> StaffTypeList { get { return _staffTypeList; } set { Set(() => StaffTypeList, ref _staffTypeList, value); } }
        public List<DefectWorkOrderAttribute> CategoryList { get { return _categoryList; } set { Set(() => CategoryList, ref _categoryList, value); } }
        public List<DefectWorkOrderAttribute> SiteTypeList { get { return _siteTypeList; } set { Set(() => SiteTypeList, ref _siteTypeList, value); } }
        public List<DefectWorkOrderAttribute> OffHirePeriodList { get { return _offHirePeriodList; } set { Set(() => OffHirePeriodList, ref _offHirePeriodList, value); } }
        public List<DefectWorkOrderAttribute> OwnerSpecifics { get { return _ownerSpecifics; } set { Set(() => OwnerSpecifics, ref _ownerSpecifics, value); } }
        public List<Lookup> SystemAreaList { get { return _systemAreaList; } set { Set(() => SystemAreaList, ref _systemAreaList, value); } }
        public List<Lookup> SubSystemAreaList { get { return _subSystemAreaList; } set { Set(() => SubSystemAreaList, ref _subSystemAreaList, value); } }
        /// <summary>
        /// Changing the system area loads its sub-areas; the value goes through Set first, so
        /// reassigning the same Lookup does not reload.
        /// </summary>
        public Lookup SelectedSystemArea
        {
            get { return _selectedSystemArea; }
            set
            {
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    // The load is discarded rather than awaited, so the setter returns at once and
                    // SubSystemAreaList changes later. A null or blank-identifier selection, as
                    // set by Cleanup, leaves the old sub-area list in place.
                    if (SelectedSystemArea != null && !string.IsNullOrWhiteSpace(SelectedSystemArea.Identifier))
                        _ = GetSubSystemAreaDetail(SelectedSystemArea.Identifier);
                }
            }
        }
        public List<Lookup> OffHireTypeList { get { return _offHireTypeList; } set { Set(() => OffHireTypeList, ref _offHireTypeList, value); } }
        /// <summary>
        /// Read-only; its text depends on the component or system-area name at the moment SetupData
        /// ran.
        /// </summary>
        public string CocRequiredNote
        {
            get
            {
                return _cocRequiredNote;
            }
        }
        public bool ShowActions { get { return _showActions; } set { Set(() => ShowActions, ref _showActions, value); } }
        public bool ShowDefectCauses { get { return _showDefectCauses; } set { Set(() => ShowDefectCauses, ref _showDefectCauses, value); } }
        /// <summary>
        /// Computed on each read, so bindings only refresh when a change notification is raised for
        /// it, as SetupData does.
        /// </summary>
        public bool IsActionsVisible
        {
            get
            {
                // Actions are hidden only for a loaded non-claim work order with a null or empty
                // action list. For example, a non-claim with zero actions gives false, while a
                // guarantee claim with zero actions, or a null SharedObject, gives true.
                if (SharedObject != null && !SharedObject.GuaranteeClaimRequired && (ActionList == null || ActionList.Any() == false))
                {
                    _isActionsVisible = false;
                    return _isActionsVisible;
                }

                _isActionsVisible = true;
                return _isActionsVisible;
            }
        }
        /// <summary>
        /// Computed on each read: related equipment and spares show only for a non-claim work order
        /// whose PtrId (the component id set by ChangedSystemArea) is not blank.
        /// </summary>
        public bool IsRelatedEquipmentSparesVisible
        {
            get
            {
                if (SharedObject != null && !SharedObject.GuaranteeClaimRequired && !string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    _isRelatedEquipmentSparesVisible = true;
                    return _isRelatedEquipmentSparesVisible;
                }

                _isRelatedEquipmentSparesVisible = false;
                return _isRelatedEquipmentSparesVisible;
            }
        }
        public DefectRelatedEquipmentSparesCollectionViewModel EquipmentSpareList { get { return _equipmentSpareList; } set { Set(() => EquipmentSpareList, ref _equipmentSpareList, value); } }
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail { get { return _guidanceDocumentDetail; } set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); } }
        public bool IsReopenSectionVisible { get { return _isReopenSectionVisible; } set { Set(() => IsReopenSectionVisible, ref _isReopenSectionVisible, value); } }
        public bool IsDescriptionSelected { get { return _isDescriptionSelected; } set { Set(() => IsDescriptionSelected, ref _isDescriptionSelected, value); } }
        #endregion

        #region command
        /// <summary>
        /// Commands are created on first read and cached in their backing fields; Cleanup nulls
        /// most of these fields, so a read after Cleanup would build a fresh command.
        /// </summary>
        public RelayCommand ChangeSystemAreaCommand
        {
            get { return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(ChangeSystemArea)); }
        }
        private RelayCommand _changeSystemAreaCommand;
        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get { return _navigateToGuidanceDocumentCommand ?? (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument)); }
        }
        private RelayCommand _navigateToGuidanceDocumentCommand;
        /// <summary>
        /// Paired with CanNavigateVessel, so the command is disabled when no vessel id was given.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel, CanNavigateVessel)); }
        }
        private RelayCommand _navigateVesselCommand;
        public RelayCommand ToggleActionsCommand
        {
            get { return _toggleActionsCommand ?? (_toggleActionsCommand = new RelayCommand(ToggleActions)); }
        }
        private RelayCommand _toggleActionsCommand;
        public RelayCommand ToggleDefectCausesCommand
        {
            get { return _toggleDefectCausesCommand ?? (_toggleDefectCausesCommand = new RelayCommand(ToggleDefectCauses)); }
        }
        private RelayCommand _toggleDefectCausesCommand;
        /// <summary>
        /// The description and related-spares selection commands flip the same flag in opposite
        /// directions.
        /// </summary>
        public RelayCommand DescriptionSelectCommand
        {
            get { return _descriptionSelectCommand ?? (_descriptionSelectCommand = new RelayCommand(DescriptionSelect)); }
        }
        private RelayCommand _descriptionSelectCommand;
        /// <summary>
        /// Selects the description pane; RelatedSparesSelect below sets the same flag to false.
        /// </summary>
        private void DescriptionSelect()
        {
            IsDescriptionSelected = true;
        }
        public RelayCommand RelatedSparesSelectCommand
        {
            get { return _relatedSparesSelectCommand ?? (_relatedSparesSelectCommand = new RelayCommand(RelatedSparesSelect)); }
        }
        private RelayCommand _relatedSparesSelectCommand;
        private void RelatedSparesSelect()
        {
            IsDescriptionSelected = false;
        }
        #endregion

        #region constructor
        /// <summary>
        /// Runtime constructor: the guarantee-claim flag passed here overrides whatever the shared
        /// object already holds, because SetupData writes it onto the object.
        /// </summary>
        public RepairJobDetailsViewOnlyViewModel(INavigationContext navigationContext, string vesselId, string vesselName, DefectWorkOrderViewModel sharedObject, string userId, string userName,bool isGuaranteeClaim, bool isSelected = false)
            : base(navigationContext, "REPAIR/JOB DETAILS", true, isSelected)
        {
            // Registered with this instance as recipient; Cleanup must unregister with the same
            // token and handler to stop the Messenger delivering to a disposed view model.
            Messenger.Default.Register<Dictionary<string, object>>(this, MessageTokens.ChangedSystemArea.ToString(), ChangedSystemArea);
            Messenger.Default.Register<DefectActionTakenViewModel>(this, MessageTokens.ActionAddEditToken.ToString(), RefreshActionTakenList);

            this._vesselId = vesselId;
            this._vesselName = vesselName;
            this._userId = userId;
            this._userName = userName;
            // The identity fields are set first because SetupData reads _vesselId and _userId. The
            // task is discarded, so the constructor returns before any data is loaded and its
            // exceptions are not seen here.
            _ = SetupData(sharedObject, isGuaranteeClaim);
        }
        public RepairJobDetailsViewOnlyViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "REPAIR/JOB DETAILS", true)
        {
            // Sample data is only built inside the designer; at runtime this constructor leaves
            // every list and the shared object null.
            if (IsInDesignMode)
            {
                SharedObject = new DefectWorkOrderViewModel(new DefectWorkOrder(), Framework.Common.Services.Default.NavigationContext.DesignContext())
                {   DwoId = "123456",
                    DefectName = "Test Defect",
                    ProposedStartDate = DateTime.Now,
                    EstimatedCompletionDate = DateTime.Now,
                    FoundDate = DateTime.Now,
                    IsCritical = true,
                    DefectDescription = "Test description.",
                    EstimatedCost= 990.0212m,
                    CurrencyCode="USD",
                    GuaranteeClaimRequired=true,
                    YardGuaranteeClaimNumber="Test yard guarantee number for the new defect created.",
                    EstimatedPeriod=10,
                    StatusId = EnumsHelper.GetKeyValue(DefectWorkOrderStatus.VesselAccepted)
                };

                // Repeats the flag rules of SetupData for the designer. The sample has DwoId
                // "123456" and GuaranteeClaimRequired true, so neither branch sets a flag and only
                // the header changes below.
                if (string.IsNullOrWhiteSpace(SharedObject.DwoId))
                {
                    if (!SharedObject.GuaranteeClaimRequired)
                    {
                        IsEditableField = true;
                        IsPriorityMandatory = true;
                    }
                    else 
                    {
                        IsEditableField = false;
                    }
                }
                else
                {
                    if (!SharedObject.GuaranteeClaimRequired)
                    {
                        IsPriorityMandatory = true;
                    }
                }
                if (SharedObject.GuaranteeClaimRequired)
                {
                    DetailHeader = "Guarantee Claim Details";
                }

                SiteTypeList = new List<DefectWorkOrderAttribute> {
                    new DefectWorkOrderAttribute {AttributeName="Layover"}
                };
                // Each sample list is single-entry, and its first item is preselected so the
                // designer shows a filled value.
                SharedObject.SelectedSiteType = SiteTypeList.FirstOrDefault();

                StaffTypeList = new List<DefectWorkOrderAttribute> {                     
                    new DefectWorkOrderAttribute {AttributeName="Shore Staff"}
                };
                SharedObject.SelectedStaffType = StaffTypeList.FirstOrDefault();

                PriorityList = new List<DefectWorkOrderAttribute> {
                    new DefectWorkOrderAttribute {AttributeName="Recommend Done"}};
                SharedObject.SelectedPriority = PriorityList.FirstOrDefault();

                OffHirePeriodList = new List<DefectWorkOrderAttribute> {
                    new DefectWorkOrderAttribute {DalId="GLAS00000051", AttributeName="Hours"}};


                ImpactList = new List<DefectWorkOrderAttribute> {
                    new DefectWorkOrderAttribute {DalId="GLAS00000048", AttributeName="Slow Steam"}
                };
                // ImpactId holds the DalId of the chosen impact rather than the attribute object
                // itself.
                SharedObject.ImpactId = ImpactList.FirstOrDefault().DalId;


                // Two sample action rows give the designer a populated action list.
                ActionList = new ActionTakenCollectionViewModel(Framework.Common.Services.Default.NavigationContext.DesignContext());
                ActionList.Add(new DefectActionTakenViewModel(new DefectActionTaken() {Date= DateTime.Today,ReportedBy="Jordan Reyes",Action="Item entered" }, Common.Services.Default.NavigationContext.DesignContext()));
                ActionList.Add(new DefectActionTakenViewModel(new DefectActionTaken() {Date= DateTime.Today.AddDays(4),ReportedBy="Casey Morgan",Action="RL 261 has been raised for the same" }, Common.Services.Default.NavigationContext.DesignContext()));

            }
        }
        #endregion

        #region Event Handler region
        /// <summary>
        /// Handles the ChangedSystemArea message. A non-null dictionary must contain the
        /// "ComponentTreeResponse" key, or the indexer throws; a value of another type is ignored.
        /// </summary>
        private void ChangedSystemArea(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                if (parameter["ComponentTreeResponse"] is ComponentCategoryTreeResponseViewModel componentSelected)
                {
                    // Only the component and category ids are copied onto the shared object;
                    // IsRelatedEquipmentSparesVisible reads PtrId.
                    SharedObject.PtrId = componentSelected.ComponentId;
                    SharedObject.PgrId = componentSelected.CategoryId;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the system-area/component tree for this vessel; component selection is made
        /// mandatory only for guarantee claims.
        /// </summary>
        private void ChangeSystemArea()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
                   {
                   { NavigateParameters.VesselId.ToString(), this._vesselId },
                   { NavigateParameters.VesselName.ToString(), this._vesselName },
                   { NavigateParameters.ChangeSystemArea.ToString(), true },
                    {NavigateParameters.ComponentSelectionMandatory.ToString() ,SharedObject.GuaranteeClaimRequired},
                   { ComponentTreeViewAdditionalParameters.SystemAreaOriginModule.ToString(), EnumsHelper.GetKeyValue(VesselModules.DefectManager) }
                   };

            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameters);
        }
        /// <summary>
        /// Applies an added or edited action from the ActionAddEditToken message by rebuilding the
        /// whole list. It does nothing when the message item is null or the list has not been
        /// created yet.
        /// </summary>
        private void RefreshActionTakenList(DefectActionTakenViewModel selectedItem)
        {
            if (selectedItem != null && ActionList != null)
            {
                // New wrappers around the same entities are built before the old items are cleaned
                // up and cleared, so the list can be refilled from them afterwards.
                var actionTakenItems = ActionList.Select(x => new DefectActionTakenViewModel(x.Entity, NavigationContext) { SerialNumber = x.SerialNumber }).ToList();
                // An item with no serial number and no DatId counts as new; anything else is
                // treated as an edit of an existing row.
                if (selectedItem.SerialNumber == null && string.IsNullOrWhiteSpace(selectedItem.DatId))
                {
                    var maxSerialNumber = actionTakenItems.Max(x => x.SerialNumber);
                    // The new serial is one past the highest existing one. For example, serials 1,
                    // 2 and 5 give 6, and an empty list (Max over nullable values is then null)
                    // gives 1.
                    var newSerialNumber = maxSerialNumber == null ? 1 : maxSerialNumber + 1;

                    // The reporter is always the current user name, not whatever the message
                    // carried.
                    actionTakenItems.Insert(0, new DefectActionTakenViewModel(NavigationContext)
                    {
                        Date = selectedItem.Date,
                        ReportedBy = _userName,
                        Cleared = selectedItem.Cleared,
                        Action = selectedItem.Action,
                        SerialNumber = newSerialNumber
                    });
                }
                else
                {
                    // An edit is matched by serial number, and only Date and Action are copied;
                    // Cleared changes on an edited row are not applied.
                    var searchedItem = actionTakenItems.FirstOrDefault(x => x.SerialNumber == selectedItem.SerialNumber);
                    searchedItem.Date = selectedItem.Date;
                    searchedItem.Action = selectedItem.Action;
                }
                ActionList.CleanupItems();
                ActionList.Clear();
                // The rebuilt list is shown newest date first.
                ActionList.AddRange(actionTakenItems.OrderByDescending(x => x.Date));
            }
        }
        /// <summary>
        /// Writes the on-screen actions and the off-hire flag back to the entity. ActionList must
        /// exist here, which holds between SetupData creating it and Cleanup nulling it.
        /// </summary>
        public void SetSaveData()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                // An existing ActionTaken list is cleared and refilled rather than replaced, so
                // other holders of that list instance see the new contents.
                if (SharedObject.Entity.ActionTaken == null)
                {
                    SharedObject.Entity.ActionTaken = new List<DefectActionTaken>();
                }
                else
                {
                    SharedObject.Entity.ActionTaken.Clear();
                }
                    SharedObject.Entity.ActionTaken.AddRange(ActionList.OrderBy(z=>z.Date).OrderBy(y=>y.SerialNumber).Select(x => x.Entity).ToList());

                // The entity's IsOffHire mirrors the view model's IsOffHireRequired at the moment
                // of saving.
                SharedObject.Entity.IsOffHire = SharedObject.IsOffHireRequired;
            }
        }
        /// <summary>
        /// Requests all seven defect attribute kinds in one call and splits the result into the
        /// matching lists by LookupCode, compared with each enum value's description.
        /// </summary>
        private async Task GetDropdownData(CancellationToken token)
        {
            List<DefectWorkOrderAttribute> filters = null;
            List<DefectAttribute> filterRequest = new List<DefectAttribute>();
            filterRequest.Add(DefectAttribute.Category);
            filterRequest.Add(DefectAttribute.SiteType);
            filterRequest.Add(DefectAttribute.StaffType);
            filterRequest.Add(DefectAttribute.Priority);
            filterRequest.Add(DefectAttribute.Impact);
            filterRequest.Add(DefectAttribute.OffhirePeriod);
            filterRequest.Add(DefectAttribute.OwnerSpecific);

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even when the call fails.
            AddIsBusy();
            try
            {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (filters != null && filters.Any())
            {
                // Each kind is replaced only if at least one returned item carries its code, so
                // missing kinds keep their earlier list.
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Category.GetDescription().ToString())))
                {
                    CategoryList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Category.GetDescription().ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.SiteType.GetDescription().ToString())))
                {
                    SiteTypeList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.SiteType.GetDescription().ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.StaffType.GetDescription().ToString())))
                {
                    StaffTypeList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.StaffType.GetDescription().ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Priority.GetDescription().ToString())))
                {
                    PriorityList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Priority.GetDescription().ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.Impact.GetDescription().ToString())))
                {
                    ImpactList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.Impact.GetDescription().ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.OffhirePeriod.GetDescription().ToString())))
                {
                    OffHirePeriodList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.OffhirePeriod.GetDescription().ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && x.LookupCode.Equals(DefectAttribute.OwnerSpecific.GetDescription().ToString())))
                {
                    OwnerSpecifics = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(DefectAttribute.OwnerSpecific.GetDescription().ToString())).ToList();
                }
            }


        }      


        /// <summary>
        /// Runs all setup in order. SharedObject must be assigned first because the drydock lookup
        /// reads its SiteTypeId.
        /// </summary>
        private async Task SetupData(DefectWorkOrderViewModel sharedObject, bool isGuaranteeClaim)
        {
            this.SharedObject = sharedObject;
            // A work order in the vessel re-open status shows the reopen section and opens on the
            // description pane.
            if (this.SharedObject.StatusId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.VesselReOpen))
            {
                IsReopenSectionVisible = true;
                IsDescriptionSelected = true;
            }

            SharedObject.GuaranteeClaimRequired = isGuaranteeClaim;

            // A fresh cancellation token is shared by every load below. GetSubSystemAreaDetail
            // uses the same release-and-create pair, so a system-area change can replace this
            // token while setup is running.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Dropdown attributes, off-hire types and drydock details load in parallel. The
            // system-area list loads only after all three finish, and an exception from any of
            // them ends SetupData before the flags are set.
            await Task.WhenAll(GetDropdownData(token), GetOffHireTypeList(token), GetDryDockDetailsAsync(false, token));
            await GetSystemAreaList(token);

            // New non-claim: editable, priority mandatory, defect causes shown when a component is
            // set. New claim: read-only with actions shown. Existing non-claim: priority
            // mandatory, causes as above. Existing claim: actions shown.
            if (string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                if (!SharedObject.GuaranteeClaimRequired)
                {
                    IsEditableField = true;
                    IsPriorityMandatory = true;
                    ShowDefectCauses = !string.IsNullOrWhiteSpace(SharedObject.PtrId);

                }
                else
                {
                    IsEditableField = false;
                    ShowActions = true;
                }
            }
            else
            {
                if (!SharedObject.GuaranteeClaimRequired)
                {
                    IsPriorityMandatory = true;
                    ShowDefectCauses = !string.IsNullOrWhiteSpace(SharedObject.PtrId);
                }
                else
                {
                    ShowActions = true;
                }

            }
            if (SharedObject.GuaranteeClaimRequired)
            {
                DetailHeader = "Guarantee Claim Details";
            }

            // Guarantee claims pick only a component, which matches the mandatory-component flag
            // sent by ChangeSystemArea.
            ChangeSystemAreaComponentLabel = SharedObject.GuaranteeClaimRequired ? "Change Component" : "Change System Area / Component";

            // The action list is built only once; later calls keep the existing list.
            if (ActionList == null)
            {
                DateTime? date = null;
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ActionTaken != null && SharedObject.Entity.ActionTaken.Any())
                {
                    // With saved actions, the latest action date seeds the collection. ShowActions
                    // becomes the opposite of ShowDefectCauses, so a non-claim with a component
                    // opens on causes while a claim keeps actions shown.
                    date = SharedObject.Entity.ActionTaken.Max(x => x.Date);
                    ActionList = new ActionTakenCollectionViewModel(NavigationContext, date ?? DateTime.Now.Date, SharedObject.Entity.ActionTaken, _userId);
                    ShowActions =!ShowDefectCauses;
                }
                else
                {
                    // With no saved actions, date is still null here, so the collection is seeded
                    // with today's date.
                    ActionList = new ActionTakenCollectionViewModel(NavigationContext, date ?? DateTime.Now.Date, null, _userId);
                }

            }




            // The note names the component when it has one and falls back to the system area name
            // otherwise.
            _cocRequiredNote = $"This defect created for {(!string.IsNullOrWhiteSpace(SharedObject.ComponentName) ? SharedObject.ComponentName : SharedObject.SystemAreaName)} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.";
            RaisePropertyChanged(() => CocRequiredNote);

            // These getters are computed, so their notifications are raised by hand now that
            // SharedObject and ActionList are settled.
            RaisePropertyChanged(() => IsActionsVisible);
            RaisePropertyChanged(() => IsRelatedEquipmentSparesVisible);

            SharedObject.SetCocRequired();

            // The equipment/spares list is created last, once the shared object and its DwoId are
            // final.
            InitializationEquipmentSpareList();
      

        }
        /// <summary>
        /// Loads the latest drydock record only when a vessel id is known and the work order's site
        /// type is drydock; in every other case DrydockDetail is cleared.
        /// </summary>
        private async Task GetDryDockDetailsAsync(bool isInitialLoad, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.SiteTypeId)
                    && SharedObject.SiteTypeId == EnumsHelper.GetKeyValue(DefectSiteType.Drydock))
                {
                    // The lookup starts from today's date, at midnight, for this vessel.
                    var request = new DrydockDetailRequest() { VesselId = _vesselId, FromDate = DateTime.Now.Date };
                    DrydockDetail = await VMService.DataService.DrydockServiceAPI.GetLatestDrydockOnVessel(request, token);

                }
                else
                    DrydockDetail = null;
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// CanExecute for NavigateVesselCommand; _vesselId is only set in the constructor, so the
        /// answer does not change over the object's life.
        /// </summary>
        private bool CanNavigateVessel()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }
        private void NavigateVessel()
        {
            // The drydock callout is closed before leaving so it is not left open over the vessel
            // view.
            IsDryDockCalloutOpen = false;
            VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }
        /// <summary>
        /// Loads the full system-area list; a cancelled call keeps the previous list.
        /// </summary>
        private async Task GetSystemAreaList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                SystemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemArea(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Each sub-area load releases the current token and takes a new one, replacing the token
        /// of any earlier load. A cancelled call keeps the old SubSystemAreaList.
        /// </summary>
        private async Task GetSubSystemAreaDetail(string systemAreaId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                SubSystemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSubSystemArea(systemAreaId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Asks the lookup service for the off-hire type code only.
        /// </summary>
        private async Task GetOffHireTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                OffHireTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(new List<PosAttributeLookupCode>() { PosAttributeLookupCode.OffHireType}, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Creates the guidance document view model on first use and keeps it, so later invocations
        /// reuse the same instance. No navigation call is made here; the command only exposes
        /// GuidanceDocumentDetail.
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = SubModule.GuidanceDocument,
                    Category = DocumentCategory.WorkOrder,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.Defect),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Defect),
                    EtxId = "GLAS00000129"
                }, null);
            }
        }
        /// <summary>
        /// Switches to the defect causes pane and hides actions; ToggleActions does the reverse.
        /// </summary>
        private void ToggleDefectCauses()
        {
            ShowActions = false;
            ShowDefectCauses = true;
        }
        private void ToggleActions()
        {
            ShowActions = true;
            ShowDefectCauses = false;
        }
        /// <summary>
        /// Builds the related equipment/spares list once, tied to this work order's DwoId, vessel
        /// and shared object.
        /// </summary>
        private void InitializationEquipmentSpareList()
        {
            if (EquipmentSpareList == null && SharedObject != null)
            {
                EquipmentSpareList = new DefectRelatedEquipmentSparesCollectionViewModel(NavigationContext, _sharedObject.DwoId,
    _vesselId, _vesselName, _sharedObject);

                // The count handler is subscribed before Refresh so any change event raised during
                // the first refresh is already handled.
                EquipmentSpareList.OnRaiseCommandChange += new Action(SetEquipmentSpareCount);
                EquipmentSpareList.Refresh();
            }
        }
        /// <summary>
        /// Counts only items not marked deleted; for example, three items with one deleted give 2.
        /// An empty list leaves the previous count unchanged.
        /// </summary>
        private void SetEquipmentSpareCount()
        {
            if (EquipmentSpareList != null && EquipmentSpareList.Any())
            {
                EquipmentSpareList.EquipmentSpareCount = EquipmentSpareList.Count(x => x.IsDeleted == false);
            }
        }
        #endregion

        #region override
        /// <summary>
        /// Releases everything the constructor and SetupData set up, then calls the base Cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same tokens and handlers as the constructor registration, which Messenger
            // needs to remove these exact subscriptions.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, MessageTokens.ChangedSystemArea.ToString(), ChangedSystemArea);
            Messenger.Default.Unregister<DefectActionTakenViewModel>(this, MessageTokens.ActionAddEditToken.ToString(), RefreshActionTakenList);

            if (_changeSystemAreaCommand != null)
                _changeSystemAreaCommand = null;
            // The action list and guidance document view models get their own Cleanup before being
            // dropped; plain lists are cleared and nulled.
            if (ActionList != null)
            {
                ActionList.Cleanup();
                ActionList = null;
            }
            if (ImpactList != null)
            {
                ImpactList.Clear();
                ImpactList = null;
            }
            if (PriorityList != null)
            {
                PriorityList.Clear();
                PriorityList = null;
            }
            if (StaffTypeList != null)
            {
                StaffTypeList.Clear();
                StaffTypeList = null;
            }
            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }
            if (SiteTypeList != null)
            {
                SiteTypeList.Clear();
                SiteTypeList = null;
            }
            if (OffHirePeriodList != null)
            {
                OffHirePeriodList.Clear();
                OffHirePeriodList = null;
            }
            if (OwnerSpecifics != null)
            {
                OwnerSpecifics.Clear();
                OwnerSpecifics = null;
            }
            if (SystemAreaList != null)
            {
                SystemAreaList.Clear();
                SystemAreaList = null;
            }
            if (SubSystemAreaList != null)
            {
                SubSystemAreaList.Clear();
                SubSystemAreaList = null;
            }
            // Setting null passes the setter's null check, so no sub-area load is started during
            // cleanup.
            if (SelectedSystemArea != null)
                SelectedSystemArea = null;
            // The off-hire list is cleared through its field, so no property change is raised for
            // it.
            if (_offHireTypeList != null)
            {
                _offHireTypeList.Clear();
                _offHireTypeList = null;
            }
            if (DrydockDetail != null)
                DrydockDetail = null;
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            // Nulling the command fields makes any later read of these properties build a new
            // command.
            _navigateToGuidanceDocumentCommand = null;
            _navigateVesselCommand = null;
            _toggleActionsCommand=null;
            _toggleDefectCausesCommand=null;
            base.Cleanup();
        }
        #endregion
    }
}
