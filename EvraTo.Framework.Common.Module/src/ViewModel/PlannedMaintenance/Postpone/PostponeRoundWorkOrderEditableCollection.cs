using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.Postpone
{
    /// <summary>
    /// To display list of Postpone WorkOrders for Rounds
    /// </summary>
    public partial class PostponeRoundWorkOrderEditableCollection : BaseEditableCollection<PostponeWODetailViewModel>
    {

        #region Public Properties

        /// <summary>
        /// Delegate that is being called when an external event occurs
        /// </summary>
        public Action ExternalChange;

        #endregion
        #region Private Variables

        /// <summary>
        /// Source rows for the collection; may be null or empty, in which case RefreshItems adds
        /// nothing.
        /// </summary>
        private List<PostponeWODetail> _roundWorkOrders;

        private int _maxAllowedPostponeDays;

        #endregion
        /// <summary>
        /// Each item built from roundWorkOrders gets maxAllowedPostponeDays as its MaxAllowedDays
        /// limit.
        /// </summary>
        public PostponeRoundWorkOrderEditableCollection(INavigationContext navigationContext, List<PostponeWODetail> roundWorkOrders, int maxAllowedPostponeDays) : base(navigationContext)
        {
            _roundWorkOrders = roundWorkOrders;
            _maxAllowedPostponeDays = maxAllowedPostponeDays;
        }

        /// <summary>
        /// Design-time constructor; no work orders are supplied, so RefreshItems adds nothing.
        /// </summary>
        public PostponeRoundWorkOrderEditableCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Fills in the collection when the navigation to the parent view takes place
        /// </summary>
        /// <returns></returns>
        public override Task RefreshItems(CancellationToken token)
        {
            if (_roundWorkOrders != null && _roundWorkOrders.Any())
            {
                // Each item is flagged IsFromRoundsWO and reports selection changes back through
                // OnSelectionChanged.
                AddRange(_roundWorkOrders.Select(task => new PostponeWODetailViewModel(task, NavigationContext)
                {
                    SelectionChanged = OnSelectionChanged,
                    MaxAllowedDays = _maxAllowedPostponeDays,
                    IsFromRoundsWO = true
                }));
            }
            // The load is synchronous, so an already completed task with a default result is
            // returned.
            return Task.FromResult<PostponeWODetailViewModel>(default);
        }

        /// <summary>
        /// Validates an individual item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        /// <returns></returns>
        protected override bool ValidateItem(PostponeWODetailViewModel item, IDictionary<string, object> oldValues)
        {
            // An item's validity is decided entirely by the item itself.
            return item.Validate();
        }

        /// <summary>
        /// A work order was selected or cleared: the owner re-evaluates its commands.
        /// </summary>
        private void OnSelectionChanged(string workOrderId)
        {
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChange != null)
            {
                ExternalChange();
            }
        }
    }
}
