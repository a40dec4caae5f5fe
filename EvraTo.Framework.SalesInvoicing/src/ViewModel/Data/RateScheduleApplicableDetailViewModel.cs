/*
 * Loads the companies a rate schedule applies to and arranges them as a two-level tree of parent
 * rows, each holding child rows, in ParentList. Refresh takes the main rate-schedule view model
 * and fetches rows for its IsrId from the accounts service under a new cancellation token. In
 * recharge-precoding mode it groups the rows by supplier; otherwise it groups them by customer
 * company, splitting rows with and without a CompanyCmpId into separate groups. A pending
 * selection in setSelectedApplicableItem is then looked up in the rebuilt tree, and the owner's
 * callback runs. Cleanup releases every collection and item the view model holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class RateScheduleApplicableDetailViewModel : DetailViewModel<InvoiceSchRateDetailsWrapperViewModel>
    {
        #region Fields
        private SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel> _rateApplicableDetialsCollection;

        private ApplicableForRateScheduleResponseViewModel _selectedRateScheduleDetailItem;
        /// <summary>
        /// Callback supplied by the owner. It runs after a non-null selection is set and again at
        /// the end of each successful Refresh. It may be null, so every call is guarded.
        /// </summary>
        private readonly Action _selectedApplicableFor;
        /// <summary>
        /// A caller sets this before Refresh to restore a selection. It is used by the next Refresh
        /// that receives a valid parameter and is then cleared, so it applies only once.
        /// </summary>
        public ApplicableForRateScheduleResponseViewModel setSelectedApplicableItem;
        private SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel> _parentList;
        /// <summary>
        /// Fixed at construction, this chooses between supplier grouping (true) and customer
        /// grouping (false) for every refresh.
        /// </summary>
        private bool _isRechargePrecoding;
        /// <summary>
        /// Only customer mode updates this count. In recharge mode it keeps whatever value the last
        /// customer-mode refresh left.
        /// </summary>
        private int _rateApplicableDetailsCount;
        #endregion

        #region Presentation Properties

        public SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel> RateApplicableDetialsCollection
        {
            get { return _rateApplicableDetialsCollection; }
            set { Set(() => RateApplicableDetialsCollection, ref _rateApplicableDetialsCollection, value); }
        }

        public ApplicableForRateScheduleResponseViewModel SelectedRateScheduleDetailItem
        {
            get { return _selectedRateScheduleDetailItem; }
            // The callback fires only when Set returns true and the new value is non-null, so
            // clearing the selection never notifies the owner.
            set { if (Set(() => SelectedRateScheduleDetailItem, ref _selectedRateScheduleDetailItem, value) && value != null) { if (_selectedApplicableFor != null) { _selectedApplicableFor(); } } }
        }

        public SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel> ParentList
        {
            get { return _parentList; }
            set { Set(() => ParentList, ref _parentList, value); }
        }

        public int RateApplicableDetailsCount
        {
            get { return _rateApplicableDetailsCount; }
            set { Set(() => RateApplicableDetailsCount, ref _rateApplicableDetailsCount, value); }
        }

        #endregion

        #region Constructors

        public RateScheduleApplicableDetailViewModel(INavigationContext context, Action selectedApplicableFor, bool isRechargePrecoding)
        : base(context)
        {
            _isRechargePrecoding = isRechargePrecoding;
            _selectedApplicableFor = selectedApplicableFor;

            // This collection only carries the busy indicator and is cleared on each refresh. The
            // tree itself is built in ParentList.
            this.RateApplicableDetialsCollection = new SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel>(context);
        }
        #endregion
        #region Event
        /// <summary>
        /// Because the method is async void, callers cannot await it. Any exception other than
        /// OperationCanceledException escapes the method. A parameter of any other type skips
        /// straight to base.Refresh.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            var data = parameter as InvoiceRateScheduleMainViewModel;
            if (data != null)
            {
                List<ApplicableForRateScheduleResponse> lstApplicableCompanies = new List<ApplicableForRateScheduleResponse>();
                List<string> listOfClient = Randomizer.GetClientDetails();
                // The token from an earlier refresh is released before a new one is created, so
                // this fetch runs under its own token.
                ReleaseCurrentCancelationToken();
                var CancelationToken = CreateCurrentCancelationToken();
                RateApplicableDetialsCollection.AddIsBusy();
                try
                {
                    // If the call is cancelled, lstApplicableCompanies stays as the empty list
                    // created above. The tree is then set to null by the else branch below.
                    lstApplicableCompanies = await VMService.DataService.AccountsServiceCoreAPI.GetApplicableForDetailsRateSchedule(data.IsrId, CancelationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The await lets Cleanup run in between, and Cleanup nulls this collection, so
                    // both uses after the await check for null.
                    if (this.RateApplicableDetialsCollection != null)
                        this.RateApplicableDetialsCollection.RemoveIsBusy();
                }
                if (this.RateApplicableDetialsCollection != null)
                {
                    this.RateApplicableDetialsCollection.CleanupItems();
                    this.RateApplicableDetialsCollection.Clear();
                }
                // A null or empty result sets ParentList to null instead of building an empty
                // tree.
                if (lstApplicableCompanies != null && lstApplicableCompanies.Any())
                {
                    if (_isRechargePrecoding)
                    {
                        // Distinct on the anonymous type compares both fields by value, giving one
                        // parent per (SourceCoyId, SupplierCompanyName) pair. If one SourceCoyId
                        // appears with two names, it produces two parents, and each gets all the
                        // children of that id.
                        var distinctvalues = lstApplicableCompanies.Select(x => new
                        {
                            x.SourceCoyId,
                            x.SupplierCompanyName,
                        }).Distinct().ToList()
                        .OrderBy(y => y.SupplierCompanyName);
                        ParentList = new SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel>();
                        foreach (var item in distinctvalues)
                        {
                            var parentItem = new ApplicableForRateScheduleResponseViewModel(true, true, data.CoyId, new ApplicableForRateScheduleResponse() { SourceCoyId = item.SourceCoyId, SupplierCompanyName = item.SupplierCompanyName }, this.NavigationContext)
                            {
                                IsTopLevel = true,
                                IsRowVisible = true,
                            };

                            parentItem.ChildList = new SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel>();
                            // Each child is a row whose SourceCoyId matches the parent, sorted by
                            // DisplayText. Parents are sorted by supplier name.
                            parentItem.ChildList.AddRange(
                                lstApplicableCompanies.Where(x => x.SourceCoyId == item.SourceCoyId)
                                                              .Select(x => new ApplicableForRateScheduleResponseViewModel(true, false, data.CoyId, x, this.NavigationContext)
                                                              {
                                                                  IsTopLevel = false,
                                                                  IsRowVisible = true,
                                                              }).OrderBy(y => y.DisplayText)
                                                              );

                            ParentList.Add(parentItem);
                        }
                    }
                    // This is a separate if rather than an else, but because _isRechargePrecoding
                    // is tested both times, exactly one branch runs.
                    if (!_isRechargePrecoding)
                    {
                        // CompanyCmpId is part of the key, so Distinct keeps one entry per
                        // customer and CompanyCmpId combination. clientNotNullList then collapses
                        // these to one entry per customer.
                        var distinctNotNullValues = lstApplicableCompanies.Select(x => new
                        {
                            x.CustomerCompanyId,
                            x.CustomerCompanyName,
                            x.CustomerCoyId,
                            x.CompanyCmpId,
                        })
                                                              .Distinct().ToList()
                                                              .Where(x => x.CompanyCmpId != null)
                                                              .OrderBy(y => y.CustomerCompanyName);
                        var clientNotNullList = distinctNotNullValues.Select(x => new
                        {
                            x.CustomerCompanyId,
                            x.CustomerCompanyName,
                            x.CustomerCoyId
                        }).Distinct().ToList();



                        // These are rows with no CompanyCmpId. A customer that has rows both with
                        // and without a CompanyCmpId ends up as two parents, one from each loop
                        // below.
                        var distinctNullValues = lstApplicableCompanies.Select(x => new
                        {
                            x.CustomerCompanyId,
                            x.CustomerCompanyName,
                            x.CompanyCmpId,
                            x.CustomerCoyId
                        })
                                                                .Distinct().ToList()
                                                                .Where(x => x.CompanyCmpId == null).ToList();
                        var clientNullList = distinctNullValues.Select(x => new
                        {
                            x.CustomerCompanyId,
                            x.CustomerCompanyName,
                            x.CustomerCoyId
                        }).Distinct().ToList()
                                                               .OrderBy(y => y.CustomerCompanyName);

                        // The count is rebuilt from zero on every customer-mode refresh.
                        RateApplicableDetailsCount = 0;
                        ParentList = new SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel>();
                        foreach (var item in clientNotNullList)
                        {
                            var parentItem = new ApplicableForRateScheduleResponseViewModel(false, true, data.CoyId, new ApplicableForRateScheduleResponse() { CustomerCompanyId = item.CustomerCompanyId, CustomerCompanyName = item.CustomerCompanyName, CustomerCoyId = item.CustomerCoyId }, this.NavigationContext)
                            {
                                IsTopLevel = true,
                                IsRowVisible = true,
                            };

                            parentItem.ChildList = new SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel>();
                            // Children are only the rows for this customer that have a
                            // CompanyCmpId. They are shown and sorted by DisplayText.
                            parentItem.ChildList.AddRange(
                                lstApplicableCompanies.Where(x => x.CustomerCompanyId == item.CustomerCompanyId && x.CompanyCmpId != null)
                                                              .Select(x => new ApplicableForRateScheduleResponseViewModel(false, false, data.CoyId, x, this.NavigationContext)
                                                              {
                                                                  IsRowVisible = true,
                                                              }).OrderBy(y => y.DisplayText)
                                                              );
                            parentItem.SetToolTipInvoiceIssue();
                            ParentList.Add(parentItem);
                            // Each parent counts itself plus its visible children. For example, a
                            // customer with 3 children adds 4, so two such customers give 8.
                            RateApplicableDetailsCount = RateApplicableDetailsCount + 1 + parentItem.ChildList.Count;
                        }
                        foreach (var item in clientNullList)
                        {
                            var parentItem = new ApplicableForRateScheduleResponseViewModel(false, true, data.CoyId, new ApplicableForRateScheduleResponse() { CustomerCompanyId = item.CustomerCompanyId, CustomerCompanyName = item.CustomerCompanyName, CustomerCoyId = item.CustomerCoyId }, this.NavigationContext)
                            {
                                IsTopLevel = true,
                                IsRowVisible = true,
                            };

                            parentItem.ChildList = new SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel>();
                            // Children in the no-CompanyCmpId group are created with IsRowVisible
                            // false and left unsorted.
                            parentItem.ChildList.AddRange(
                                lstApplicableCompanies.Where(x => x.CustomerCompanyId == item.CustomerCompanyId && x.CompanyCmpId == null)
                                                              .Select(x => new ApplicableForRateScheduleResponseViewModel(false, false, data.CoyId, x, this.NavigationContext)
                                                              {
                                                                  IsRowVisible = false,
                                                              })
                                                              );
                            parentItem.SetToolTipInvoiceIssue();
                            ParentList.Add(parentItem);
                            // Only the parent is counted, because its children are hidden.
                            RateApplicableDetailsCount = RateApplicableDetailsCount + 1;
                        }
                    }
                }
                else
                {
                    ParentList = null;
                }
                if (setSelectedApplicableItem != null)
                {
                    // The search runs over parents first and then all children, matching on IsrId,
                    // CompanyCmpId and CustomerCompanyId. FirstOrDefault therefore prefers a
                    // matching parent over a matching child. If nothing matches, the selection
                    // becomes null and the setter does not run the callback.
                    this.SelectedRateScheduleDetailItem = this.ParentList == null ? null : this.ParentList.Concat(this.ParentList.Where(p => p.ChildList != null).SelectMany(p => p.ChildList)).Where(x => x.IsrId == setSelectedApplicableItem.IsrId && x.CompanyCmpId == setSelectedApplicableItem.CompanyCmpId && x.CustomerCompanyId == setSelectedApplicableItem.CustomerCompanyId).FirstOrDefault();
                    setSelectedApplicableItem = null;
                }
                // The callback runs here even if the setter above already ran it, so one refresh
                // can notify the owner twice.
                if (_selectedApplicableFor != null) { _selectedApplicableFor(); }
            }
            // This runs for every parameter, including ones that are not an
            // InvoiceRateScheduleMainViewModel.
            base.Refresh(parameter);
        }
        #endregion

        #region Cleanup


        /// <summary>
        /// Each held object is cleaned up and then nulled, so a second call does nothing and an
        /// in-flight Refresh sees the null collection.
        /// </summary>
        public override void Cleanup()
        {
            if (this._rateApplicableDetialsCollection != null)
            {
                this._rateApplicableDetialsCollection.Cleanup();
                this._rateApplicableDetialsCollection = null;
            }

            if (this._selectedRateScheduleDetailItem != null)
            {
                this._selectedRateScheduleDetailItem.Cleanup();
                this._selectedRateScheduleDetailItem = null;
            }
            if (setSelectedApplicableItem != null)
            {
                this.setSelectedApplicableItem.Cleanup();
                setSelectedApplicableItem = null;
            }
            if (this._parentList != null)
            {
                this._parentList.Cleanup();
                this._parentList = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
