/*
 * Base for a screen with a side list and a detail pane that talk through the messenger: a
 * selection of type T from the list, tagged with this screen's context ID, refreshes the detail
 * with the selected item. Initialise registers for those messages and creates the detail and the
 * side list, then initialises the side list before the detail. A refresh of the screen goes only
 * to the side list's BeginNavigation, and the detail follows its selections. Cleanup unregisters
 * before releasing both children.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.Patterns.ListDetailView
{
    public abstract partial class ListDetailViewModel<T> : BaseNavigationViewModel
    {
        private INavigationChildCollection _sideList;
        private INavigationChild _detail;
        private bool _listDetail;

        protected ListDetailViewModel()
        {
        }

        protected ListDetailViewModel(string title, string description, BaseIconViewModel icon)
            : base(title, description, icon)
        {
        }

        protected abstract INavigationChildCollection CreateSideList();

        protected abstract INavigationChild CreateDetail();

        protected override void Initialise()
        {
            // Registration and creating the detail come before the side list initialises, so a
            // selection it sends then already reaches a detail.
            Messenger.Default.Register<SelectionMessage<T>>(this, RefreshDetail);
            Detail = CreateDetail();
            SideList = CreateSideList();

            if (SideList != null)
            {
                SideList.Initialise();
            }

            if (Detail != null)
            {
                Detail.Initialise();
            }

            base.Initialise();
        }

        private void RefreshDetail(SelectionMessage<T> message)
        {
            // Messages from other screens using the same item type carry another context ID and
            // are ignored.
            if (Detail != null && NavigationContext.ID == message.ContextId)
            {
                Detail.Refresh(message.SelectedItem);
            }
        }

        /// <summary>
        /// The parameter the screen is refreshed with starts its side list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (SideList != null)
            {
                SideList.BeginNavigation(parameter);
            }
        }

        public override void Cleanup()
        {
            // Unregistering first stops late selection messages from reaching a detail that is
            // being cleaned up.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SelectionMessage<T>>(this, RefreshDetail);

            if (Detail != null)
            {
                Detail.Cleanup();
                // The field is cleared directly, so no change notification is raised.
                _detail = null;
            }

            if (SideList != null)
            {
                SideList.Cleanup();
                _sideList = null;
            }

            base.Cleanup();
        }

        public INavigationChildCollection SideList
        {
            get { return _sideList; }
            set
            {
                _sideList = value;
                RaisePropertyChanged(() => SideList);
            }
        }

        public INavigationChild Detail
        {
            get { return _detail; }
            set
            {
                _detail = value;
                RaisePropertyChanged(() => Detail);
            }
        }

        /// <summary>
        /// Gets or sets whether the screen shows as a list with its detail (set in the vessel view).
        /// </summary>
        public bool ListDetail
        {
            get { return _listDetail; }
            set { Set(() => ListDetail, ref _listDetail, value); }
        }
    }
}
