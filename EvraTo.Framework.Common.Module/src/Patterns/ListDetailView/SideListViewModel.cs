using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.Patterns.ListDetailView
{
    public abstract partial class SideListViewModel<T> : BaseScrollCollection<T>, INavigationChildCollection
        where T : IScrollItem, new()
    {
        #region Fields

        private object _parameter;
        private string _title;

        private EvraTo.Framework.Common.ViewModel.Menu.MenuItem _actions;

        private List<T> _filteredList;

        #endregion Fields

        #region Constructors

        protected SideListViewModel()
        {
        }

        /// <summary>
        /// Creates the side list of <paramref name="navigationContext"/> under the heading
        /// <paramref name="title"/>.
        /// </summary>
        protected SideListViewModel(INavigationContext navigationContext, string title, bool dataIsPaged = true)
            : base(navigationContext, dataIsPaged)
        {
            _title = title;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the heading of the side list.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public MenuItem Actions
        {
            get { return _actions ?? (_actions = CreateActions()); }
        }

        #endregion Properties

        #region Events / Messages

        /// <summary>
        /// A selection that is a dummy IScrollItem is neither sent nor passed to base handling, so
        /// the detail keeps the last real item.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem is IScrollItem)
            {
                var dummyItem = SelectedItem as IScrollItem;

                if (dummyItem.IsDummy == false)
                {
                    Messenger.Default.Send(new SelectionMessage<T>(SelectedItem, NavigationContext.ID));
                    base.OnSelectedItemChanged();
                }
            }
            else
            {
                Messenger.Default.Send(new SelectionMessage<T>(SelectedItem, NavigationContext.ID));
                base.OnSelectedItemChanged();
            }

        }

        /// <summary>
        /// Shows the selected item in the detail view again, e.g. after its rights were reloaded.
        /// Nothing is sent while no item is selected.
        /// </summary>
        protected void NavigateToDetail()
        {
            if (SelectedItem != null)
            {
                Messenger.Default.Send(new SelectionMessage<T>(SelectedItem, NavigationContext.ID));
            }
        }

        protected abstract Task<ScrollResult<List<T>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token);

        /// <summary>
        /// Points the page address of the list's screen at the given page, so the page can be
        /// opened again on the same selection. Nothing is set without a screen to hold the address.
        /// </summary>
        protected void SetURL(PageSourceParameters pageSourceParameters)
        {
            if (NavigationContext == null || NavigationContext.PageSourceDetails == null)
            {
                return;
            }

            NavigationContext.PageSourceDetails.SetURL(pageSourceParameters);
        }

        /// <summary>
        /// Sealed so that every page request passes the side list's current Parameter to the
        /// subclass overload.
        /// </summary>
        protected sealed override async Task<ScrollResult<List<T>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            return await GetItems(request, Parameter, token);
        }

        protected sealed override async Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, System.Threading.CancellationToken token)
        {
            return await GetGroups(item, Parameter, token);
        }

        /// <summary>
        /// Appends the items of another collection; items of another type are skipped.
        /// </summary>
        void INavigationChildCollection.AddRange(System.Collections.IEnumerable items)
        {
            AddRange(System.Linq.Enumerable.OfType<T>(items));
        }

        /// <summary>
        /// Gets the summaries of the groups of a grouping for the side list's parameter; by default
        /// there are none.
        /// </summary>
        protected virtual Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, object parameter, System.Threading.CancellationToken token)
        {
            return Task.FromResult(new List<GroupedItemSummary>());
        }

        /// <summary>
        /// Starts the side list on the parameter its screen was opened with; by default the list is
        /// reloaded for it.
        /// </summary>
        public virtual void BeginNavigation(object parameter)
        {
            Refresh(parameter);
        }

        #endregion Events / Messages

        /// <summary>
        /// The items the list shows while a filter is applied; all items when none is.
        /// </summary>
        public List<T> FilteredList
        {
            get { return _filteredList ?? new List<T>(Items); }
        }

        /// <summary>
        /// Shows only the given items in the list's view; the loaded items stay as they are.
        /// </summary>
        protected void Filtered(List<T> items)
        {
            _filteredList = items ?? new List<T>();
            List<T> shown = _filteredList;
            View.Filter = item => item is T && shown.Contains((T)item);
            RaisePropertyChanged(nameof(FilteredList));
        }
    }
}
