/*
 * Drives an expander link that shows a list of linked items. The constructor builds the collection
 * once. SetParameters stores a request and a date range, and Refresh hands them to the collection
 * and reloads it. When loading finishes, the title is updated and the expander is shown only if
 * items came back. Activating the link opens crew management for the stored vessel and day range.
 */
using System;

using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Insurance.ViewModel.Start.Data;
using EvraTo.Contracts.Custom.PortPlanning;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Links
{
    public class HazoccExpanderViewModel: InsuranceLinkExpanderViewModel
    {
        #region ## Public members ##
        public Action OnSelectionChanged;
        #endregion


        #region ## Private members ##
        private string _vesselId;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private LinkedHazoccListRequest _request;

        private LinkedHazoccCollectionViewModel _hazoccs;
        public LinkedHazoccCollectionViewModel Hazoccs
        {
            get { return _hazoccs; }
            set { Set(()=> Hazoccs, ref _hazoccs, value); }
        }
        #endregion


        #region ## Constructors ##
        public HazoccExpanderViewModel(INavigationContext context) : base(context, "HazOcc")
        {
            SetInfoIconText(null);
            InitialiseCrewLineups();
        }
        #endregion
        #region ## Event Handling ##
        protected override void NavigateModule()
        {
            NavigateCrew();
        }
        #endregion


        #region ## User interface ##
        private void InitialiseCrewLineups()
        {
            // Keeps an existing collection and its callback from being replaced. After Cleanup the
            // field is null again.
            if (_hazoccs != null)  return;

            // Wiring the callback here makes every reload of the collection end in
            // OnRefreshComplete.
            Hazoccs = new LinkedHazoccCollectionViewModel(NavigationContext)
            {
                OnRefreshComplete = OnRefreshComplete
            };
        }
        #endregion

        #region ## Navigation ##
        private void NavigateCrew()
        {
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToCrewManagement(NavigationContext, GetOnboardParameters());
        }

        private PortPlanningOnboardParameters GetOnboardParameters()
        {
            return new PortPlanningOnboardParameters()
            {
                VesselId = _vesselId,
                FromDate = GetFromDate(),
                ToDate = GetToDate()
            };
        }
        #endregion


        #region ## Helper methods ##
        private DateTime GetToDate()
        {
            // With no end date, the range ends at the midnight after the start day, which gives a
            // one-day window.
            return _toDate.HasValue ? _toDate.Value.Date : ConvertToEndOfDay(GetFromDate());
        }

        private DateTime ConvertToEndOfDay(DateTime date)
        {
            return date.Date.AddDays(1);
        }

        private DateTime GetFromDate()
        {
            // The time of day is dropped. With no start date stored, today's date is used.
            return _fromDate.HasValue ? _fromDate.Value.Date : DateTime.Now.Date;
        }
        #endregion

        #region ## Callbacks ##
        private void OnRefreshComplete()
        {
            // A null collection counts as zero items.
            var itemCount = Hazoccs?.ItemsCount ?? 0;
            // The title gets one less than the count, so three items pass 2.
            SetTitle(itemCount-1);
            // Hiding first means an empty result leaves the expander hidden even if an earlier
            // load had shown it.
            HideExpander();
            if(itemCount > 0)
            {
                ShowExpander();
            }
        }

        #endregion

        #region ## Public methods ##
        /// <summary>
        /// Only stores the values. Nothing reloads until Refresh is called.
        /// </summary>
        public void SetParameters(LinkedHazoccListRequest request, DateTime from, DateTime to)
        {
            _fromDate = from;
            _toDate = to;
            _request = request;
        }

        #endregion

        #region ## Refresh ##
        public void Refresh()
        {
            if(_hazoccs != null)
            {
                // Missing dates are passed as default(DateTime) here rather than replaced by
                // today, as GetFromDate does for navigation.
                Hazoccs.SetParameters(_request, _vesselName, _fromDate ?? default(DateTime), _toDate ?? default(DateTime));
                Hazoccs.Refresh();
            }
        } 
        #endregion

        public override void Cleanup()
        {
            if(_hazoccs != null)
            {
                _hazoccs.Cleanup();
                // Clearing the field makes later Refresh calls do nothing.
                _hazoccs = null;
            }
            base.Cleanup();
        }
    }
}
