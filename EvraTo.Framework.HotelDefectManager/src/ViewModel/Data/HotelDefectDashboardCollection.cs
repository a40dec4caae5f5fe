/*
 * Loads the hotel defect work basket for one vessel through a paged scroll collection, keeps every
 * loaded row in a second list, and lets three commands re-filter the visible rows from that list
 * by overdue state. The constructor stores the request and calls Refresh, which leads to GetItems.
 * Each fetched page is both returned to the base class and appended to the full list. ShowAll,
 * ShowDue and ShowOverdue clear the visible items, refill them from the full list, and broadcast
 * the matching count through the messenger so that a landing page can update its figure.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HotelDefectDashboardCollection : BaseScrollCollection<HotelDefectWorkBasketResponseViewModel>
    {
        #region Properties
        /// <summary>
        /// Request reused for every page; GetItems overwrites its page number and size before each
        /// call, so the caller's values for those two are not kept.
        /// </summary>
        private HotelDefectWorkBasketRequest _request;

        /// <summary>
        /// Every row loaded so far, across all pages, and the source for the three filter commands;
        /// the visible collection is replaced by each filter, so this list is what lets ShowAll
        /// bring rows back.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel> _completeResult;
        #endregion

        #region Commands

        RelayCommand _allCommand;

        public RelayCommand AllCommand
        {
            get
            {
                return _allCommand ?? (_allCommand = new RelayCommand(ShowAll));
            }
        }

        RelayCommand _criticalDueCommand;

        public RelayCommand CriticalDueCommand
        {
            get
            {
                return _criticalDueCommand ?? (_criticalDueCommand = new RelayCommand(ShowDue));
            }
        }

        RelayCommand _criticalOverdueCommand;

        public RelayCommand CriticalOverdueCommand
        {
            get
            {
                return _criticalOverdueCommand ?? (_criticalOverdueCommand = new RelayCommand(ShowOverdue));
            }
        }


        #endregion

        /// <summary>
        /// Paging is enabled and the full list is created before Refresh, because Refresh leads to
        /// GetItems, which appends to that list.
        /// </summary>
        public HotelDefectDashboardCollection(INavigationContext context, HotelDefectWorkBasketRequest req)
            : base(context, false)
        {
            #region Initialisation
            AutoPage = true;

            _request = req;

            _completeResult = new SpecialisedObservableCollection<HotelDefectWorkBasketResponseViewModel>();

            Refresh();
            #endregion
        }

        #region Overrides
        protected override async System.Threading.Tasks.Task<ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            PagedResponse<List<HotelDefectWorkBasketResponse>> response = null;

            if (_request != null)
            {
                // Page number follows the base collection, but page size is fixed at 1000 whatever
                // the base class asks for.
                _request.PageNumber = request.PageNumber;
                _request.PageSize = 1000;
            }

            try
            {
                // A cancelled load leaves response null and falls through to an empty result.
                response = await VMService.DataService.SSMarineAPI.GetHODOverviewWorkBasket(_request, token); 
            }
            catch (OperationCanceledException)
            {
            }
            if (response != null && response.Result != null)
            {
                // Each wrapped row gets the request's vessel id set on it.
                var data = response.Result.Select(x => new HotelDefectWorkBasketResponseViewModel(x, NavigationContext, false) { VesId = _request.VesselId }).ToList();
                // Appended as well as returned, so the filters can see rows from every page
                // fetched so far.
                if (_completeResult != null)
                    _completeResult.AddRange(data);
                return new ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Does nothing when nothing has been loaded, so the current view and count stay as they
        /// are.
        /// </summary>
        private void ShowAll()
        {
            if (_completeResult != null && _completeResult.Any())
            {
                Clear();
                this.AddRange(_completeResult);

                // Sends the full count with the description "Critical" on the "RefreshCountValue"
                // token, which reaches messenger listeners registered for LandingPageDetails with
                // that token.
                Messenger.Default.Send<LandingPageDetails>(new LandingPageDetails() { Description = "Critical", ValueData = _completeResult.Count }, "RefreshCountValue");
            }
        }

        private void ShowDue()
        {
            if (_completeResult != null && _completeResult.Any())
            {

                Clear();
                // Rows whose IsOverDue is false count as due; for example, 10 loaded rows with 3
                // overdue give 7 rows shown and a count of 7 sent.
                this.AddRange(_completeResult.Where(x => (x.IsOverDue == false)));
                Messenger.Default.Send<LandingPageDetails>(new LandingPageDetails() { Description = "Due", ValueData = (_completeResult.Where(x => x.IsOverDue == false).Count()) }, "RefreshCountValue");

            }
        }

        private void ShowOverdue()
        {
            if (_completeResult != null && _completeResult.Any())
            {
                Clear();
                // The complement of ShowDue: with 10 loaded rows and 3 overdue, 3 rows are shown
                // and 3 is sent.
                this.AddRange(_completeResult.Where(x => x.IsOverDue == true));
                Messenger.Default.Send<LandingPageDetails>(new LandingPageDetails() { Description = "Overdue", ValueData = (_completeResult.Where(x => x.IsOverDue == true).Count()) }, "RefreshCountValue");
            }
        }
        #endregion

        #region cleanup

        /// <summary>
        /// Drops the request, then cleans and drops the full list before the base cleanup; after
        /// this the filter commands find a null list and do nothing.
        /// </summary>
        public override void Cleanup()
        {
            #region null properties

            if (_request != null)
            {
                _request = null;
            }

            if (_completeResult != null)
            {
                _completeResult.Cleanup();
                _completeResult = null;
            }
           
            #endregion

            base.Cleanup();
        }
        #endregion
    }
}
