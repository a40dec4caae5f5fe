/*
 * Wraps a component list supplied by the caller into selectable view models at construction time,
 * so RefreshItems has nothing to fetch. Each item gets the shared callback as its SelectionChanged
 * handler. Selection changes keep the items' IsSelected flags in line with the collection's count
 * in the same way as the cabin-copy collection. Cleanup detaches the callback from every item
 * before releasing it. DashboardSummaryViewModel is a separate holder of bindable title, subtitle,
 * text value and decimal amount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class CopyMultipleComponentsEditableCollection : BaseEditableCollection<HDMComponentStructureResponseViewModel>
    {
        #region Private Fields

        Action _raiseExternalCommandChanges = null;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// The callback must be assigned before InitialiseData runs; otherwise every item would
        /// receive a null SelectionChanged.
        /// </summary>
        public CopyMultipleComponentsEditableCollection(INavigationContext navigationContext, Action raiseExternalCommandChange, List<HDMComponentStructureResponse> componentList)
             : base(navigationContext)
        {
            _raiseExternalCommandChanges = raiseExternalCommandChange;
            InitialiseData(componentList);
        }

        /// <summary>
        /// Returns a completed task. The items come only from the constructor's list, so a refresh
        /// leaves them unchanged.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// When the selected count equals the item count, every item is flagged as selected. When
        /// the count is zero, any items still flagged are cleared. Any other count leaves the flags
        /// as they are.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            if (Items != null && Items.Any())
            {
                if (ItemsCount == SelectedItemCount)
                {
                    Items.ToList().ForEach(component => component.IsSelected = true);
                }
                if (SelectedItemCount == 0 && Items.Any(x => x.IsSelected))
                {
                    Items.Where(x => x.IsSelected).ToList().ForEach(component => component.IsSelected = false);
                }
            }
        }

        /// <summary>
        /// A null or empty list leaves the collection empty.
        /// </summary>
        private void InitialiseData(List<HDMComponentStructureResponse> componentList)
        {
            if (componentList != null && componentList.Any())
            {
                AddRange(componentList.Select(x => new HDMComponentStructureResponseViewModel(x, NavigationContext) { SelectionChanged = _raiseExternalCommandChanges }).ToList());
            }
        }

        public override void Cleanup()
        {
            if (Items != null && Items.Any())
            {
                // This must run while the field still holds the callback; after it is set to null,
                // the -= would remove nothing.
                Items.ToList().ForEach(component => component.SelectionChanged -= _raiseExternalCommandChanges);
            }
            _raiseExternalCommandChanges = null;
            base.Cleanup();
        }

        #endregion Protected Methods
    }

    /// <summary>
    /// Each setter goes through the base Set helper with the property expression. Value holds
    /// display text, while Amount keeps the numeric figure separately.
    /// </summary>
    public class DashboardSummaryViewModel : BaseViewModel
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        private string _subTitle;

        public string SubTitle
        {
            get { return _subTitle; }
            set { Set(() => SubTitle, ref _subTitle, value); }
        }

        private string _value;

        public string Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }

        private decimal _amount;

        public decimal Amount
        {
            get { return _amount; }
            set { Set(() => Amount, ref _amount, value); }
        }

        public DashboardSummaryViewModel(INavigationContext context) : base(context)
        {

        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
