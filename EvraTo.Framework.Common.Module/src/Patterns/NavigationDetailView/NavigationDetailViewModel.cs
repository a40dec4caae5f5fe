/*
 * Base for a screen with one detail pane and no list: the detail is created and initialised once,
 * each navigation parameter goes straight to it through the overridable RefreshDetail, and Cleanup
 * releases it before the base class.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Patterns.NavigationDetailView
{
    public abstract partial class NavigationDetailViewModel : BaseNavigationViewModel
    {
        private INavigationChild _detail;

        protected NavigationDetailViewModel()
        {
        }

        protected NavigationDetailViewModel(string title, string description, BaseIconViewModel icon)
            : base(title, description, icon)
        {
        }

        protected abstract INavigationChild CreateDetail();

        protected override void Initialise()
        {
            // The detail is assigned, and the view notified, before it is initialised.
            Detail = CreateDetail();

            if (Detail != null)
            {
                Detail.Initialise();
            }

            base.Initialise();
        }

        /// <summary>
        /// The page is shown with the parameter its navigation gives; the detail loads it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            RefreshDetail(parameter);
        }

        /// <summary>
        /// Subclasses can override this to change how the parameter reaches the detail; without a
        /// detail it does nothing.
        /// </summary>
        protected virtual void RefreshDetail(object parameter)
        {
            if (Detail != null)
            {
                Detail.Refresh(parameter);
            }
        }

        public override void Cleanup()
        {
            if (Detail != null)
            {
                Detail.Cleanup();
                // Set through the property, so the view is told the detail is gone.
                Detail = null;
            }

            base.Cleanup();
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
    }
}
