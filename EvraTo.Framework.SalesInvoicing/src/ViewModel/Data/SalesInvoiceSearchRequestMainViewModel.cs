/*
 * Holds the search criteria for a sales invoice list: an invoice status, a search-by-date type, a
 * from/to date range and a set of optional extra columns. The date setters check that the from
 * date is not after the to date and that the range is under a year; a confirmation dialog can move
 * the other date to keep the range in bounds. The constructor stores a change callback, builds the
 * column choices and then applies the defaults. The callback is invoked after accepted date
 * changes and when at least one extra column is selected. SetFetchAdditionalColumnData copies the
 * column choices into the inherited Fetch flags.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Search request view model whose date and column changes are reported to its owner through
    /// the callback passed to the constructor.
    /// </summary>
    public class SalesInvoiceSearchRequestMainViewModel : SalesInvoiceRequestViewModel
    {
        /// <summary>
        /// Owner-supplied notification invoked after date edits and column selections; it may be
        /// null, so every call site guards it.
        /// </summary>
        private Action _onSearchTypeChanged;
        /// <summary>
        /// The <see cref="InvoiceStatuses" />.
        /// </summary>
        private List<string> _invoiceStatuses;

        /// <summary>
        /// The <see cref="SelectedInvoiceStatusDescription" /> associated with the view.
        /// </summary>
        private string _selectedInvoiceStatusDescription;

        /// <summary>
        /// The <see cref="SelectedSearchByDateType" /> associated with the view.
        /// </summary>
        private string _selectedSearchByDateType;

        /// <summary>
        /// The <see cref="IsSearchByInvoiceDate" /> associated with the view.
        /// </summary>
        private bool _isSearchByInvoiceDate;

        /// <summary>
        /// The <see cref="FromDate" /> associated with the view.
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// The <see cref="ToDate" /> associated with the view.
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// The <see cref="AdditionalColumnsWrapper" /> associated with the view.
        /// </summary>
        private SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper> _additionalColumnsWrapper;

        /// <summary>
        /// Chooses which default date window SetDefaultParamters applies.
        /// </summary>
        private bool _isFromVessel;

        private RelayCommand _additionalColumnCheckUnchecked;

        /// <summary>
        /// The <see cref="_clearCommand" /> associated with the view.
        /// </summary>
        private RelayCommand _clearCommand;
        #region Properties
        public List<string> InvoiceStatuses
        {
            get { return _invoiceStatuses; }
        }

        public string SelectedInvoiceStatusDescription
        {
            get { return _selectedInvoiceStatusDescription; }
            set
            {
                // Set returns true only when the value actually changed, so the enable flag and
                // validation are not refreshed for repeated identical values.
                if (Set(() => SelectedInvoiceStatusDescription, ref _selectedInvoiceStatusDescription, value))
                {
                    RaisePropertyChanged(() => DateParameterEnableFlag);
                    Validate();
                }
            }
        }

        public string SelectedSearchByDateType
        {
            get { return _selectedSearchByDateType; }
            set
            {
                if (Set(() => SelectedSearchByDateType, ref _selectedSearchByDateType, value))
                {
                    // Any value other than this exact text switches the search to the other date
                    // type.
                    if (_selectedSearchByDateType.Equals("Invoice Date"))
                    {
                        IsSearchByInvoiceDate = true;
                    }
                    else
                    {
                        IsSearchByInvoiceDate = false;
                    }
                }
            }
        }

        public bool DateParameterEnableFlag
        {
            get
            {
                // Dates stay enabled unless the chosen status is the Pending description; an empty
                // status also leaves them enabled.
                return string.IsNullOrWhiteSpace(SelectedInvoiceStatusDescription) || (!SelectedInvoiceStatusDescription.Equals(EnumsHelper.GetDescription<SalesInvoiceStatus>(SalesInvoiceStatus.Pending)));
            }
        }

        public bool IsSearchByInvoiceDate
        {
            get { return _isSearchByInvoiceDate; }
            set { Set(() => IsSearchByInvoiceDate, ref _isSearchByInvoiceDate, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // When the new from date is after the current to date, the user is alerted and the
                // from date is set to the to date instead of the typed value.
                if (ValidateFromDateLessThanToDate(value, _toDate, true))
                {
                    if (!(ValidateDateRangeRestriction(value, _toDate)))
                    {
                        VMService.DialogService.Confirm("Invoices can be searched within range of one year. Changing 'From date' will affect 'To date'. Are you sure you want to continue?",
                             result =>
                             {
                                 if (result.HasValue && result.Value)
                                 {
                                     // Keeps the range under a year by ending it one day short of
                                     // a year after the new from date; a from date on the 15th
                                     // gives a to date on the 14th of the same month a year later.
                                     _toDate = value.Value.AddYears(1).AddDays(-1);
                                     RaisePropertyChanged(() => ToDate);
                                 }
                                 else
                                 {
                                     // When declined, the old from date is written back, so Set
                                     // sees no change, but the callback below still runs.
                                     value = _fromDate;
                                 }

                                 Set(() => FromDate, ref _fromDate, value);
                                 _onSearchTypeChanged?.Invoke();
                             });
                    }
                    else
                    {
                        Set(() => FromDate, ref _fromDate, value);
                        _onSearchTypeChanged?.Invoke();
                    }
                }
                else
                {
                    // The field is written directly so that the setter's checks and dialogs are
                    // not re-entered; the raised notification makes the view show the corrected
                    // value.
                    _fromDate = _toDate;
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                // Mirrors FromDate: an earlier to date is rejected and replaced by the current
                // from date.
                if (ValidateFromDateLessThanToDate(_fromDate, value, false))
                {
                    if (!(ValidateDateRangeRestriction(_fromDate, value)))
                    {
                        VMService.DialogService.Confirm("Invoices can be searched within range of one year. Changing 'To date' will affect 'From date'. Are you sure you want to continue?",
                             result =>
                             {
                                 if (result.HasValue && result.Value)
                                 {
                                     //Below code is one year limit is applied
                                     _fromDate = value.Value.AddYears(-1).AddDays(1);
                                     // Writing the field directly avoids running FromDate's own
                                     // validation and dialog again.
                                     RaisePropertyChanged(() => FromDate);
                                 }
                                 else
                                 {
                                     value = _toDate;
                                 }

                                 Set(() => ToDate, ref _toDate, value);
                                 _onSearchTypeChanged?.Invoke();
                             });
                    }
                    else
                    {
                        Set(() => ToDate, ref _toDate, value);
                        _onSearchTypeChanged?.Invoke();
                    }
                }
                else
                {
                    // The rejected to date is replaced by the current from date, giving a one-day
                    // range.
                    _toDate = _fromDate;
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Created lazily and reused, so the view binds to one command instance; each check
                // or uncheck recounts the selected columns.
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        /// <summary>
        /// Gets the <see cref= "ClearCommand" />.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Only resets the extra-column choices; status and dates are left as they are.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters));
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceSearchRequestMainViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext" > The navigation context.</param>
        public SalesInvoiceSearchRequestMainViewModel(INavigationContext navigationContext, Action onSearchTypeChanged, bool IsFromVessel) : base(navigationContext, false)
        {
            // The callback and the vessel flag are stored before Initialise, because
            // SetDefaultParamters reads the flag and SetSelectedColumnsNumber may invoke the
            // callback.
            _onSearchTypeChanged = onSearchTypeChanged;
            _isFromVessel = IsFromVessel;
            Initialise();
        }

        /// <summary>
        /// Fills the status list with the description of each SalesInvoiceStatus value; these are
        /// the same strings that DateParameterEnableFlag and SetDefaultParamters compare against.
        /// </summary>
        protected override void OnCreation()
        {
            //invoice statuses
            _invoiceStatuses = new List<string>(EnumsHelper.GetValues<SalesInvoiceStatus>().Select(s => EnumsHelper.GetDescription(s)).ToList());
        }
        /// <summary>
        /// SetFetchAdditionalColumnData
        /// </summary>
        public void SetFetchAdditionalColumnData()
        {
            // A null or empty column list turns off all four extra-column fetches; enum values
            // other than the four listed here are ignored.
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any())
            {
                foreach (var item in AdditionalColumnsWrapper)
                {
                    if (item.AdditionalColumn == Enumerations.SalesInvoiceListAdditionalColumnsEnum.ManagementType)
                        FetchManagementType = item.IsSelected;
                    else if (item.AdditionalColumn == Enumerations.SalesInvoiceListAdditionalColumnsEnum.Owner)
                        FetchOwner = item.IsSelected;
                    else if (item.AdditionalColumn == Enumerations.SalesInvoiceListAdditionalColumnsEnum.ResponsibleOffice)
                        FetchResponsibleOffice = item.IsSelected;
                    else if (item.AdditionalColumn == Enumerations.SalesInvoiceListAdditionalColumnsEnum.Vessel)
                        FetchVessel = item.IsSelected;
                }
            }
            else
            {
                FetchManagementType = false;
                FetchOwner = false;
                FetchResponsibleOffice = false;
                FetchVessel = false;
            }
        }

        /// <summary>
        /// Order matters: the column list must exist before SetDefaultParamters iterates it, and
        /// ClearIsDirty runs last so the defaults are not counted as user edits.
        /// </summary>
        private void Initialise()
        {
            FetchNotes = true;
            BindAddColumnsDropdown();
            SetDefaultParamters();
            ClearIsDirty();
        }

        public void BindAddColumnsDropdown()
        {
            // Creates one unselected entry per column enum value, so the initial count is zero and
            // the callback is not fired.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper>(EnumsHelper.GetValues<Enumerations.SalesInvoiceListAdditionalColumnsEnum>().Select(x =>
                                   new SalesInvoiceListAdditionalColumnsWrapper
                                   {
                                       IsSelected = false,
                                       AdditionalColumn = x
                                   }).ToList());
            //Set count
            SetSelectedColumnsNumber();

        }

        /// <summary>
        /// Set the number of selected additional columns
        /// </summary>
        public void SetSelectedColumnsNumber()
        {
            if (AdditionalColumnsWrapper != null)
            {
                // The count is stored on the collection itself so the view can show it.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                // Only a non-zero count notifies the owner; when the last column is unchecked, the
                // owner is not told.
                if (AdditionalColumnsWrapper.SelectedItemCount != 0)
                {
                    _onSearchTypeChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// ClearSearchFilters
        /// </summary>
        public void ClearSearchFilters()
        {
            // ToList gives a snapshot to run ForEach over; the wrapper objects are changed in
            // place.
            AdditionalColumnsWrapper
                .ToList()
                .ForEach(x => x.IsSelected = false);

            //Set count
            SetSelectedColumnsNumber();
            ClearIsDirty();
        }


        /// <summary>
        /// Sets the default paramters.
        /// </summary>
        public void SetDefaultParamters()
        {
            // Going through the property setters recomputes DateParameterEnableFlag and
            // IsSearchByInvoiceDate, but only when these values differ from the current ones.
            SelectedInvoiceStatusDescription = EnumsHelper.GetDescription(SalesInvoiceStatus.Approved);
            SelectedSearchByDateType = "Invoice Date";
            if (_isFromVessel)
            {
                // Vessel window ends on the last day of the current month and starts on the first
                // day of the month five months earlier, six calendar months in all; in August it
                // runs from the 1st of March to the 31st of August.
                _toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
                DateTime lastFiveMonths = _toDate.Value.Date.AddMonths(-5);
                _fromDate = new DateTime(lastFiveMonths.Year, lastFiveMonths.Month, 1);
            }
            else
            {
                // Non-vessel window runs from the first day of the previous month to the last day
                // of the next month; in August it runs from the 1st of July to the 30th of
                // September.
                DateTime now = DateTime.Now.Date.AddMonths(-1);
                _fromDate = new DateTime(now.Year, now.Month, 1);
                // Set explicitly because the SelectedSearchByDateType setter does nothing when the
                // type is already "Invoice Date".
                IsSearchByInvoiceDate = true;
                DateTime afterMonths = DateTime.Now.Date.AddMonths(1);
                _toDate = new DateTime(afterMonths.Year, DateTime.Now.Date.AddMonths(1).Month, DateTime.DaysInMonth(afterMonths.Year, afterMonths.Month));
            }

            AdditionalColumnsWrapper
               .ToList()
               .ForEach(x => x.IsSelected = false);

            //Set count
            SetSelectedColumnsNumber();

            // The date fields were written directly to avoid the setters' dialogs, so the view has
            // to be notified here.
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }

        /// <summary>
        /// Validate that the date period is within one year.
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        private bool ValidateDateRangeRestriction(DateTime? fromDate, DateTime? toDate)
        {
            if (fromDate.HasValue && toDate.HasValue)
            {
                var resultDate = toDate.Value - fromDate.Value;
                // Adds the difference to the earliest DateTime (year 1) and checks that the result
                // is still in year 1, which means the span is under 365 days: a 364-day span
                // passes and a 365-day span reaches year 2 and fails.
                return (default(DateTime) + resultDate).Year <= 1;
            }

            // A missing date on either side imposes no range limit.
            return true;
        }

        /// <summary>
        /// Validate from and to date range value and return the result.
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="isFromDateValidation"></param>
        /// <returns></returns>
        private bool ValidateFromDateLessThanToDate(DateTime? fromDate, DateTime? toDate, bool isFromDateValidation)
        {
            // A null date on either side counts as valid, which lets a date be cleared.
            if (fromDate.HasValue && toDate.HasValue)
            {
                if (fromDate.Value > toDate.Value)
                {
                    // The alert wording depends on which date the user was editing.
                    VMService.DialogService.AlertOnUI(MessageType.Information, isFromDateValidation ? "From date should be less than to date." : "To date should be greater than from date.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// invoice type selection 
        /// </summary>
        private void OnInvoiceTypeSelection()
        {
            // With no callback, the date type is left as it is.
            if (_onSearchTypeChanged != null)
            {
                IsSearchByInvoiceDate = true;
                _onSearchTypeChanged();
            }
        }
        /// <summary>
        /// due date type selection 
        /// </summary>
        private void OnDueDateTypeSelection()
        {
            if (_onSearchTypeChanged != null)
            {
                IsSearchByInvoiceDate = false;
                _onSearchTypeChanged();
            }
        }

        /// <summary>
        /// The cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Releases the column collection and status list, then drops the commands and callback
            // so the view model no longer holds its owner, before the base cleanup runs.
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_invoiceStatuses != null)
            {
                _invoiceStatuses.Clear();
                _invoiceStatuses = null;
            }

            _additionalColumnCheckUnchecked = null;
            _clearCommand = null;
            _onSearchTypeChanged = null;
            base.Cleanup();
        }

    }
}
