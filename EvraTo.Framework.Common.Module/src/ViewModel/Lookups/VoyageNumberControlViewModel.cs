/*
 * Backs a voyage number picker for one vessel: GetItems supplies the inline results, and Lookup
 * opens the voyage lookup dialog for the vessel id given at construction. A number chosen in the
 * dialog comes back through SelectedItemChanged and becomes SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups;

public class VoyageNumberControlViewModel : BaseLookupViewModel<VoyageNumberLookupWrapper>
{
    private readonly string _vesselId;

    public VoyageNumberControlViewModel(INavigationContext context, VoyageNumberLookupWrapper officeVoyageNumber, string vesselId,Action<VoyageNumberLookupWrapper> selectionAction) 
        : base(context, selectionAction)
    {
        AllowLookup = true;
        // The starting selection is written to the base field directly, without going through
        // SelectedItem.
        _selectedItem = officeVoyageNumber;
        _vesselId = vesselId;
    }

    protected override async Task<ScrollResult<List<VoyageNumberLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
    {
        try
        {
            List<VoyageNumberLookupWrapper> voyageNumbers = new()
            {
                new VoyageNumberLookupWrapper () {Entity = new VoyageNumberDetails() {OfficeVoyageNumber = "11", DeliveryDate = DateTime.Today.AddDays(4), Charterer = "TSB"}},
                new VoyageNumberLookupWrapper () {Entity = new VoyageNumberDetails() {OfficeVoyageNumber = "14", DeliveryDate =DateTime.Today.AddDays(7), Charterer = "Chartering"}},
            };
            // The arguments are, in order, the result list, total pages, total records, page size
            // and page number: one page of two records, page size 100, page 1.
            var response = new ScrollResult<List<VoyageNumberLookupWrapper>>(voyageNumbers, 1, 2, 100, 1);

            return response;
        }
        catch (OperationCanceledException)
        {
            // Do Nothing
        }
        return ScrollResult<List<VoyageNumberLookupWrapper>>.EmptyResult();
    }

    protected override void Lookup()
    {
        if (CanLookup())
        {
            var viewModel = new VoyageNumberLookupViewModel(NavigationContext, _vesselId);
            // The dialog reports its choice through this event; a null choice leaves SelectedItem
            // unchanged.
            viewModel.OnSelectedOfficeVoyageNumberChanged += SelectedItemChanged;
            VMService.DialogService.ShowInContext("Common", "VoyageLookupView", viewModel, NavigationContext);
        }
    }

    private void SelectedItemChanged(VoyageNumberLookupWrapper selectedOfficeVoyageNumber)
    {
        if (selectedOfficeVoyageNumber is not null)
        {
            SelectedItem = selectedOfficeVoyageNumber;
        }
    }
}
