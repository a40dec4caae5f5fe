/*
 * Wraps an order header entity for data binding. Most properties read and write straight through
 * to Entity. With no entity loaded, they read as null or false and ignore writes. A write marks
 * the wrapper dirty only when the value actually changes, but the change notification is raised
 * either way. Changing the order type also calls the OrderTypeChanged callback. The auxiliary
 * codes and ApplicableAuxFlags are kept in private fields instead and do not mark the wrapper
 * dirty. They reach the entity only when the save copies them into AuxiliaryDetail, and the
 * validation rules read these same properties.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents a wrapper for <see cref="EntityOrderHeaderDetail"/>.
    /// </summary>
    public partial class EntityOrderHeaderDetailViewModel : BaseEntityWrapper<EntityOrderHeaderDetail>
    {
        /// <summary>
        /// Action for when order type is changed.
        /// </summary>
        public Action OrderTypeChanged;

        #region Properties

        /// <summary>
        /// SOP Id.
        /// </summary>
        public string SopId
        {
            // A missing entity reads as null, so bindings and validation see an empty value
            // instead of failing.
            get { return Entity?.SopId; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals handles null on either side. Setting the same value again
                    // leaves the dirty state untouched.
                    if (!Equals(Entity.SopId, value))
                    {
                        Entity.SopId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a bound control is refreshed
                    // after every write while an entity is loaded.
                    RaisePropertyChanged(() => SopId);
                }
            }
        }

        /// <summary>
        /// SOP Description.
        /// </summary>
        public string SopDesc
        {
            get { return Entity?.SopDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SopDesc, value))
                    {
                        Entity.SopDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SopDesc);
                }
            }
        }

        /// <summary>
        /// Accounting company Id.
        /// </summary>
        public string AccountingCompanyId
        {
            // Together with OrderNumber, the entity's value here keys the tracking record that is
            // created or deleted on save.
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Order number.
        /// </summary>
        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Order notes.
        /// </summary>
        public string OrderNotes
        {
            get { return Entity?.OrderNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }

        /// <summary>
        /// Order title.
        /// </summary>
        public string OrderTitle
        {
            // Required by its validation rule only for certain combinations of PsoId and EosId.
            get { return Entity?.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        /// <summary>
        /// Account Id.
        /// </summary>
        public string AccId
        {
            get { return Entity?.AccId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        /// <summary>
        /// Account decription.
        /// </summary>
        public string AccDescription
        {
            get { return Entity?.AccDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccDescription, value))
                    {
                        Entity.AccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccDescription);
                }
            }
        }

        /// <summary>
        /// Enitity order stage id.
        /// </summary>
        public string EosId
        {
            // The title rule compares this value with the keys for the Draft, Bidding and
            // BalanceOverdue stages.
            get { return Entity?.EosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EosId, value))
                    {
                        Entity.EosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EosId);
                }
            }
        }

        /// <summary>
        /// Pso id.
        /// </summary>
        public string PsoId
        {
            // The title rule compares this value with the keys for the Rejected and Cancelled
            // statuses.
            get { return Entity?.PsoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoId);
                }
            }
        }

        /// <summary>
        /// Pat id priority.
        /// </summary>
        public string PatIdPriority
        {
            get { return Entity?.PatIdPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdPriority, value))
                    {
                        Entity.PatIdPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdPriority);
                }
            }
        }

        /// <summary>
        /// Pat id order type.
        /// </summary>
        public string PatIdOrderType
        {
            get { return Entity?.PatIdOrderType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdOrderType, value))
                    {
                        Entity.PatIdOrderType = value;
                        AddConditionalIsDirty();
                        // Runs after the new value is stored and the wrapper is marked dirty, so a
                        // handler reads the new order type. It runs only on a real change, not
                        // when the same value is set again.
                        OnPatIdOrderTypeChanged();
                    }
                    RaisePropertyChanged(() => PatIdOrderType);
                }
            }
        }

        /// <summary>
        /// Expected delivery date.
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get { return Entity?.ExpectedDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed nullable dates by value, so two nulls or two equal
                    // dates count as unchanged.
                    if (!Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Long term storage.
        /// </summary>
        public bool IsLongTermStorage
        {
            // With no entity loaded, the flag reads false. A write is then dropped, so the value
            // stays false.
            get { return Entity?.IsLongTermStorage ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLongTermStorage, value))
                    {
                        Entity.IsLongTermStorage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLongTermStorage);
                }
            }
        }

        /// <summary>
        /// Is tracking.
        /// </summary>
        public bool IsTracking
        {
            // On save, this flag is compared with _oldIsTracked to decide whether to create or
            // delete the order's tracking record.
            get { return Entity?.IsTracking ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTracking, value))
                    {
                        Entity.IsTracking = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTracking);
                }
            }
        }

        /// <summary>
        /// Previous status.
        /// </summary>
        public string PreviousStatus
        {
            get { return Entity?.PreviousStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousStatus, value))
                    {
                        Entity.PreviousStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousStatus);
                }
            }
        }

        /// <summary>
        /// Auxiliary detail.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            // Holds the auxiliary codes that the save sends. It can be null until the save creates
            // one.
            get { return Entity?.AuxiliaryDetail; }
            set
            {
                if (Entity != null)
                {
                    // Replacing the detail object marks the wrapper dirty unless Equals reports
                    // the new object equal to the current one.
                    if (!Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDetail);
                }
            }
        }

        /// <summary>
        /// PO confirmation date.
        /// </summary>
        public DateTime? POConfirmationDate
        {
            get { return Entity?.POConfirmationDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.POConfirmationDate, value))
                    {
                        Entity.POConfirmationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => POConfirmationDate);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Invokes the OrderTypeChanged callback when one is assigned. With none set, a change of
        /// order type only marks the wrapper dirty and raises its notification.
        /// </summary>
        private void OnPatIdOrderTypeChanged()
        {
            if (OrderTypeChanged != null)
            {
                OrderTypeChanged();
            }
        }
        #endregion

        #region Backups

        /// <summary>
        /// Tracking state to compare against when saving.
        /// </summary>
        private bool _oldIsTracked;
        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the auxiliary properties below. They live on the view model, not on
        /// the entity, so editing them never marks the wrapper dirty and survives only until the
        /// next save copies them.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        private string _entityVesselId;
        private string _expenseId;
        private string _aux7Id;
        private string _aux8Id;
        private string _groupId;
        private string _departmentId;
        private string _projectId;
        private string _employeeId;
        private string _aux9Id;
        private string _hfmC1;
        private string _hfmC3;
        #endregion

        /// <summary>
        /// Flags from the account that say which auxiliary codes are mandatory. A null value makes
        /// every auxiliary rule pass.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                // Set without a change check, so the notification is raised on every assignment.
                // The auxiliary rules read this value each time they are evaluated.
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        public string EntityVesselId
        {
            get { return _entityVesselId; }
            set
            {
                // Not written to the entity here. The save copies it into
                // AuxiliaryDetail.EntityVesselId.
                _entityVesselId = value;
                RaisePropertyChanged(() => EntityVesselId);
            }
        }

        public string ExpenseId
        {
            get { return _expenseId; }
            set
            {
                // Sent on save as AuxiliaryDetail.ExpenseId. It is required only when
                // ApplicableAuxFlags.Expense is true.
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
                // Sent on save as AuxiliaryDetail.GroupId. It is required only when
                // ApplicableAuxFlags.Group is true.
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

        public string ProjectId
        {
            get { return _projectId; }
            set
            {
                _projectId = value;
                RaisePropertyChanged(() => ProjectId);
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
                // Sent on save as AuxiliaryDetail.Hfmc1Id. It is required when
                // ApplicableAuxFlags.Hfmc1 holds true.
                _hfmC1 = value;
                RaisePropertyChanged(() => HfmC1);
            }
        }

        public string HfmC3
        {
            get { return _hfmC3; }
            set
            {
                // Sent on save as AuxiliaryDetail.Hfmc3Id. It is required when
                // ApplicableAuxFlags.Hfmc3 holds true.
                _hfmC3 = value;
                RaisePropertyChanged(() => HfmC3);
            }
        }
    }
}
