/*
 * Exposes two string fields of a ChaseStartTimeDetailResponse entity as bindable properties. Each
 * getter reads through Entity and yields null when Entity is null. Each setter writes to the
 * entity, calls AddConditionalIsDirty only when the value really changed, and raises a change
 * notification either way. The constructors either wrap a supplied entity or create a fresh one,
 * and then call CreateValidationRules.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class ChaseStartTimeDetailResponseViewModel : BaseEntityWrapper<ChaseStartTimeDetailResponse>
    {
        public string ChsId
        {
            get { return this.Entity?.ChsId; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning "abc" over "abc" leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.ChsId, value))
                    {
                        this.Entity.ChsId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the value did not change, so bindings refresh on
                    // every assignment; when Entity is null the whole setter does nothing, not
                    // even notify.
                    this.RaisePropertyChanged(() => this.ChsId);
                }
            }
        }

        public string ChsDayOfWeek
        {
            get { return this.Entity?.ChsDayOfWeek; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChsDayOfWeek, value))
                    {
                        this.Entity.ChsDayOfWeek = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChsDayOfWeek);
                }
            }
        }

        /// <summary>
        /// The two-argument form passes true for isStartMarkingDirty.
        /// </summary>
        public ChaseStartTimeDetailResponseViewModel(ChaseStartTimeDetailResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Wraps the given entity and passes false as the third base argument; the context-only
        /// overloads pass true along with a newly created entity.
        /// </summary>
        public ChaseStartTimeDetailResponseViewModel(ChaseStartTimeDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.CreateValidationRules();
        }

        public ChaseStartTimeDetailResponseViewModel(INavigationContext context)
             : this(context, true) { }

        public ChaseStartTimeDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new ChaseStartTimeDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.CreateValidationRules();
        }

        public ChaseStartTimeDetailResponseViewModel() { }
    }
}
