namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// Row wrapper for an invoice list entry. It has no setters and only derives a warning grade
    /// and a sorted message list from PriorityErr and ErrorMsg.
    /// </summary>
    public partial class DisbInvListDetailsViewModel : BaseEntityWrapper<DisbInvListDetails>
    {

        /// <summary>
        /// Design time instance.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public DisbInvListDetailsViewModel(DisbInvListDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Design time instance.
        /// Allow to enable the entity marks as dirty in design time. For use in design time only.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public DisbInvListDetailsViewModel(DisbInvListDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Constructor to enable MVVM view designer support.
        /// </summary>
        public DisbInvListDetailsViewModel()
        {
            /* NOTE: For view designer support only, never called by application at runtime. */
        }

        /// <summary>
        /// The callback reference is cleared before the base cleanup, so the row no longer holds
        /// the delegate or its target.
        /// </summary>
        public override void Cleanup()
        {
            this._selectionChanged = null;

            //Cleanup entity wrapper
            base.Cleanup();
        }
    }
}
