/*
 * A lookup view model that finds hazardous-occurrence incidents for one vessel. The constructor
 * fixes the vessel id, start date and report id. GetItems sends the typed text to the vessel
 * hazocc service as a ship reference number and wraps each returned preview for the scrolling
 * list. Lookup opens the full lookup screen with the same three values. A choice made there comes
 * back as a tokened selection message, which replaces SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class HazOccControlViewModel : BaseLookupViewModel<BaseScrollItem<hazOccLookupWrapper>>
    {
        #region Property(ies)

        private Action<BaseScrollItem<hazOccLookupWrapper>> _selectionAction;
        private string _reportID;
        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
        }
        private DateTime _dateFrom;
        public DateTime DateFrom
        {
            get { return _dateFrom; }
        }
        #endregion

        public HazOccControlViewModel(INavigationContext context, string vesId, DateTime startDt, 
                                        string reportID, Action<BaseScrollItem<hazOccLookupWrapper>> selectionAction) 
            : base(context, selectionAction, false)
        {
            // Only selection messages sent with this exact token reach SelectedItemChanged, so the
            // lookup screen must publish with the same string.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<hazOccLookupWrapper>>>(this, "HazoccLookupToken", SelectedItemChanged);
            this.AllowLookup = true;
            _vesselId = vesId;
            // In this class the start date is used only when opening the full lookup screen. It is
            // not part of the incident filter.
            _dateFrom = startDt;
            _reportID = reportID;
        }
        
        protected override async Task<ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text returns an empty result without calling the service or
            // touching the busy state.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                // No search text - no results
                return ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>.EmptyResult();
            }

            // The busy count is raised here and lowered in the finally block. It is released
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();

            List<IncidentPreview> items = null;
            IncidentFilter hazOccFilter = new IncidentFilter
            {
                VesselIds = new List<string> { _vesselId },
                UserMenuItem = new UserMenuItem
                {
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            };

            // The filter narrows by vessel id, and the typed text is matched as the ship reference
            // number.
            hazOccFilter.ShipRefno = searchText;
            try
            {
                // On cancellation, items stays null, so the method falls through to the empty
                // result. Any other exception propagates once the busy count is lowered.
                items = await VMService.DataService.VesselHazoccService.GetIncidentPreviewsForParent(hazOccFilter, _reportID, token);
            }
            catch (OperationCanceledException)
            {
                // Swallow and return empty.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (items != null && items.Any())
            {
                var data = new List<BaseScrollItem<hazOccLookupWrapper>>();
                data = items.Select(x => new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(x))).ToList();

                // Every preview comes back in one result. For 7 previews, the call passes 1, 7, 7,
                // 1.
                return new ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>(data, 1, data.Count, data.Count, 1);
            }

            return ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateHazOccLookup(NavigationContext, _vesselId, _dateFrom, _reportID);
            }
        }

        public async Task UpdateSelectionFromId(string id)
        {
        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<hazOccLookupWrapper>> selectedItem)
        {
            // A null message is ignored and leaves the current selection as it was.
            if (selectedItem != null)
            {
                SelectedItem = selectedItem.SelectedItem;
            }
        }

    }
}
