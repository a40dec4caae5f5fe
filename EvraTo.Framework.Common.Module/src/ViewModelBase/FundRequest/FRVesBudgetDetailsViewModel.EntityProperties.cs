/*
 * Exposes four string fields of a FRVesBudgetDetails entity as bindable properties that read from
 * and write to the wrapped Entity. Every setter follows one pattern. It does nothing when no
 * entity is wrapped. Otherwise it copies the value and calls AddConditionalIsDirty only when the
 * value differs, then raises a change notification. Constructors either wrap a supplied entity or
 * create a fresh one, and forward a dirty-tracking start flag that defaults to true.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FRVesBudgetDetailsViewModel : BaseEntityWrapper<FRVesBudgetDetails>
    {
        #region Properties
        /// <summary>
        /// The getter yields null when no entity is wrapped, so a binding reads an empty value
        /// instead of failing. The other properties here follow the same rules.
        /// </summary>
        public String FrmId
        {
            get { return Entity == null ? null : this.Entity.FrmId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and accepts null on either side, so
                    // assigning an equal string, or null over null, leaves the dirty state
                    // untouched.
                    if (!object.Equals(Entity.FrmId, value))
                    {
                        Entity.FrmId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, but only while
                    // an entity exists; with Entity null the assignment is dropped silently.
                    RaisePropertyChanged(() => FrmId);
                }
            }
        }
        public String FvbId
        {
            get { return Entity == null ? null : this.Entity.FvbId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FvbId, value))
                    {
                        Entity.FvbId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FvbId);
                }
            }
        }
        public String AccountId
        {
            get { return Entity == null ? null : this.Entity.AccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public String Description
        {
            get { return Entity == null ? null : this.Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        #endregion
        #region Constructors
        public FRVesBudgetDetailsViewModel(FRVesBudgetDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Wrapping a supplied entity passes false as the base's third argument, whereas the
        /// context-only constructors pass true along with a newly created entity.
        /// </summary>
        public FRVesBudgetDetailsViewModel(FRVesBudgetDetails entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public FRVesBudgetDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }

        public FRVesBudgetDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new FRVesBudgetDetails(), context, true, isStartMarkingDirty, true)
        { }

        public FRVesBudgetDetailsViewModel()
        {
        }

        #endregion
    }
}
