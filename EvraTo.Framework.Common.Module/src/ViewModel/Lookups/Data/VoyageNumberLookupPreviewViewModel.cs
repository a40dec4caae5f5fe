/*
 * Supplies a scrolling lookup of voyage numbers. Its page loader calls no service: it builds two
 * fixed entries dated relative to today and reports them as a single page. Selection changes reach
 * the owner through a public callback. The vessel id given at construction is stored but not read
 * by the loader.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VoyageNumberLookupPreviewViewModel : BaseScrollCollection<VoyageNumberLookupWrapper>
    {
        /// <summary>
        /// Runs from OnSelectedItemChanged through the null-conditional operator, so leaving it
        /// null simply means no owner is notified.
        /// </summary>
        public Action OnSelectedItemChange;

        // =====  Private  =====
        string _vesselId;
        VoyageNumberDetails _selectetalteFenNumber;

        public VoyageNumberDetails SelectetalteFenNumber => _selectetalteFenNumber;

        /// <summary>
        /// The voyage numbers of the given vessel.
        /// </summary>
        public VoyageNumberLookupPreviewViewModel(string vesselId)
        {
            _vesselId = vesselId;
        }

        /// <summary>
        /// Returns a fixed pair of entries with delivery dates relative to today; the request, the
        /// token and the vessel id are not used.
        /// </summary>
        protected async override Task<ScrollResult<List<VoyageNumberLookupWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            try
            {
                // The entries are rebuilt on every load, so their dates move with the day. Loaded
                // on any day, they fall due four and seven days later, at midnight, because
                // DateTime.Today has no time part.
                List<VoyageNumberLookupWrapper> list = new List<VoyageNumberLookupWrapper>()
                {
                    new VoyageNumberLookupWrapper()
                    {
                        Entity = new VoyageNumberDetails()
                        {
                             OfficeVoyageNumber = "11",
                             DeliveryDate =  DateTime.Today.AddDays(4),
                             Charterer  = "TSB"
                        }
                    },
                     new VoyageNumberLookupWrapper()
                    {
                        Entity = new VoyageNumberDetails()
                        {
                             OfficeVoyageNumber = "14",
                             DeliveryDate = DateTime.Today.AddDays(7),
                             Charterer  = "Chartering"
                        }
                    }
                };

                // Reported as one page of size 100 holding both entries, page number 1.
                return new ScrollResult<List<VoyageNumberLookupWrapper>>(list, 1, list.Count, 100, 1);
            }
            catch (OperationCanceledException)
            { }

            return ScrollResult<List<VoyageNumberLookupWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Connects the base collection's selection hook to the owner's callback.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }
    }
}
