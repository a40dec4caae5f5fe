/*
 * Runs the pay centre maintainer screen as a list/detail view. The base class builds the detail
 * pane and the side list through the two Create overrides. A centre id is remembered in _cenId,
 * either from a string refresh parameter or from a "PayCenterRefreshToken" message. When the side
 * list reports that a refresh has finished, that centre is selected again, or the first item if no
 * id is held. A "CenterIdUpdated" message builds navigation parameters for this view and passes
 * them to SetURL. Cleanup reverses both messenger registrations and the side list subscription.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    /// <summary>
    /// The detail pane is always a PaycenterMaintainerItemViewModel, created from the current
    /// NavigationContext.
    /// </summary>
    public class PayCenterMaintainerStartViewModel : ListDetailViewModel<CostCenterDetailViewModel>
    {
        private PaycenterMaintainerItemsViewModel _sidelistItems;
        /// <summary>
        /// Holds the centre to reselect after the side list refreshes. A null or blank value means
        /// the first item is selected instead.
        /// </summary>
        private string _cenId;

        private List<MenuItem> _payCenterActions;
        public List<MenuItem> PayCenterActions
        {
            get
            {
                // Built once, on first read. Later reads return the same list instance.
                if (_payCenterActions == null)
                {
                    _payCenterActions = new List<MenuItem>(GetAddActions());
                }
                return _payCenterActions;
            }
        }

        private RelayCommand _addPayCenterCommand;
        public RelayCommand AddPayCenterCommand
        {
            get
            {
                if (_addPayCenterCommand == null)
                {
                    _addPayCenterCommand = new RelayCommand(AddRecord);
                }
                return _addPayCenterCommand;
            }
        }

        public PayCenterMaintainerStartViewModel()
          : base("Pay Centre", "Pay Centre", new ResourceIcon("PayCenterGeometry"))
        {
            // Handlers are tied to these exact token strings. A message sent under any other
            // token, or with a different payload type, does not reach them.
            Messenger.Default.Register<CostCenterDetailViewModel>(this, "PayCenterRefreshToken", RefreshListing);
            Messenger.Default.Register<string>(this, "CenterIdUpdated", SetVChatURL);
        }

        protected override INavigationChild CreateDetail()
        {
            return new PaycenterMaintainerItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The reference is kept so that RefreshListing, OnSideListRefreshComplete and Cleanup
            // can reach the side list. The event is hooked before the list is returned, so every
            // completed refresh is seen.
            _sidelistItems = new PaycenterMaintainerItemsViewModel(NavigationContext, "PayCentre");
            _sidelistItems.OnRefreshComplete += OnSideListRefreshComplete;
            return _sidelistItems;
        }

        protected override void Refresh(object parameter)
        {
            // A null or non-string parameter leaves the previously remembered id unchanged.
            if (parameter != null && parameter is string)
            {
                _cenId = ContextDataHelper.GetAllSourceParameters(parameter as string, parameter as string) as string;
            }
            base.Refresh(parameter);
        }

        private void RefreshListing(CostCenterDetailViewModel payCenter)
        {
            // Dirty flags on this view and on the navigation context are cleared on every message,
            // even when the payload is null or has no CenId.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // Only a payload with a non-blank CenId updates _cenId and reloads the side list. When
            // the reload completes, OnSideListRefreshComplete selects that centre.
            if (payCenter != null && !string.IsNullOrWhiteSpace(payCenter.CenId))
            {
                _cenId = payCenter.CenId;
                if (_sidelistItems != null)
                    _sidelistItems.Refresh();
            }
        }

        private void SetVChatURL(string centerId)
        {
            // The page tags are derived from the centre id, and the navigation details point back
            // to this view with the id as Param.
            var moduleNavigationParams = new PageSourceParameters
            {

                PageTags = ContextDataHelper.GenerateSourceTags(centerId),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "PayCenterMaintainerStartView",
                    Param = centerId
                }
            };
            SetURL(moduleNavigationParams);
        }

        private void OnSideListRefreshComplete()
        {
            // An empty or missing side list leaves the selection as it is.
            if (_sidelistItems != null && _sidelistItems.Any())
            {
                if (!string.IsNullOrWhiteSpace(_cenId))
                {
                    _sidelistItems.SetSelectedPaycenter(_cenId);
                }
                else
                {
                    _sidelistItems.SelectedItem = _sidelistItems.FirstOrDefault();
                }
            }
        }

        private void AddRecord()
        {
            // Opens the add/edit pay centre detail view in the current navigation context.
            VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditPayCenterMaintairDetailsView(NavigationContext, "");
        }

        private List<MenuItem> GetAddActions()
        {
            List<MenuItem> actions = new List<MenuItem>();

            // The single action is an icon-only "Add" entry bound to AddPayCenterCommand.
            actions.Add(new MenuItem() { Command = AddPayCenterCommand, Label = "Add", Icon = "PlusGeometry", DisplaySize = DisplaySize.Iconic });
            return actions;
        }

        public override void Cleanup()
        {
            _addPayCenterCommand = null;
            // Both messenger registrations are removed before the side list is torn down, so
            // neither handler reaches it afterwards.
            Messenger.Default.Unregister<CostCenterDetailViewModel>(this, "PayCenterRefreshToken", RefreshListing);
            Messenger.Default.Unregister<string>(this, "CenterIdUpdated", SetVChatURL);
            if (_sidelistItems != null)
            {
                // The event is detached before the side list is cleaned up and released, then the
                // base cleanup runs last.
                _sidelistItems.OnRefreshComplete -= OnSideListRefreshComplete;
                _sidelistItems.Cleanup();
                _sidelistItems = null;
            }
            base.Cleanup();
        }
    }
}
