/*
 * Backs the supplier details sub-tab of a component editor. It holds separate lists of spare and
 * service suppliers, plus one spare and one service account code lookup. The main constructor
 * starts an asynchronous load that fetches the vessel's company id and the component's supplier
 * records in parallel. It sorts the records into the two lists, and only then builds the lookups
 * with that company id. Supplier edits open a navigation popup whose result comes back through a
 * messenger token and goes to the list last chosen. Account selections, and supplier additions and
 * deletions through SetSave, are written back into the shared ComponentMainViewModel.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AttachSupplier;
using EvraTo.Framework.Resource.Controls.Popup;
using EvraTo.Framework.Resource.Extensions;
using EvraTo.Framework.Resource.ViewModel.Popup;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// Tab item typed on ComponentMainViewModel; the runtime constructor titles it "SUPPLIER
    /// DETAILS" and the design-time one "PURCHASING DETAILS".
    /// </summary>
    public class PurchasingDetailsSubTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        /// <summary>
        /// Invoked after a supplier list changes, either by a popup result or by a removal message.
        /// It is called directly, so the owner must assign it before either message can arrive.
        /// </summary>
        public Action OnSelectedSupplierChange;

        #region Private Members

        private string _componentId;
        /// <summary>
        /// Remembers which edit command opened the supplier popup: true for spares, false for
        /// services. OnAttachSupplierPopupClosed reads it to pick the list that receives the
        /// returned supplier.
        /// </summary>
        private bool _isSelectSpareSupplier = false;
        private string _vesselId = null;
        /// <summary>
        /// Company id for the vessel's account, filled by GetCoyId and passed to both account
        /// lookups. It stays null if that call returns nothing or is cancelled.
        /// </summary>
        private string _coyId = null;

        /// <summary>
        /// Company ids of the non-deleted suppliers, rebuilt by each edit command and handed to the
        /// popup as "CompanyId".
        /// </summary>
        private List<string> spareSuppliersCompanyIds;
        private List<string> serviceSuppliersCompanyIds;

        private ComponentMainViewModel _sharedObject;
        private bool _isInViewMode;
        private bool _isWarrantyCheckboxEnabled;
        private bool _isWarrantyEndDateEnabled;

        private AccountCodeLookupControlViewModel _spareAccountLookupControl;
        private AccountCodeLookupControlViewModel _serviceAccountLookupControl;
        private bool _hasUpdateDetailsRights;
        private AttachSparesSupplierCollectionViewModel _supplierList;
        private AttachSparesSupplierCollectionViewModel _servicesList;

        private RelayCommand _editSpareSupplierCommand;
        private RelayCommand _editServiceSupplierCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// True either for a component not yet saved (SharedObject present with a blank PtrId) or
        /// when the user holds this module security key. It is evaluated on every read, so it
        /// follows the current PtrId.
        /// </summary>
        public bool HasTabRights => (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrId)) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "AAEC2F32-8E6C-4AC3-96FF-D2AD7C967CE9").Permission;

        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                // Set returns true only when the value really changes, so enablement is recomputed
                // on an actual switch. Assigning the same value leaves the flags as they were.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    SetControlEnabilities();
                }
            }
        }

        public bool IsWarrantyCheckboxEnabled
        {
            get { return _isWarrantyCheckboxEnabled; }
            set { Set(() => IsWarrantyCheckboxEnabled, ref _isWarrantyCheckboxEnabled, value); }
        }

        public bool IsWarrantyEndDateEnabled
        {
            get { return _isWarrantyEndDateEnabled; }
            set { Set(() => IsWarrantyEndDateEnabled, ref _isWarrantyEndDateEnabled, value); }
        }

        public AccountCodeLookupControlViewModel SpareAccountLookupControl
        {
            get { return _spareAccountLookupControl; }
            set { Set(() => SpareAccountLookupControl, ref _spareAccountLookupControl, value); }
        }

        public AccountCodeLookupControlViewModel ServiceAccountLookupControl
        {
            get { return _serviceAccountLookupControl; }
            set { Set(() => ServiceAccountLookupControl, ref _serviceAccountLookupControl, value); }
        }


        public bool HasUpdateDetailsRights
        {
            get { return _hasUpdateDetailsRights; }
            set { Set(() => HasUpdateDetailsRights, ref _hasUpdateDetailsRights, value); }
        }

        public AttachSparesSupplierCollectionViewModel SupplierList
        {
            get { return _supplierList; }
            set { Set(() => SupplierList, ref _supplierList, value); }
        }

        public AttachSparesSupplierCollectionViewModel ServicesList
        {
            get { return _servicesList; }
            set { Set(() => ServicesList, ref _servicesList, value); }
        }

        /// <summary>
        /// Created on first access. Both edit commands can run only when the user has tab rights
        /// and update-details rights.
        /// </summary>
        public RelayCommand EditSpareSupplierCommand => _editSpareSupplierCommand ?? (_editSpareSupplierCommand = new RelayCommand(EditSpareSupplier, CanEditSpareSupplier));

        public RelayCommand EditServiceSupplierCommand => _editServiceSupplierCommand ?? (_editServiceSupplierCommand = new RelayCommand(EditServiceSupplier, CanEditServiceSupplier));

        #endregion

        #region Constructors

        /// <summary>
        /// Loading starts here and its task is discarded, so the constructor returns before the
        /// suppliers and lookups exist. Until the load ends, the lists may be empty and both lookup
        /// properties null.
        /// </summary>
        public PurchasingDetailsSubTabViewModel(INavigationContext context, string componentId, ComponentMainViewModel sharedObject, string vesselId) : base(context, "SUPPLIER DETAILS", true, false)
        {
            _componentId = componentId;
            SharedObject = sharedObject;
            _vesselId = vesselId;
            SupplierList = new AttachSparesSupplierCollectionViewModel(NavigationContext);
            ServicesList = new AttachSparesSupplierCollectionViewModel(NavigationContext);

            // AttachSupplierToken carries the supplier chosen in the popup; RemoveSupplierToken
            // only signals a removal. Both are unregistered in Cleanup.
            Messenger.Default.Register<ComponentSupplierDetailsViewModel>(this, "AttachSupplierToken", OnAttachSupplierPopupClosed);
            Messenger.Default.Register<string>(this, "RemoveSupplierToken", EnableSave);
            _ = GetPurchasingDetails();
        }

        /// <summary>
        /// Design-time constructor: uses a design navigation context and does no loading and no
        /// messenger registration.
        /// </summary>
        public PurchasingDetailsSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PURCHASING DETAILS", false)
        {
            if (IsInDesignMode)
            {

            }

        }

        /// <summary>
        /// The string payload is ignored; any removal message marks the tab dirty and notifies the
        /// owner.
        /// </summary>
        private void EnableSave(string obj)
        {
            AddIsDirty();
            OnSelectedSupplierChange.Invoke();
        }

        #endregion

        #region Private Methods

        private async Task GetPurchasingDetails()
        {
            // Replaces the current cancellation token with a fresh one that both requests below
            // share.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Both requests run in parallel. The lookups are built only after both finish, because
            // they need _coyId from GetCoyId.
            await Task.WhenAll(GetCoyId(token), GetSuppliersDetails(token));
            InitialiseLookups();
        }

        private async Task GetSuppliersDetails(CancellationToken token)
        {
            // The busy count is lowered in finally, so the indicator clears even when the request
            // is cancelled or throws.
            AddIsBusy();
            List<Common.Model.Marine.PMSComponent.ComponentSupplierDetails> response = null;

            try
            {
                // A blank component id skips the call, leaving both lists empty.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    response = await VMService.DataService.SSMarineAPI.GetComponentSupplierDetailById(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Records are split by MlaIdAttribute: the SPARE key goes to SupplierList and the
            // SERVICE key to ServicesList. Null records, null attributes and any other key are
            // dropped. For example, records keyed SPARE, SERVICE, SPARE give two spares and one
            // service.
            if (response != null && response.Any())
            {
                foreach (var data in response)
                {
                    if(data != null && data.MlaIdAttribute != null && data.MlaIdAttribute.Equals(EnumsHelper.GetKeyValue(EquipmentSupplierSource.SPARE)))
                    {
                        SupplierList.Add(new ComponentSupplierDetailsViewModel(data, NavigationContext));
                    }
                    else if (data != null && data.MlaIdAttribute != null && data.MlaIdAttribute.Equals(EnumsHelper.GetKeyValue(EquipmentSupplierSource.SERVICE)))
                    {
                        ServicesList.Add(new ComponentSupplierDetailsViewModel(data, NavigationContext));
                    }
                }


            }
        }

        private async Task GetCoyId(CancellationToken token)
        {
            AddIsBusy();

            AccountCompanyInfo accountInfo = null;
            try
            {
                // Looks up the account company for the vessel. A cancellation is swallowed and
                // leaves _coyId as it was.
                accountInfo =  await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (accountInfo != null)
            {
                // Only a non-null response sets the company id.
                _coyId = accountInfo.COY_ID;
            }
        }

        private void InitialiseLookups()
        {

            // Each lookup is created once, so a repeated load keeps the existing controls and
            // their callbacks.
            if (_spareAccountLookupControl == null)
            {
                SpareAccountLookupControl = new AccountCodeLookupControlViewModel(NavigationContext, OnSelectedSpareAccountChanged, _vesselId, _coyId);
            }

            if (_serviceAccountLookupControl == null)
            {
                ServiceAccountLookupControl = new AccountCodeLookupControlViewModel(NavigationContext, OnSelectedServiceAccountChanged, _vesselId, _coyId);
            }

            // Preselects the stored account by wrapping the saved code and description in a lookup
            // item. A blank code leaves the selection untouched.
            if (!string.IsNullOrWhiteSpace(SharedObject.SpareAccountCode))
            {
                {
                    SpareAccountLookupControl.SelectedItem = new Common.ViewModel.BaseScrollItem<Common.Module.ViewModel.Lookups.Data.AccountLookupWrapper>(new Common.Module.ViewModel.Lookups.Data.AccountLookupWrapper(new DataServices.Shared.Contracts.Common.Lookup { Description = SharedObject.SpareAccountCodeDescription, Identifier = SharedObject.SpareAccountCode }));
                }
            }

            if (!string.IsNullOrWhiteSpace(SharedObject.ServiceAccountCode))
            {
                {
                    ServiceAccountLookupControl.SelectedItem = new Common.ViewModel.BaseScrollItem<Common.Module.ViewModel.Lookups.Data.AccountLookupWrapper>(new Common.Module.ViewModel.Lookups.Data.AccountLookupWrapper(new DataServices.Shared.Contracts.Common.Lookup { Description = SharedObject.ServiceAccountCodeDescription, Identifier = SharedObject.ServiceAccountCode }));
                }
            }
        }

        /// <summary>
        /// Copies the chosen account's identifier and description into SharedObject. A cleared
        /// selection, or one without an entity, sets both to null so a stale code is not kept.
        /// </summary>
        private void OnSelectedSpareAccountChanged(Common.ViewModel.BaseScrollItem<Common.Module.ViewModel.Lookups.Data.AccountLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SharedObject.SpareAccountCode = selectedItem.Entity.Identifier;
                SharedObject.SpareAccountCodeDescription = selectedItem.Entity.Description;
            }
            else
            {
                SharedObject.SpareAccountCode = null;
                SharedObject.SpareAccountCodeDescription = null;
            }
        }

        /// <summary>
        /// Same rules as the spare handler, applied to the service account fields.
        /// </summary>
        private void OnSelectedServiceAccountChanged(Common.ViewModel.BaseScrollItem<Common.Module.ViewModel.Lookups.Data.AccountLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SharedObject.ServiceAccountCode = selectedItem.Entity.Identifier;
                SharedObject.ServiceAccountCodeDescription = selectedItem.Entity.Description;
            }
            else
            {
                SharedObject.ServiceAccountCode = null;
                SharedObject.ServiceAccountCodeDescription = null;
            }
        }

        /// <summary>
        /// Merges supplier list changes into SharedObject.Entity.ComponentAttributes, creating that
        /// list if it is missing. Does nothing when SharedObject or its Entity is null. Suppliers
        /// that are neither newly added nor loaded and deleted are left untouched.
        /// </summary>
        public void SetSave()
        {
              if (SharedObject != null && SharedObject.Entity != null)
              {
                if(SharedObject.Entity.ComponentAttributes == null)
                {
                    SharedObject.Entity.ComponentAttributes = new System.Collections.Generic.List<ComponentAttributeDetail>();
                }

                if(SupplierList != null)
                {
                    SupplierList.ToList().ForEach(x =>
                    {
                        // A loaded supplier (non-blank CadId) marked deleted flags the first
                        // attribute with the same MlaIdAttribute as deleted, if any such attribute
                        // exists.
                        if(!string.IsNullOrWhiteSpace(x.CadId) && SharedObject.Entity.ComponentAttributes.Any(y => y.MlaIdAttribute == x.MlaIdAttribute) && x.IsDeleted)
                        {
                            var detail = SharedObject.Entity.ComponentAttributes.FirstOrDefault(y => y.MlaIdAttribute == x.MlaIdAttribute);
                            if (detail != null)
                            {
                                detail.IsDeleted = true;
                            }
                        }
                        else if (string.IsNullOrWhiteSpace(x.CadId) && string.IsNullOrWhiteSpace(x.MlaIdAttribute) && !x.IsDeleted)
                        {
                            // A supplier added in this session has neither CadId nor
                            // MlaIdAttribute. Unless it was deleted again, it becomes a new
                            // VarChar attribute keyed SPARE whose value is the supplier's company
                            // id.
                            SharedObject.Entity.ComponentAttributes.Add(new ComponentAttributeDetail
                            {
                                VesId = _vesselId, 
                                PtrId = _componentId, 
                                MlaIdAttribute = EnumsHelper.GetKeyValue(EquipmentSupplierSource.SPARE), 
                                VlkIdDataType = EnumsHelper.GetKeyValue(AttributeDataTypeEnum.VarChar), 
                                AttributeValue = x.CompanyId
                            });
                        }
                    });
                }

                if (ServicesList != null)
                {
                    // Same rules as for spares, but new entries are keyed SERVICE.
                    ServicesList.ToList().ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.CadId) && SharedObject.Entity.ComponentAttributes.Any(y => y.MlaIdAttribute == x.MlaIdAttribute) && x.IsDeleted)
                        {
                            var detail = SharedObject.Entity.ComponentAttributes.FirstOrDefault(y => y.MlaIdAttribute == x.MlaIdAttribute);
                            if (detail != null)
                            {
                                detail.IsDeleted = true;
                            }
                        }
                        else if (string.IsNullOrWhiteSpace(x.CadId) && string.IsNullOrWhiteSpace(x.MlaIdAttribute) && !x.IsDeleted)
                        {
                            SharedObject.Entity.ComponentAttributes.Add(new ComponentAttributeDetail
                            {
                                VesId = _vesselId,
                                PtrId = _componentId,
                                MlaIdAttribute = EnumsHelper.GetKeyValue(EquipmentSupplierSource.SERVICE),
                                VlkIdDataType = EnumsHelper.GetKeyValue(AttributeDataTypeEnum.VarChar),
                                AttributeValue = x.CompanyId
                            });
                        }
                    });
                }
            }
        }

        private bool CanEditSpareSupplier() => HasTabRights && HasUpdateDetailsRights;

        private void EditSpareSupplier()
        {
            // Set before navigating so the popup's result later lands in SupplierList.
            _isSelectSpareSupplier = true;
            spareSuppliersCompanyIds = new List<string>();
            // Only non-deleted suppliers are passed on; for example, A, B (deleted) and C yield
            // [A, C].
            foreach (var data in SupplierList)
            {
                if(!data.IsDeleted)
                {
                    spareSuppliersCompanyIds.Add(data.CompanyId);
                }

            }

            // The popup receives this tab's ID as ParentId, the spare/service flag and the current
            // company ids.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "ParentId", ID},
                { "IsDefaultSpareSelected", _isSelectSpareSupplier},
                { "IsAddSupplier", false},
                { "CompanyId", spareSuppliersCompanyIds}
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditDefaultSupplierViewModel(NavigationContext, parameters);
        }

        private bool CanEditServiceSupplier() => HasTabRights && HasUpdateDetailsRights;

        private void EditServiceSupplier()
        {
            // False routes the popup's result to ServicesList.
            _isSelectSpareSupplier = false;
            serviceSuppliersCompanyIds = new List<string>();
            foreach (var data in ServicesList)
            {
                if (!data.IsDeleted)
                {
                    serviceSuppliersCompanyIds.Add(data.CompanyId);
                }

            }

            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "ParentId", ID},
                { "IsDefaultSpareSelected", _isSelectSpareSupplier},
                { "IsAddSupplier", false},
                { "CompanyId", serviceSuppliersCompanyIds}
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditDefaultSupplierViewModel(NavigationContext, parameters);
        }

        /// <summary>
        /// Each flag requires tab rights, its own security key and IsInViewMode being false.
        /// Command availability is refreshed afterwards because both edit commands depend on
        /// HasUpdateDetailsRights.
        /// </summary>
        public void SetControlEnabilities()
        {
            IsWarrantyCheckboxEnabled = HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "002DD3E4-4E5F-495B-A49F-C5BC3626506A").Permission && !IsInViewMode;

            IsWarrantyEndDateEnabled = HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F6C15AA3-EDE8-4EDE-BECC-3EE060774EF1").Permission && !IsInViewMode;

            HasUpdateDetailsRights = HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "49B1A539-B55C-4807-98CA-054036C3CDB5").Permission && !IsInViewMode;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Every returned supplier marks the tab dirty, even when the target list is null and
        /// nothing is added.
        /// </summary>
        private void OnAttachSupplierPopupClosed(ComponentSupplierDetailsViewModel selectedSupplier)
        {
            AddIsDirty();

            if (_isSelectSpareSupplier)
            {
                if (SupplierList != null)
                {
                    SupplierList.Add(selectedSupplier);
                }
            }
            else
            {
                if (ServicesList != null)
                {
                    ServicesList.Add(selectedSupplier);
                }
            }
            OnSelectedSupplierChange.Invoke();
        }

        /// <summary>
        /// Reading the command properties creates the commands if needed. The refresh makes bound
        /// controls query CanEditSpareSupplier and CanEditServiceSupplier again.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (EditServiceSupplierCommand != null)
            {
                EditServiceSupplierCommand.RaiseCanExecuteChanged();

            }
            if (EditSpareSupplierCommand != null)
            {
                EditSpareSupplierCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters both messenger handlers first, so no message reaches a cleaned-up instance.
        /// Then it cleans and drops each child, including SharedObject, and runs base.Cleanup last.
        /// Apart from SharedObject, fields are cleared directly, without property change
        /// notifications.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ComponentSupplierDetailsViewModel>(this, "AttachSupplierToken", OnAttachSupplierPopupClosed);
            Messenger.Default.Unregister<string>(this, "RemoveSupplierToken", EnableSave);

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (_spareAccountLookupControl != null)
            {
                _spareAccountLookupControl.Cleanup();
                _spareAccountLookupControl = null;
            }

            if (_serviceAccountLookupControl != null)
            {
                _serviceAccountLookupControl.Cleanup();
                _serviceAccountLookupControl = null;
            }

            if (_supplierList != null)
            {
                _supplierList.Cleanup();
                _supplierList = null;
            }

            if (_servicesList != null)
            {
                _servicesList.Cleanup();
                _servicesList = null;
            }

            if (OnSelectedSupplierChange != null)
            {
                OnSelectedSupplierChange = null;
            }

            spareSuppliersCompanyIds = null;
            serviceSuppliersCompanyIds = null;
            _editSpareSupplierCommand = null;
            _editServiceSupplierCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
