/*
 * Hosts the payroll list-detail screen, with a side list and a detail pane. A client identifier
 * taken from the refresh parameter is pushed into the side list before the base refresh runs.
 * Client selection messages update the page URL so that it points back to this view for that
 * client.
 */
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Helpers;
using System;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns;
using System.Data;
using EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;

[RelatedView(typeof(PayrollListDetailsView_NS))]
public class PayrollStartViewModel_NS : ListDetailViewModel<ClientSetUpResponseViewModel>
{
    public PayrollStartViewModel_NS()
      : base("Payroll", null, new ResourceIcon("GrossPayableGeometry"))
    {
        // Registered without a token, so every `SelectionMessage` of this item type reaches the
        // handler until `Cleanup` unregisters it.
        Messenger.Default.Register<SelectionMessage<ClientSetUpResponseViewModel>>(this, new Action<SelectionMessage<ClientSetUpResponseViewModel>>(this.UpdateVChatNavigationParamter));
    }

    private string _selectedClientIdentifier = null;
    /// <summary>
    /// Kept so that `Refresh` can hand the client identifier to the side list after creation.
    /// </summary>
    private PayrollItemsViewModel_NS _sideList = null;

    protected override INavigationChild CreateDetail()
    {
        return new PayrollItemViewModel_NS(NavigationContext);
    }

    protected override INavigationChildCollection CreateSideList()
    {
        _sideList = new PayrollItemsViewModel_NS(NavigationContext);
        return _sideList;
    }

    protected override void Refresh(object parameter)
    {
        // Reset first, so a null or non-string parameter clears the client filter in the side
        // list.
        _selectedClientIdentifier = null;
        if (parameter != null && parameter is string)
        {
            string sourceParam = (string)parameter;
            // The `as string` cast yields null if the helper returns something other than a
            // string.
            _selectedClientIdentifier = ContextDataHelper.GetAllSourceParameters(sourceParam, sourceParam) as string;
        }

        // The side list may not exist yet. In that case the identifier is only stored.
        if (_sideList != null)
        {
            _sideList.SetClientIdentifier(_selectedClientIdentifier);
        }
        // The base refresh runs after the side list has its client identifier, so it reloads with
        // the new filter.
        base.Refresh(parameter);
    }

    private void UpdateVChatNavigationParamter(SelectionMessage<ClientSetUpResponseViewModel> selecteditem)
    {
        // A null message or null selected item produces a null identifier, and the URL is still
        // rebuilt with it.
        _selectedClientIdentifier = selecteditem is not null && selecteditem.SelectedItem is not null ? selecteditem.SelectedItem.ClientIdentifier : null;
        var pageSrcParams = new PageSourceParameters()
        {
            PageTags = ContextDataHelper.GenerateSourceTags(_selectedClientIdentifier),
            NavigationDetails = new PageSourceNavigationDetails()
            {
                ModuleName = "GrossPayroll",
                ViewName = "PayrollStartView_NS",
                Param = _selectedClientIdentifier
            }
        };
        // Publishes page tags and navigation details so that the URL reopens "PayrollStartView_NS"
        // in "GrossPayroll" with this client as its parameter.
        SetURL(pageSrcParams);
    }

    public override void Cleanup()
    {
        // Must match the registration in the constructor, with no token, or the messenger keeps
        // delivering to this instance.
        Messenger.Default.Unregister<SelectionMessage<ClientSetUpResponseViewModel>>(this, new Action<SelectionMessage<ClientSetUpResponseViewModel>>(this.UpdateVChatNavigationParamter));
        base.Cleanup();
    }
}
