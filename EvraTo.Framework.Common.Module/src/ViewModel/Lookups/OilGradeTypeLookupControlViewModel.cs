/*
 * Drives a lookup control for oil grade types, limited to a set of grade specifications given by
 * the owner. Typed searches send the text and that set to the planned-maintenance service's paged
 * oil grade search. The Lookup command opens the full oil grade type view without a callback.
 * Instead, a pick made there comes back as a SelectionMessage on the MvvmLight messenger under the
 * "OilGradeTypeLookupToken" token. This control registers for that token in its constructor and
 * unregisters in Cleanup, and it accepts only messages carrying its own context id.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class OilGradeTypeLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        /// <summary>
        /// Cleanup sets this to null so the owner's handler is no longer referenced.
        /// </summary>
        public Action OnSelectedItemChange;
        /// <summary>
        /// This is held by reference, not copied, and sent with every search. Cleanup clears this
        /// same list object.
        /// </summary>
        private List<OillGradeTypeSpecification> _oilGradeTypes;

        /// <summary>
        /// An oil grade lookup whose owner reads the selection from the lookup itself.
        /// </summary>
        public OilGradeTypeLookupControlViewModel(INavigationContext navigationContext, List<OillGradeTypeSpecification> oilGradeTypes)
            : this(navigationContext, oilGradeTypes, null)
        {
        }

        public OilGradeTypeLookupControlViewModel(INavigationContext navigationContext, List<OillGradeTypeSpecification> oilGradeTypes, Action<BaseScrollItem<Lookup>> selectionAction) : base(navigationContext, selectionAction)
        {
            AllowLookup = true;
            _oilGradeTypes = oilGradeTypes;
            // The registration lasts until Cleanup unregisters it. Until then, every message sent
            // under this token reaches SelectedItemChanged.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<Lookup>>>(this, "OilGradeTypeLookupToken", SelectedItemChanged);
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            var searchRequest = new SearchOilGradeTypePagedRequest()
            {
                SearchText = searchText,
                OilGradeSpecificValues = _oilGradeTypes
            };

            PagedResponse<List<Lookup>> response = null;
            // Busy is released in finally whether the search completes, is cancelled or throws. A
            // cancelled search leaves response null and returns the empty result below.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.SearchOilGradeTypePaged(new CorePagedRequest<SearchOilGradeTypePagedRequest>(request, searchRequest), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Result != null)
            {
                var data = response.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                // The paging figures are passed on unchanged from the service response.
                return new ScrollResult<List<BaseScrollItem<Lookup>>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // No selection callback is passed here, unlike in the model lookup. The chosen
                // grade arrives through the messenger registration made in the constructor.
                VMService.ModuleNavigationService.Common.NavigateOilGradeTypeLookup(NavigationContext);
            }
        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<Lookup>> message)
        {
            // The dialog sends the id of the context it was opened from; a grade picked for
            // another screen's lookup is ignored.
            if (message != null && message.ContextId == NavigationContext?.ID)
            {
                SelectedItem = message.SelectedItem;
            }
        }

        public override void Cleanup()
        {
            // The type, token and handler match the constructor's Register call, so exactly that
            // registration is removed.
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<Lookup>>>(this, "OilGradeTypeLookupToken", SelectedItemChanged);
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            if (_oilGradeTypes != null)
            {
                // Clear also empties the list the caller passed in, because the constructor stored
                // only its reference.
                _oilGradeTypes.Clear();
                _oilGradeTypes = null;
            }
            base.Cleanup();
        }
    }
}
