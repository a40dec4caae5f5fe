/*
 * Holds the detail rows of one invoice rate schedule for a list/detail view. Refresh takes the
 * main schedule view model and loads detail records for its IsrId and the chosen rate type from
 * the accounts service. Each record is wrapped in a row view model that uses the attribute
 * definitions passed at construction. The injected callback runs after each successful load and
 * whenever a different, non-null row becomes selected. SetSelectedItem lets a caller ask for a row
 * to be reselected after the next load, and Cleanup releases the collection and drops the
 * attribute list.
 */
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Contracts.DtoClasses;
using System.Linq;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// ViewModel for RateScheduleDetailDetailView
    /// </summary>
    public class RateScheduleDetailViewModel : DetailViewModel<InvoiceSchRateDetailsWrapperViewModel>
    {
        private SpecialisedObservableCollection<InvoiceSchRateDetailsWrapperViewModel> _rateScheduleDetailCollection;

        /// <summary>
        /// Gets or sets the source data collection for the view.
        /// </summary>
        public SpecialisedObservableCollection<InvoiceSchRateDetailsWrapperViewModel> RateScheduleDetailCollection
        {
            get { return _rateScheduleDetailCollection; }
            set { Set(() => RateScheduleDetailCollection, ref _rateScheduleDetailCollection, value); }
        }


        private InvoiceSchRateDetailsWrapperViewModel _selectedRateScheduleDetail;

        /// <summary>
        /// Gets or sets the Selected item in the RateScheduleDetailCollection collection.
        /// </summary>
        public InvoiceSchRateDetailsWrapperViewModel SelectedRateScheduleDetail
        {
            get { return _selectedRateScheduleDetail; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same row
                // again or clearing to null never invokes the callback.
                if (Set(() => SelectedRateScheduleDetail, ref _selectedRateScheduleDetail, value))
                {
                    if (value != null)
                    {
                        if (_selectedDetail != null)
                            _selectedDetail();
                    }
                }
            }
        }

        public List<TableAttribute> _attributeDefinitionsForInvSRDetails;
        private Action _selectedDetail;
        /// <summary>
        /// Read by Refresh, matched by ArAccId and RcAccId against the freshly loaded rows, then
        /// reset to null, so a request applies to one load only.
        /// </summary>
        public InvoiceSchRateDetailsWrapperViewModel SetSelectedItem = null;
        /// <summary>
        /// While this is null, Refresh falls back to ScheduleRateType.ARules.
        /// </summary>
        private ScheduleRateType? _selectedRateType;

        public ScheduleRateType? SelectedRateType
        {
            get => _selectedRateType;
            set => Set(() => SelectedRateType, ref _selectedRateType, value);
        }

        private bool _showSortFilterIconSummary;

        public bool ShowSortFilterIconSummary
        {
            get { return _showSortFilterIconSummary; }
            set { Set(() => ShowSortFilterIconSummary, ref _showSortFilterIconSummary, value); }
        }


        #region constructor(s)

        public RateScheduleDetailViewModel(INavigationContext context, List<TableAttribute> attributeDefinitionsForInvSRDetails , Action selectedDetail)
            : base(context)
        {
            // Assign Delegates
            _selectedDetail = selectedDetail;

            this._attributeDefinitionsForInvSRDetails = attributeDefinitionsForInvSRDetails;

            // Only in design mode is the collection filled at construction, from Randomizer sample
            // data; at runtime it stays null until the first Refresh.
            if (IsInDesignMode)
            {
                // This local shadows the field of the same name; the property assignment below is
                // what sets the field.
                List<InvoiceScheduleRateDetailsMain> _rateScheduleDetailCollection = new List<InvoiceScheduleRateDetailsMain>();

                //Get Randomizer files
                _rateScheduleDetailCollection = EvraTo.Framework.SalesInvoicing.Model.Randomizer.GetRateScheduleDetails();
                RateScheduleDetailCollection = new SpecialisedObservableCollection<InvoiceSchRateDetailsWrapperViewModel>(NavigationContext, _rateScheduleDetailCollection.Select(x => new InvoiceSchRateDetailsWrapperViewModel(x, NavigationContext, _attributeDefinitionsForInvSRDetails, false)).ToList());
            }
        }

        #endregion

        #region base overrides

        /// <summary>
        /// Any parameter that is not an InvoiceRateScheduleMainViewModel, including null, clears
        /// the collection instead of loading.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is InvoiceRateScheduleMainViewModel)
            {
                var objectParameter = (InvoiceRateScheduleMainViewModel)parameter;
                var rateType = ScheduleRateType.ARules;
                if (_selectedRateType.HasValue)
                {
                    rateType = _selectedRateType.Value;
                }
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<InvoiceScheduleRateDetailsMain> data = null;
                try
                {
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceScheduleRateDetails(new GetInvoiceScheduleRateDetailsRequest
                    {
                        InvoiceScheduleRateId = objectParameter.IsrId,
                        ScheduleRateType = rateType
                    }, token);
                }
                catch (OperationCanceledException) { }

                // Busy state is removed whether the load finished or was cancelled; after a
                // cancellation data stays null, so the current rows, selection and icon flag are
                // left as they were.
                RemoveIsBusy();
                if (data != null)
                {
                    // The first load creates the collection; later loads keep the same instance
                    // and clear and refill it, so views bound to it see the new rows.
                    if (RateScheduleDetailCollection == null)
                    {
                        RateScheduleDetailCollection = new SpecialisedObservableCollection<InvoiceSchRateDetailsWrapperViewModel>(NavigationContext, data.Select(x => new InvoiceSchRateDetailsWrapperViewModel(x, NavigationContext, _attributeDefinitionsForInvSRDetails, false)).ToList());
                    }
                    else
                    {
                        if (RateScheduleDetailCollection.Any())
                            RateScheduleDetailCollection.Clear();
                        RateScheduleDetailCollection.AddRange(data.Select(x => new InvoiceSchRateDetailsWrapperViewModel(x, NavigationContext, _attributeDefinitionsForInvSRDetails, false)).ToList());
                    }

                    if (SetSelectedItem != null)
                    {
                        // Both account ids must match: with SetSelectedItem holding ArAccId 5 and
                        // RcAccId 7, only a row with 5 and 7 is chosen, and if none matches the
                        // selection becomes null.
                        SelectedRateScheduleDetail = RateScheduleDetailCollection.Where(x => x.ArAccId == SetSelectedItem.ArAccId && x.RcAccId == SetSelectedItem.RcAccId).ToList().FirstOrDefault();
                        SetSelectedItem = null;
                    }

                    if (_selectedDetail != null)
                    {
                        // Runs after every successful load, even when the selection change above
                        // has already invoked it once.
                        _selectedDetail();
                    }

                    // An empty result hides the sort/filter icon; one or more rows show it.
                    if (RateScheduleDetailCollection != null && RateScheduleDetailCollection.Count > 0)
                    {
                        ShowSortFilterIconSummary = true;
                    }
                    else
                    {
                        ShowSortFilterIconSummary = false;
                    }

                }
            }
            else
            {
                RateScheduleDetailCollection = null;
            }


            // Reached in every branch, and after the await when a load was made.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            //Clean up SpecialisedObservableCollections
            if (_rateScheduleDetailCollection != null)
            {
                // The backing field is used here, so the collection is cleaned up and dropped
                // without raising a change notification for the property.
                _rateScheduleDetailCollection.Cleanup();
                _rateScheduleDetailCollection = null;
            }

            
            if (_attributeDefinitionsForInvSRDetails != null)
            {
                _attributeDefinitionsForInvSRDetails = null;
            }

            base.Cleanup();
        }


        #endregion


    }
}
