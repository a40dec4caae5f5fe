using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    /// <summary>
    /// Wraps an ExpensesAuditLogResponse for the audit log list. It adds CreatedOnFilter, a
    /// date-only copy of CreatedOn.
    /// </summary>
    public class ExpensesAuditLogResponseViewModel : BaseEntityWrapper<ExpensesAuditLogResponse>
    {
        #region Id

        public int Id
        {
            // Returns 0 when no entity is wrapped. A setter call without an entity is ignored.
            get { return Entity == null ? 0 : Entity.Id; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Id);
                }
            }
        }

        #endregion

        #region OwnerDesc

        public string OwnerDesc
        {
            get { return Entity == null ? null : Entity.OwnerDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OwnerDesc, value))
                    {
                        Entity.OwnerDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OwnerDesc);
                }
            }
        }

        #endregion

        #region EventDesc

        public string EventDesc
        {
            get { return Entity == null ? null : Entity.EventDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDesc, value))
                    {
                        Entity.EventDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDesc);
                }
            }
        }

        #endregion

        #region EventTypeDesc

        public string EventTypeDesc
        {
            get { return Entity == null ? null : Entity.EventTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventTypeDesc, value))
                    {
                        Entity.EventTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventTypeDesc);
                }
            }
        }

        #endregion

        #region Createdby

        public string CreatedBy
        {
            get { return Entity == null ? null : Entity.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        #endregion

        #region Createdon

        public DateTime? CreatedOn
        {
            // The cast lets the conditional operator type both branches as DateTime?.
            get { return Entity == null ? (DateTime?)null : Entity.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Compares the full timestamp, so a change of time alone still marks the view
                    // model dirty.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        #endregion

        /// <summary>
        /// Holds only the date part of CreatedOn, so records can be matched by day. For example,
        /// 14:35 on a given day becomes midnight of that day. Null stays null.
        /// </summary>
        private DateTime? _createdOnFilter;
        public DateTime? CreatedOnFilter 
        {
            get
            {
                return this._createdOnFilter;
            }
            set
            {
                Set(() => this.CreatedOnFilter, ref this._createdOnFilter, value);
            }
        }


        #region Constructor

        public ExpensesAuditLogResponseViewModel(ExpensesAuditLogResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public ExpensesAuditLogResponseViewModel(ExpensesAuditLogResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public ExpensesAuditLogResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public ExpensesAuditLogResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExpensesAuditLogResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so CreatedOnFilter stays null.
        /// </summary>
        public ExpensesAuditLogResponseViewModel()
            : base()
        {
        }

        #endregion

        private void OnInitialised()
        {
            // The entity constructors can receive a null entity, and then nothing is derived.
            if (this.Entity != null)
            {
                // Computed once here. Later changes to CreatedOn do not update the filter date.
                CreatedOnFilter = CreatedOn.HasValue ? CreatedOn.Value.Date : (DateTime?)null;
                // Set raises only when the value changes. This raises again so bindings refresh
                // even when it stays null.
                RaisePropertyChanged(() => CreatedOnFilter);
            }
        }
    }
}
