/*
 * Wraps an order details record for an edit form and declares the rules that validate it. The
 * properties in the first region read from and write to the wrapped Entity and mark it dirty only
 * on a real change. DeliveryDate, OrderName, SelectedOrderType, ApplicableAuxFlags and the
 * auxiliary id properties are instead held in private fields of the view model; nothing here
 * copies them to or from the Entity, and they never mark it dirty. AddValidationRules registers
 * one rule per property name in ValidationRules. Delivery date, order name, order type, company
 * and account code are always required, and each auxiliary id is required only when
 * ApplicableAuxFlags marks it as applicable. Because the rules read live values, setting
 * ApplicableAuxFlags changes which checks fail without registering anything again.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderDetailsViewModel : BaseEntityWrapper<EntityOrderDetails>
    {
        #region Private Variables

        /// <summary>
        /// Public field, not an event: assigning it replaces any earlier handler, and callers must
        /// check for null before invoking it.
        /// </summary>
        public Action<string> OrderTypeChanged;
        /// <summary>
        /// Starts null, so the delivery date rule fails until a date is assigned.
        /// </summary>
        private DateTime? _deliveryDate;
        /// <summary>
        /// Starts null, which the order type rule rejects until a value is set.
        /// </summary>
        private string _selectedOrderType;
        /// <summary>
        /// Starts null, so the order name rule fails until a non-blank name is set.
        /// </summary>
        private string _orderName;
        /// <summary>
        /// When this is null, none of the auxiliary rules in AddValidationRules apply.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// This and the fields below back the auxiliary id properties. Each is validated only when
        /// its own flag in ApplicableAuxFlags is true. None is part of Entity, so editing them
        /// never marks the record dirty.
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
        private string _hfmC1;
        private string _hfmC3;

        #endregion

        #region Public EntityOrderDetails

        /// <summary>
        /// Every wrapper property follows one pattern. It reads through to Entity and returns null
        /// when there is no Entity. The setter writes through, marks the record dirty only on a
        /// real change, and then notifies.
        /// </summary>
        public string SopId
        {
            get
            {
                return this.Entity?.SopId;
            }
            set
            {
                // With no Entity the assignment is dropped and no change notification is raised.
                if (this.Entity != null)
                {
                    // For strings, object.Equals compares ordinally and treats two nulls as equal,
                    // so only a real change marks the record dirty. An empty string and null still
                    // count as different.
                    if (!object.Equals(this.Entity.SopId, value))
                    {
                        this.Entity.SopId = value;

                        // Called after the write, so the entity already holds the new value when
                        // AddConditionalIsDirty runs.
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bindings re-read after every
                    // assignment, including one that was rejected as equal.
                    this.RaisePropertyChanged(() => this.SopId);
                }
            }
        }

        public string SopDesc
        {
            get
            {
                return this.Entity?.SopDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SopDesc, value))
                    {
                        this.Entity.SopDesc = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SopDesc);
                }
            }
        }

        /// <summary>
        /// Of the write-through properties, only AccountingCompanyId and AccountCode have a rule in
        /// AddValidationRules. OrderId, OrderStatusId and the rest pass validation whatever they
        /// hold.
        /// </summary>
        public string OrderId
        {
            get
            {
                return this.Entity?.OrderId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderId);
                }
            }
        }

        public string OrderNumber
        {
            get
            {
                return this.Entity?.OrderNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so changing "po-1" to "PO-1"
                    // counts as a change and marks the record dirty.
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        /// <summary>
        /// The Entity's title. OrderName is a separate field even though its rule reports a missing
        /// order title, so a valid OrderName says nothing about OrderTitle.
        /// </summary>
        public string OrderTitle
        {
            get
            {
                return this.Entity?.OrderTitle;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTitle, value))
                    {
                        this.Entity.OrderTitle = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderTitle);
                }
            }
        }

        /// <summary>
        /// A rule in AddValidationRules also rejects a null, empty or whitespace-only
        /// AccountingCompanyId with the company message.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity?.AccountingCompanyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Not validated and not kept in step with AccountingCompanyId: setting the id leaves the
        /// description as it was.
        /// </summary>
        public string AccountingCompanyDescription
        {
            get
            {
                return this.Entity?.AccountingCompanyDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyDescription, value))
                    {
                        this.Entity.AccountingCompanyDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountingCompanyDescription);
                }
            }
        }

        /// <summary>
        /// Validated like AccountingCompanyId. Only a blank or whitespace-only code fails, and the
        /// rule checks nothing else about the code's content.
        /// </summary>
        public string AccountCode
        {
            get
            {
                return this.Entity?.AccountCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }

        public string AccountCodeDescription
        {
            get
            {
                return this.Entity?.AccountCodeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }

        public string OrderStatusId
        {
            get
            {
                return this.Entity?.OrderStatusId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderStatusId, value))
                    {
                        this.Entity.OrderStatusId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderStatusId);
                }
            }
        }

        /// <summary>
        /// The Entity's order type. This setter neither updates SelectedOrderType nor invokes
        /// OrderTypeChanged, so the two order type values can differ, and validation checks
        /// SelectedOrderType only.
        /// </summary>
        public string OrderType
        {
            get
            {
                return this.Entity?.OrderType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderType, value))
                    {
                        this.Entity.OrderType = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderType);
                }
            }
        }

        public string OrderStageId
        {
            get
            {
                return this.Entity?.OrderStageId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderStageId, value))
                    {
                        this.Entity.OrderStageId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderStageId);
                }
            }
        }

        /// <summary>
        /// Separate from ProjectAuxId: the project auxiliary rule checks ProjectAuxId against the
        /// Project flag and never reads this value.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return this.Entity?.ProjectId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectId, value))
                    {
                        this.Entity.ProjectId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProjectId);
                }
            }
        }

        public string ProjectName
        {
            get
            {
                return this.Entity?.ProjectName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectName, value))
                    {
                        this.Entity.ProjectName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProjectName);
                }
            }
        }

        public string ChhId
        {
            get
            {
                return this.Entity?.ChhId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChhId, value))
                    {
                        this.Entity.ChhId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChhId);
                }
            }
        }

        /// <summary>
        /// A change is judged by AuxiliaryDetail's own Equals. Editing fields inside the same
        /// instance never passes through this setter, so it does not mark the record dirty.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get
            {
                return this.Entity?.AuxiliaryDetail;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same dirty and notify rule as the string properties above.
                    if (!object.Equals(this.Entity.AuxiliaryDetail, value))
                    {
                        this.Entity.AuxiliaryDetail = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxiliaryDetail);
                }
            }
        }

        #endregion

        /// <summary>
        /// Each rule is keyed by property name and returns an error message, or null when valid.
        /// The lambdas read the current property values each time they run, not the values at the
        /// time they were registered.
        /// </summary>
        private void AddValidationRules()
        {
            // A missing delivery date is the only failure; any date value passes.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.DeliveryDate), () => !this.DeliveryDate.HasValue ? "Delivery date is mandatory." : null);
            // Whitespace-only text counts as blank.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.OrderName), () => string.IsNullOrWhiteSpace(this.OrderName) ? "Order title is mandatory." : null);
            // Only null fails here, so an empty string passes this rule.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SelectedOrderType), () => this.SelectedOrderType == null ? "Order type is mandatory." : null);
            // Company and account code are required whatever the auxiliary flags say.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.AccountingCompanyId), () =>
            {
                // For example, "" and "   " both return the company message, while "C01" returns
                // null.
                if (string.IsNullOrWhiteSpace(this.AccountingCompanyId))
                {
                    return "Company cannot be blank.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.AccountCode), () =>
            {
                if (string.IsNullOrWhiteSpace(this.AccountCode))
                {
                    return "Account code is mandatory.";
                }

                return null;
            });
            // An auxiliary field is required only when ApplicableAuxFlags is set and its flag is
            // true. A null flags object or a null or false flag leaves the field optional.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.EntityVesselId), () => this.ApplicableAuxFlags?.Vessel == true && string.IsNullOrWhiteSpace(this.EntityVesselId) ? "Vessel aux is mandatory." : null);
            // For example, with ApplicableAuxFlags.Expense true and ExpenseId "   ", this rule
            // returns "Expense aux is mandatory.", and with ExpenseId "E10" it returns null. With
            // Expense false or null, or no flags object at all, it returns null even when
            // ExpenseId is null.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.ExpenseId), () => this.ApplicableAuxFlags?.Expense == true && string.IsNullOrWhiteSpace(this.ExpenseId) ? "Expense aux is mandatory." : null);
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.Aux7Id), () => this.ApplicableAuxFlags?.Aux7 == true && string.IsNullOrWhiteSpace(this.Aux7Id) ? "Aux 7 is mandatory." : null);
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.Aux8Id), () => this.ApplicableAuxFlags?.Aux8 == true && string.IsNullOrWhiteSpace(this.Aux8Id) ? "Aux 8 is mandatory." : null);
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.GroupId), () => this.ApplicableAuxFlags?.Group == true && string.IsNullOrWhiteSpace(this.GroupId) ? "Group aux is mandatory." : null);
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.DepartmentId), () => this.ApplicableAuxFlags?.Department == true && string.IsNullOrWhiteSpace(this.DepartmentId) ? "Department aux is mandatory." : null);
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.ProjectAuxId), () => this.ApplicableAuxFlags?.Project == true && string.IsNullOrWhiteSpace(this.ProjectAuxId) ? "Project aux is mandatory." : null);
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.EmployeeId), () => this.ApplicableAuxFlags?.Employee == true && string.IsNullOrWhiteSpace(this.EmployeeId) ? "Employee aux is mandatory." : null);
            // Each auxiliary rule reads only its own flag, so Aux9 being required does not make
            // Aux7 or Aux8 required, nor the reverse.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.Aux9Id), () => this.ApplicableAuxFlags?.Aux9 == true && string.IsNullOrWhiteSpace(this.Aux9Id) ? "Aux 9 is mandatory." : null);
            // The same rule written with HasValue and Value: a null flags object or a null Hfmc1
            // leaves HfmC1 optional.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.HfmC1), () => this.ApplicableAuxFlags != null && this.ApplicableAuxFlags.Hfmc1.HasValue && this.ApplicableAuxFlags.Hfmc1.Value && string.IsNullOrWhiteSpace(this.HfmC1) ? "HFM C1 aux is mandatory." : null);
            // The && chain stops at the first false operand, so Hfmc3.Value is read only after
            // ApplicableAuxFlags is non-null and HasValue is true.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.HfmC3), () => this.ApplicableAuxFlags != null && this.ApplicableAuxFlags.Hfmc3.HasValue && this.ApplicableAuxFlags.Hfmc3.Value && string.IsNullOrWhiteSpace(this.HfmC3) ? "HFM C3 aux is mandatory." : null);
        }

        /// <summary>
        /// This and the properties below store into their private field and notify on every set,
        /// even when the value is unchanged, and never call AddConditionalIsDirty.
        /// </summary>
        public DateTime? DeliveryDate
        {
            // The getter returns the field directly, so these values are kept even while Entity is
            // null, unlike the write-through properties.
            get { return _deliveryDate; }
            set
            {
                _deliveryDate = value;
                RaisePropertyChanged(() => DeliveryDate);
            }
        }

        /// <summary>
        /// Setting it neither invokes OrderTypeChanged nor writes to the Entity's OrderType.
        /// </summary>
        public string SelectedOrderType
        {
            get { return _selectedOrderType; }
            set
            {
                _selectedOrderType = value;
                RaisePropertyChanged(() => SelectedOrderType);
            }
        }

        /// <summary>
        /// Stored as given without trimming, so "  Spare parts " keeps its spaces; only the blank
        /// test in its rule looks past whitespace.
        /// </summary>
        public string OrderName
        {
            get { return _orderName; }
            set
            {
                _orderName = value;
                RaisePropertyChanged(() => OrderName);
            }
        }

        /// <summary>
        /// Setting this raises PropertyChanged only for ApplicableAuxFlags, not for the auxiliary
        /// id properties whose rules read it. For example, if Vessel becomes true while
        /// EntityVesselId is null, the vessel rule fails from then on. Nothing here signals
        /// EntityVesselId, so its error shows only when that rule is next evaluated.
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
        /// Required only while ApplicableAuxFlags.Vessel is true; otherwise any value, including
        /// null, passes.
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

        public string HfmC1
        {
            get { return _hfmC1; }
            set
            {
                _hfmC1 = value;
                RaisePropertyChanged(() => HfmC1);
            }
        }

        public string HfmC3
        {
            get { return _hfmC3; }
            set
            {
                _hfmC3 = value;
                RaisePropertyChanged(() => HfmC3);
            }
        }
    }
}
