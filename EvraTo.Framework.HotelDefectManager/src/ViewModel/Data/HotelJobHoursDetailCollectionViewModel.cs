/*
 * Builds the editable list of rank and man-hour rows for one work order. The rows come from the
 * work order's ranks, and a zero-hour row for the responsibility rank is appended when no row
 * already carries that id. Edits routed through UpdateItem and each call to Create invoke the
 * callback given to the constructor, so the owner can react to changes. Validation marks a row as
 * duplicate when another row shares its RnkId, then defers to the row's own Validate. Cleanup
 * drops the callback before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Contracts.Custom.HotelDefectManager;
 
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HotelJobHoursDetailCollectionViewModel : BaseEditableCollection<HDMReportWorkOrderRankViewModel>
    {
        #region variables
        
        /// <summary>
        /// Change callback supplied by the owner; it is invoked on item updates and on Create, and
        /// cleared in Cleanup.
        /// </summary>
        public Action OnValueChanged;
        #endregion

        #region constructor
        public HotelJobHoursDetailCollectionViewModel(INavigationContext context, Action onValueChanged, HDMReportWorkOrder workOrder) : base(context)
        {
            if (workOrder != null && workOrder != null)
            {
                bool rankExists = false;
                // rankExists stays false when there are no ranks or the responsibility id is
                // blank. For example, with ranks "A" and "B", an id of "B" sets it true, and an id
                // of "C" leaves it false.
                if(workOrder.WorkOrderRanks != null && workOrder.WorkOrderRanks.Any())
                {
                    AddRange(workOrder.WorkOrderRanks.Select(x => new HDMReportWorkOrderRankViewModel(x,NavigationContext)));
                    rankExists = workOrder.WorkOrderRanks.Any(x=>!string.IsNullOrWhiteSpace(workOrder.ResponsibilityRankId)&& x.RnkId == workOrder.ResponsibilityRankId);
                }

                //To add the responsibility rank if not added
                if(!string.IsNullOrWhiteSpace(workOrder.ResponsibilityRankId) && !rankExists)
                {
                    // Responsibility rank not among the rows: a row with zero man-hours is
                    // appended, described by the work order's ResponsibilityRank text.
                    HDMReportWorkOrderRank rank = new HDMReportWorkOrderRank
                    {
                        RnkId  =workOrder.ResponsibilityRankId
                    };
                    rank.ManHours = 0;
                    rank.RankDescription = workOrder.ResponsibilityRank;
                    this.Add(new HDMReportWorkOrderRankViewModel(rank, context));                
                }
            }
            // Assigned after the initial rows are added, so any RaiseValueChanged reached during
            // construction finds it null and does nothing.
            OnValueChanged = onValueChanged;
        }
        public HotelJobHoursDetailCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            int hrs = 10;
            // Design-time sample row only.
            if (IsInDesignMode)
            {
                var rank = new HDMReportWorkOrderRank();
                rank.ManHours = hrs ;
               this.Add(new HDMReportWorkOrderRankViewModel(rank, NavigationContext){ RankDescription="1st Engineer"});
              
            }
        }
        #endregion

        #region private methods
        private void RaiseValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }
        #endregion


        #region overrides
      
        protected override void UpdateItem(HDMReportWorkOrderRankViewModel item)
        {
            base.UpdateItem(item);
            RaiseValueChanged();
        }
        /// <summary>
        /// Recomputes IsDuplicate for this item only. Other rows keep their previous flag until
        /// they are validated themselves.
        /// </summary>
        protected override bool ValidateItem(HDMReportWorkOrderRankViewModel item, IDictionary<string, object> oldValues)
        {

            if (Items != null && Items.Any())
            {
                // Equals(item) == false skips the row itself. For rows A, B, A, validating either
                // A finds the other one and sets IsDuplicate true.
                item.IsDuplicate = (Items.Any(x => x.Equals(item) == false && x.RnkId == item.RnkId));
            }

            return item.Validate();

        }
        /// <summary>
        /// Returns an already completed task, so a refresh reloads nothing. The rows come only from
        /// the constructor and later edits.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult(default(HDMReportWorkOrderRankViewModel));
        }    
        public override object Create()
        {
            // The owner is notified before the new row is returned, so the notification fires
            // before the row is added.
            RaiseValueChanged();
            return new HDMReportWorkOrderRankViewModel(new HDMReportWorkOrderRank(),NavigationContext);
        }
        public override void Cleanup()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
