/*
 * Wraps a CreateEntityServiceRequisitionDetail entity as a view model for a multi-step wizard and
 * saves it as a new service requisition. Properties backed by the entity write through to it, mark
 * the wrapper dirty and raise change notifications. The auxiliary account IDs and the chosen
 * service are held only in view-model fields. The aux IDs are copied into the entity's
 * AuxiliaryDetail by SetAuxiliaries, which ExecuteSave calls just before the create request goes
 * out. AddValidation rebuilds the rule set for the current step, so the wizard should call it on
 * entering a step and RemoveValidation on leaving it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using System.Threading;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Contracts.Custom;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Contracts.Web.CustomEntities.PurchasingControlSchema.CustomEntity;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Wizard;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
    #region CreateEntityServiceRequisitionDetailViewModel
    public partial class CreateEntityServiceRequisitionDetailViewModel : BaseEntityWrapper<CreateEntityServiceRequisitionDetail>
        , IWizardSharedData {
        #region Member Variables
        private bool _isAccountingCompanyChanged;
        private bool _isServiceLineChanged;
        private string _accountingCompanyName;
        private string _accountCodeDescription;
        private string _projectDescription;
        private PurchasingAttributeLookupCodeDetail _selectedOrderPriority;
        private PurchasingAttributeLookupCodeDetail _selectedOrderType;
        private Lookup _selectedSparePartType;
        /// <summary>
        /// Flags saying which auxiliary codes the chosen account requires; the step 1 aux rules
        /// read it when they run.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// Aux ID fields from here to _aux9Id are kept apart from the entity and reach
        /// AuxiliaryDetail only through SetAuxiliaries at save time.
        /// </summary>
        private string _entityVesselId;
        private string _expenseId;
        private string _aux7Id;
        private string _aux8Id;
        private string _groupId;
        private string _departmentId;
        private string _projectAuxId;
        private string _employeeId;
        private string _aux9Id;
        private string _selectedServiceDescription;
        private string _userNotes;
        private EntityPartSearchResponse _serviceDetails;
        private SpecialisedObservableCollection<Lookup> _componentDetailList;
        private bool _isUserComeBackOrderlineStep;
        /// <summary>
        /// Owned collections that Cleanup tears down and then releases.
        /// </summary>
        private SpecialisedObservableCollection<TableAttributeViewModel> _accessoryWorkList;
        private List<EntityTechnicalDocument> _attachments;

        #endregion
        #region Public Properties
        /// <summary>A property for AccountingCompanyId</summary>
        public string AccountingCompanyId {
            get {
                // With no wrapped entity, every entity-backed getter returns its type's default:
                // null here, false for IsHazardous.
                return (Entity != null) ? Entity.AccountingCompanyId : null;
            }
            // With no wrapped entity, the assignment is dropped silently and no notification is
            // raised.
            set {
                if (Entity != null) {
                    // object.Equals compares null-safely. Assigning the current value skips the
                    // dirty mark and the change hook, but the notification below is still raised.
                    if (!object.Equals(Entity.AccountingCompanyId, value)) {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity already holds the new value
                        // and has been marked dirty, so the hook sees the updated id.
                        OnAccountingCompanyIdChanged();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>A property for OrderNumber</summary>
        public string OrderNumber {
            get {
                return (Entity != null) ? Entity.OrderNumber : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.OrderNumber, value)) {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>A property for EpoId</summary>
        public string EpoId {
            get {
                return (Entity != null) ? Entity.EpoId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.EpoId, value)) {
                        Entity.EpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpoId);
                }
            }
        }
        
        /// <summary>A property for OrderTitle</summary>
        public string OrderTitle {
            get {
                return (Entity != null) ? Entity.OrderTitle : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.OrderTitle, value)) {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        /// <summary>A property for AccId</summary>
        public string AccId {
            get {
                return (Entity != null) ? Entity.AccId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.AccId, value)) {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        /// <summary>A property for ProjectId</summary>
        public string ProjectId {
            get {
                return (Entity != null) ? Entity.ProjectId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.ProjectId, value)) {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }
        /// <summary>A property for EosId</summary>
        public string EosId {
            get {
                return (Entity != null) ? Entity.EosId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.EosId, value)) {
                        Entity.EosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EosId);
                }
            }
        }
        /// <summary>A property for PsoId</summary>
        public string PsoId {
            get {
                return (Entity != null) ? Entity.PsoId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.PsoId, value)) {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoId);
                }
            }
        }
        /// <summary>A property for PatIdPriority</summary>
        public string PatIdPriority {
            get {
                return (Entity != null) ? Entity.PatIdPriority : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.PatIdPriority, value)) {
                        Entity.PatIdPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdPriority);
                }
            }
        }
        /// <summary>A property for PatIdOrderType</summary>
        public string PatIdOrderType {
            get {
                return (Entity != null) ? Entity.PatIdOrderType : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.PatIdOrderType, value)) {
                        Entity.PatIdOrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdOrderType);
                }
            }
        }
        /// <summary>A property for SparePartTypeId</summary>
        public string SparePartTypeId {
            get {
                return (Entity != null) ? Entity.SparePartTypeId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.SparePartTypeId, value)) {
                        Entity.SparePartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SparePartTypeId);
                }
            }
        }
        /// <summary>A property for DepId</summary>
        public string DepId {
            get {
                return (Entity != null) ? Entity.DepId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.DepId, value)) {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        /// <summary>A property for ExpectedDeliveryDate</summary>
        public DateTime? ExpectedDeliveryDate {
            get {
                // A missing entity reads as "no date". The step 1 rule then reports the date as
                // mandatory.
                return (Entity != null) ? Entity.ExpectedDeliveryDate : default(DateTime?);
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.ExpectedDeliveryDate, value)) {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }
        /// <summary>A property for IsHazardous</summary>
        public bool IsHazardous {
            get {
                return (Entity != null) ? Entity.IsHazardous : false;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.IsHazardous, value)) {
                        Entity.IsHazardous = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazardous);
                }
            }
        }
        /// <summary>A property for EppId</summary>
        public string EppId {
            get {
                return (Entity != null) ? Entity.EppId : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.EppId, value)) {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }
        /// <summary>A property for OrderNotes</summary>
        public string OrderNotes {
            get {
                return (Entity != null) ? Entity.OrderNotes : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.OrderNotes, value)) {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }
        /// <summary>A property for AuxiliaryDetail</summary>
        public AuxiliaryDetail AuxiliaryDetail {
            get {
                // Reads null until SetAuxiliaries creates an instance, unless the entity arrived
                // with one.
                return (Entity != null) ? Entity.AuxiliaryDetail : null;
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.AuxiliaryDetail, value)) {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDetail);
                }
            }
        }

        /// <summary>A property for AccessoryWork</summary>
        public int? AccessoryWork {
            get {
                // Nullable, so a missing entity and an unset value both read as null.
                return (Entity != null) ? Entity.AccessoryWork : default(int?);
            }
            set {
                if (Entity != null) {
                    if (!object.Equals(Entity.AccessoryWork, value)) {
                        Entity.AccessoryWork = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccessoryWork);
                }
            }
        }
        #endregion
        #region PublicMethod
        /// <summary>
        /// Re-raises notifications for the three lookup-backed IDs without changing them, so
        /// bindings re-read the values already on the entity.
        /// </summary>
        public void RaisePropertiesChanged()
        {
            RaisePropertyChanged(() => PatIdPriority);
            RaisePropertyChanged(() => PatIdOrderType);
            RaisePropertyChanged(() => SparePartTypeId);
        }
        /// <summary>
        /// Copies all nine aux IDs from the view-model fields into AuxiliaryDetail. Every field is
        /// overwritten on each call, so an ID cleared in the UI becomes null on the entity.
        /// </summary>
        private void SetAuxiliaries()
        {
            if (AuxiliaryDetail == null) {
                // Assigning through the property, not the entity field, also marks the wrapper
                // dirty and raises a notification.
                AuxiliaryDetail = new AuxiliaryDetail();
            }

            AuxiliaryDetail.EntityVesselId = EntityVesselId;
            AuxiliaryDetail.DepartmentId = DepartmentId;
            // ProjectAuxId feeds the auxiliary ProjectId. It is separate from the entity-level
            // ProjectId property.
            AuxiliaryDetail.ProjectId = ProjectAuxId;
            AuxiliaryDetail.GroupId = GroupId;
            AuxiliaryDetail.EmployeeId = EmployeeId;
            AuxiliaryDetail.Aux7Id = Aux7Id;
            AuxiliaryDetail.Aux8Id = Aux8Id;
            AuxiliaryDetail.Aux9Id = Aux9Id;
            AuxiliaryDetail.ExpenseId = ExpenseId;
        }

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // stepIndex is not consulted; every rule is dropped whichever step is being left.
            ResetValidation();
        }

        /// <summary>
        /// Each rule is keyed by property name and returns an error message, or null when valid.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            // Clearing first means moving from step 1 to step 2, or entering step 1 twice, leaves
            // only the new step's rules.
            ResetValidation();
            // Steps 3 to 5, and any index not listed, add no rules, so those steps pass validation
            // with an empty rule set.
            switch (stepIndex) {
                case 1:
                    // The lambdas read property values when validation runs, not when they are
                    // registered, so later edits are seen without rebuilding the rules.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => AccountingCompanyId), () => {
                        // IsNullOrWhiteSpace treats null, "" and "   " alike as missing.
                        if (string.IsNullOrWhiteSpace(AccountingCompanyId)) { return "Accounting company is mandatory."; }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => AccId), () => {
                        if (string.IsNullOrWhiteSpace(AccId)) { return "Account code is mandatory."; }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => OrderTitle), () => {
                        if (string.IsNullOrWhiteSpace(OrderTitle)) { return "Order title is mandatory."; }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => PatIdPriority), () => {
                        if (string.IsNullOrWhiteSpace(PatIdPriority)) { return "Priority is mandatory."; }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => PatIdOrderType), () => {
                        if (string.IsNullOrWhiteSpace(PatIdOrderType)) { return "Order type is mandatory."; }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => ExpectedDeliveryDate), () => {
                        // Only presence is checked. A date in the past passes.
                        if (!ExpectedDeliveryDate.HasValue) { return "Requested delivery date is mandatory."; }
                        return null;
                    });
                    // Aux rules require a value only when the matching flag is true. If
                    // ApplicableAuxFlags is null, the ?. yields null and null == true is false, so
                    // nothing is required. With Vessel true and EntityVesselId "  ", this returns
                    // the message.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => EntityVesselId), () => {
                        // ApplicableAuxFlags is read inside the lambda, so replacing the flags
                        // after the rules are built changes the outcome on the next validation.
                        if (ApplicableAuxFlags?.Vessel == true && string.IsNullOrWhiteSpace(EntityVesselId)) {
                            return "Vessel aux is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => ExpenseId), () => {
                        if (ApplicableAuxFlags?.Expense == true && string.IsNullOrWhiteSpace(ExpenseId)) {
                            return "Expense aux is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => Aux7Id), () => {
                        if (ApplicableAuxFlags?.Aux7 == true && string.IsNullOrWhiteSpace(Aux7Id)) {
                            return "Aux 7 is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => Aux8Id), () => {
                        if (ApplicableAuxFlags?.Aux8 == true && string.IsNullOrWhiteSpace(Aux8Id)) {
                            return "Aux 8 is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => GroupId), () => {
                        if (ApplicableAuxFlags?.Group == true && string.IsNullOrWhiteSpace(GroupId)) {
                            return "Group aux is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => DepartmentId), () => {
                        if (ApplicableAuxFlags?.Department == true && string.IsNullOrWhiteSpace(DepartmentId)) {
                            return "Department aux is mandatory.";
                        }
                        return null;
                    });
                    // Validates the auxiliary project ID, not the entity-level ProjectId, which
                    // has no rule in any step.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => ProjectAuxId), () => {
                        if (ApplicableAuxFlags?.Project == true && string.IsNullOrWhiteSpace(ProjectAuxId)) {
                            return "Project aux is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => EmployeeId), () => {
                        if (ApplicableAuxFlags?.Employee == true && string.IsNullOrWhiteSpace(EmployeeId)) {
                            return "Employee aux is mandatory.";
                        }
                        return null;
                    });
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => Aux9Id), () => {
                        if (ApplicableAuxFlags?.Aux9 == true && string.IsNullOrWhiteSpace(Aux9Id)) {
                            return "Aux 9 is mandatory.";
                        }
                        return null;
                    });
                    break;
                case 2:
                    // Step 2 needs a selected service whose EpiId is not blank. A null
                    // ServiceDetails counts as missing, which keeps the EpiId access from
                    // dereferencing null.
                    ValidationRules.Add(ObservableObject.GetPropertyName(() => ServiceDetails), () => {
                        // Both conditions map to the same message, so the UI cannot tell "nothing
                        // chosen" from "chosen item without an id".
                        if (ServiceDetails == null ||  string.IsNullOrWhiteSpace(ServiceDetails.EpiId)) { return "Service is mandatory."; }
                        return null;
                    });
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
            }
        }
        /// <summary>
        /// The ?? "" fallbacks keep the message from failing on a null entity or null fields. A
        /// null order number with company id "X" gives "New requisition X -  has been created."
        /// </summary>
        protected override string GetSuccessCreateMessage(CreateEntityServiceRequisitionDetail entity) {
            return $"Entity requisition created successfully. New requisition {entity?.AccountingCompanyId ?? ""} - {entity?.OrderNumber ?? ""} has been created.";
        }
        /// <summary>
        /// Returns the same text as the create message, so a save is also reported as a creation.
        /// </summary>
        protected override string GetSuccessSaveMessage(CreateEntityServiceRequisitionDetail entity) {
            return $"Entity requisition created successfully. New requisition {entity?.AccountingCompanyId ?? ""} - {entity?.OrderNumber ?? ""} has been created.";
        }
        /// <summary>
        /// Builds the create request from the entity argument and returns the service response
        /// unchanged to the base class.
        /// </summary>
        protected async override Task<UpdateResponse<CreateEntityServiceRequisitionDetail>> ExecuteSave(CreateEntityServiceRequisitionDetail entity, CancellationToken token)
        {
            // Must run before the request is built so the aux IDs held in view-model fields are
            // already on AuxiliaryDetail. SetAuxiliaries writes to the wrapped Entity, which is a
            // separate reference from the entity argument placed in the request.
            SetAuxiliaries();
            CreateEntitySericeRequisitionRequest request = new CreateEntitySericeRequisitionRequest { 
                Item = entity,
                RefetchAfterSave = true
            };
            
            // The cancellation token is passed straight through to the data service call.
            return await VMService.DataService.PurchasingDataserviceAPI.CreateEntitySericeRequisition(request, token);
        }

        #endregion
        /// <summary>
        /// Releases lookup selections, flags, the chosen service and the owned collections, then
        /// lets the base class tear down last. The aux ID strings are not reset.
        /// </summary>
        public override void Cleanup()
        {
            _selectedOrderPriority = null;
            _selectedOrderType = null;
            _selectedSparePartType = null;
            _applicableAuxFlags = null;
            _serviceDetails = null;
            // Each collection gets Cleanup before its reference is dropped, and the null checks
            // make a second Cleanup call harmless.
            if (_componentDetailList != null)
            {
                _componentDetailList.Cleanup();
                _componentDetailList = null;
            }
            if (_accessoryWorkList != null)
            {
                _accessoryWorkList.Cleanup();
                _accessoryWorkList = null;
            }
            if (_attachments != null)
            {
                // The attachment list is only emptied and released; the attachment objects
                // themselves are left to the garbage collector.
                _attachments.Clear();
                _attachments = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hook invoked by the AccountingCompanyId setter only when the stored value actually
        /// changes.
        /// </summary>
        partial void OnAccountingCompanyIdChanged();

        /// <summary>
        /// Set without an equality check, so every assignment raises a notification. Nothing here
        /// re-runs validation when the flags change.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// This and the following aux ID properties neither touch the entity nor mark the wrapper
        /// dirty. Editing them alone does not make the requisition dirty, and their values reach
        /// the entity only when ExecuteSave calls SetAuxiliaries.
        /// </summary>
        public string EntityVesselId
        {
            get { return _entityVesselId; }
            set
            {
                _entityVesselId = value;
                RaisePropertyChanged(() => EntityVesselId);
            }
        }

        public string ExpenseId
        {
            get { return _expenseId; }
            set
            {
                _expenseId = value;
                RaisePropertyChanged(() => ExpenseId);
            }
        }

        public string Aux7Id
        {
            get { return _aux7Id; }
            set
            {
                _aux7Id = value;
                RaisePropertyChanged(() => Aux7Id);
            }
        }

        public string Aux8Id
        {
            get { return _aux8Id; }
            set
            {
                _aux8Id = value;
                RaisePropertyChanged(() => Aux8Id);
            }
        }

        public string GroupId
        {
            get { return _groupId; }
            set
            {
                _groupId = value;
                RaisePropertyChanged(() => GroupId);
            }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string ProjectAuxId
        {
            get { return _projectAuxId; }
            set
            {
                _projectAuxId = value;
                RaisePropertyChanged(() => ProjectAuxId);
            }
        }

        public string EmployeeId
        {
            get { return _employeeId; }
            set
            {
                _employeeId = value;
                RaisePropertyChanged(() => EmployeeId);
            }
        }

        public string Aux9Id
        {
            get { return _aux9Id; }
            set
            {
                _aux9Id = value;
                RaisePropertyChanged(() => Aux9Id);
            }
        }

        /// <summary>
        /// Holds the service chosen in step 2. The step 2 rule checks it, and ExecuteSave does not
        /// copy it onto the entity.
        /// </summary>
        public EntityPartSearchResponse ServiceDetails
        {
            get { return _serviceDetails; }
            set
            {
                _serviceDetails = value;
                RaisePropertyChanged(() => ServiceDetails);
            }
        }
    }
    #endregion
}
