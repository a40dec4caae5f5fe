/*
 * Shows one entry of an expenses audit log. Id and four text fields pass straight through to the
 * wrapped ExpensesAuditLogResponse, with dirty marking on real changes. CreatedOnFilter is a
 * separate value held on the view model. Each constructor that takes a navigation context runs
 * OnInitialised after the base call, and that step seeds CreatedOnFilter from the date part of
 * CreatedOn when CreatedOn has a value.
 */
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
    public partial class ExpensesAuditLogResponseViewModel : BaseEntityWrapper<ExpensesAuditLogResponse>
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
                    // Boxed ints are compared by value, so assigning the same Id again does not
                    // mark the record dirty but still raises Id.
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
                    // Strings compare by content and case-sensitively. Null and an empty string
                    // differ, so swapping one for the other marks the record dirty.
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
        #endregion
        /// <summary>
        /// Held on the view model. Assigning it neither changes CreatedOn nor marks the record
        /// dirty, and a later set of CreatedOn does not refresh it.
        /// </summary>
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

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public ExpensesAuditLogResponseViewModel(ExpensesAuditLogResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base call. For example, a CreatedOn at 14:30 gives a
        /// CreatedOnFilter at 00:00 of the same day, and DateTime.Date keeps the Kind of CreatedOn.
        /// </summary>
        public ExpensesAuditLogResponseViewModel(ExpensesAuditLogResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public ExpensesAuditLogResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created ExpensesAuditLogResponse with true as the third base argument. If
        /// that entity's CreatedOn is null, OnInitialised leaves CreatedOnFilter unset.
        /// </summary>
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
    }
}
