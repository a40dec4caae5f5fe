/*
 * List/detail host for the allowance maintainer. It creates the side list of templates and the
 * detail item view model, and picks which template to select after the side list loads. Refresh
 * pulls an allowance id from a string parameter so that OnSideListRefreshComplete can select that
 * template, and otherwise selects the first one. It also listens for "PayscaleIdUpdated" messages
 * to set the page's source URL, and unregisters and detaches its handlers in Cleanup.
 */
using System.Linq;
using System.Windows.Navigation;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer
{
    public class AllowanceMaintainerStartViewModel : ListDetailViewModel<PayAllowanceTemplateHeaderViewModel>
    {
        #region Variables
        private AllowanceMaintainerStartItemsViewModel _sidelistItems = null;
        private string _allowanceId;
        #endregion

        public AllowanceMaintainerStartViewModel()
              : base("Allowance Maintainer", "Allowance Maintainer", null)
        {
            // The registration uses the token "PayscaleIdUpdated"; Cleanup unregisters with the
            // same token and handler.
            Messenger.Default.Register<string>(this, "PayscaleIdUpdated", SetVChatURL);
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                // Only string parameters update _allowanceId; any other parameter leaves the
                // previous value in place. It is set before base.Refresh so the id is ready when
                // the side list finishes loading.
                _allowanceId = ContextDataHelper.GetAllSourceParameters(parameter as string, parameter as string) as string;
            }

            base.Refresh(parameter);
        }

        protected override INavigationChild CreateDetail()
        {
            return new AllowanceMaintainerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            _sidelistItems = new AllowanceMaintainerStartItemsViewModel(NavigationContext);
            // The handler is detached in Cleanup before the side list is cleaned.
            _sidelistItems.OnRefreshComplete += OnSideListRefreshComplete;
            return _sidelistItems;
        }

        /// <summary>
        /// Builds page source parameters tagged with the received id and pointing at this module
        /// and view, with the id as the navigation parameter.
        /// </summary>
        private void SetVChatURL(string payscaleID)
        {
            PageSourceParameters pageSourceParams = new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(payscaleID, null),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "AllowanceMaintainerStartView",
                    Param = payscaleID
                }
            };
            base.SetURL(pageSourceParams);
        }

        private void OnSideListRefreshComplete()
        {
            // An empty or missing side list leaves nothing selected. Otherwise the stored
            // allowance id wins over the first item.
            if (_sidelistItems != null && _sidelistItems.Any())
            {
                if (!string.IsNullOrWhiteSpace(_allowanceId))
                {
                    _sidelistItems.SetSelectedAllowance(_allowanceId);
                }
                else
                {
                    _sidelistItems.SelectedItem = _sidelistItems.FirstOrDefault();
                }
            }
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "PayscaleIdUpdated", SetVChatURL);

            if (_sidelistItems != null)
            {
                _sidelistItems.OnRefreshComplete -= OnSideListRefreshComplete;
                _sidelistItems.Cleanup();
                _sidelistItems = null;
            }

            base.Cleanup();
        }
    }
}
