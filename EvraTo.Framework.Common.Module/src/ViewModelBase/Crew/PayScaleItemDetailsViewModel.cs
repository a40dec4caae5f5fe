/*
 * Wraps a pay-scale item entity for data binding. Each property reads from the wrapped Entity and
 * writes back to it, and returns the type's default when there is no entity. Every setter follows
 * one pattern: it ignores the write when Entity is null, stores the value and calls
 * AddConditionalIsDirty only when object.Equals finds a difference, and then raises
 * PropertyChanged whether or not anything changed. The constructors either wrap a supplied entity
 * or create a new empty one, and pass isStartMarkingDirty through with a default of true.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public class PayScaleItemDetailsViewModel : BaseEntityWrapper<PayScaleItemDetails>
    {
        #region Public

        public string PayscaleWageId
        {
            get { return Entity == null ? default(string) : Entity.PayscaleWageId; }
            set
            {
                // With no entity the assignment is dropped entirely, and no change notification is
                // raised either.
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.PayscaleWageId, value))
                {
                    Entity.PayscaleWageId = value;
                    AddConditionalIsDirty();
                }
                // This is raised even when the incoming value equals the stored one, so bindings
                // refresh on every assignment.
                RaisePropertyChanged(() => PayscaleWageId);
            }
        }

        public string RankId
        {
            get { return Entity == null ? default(string) : Entity.RankId; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankId);
            }
        }

        public int SeniorityYear
        {
            get { return Entity == null ? default(int) : Entity.SeniorityYear; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.SeniorityYear, value))
                {
                    Entity.SeniorityYear = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeniorityYear);
            }
        }

        public bool IsPayscaleActive
        {
            get { return Entity == null ? default(bool) : Entity.IsPayscaleActive; }
            set
            {
                if (Entity == null)
                    return;
                if (!object.Equals(Entity.IsPayscaleActive, value))
                {
                    Entity.IsPayscaleActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsPayscaleActive);
            }
        }

        public List<EarningAndContribution> EarningAndContributions
        {
            get { return Entity == null ? default(List<EarningAndContribution>) : Entity.EarningAndContributions; }
            set
            {
                if (Entity == null)
                    return;
                // object.Equals on a List compares references, so assigning a different list with
                // the same items still marks dirty, while adding to or removing from the current
                // list is not detected here.
                if (!object.Equals(Entity.EarningAndContributions, value))
                {
                    Entity.EarningAndContributions = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EarningAndContributions);
            }
        }

        public PayScaleItemDetailsViewModel(PayScaleItemDetails entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        public PayScaleItemDetailsViewModel(PayScaleItemDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public PayScaleItemDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// A fresh empty entity is created here. The base receives true as its third argument,
        /// whereas the constructor taking an existing entity passes false.
        /// </summary>
        public PayScaleItemDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayScaleItemDetails(), context, true, isStartMarkingDirty)
        {

        }
        /// <summary>
        /// No entity or context is passed to the base here.
        /// </summary>
        public PayScaleItemDetailsViewModel() { }

        #endregion
    }
}
