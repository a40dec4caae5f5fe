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
    public class DisbInvListDetailsViewModel : BaseEntityWrapper<DisbInvListDetails>
    {
        private Action _selectionChanged;

        /// <summary>
        /// Grading rules: PriorityErr "3" or "2" is a failure. "1" is a failure when ErrorMsg holds
        /// more than one '¬'-separated message, otherwise a warning. Any other value, including
        /// null, gives NoKPIs. For example, "1" with "A¬B" gives KPIFail, and "1" with "A" gives
        /// KPIWarning.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI ComparatorWarningTypeColor
        {
            get
            {
                var color = KPI.NoKPIs;
                if (this.Entity.PriorityErr == "3" || this.Entity.PriorityErr == "2")
                {
                    return KPI.KPIFail;
                }

                if (this.Entity.PriorityErr == "1")
                {
                    // Count > 1 means at least one '¬' is present. A trailing separator as in "A¬"
                    // splits into "A" and an empty string, so it also counts as two and grades as
                    // a failure.
                    if (!string.IsNullOrWhiteSpace(this.Entity.ErrorMsg) && this.Entity.ErrorMsg.Split('¬').ToList().Count > 1)
                    {
                        return KPI.KPIFail;
                    }
                    else
                    {
                        return KPI.KPIWarning;
                    }
                }
                else
                {
                    return color;
                }
            }
        }

        /// <summary>
        /// Messages are split on '¬' and sorted. A null or blank ErrorMsg gives an empty list,
        /// never null. Empty entries from doubled or trailing separators are kept and sort first.
        /// </summary>
        public List<string> WarningList
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.Entity.ErrorMsg))
                {
                    var listString = new List<string>();
                    listString = this.Entity.ErrorMsg.Split('¬').ToList();

                    // The default string comparer is culture-sensitive, so the order can differ
                    // between machines with different culture settings.
                    var orderedList = listString.OrderBy(x => x);
                    return orderedList.ToList();
                }

                return new List<string>();
            }
        }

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

        private void OnSelectionChanged()
        {
            if (this._selectionChanged != null)
            {
                this._selectionChanged();
            }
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
