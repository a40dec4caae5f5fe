/*
 * Drives a payroll start screen with a side list and a detail pane, both built on the shared
 * navigation context, and tracks the selected client identifier. A client selection message turns
 * that identifier into page tags and navigation details and passes them to SetURL. A refresh with
 * a string parameter recovers the identifier and hands it to the side list before the base refresh
 * runs. The constructor's messenger registration lasts until Cleanup removes it.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll 
{
    public class PayrollStartViewModel_MV : ListDetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Constructors

        public PayrollStartViewModel_MV()
            : base("Payroll", null, new ResourceIcon("GrossPayableGeometry"))
        {
            // The handler receives selection messages for client set-up items until Cleanup
            // unregisters it.
            Messenger.Default.Register<SelectionMessage<ClientSetUpResponseViewModel>>(this, UpdateVChatNavigationParamter);
        }

        #endregion

        #region Private Variables
        String _selectedClientIdentifier = string.Empty;
        PayrollItemsViewModel_MV _sideList = null;

        #endregion

        #region Protected Methods

        protected override INavigationChild CreateDetail()
        {
            return new PayrollItemViewModel_MV(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list is kept in a field so Refresh can pass it the client identifier and
            // Cleanup can release it.
            _sideList = new PayrollItemsViewModel_MV(NavigationContext);
            return _sideList;
        }

        #endregion

        #region Overrriden Methods

        protected override void Refresh(object parameter)
        {
            // A null or non-string parameter sets the identifier to null; otherwise the same
            // string is passed as both arguments, and a non-string result also yields null.
            _selectedClientIdentifier = (parameter != null && parameter is string) ? ContextDataHelper.GetAllSourceParameters(parameter as string, (parameter as string)) as string : null;

            // Before CreateSideList has run, the identifier is only stored.
            if (_sideList != null)
            {
                _sideList.SetClientIdentifier(_selectedClientIdentifier);
            }

            // The side list gets the identifier before the base refresh, so it already holds it
            // when that refresh runs.
            base.Refresh(parameter);
        }

        #endregion

        #region Event Methods

        private void UpdateVChatNavigationParamter(SelectionMessage<ClientSetUpResponseViewModel> selecteditem)
        {
            // A null message or null selected item clears the identifier, and the URL is still
            // built with a null parameter.
            _selectedClientIdentifier = selecteditem != null && selecteditem.SelectedItem != null ? selecteditem.SelectedItem.ClientIdentifier : null;

            PageSourceParameters pageSource = new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(_selectedClientIdentifier, null, null, true),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "PayrollStartView_MV",
                    Param = _selectedClientIdentifier
                }
            };

            SetURL(pageSource);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<ClientSetUpResponseViewModel>>(this, UpdateVChatNavigationParamter);

            if (_sideList != null)
            {
                _sideList.Cleanup();
                // Clearing the field makes any later Refresh skip the side list.
                _sideList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
