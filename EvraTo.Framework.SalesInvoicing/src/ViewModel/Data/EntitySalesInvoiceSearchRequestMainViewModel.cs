/*
 * Holds the filters for a sales invoice search: an invoice status, whether to search by invoice
 * date or another date, a From/To date range, and which extra result columns to fetch. The date
 * setters check the order of the two dates and a one-year span. An over-long range is only
 * committed after the user answers a confirm dialog, which may move the opposite date. The ticked
 * columns are counted, and SetFetchAdditionalColumnData turns them into Fetch flags. The caller's
 * _onSearchTypeChanged callback is run after committed date changes and column ticks. A small
 * wrapper view model for group account mappings is also defined here.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class EntitySalesInvoiceSearchRequestMainViewModel : SalesInvoiceRequestViewModel
    {
        #region Properties and Commands

        /// <summary>
        /// Supplied by the constructor and run whenever a date is committed, or when the column
        /// count is recounted and at least one column is ticked. Cleanup sets it to null.
        /// </summary>
        private Action _onSearchTypeChanged;
        private List<string> _invoiceStatuses;
        private string _selectedInvoiceStatusDescription;
        private string _selectedSearchByDateType;
        private bool _isSearchByInvoiceDate;
        private bool _fetchServicePeriodFromDate;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private bool _isFromVessel;

        public List<string> InvoiceStatuses => _invoiceStatuses;
        public string SelectedInvoiceStatusDescription
        {
            get => _selectedInvoiceStatusDescription;
            set
            {
                // Set returns true only when the value actually changed. Only then is
                // DateParameterEnableFlag re-raised and validation run, because the flag depends
                // on the status.
                if (Set(() => SelectedInvoiceStatusDescription, ref _selectedInvoiceStatusDescription, value))
                {
                    RaisePropertyChanged(() => DateParameterEnableFlag);
                    Validate();
                }
            }
        }
        public string SelectedSearchByDateType
        {
            get => _selectedSearchByDateType;
            set
            {
                if (Set(() => SelectedSearchByDateType, ref _selectedSearchByDateType, value))
                {
                    // Only the exact text "Invoice Date" selects an invoice-date search; any other
                    // value turns IsSearchByInvoiceDate off.
                    if (_selectedSearchByDateType.Equals("Invoice Date"))
                        IsSearchByInvoiceDate = true;
                    else
                        IsSearchByInvoiceDate = false;
                }
            }
        }

        public bool DateParameterEnableFlag
        {
            get
            {
                // The date inputs stay enabled unless the chosen status is exactly the description
                // of SalesInvoiceStatus.NoInvoice; no status at all also counts as enabled.
                return string.IsNullOrWhiteSpace(SelectedInvoiceStatusDescription) || !SelectedInvoiceStatusDescription.Equals(EnumsHelper.GetDescription(SalesInvoiceStatus.NoInvoice));
            }
        }

        public bool IsSearchByInvoiceDate
        {
            get => _isSearchByInvoiceDate; set => Set(() => IsSearchByInvoiceDate, ref _isSearchByInvoiceDate, value);
        }

        public bool FetchServicePeriodFromDate
        {
            get => _fetchServicePeriodFromDate; set => Set(() => FetchServicePeriodFromDate, ref _fetchServicePeriodFromDate, value);
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                // The order check runs first; if the From date is later than the To date, a
                // warning is shown and the else branch snaps From back to the current To.
                if (ValidateFromDateLessThanToDate(value, _toDate, true))
                {
                    // A span longer than the year check allows is not stored yet. Both the commit
                    // and the callback move into the dialog's continuation, so they happen only
                    // after the user answers.
                    if (!ValidateDateRangeRestriction(value, _toDate))
                    {
                        VMService.DialogService.Confirm("Invoices can be searched within range of one year. Changing 'From date' will affect 'To date'. Are you sure you want to continue?",
                          result =>
                          {
                              if (result.HasValue && result.Value)
                              {
                                  // On confirmation, To becomes one year after the new From less
                                  // one day. It is written to the backing field so the ToDate
                                  // setter's own checks and dialog do not run again.
                                  _toDate = value.Value.AddYears(1).AddDays(-1);
                                  RaisePropertyChanged(() => ToDate);
                              }
                              else
                                  value = _fromDate;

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
                    // The rejected From is replaced by the current To, giving an empty-width
                    // range, and the change is raised so the bound control shows the corrected
                    // value.
                    _fromDate = _toDate;
                    RaisePropertyChanged(() => FromDate);
                }


            }
        }
        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                // Mirrors FromDate with the roles swapped: the order is checked first, then the
                // span, and an over-long span waits for the confirm dialog.
                if (ValidateFromDateLessThanToDate(_fromDate, value, false))
                {
                    if (!ValidateDateRangeRestriction(_fromDate, value))
                    {
                        VMService.DialogService.Confirm("Invoices can be searched within range of one year. Changing 'To date' will affect 'From date'. Are you sure you want to continue?",
                            result =>
                            {
                                if (result.HasValue && result.Value)
                                {
                                    // On confirmation, From becomes one year before the new To
                                    // plus one day, written straight to the field to avoid
                                    // re-entering the FromDate setter.
                                    _fromDate = value.Value.AddYears(-1).AddDays(1);
                                    RaisePropertyChanged(() => FromDate);
                                }
                                else
                                    value = _toDate;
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
                    // A To date earlier than From is replaced by From, and the change is raised so
                    // the control refreshes.
                    _toDate = _fromDate;
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Lazily created once; every tick or untick of a column recounts the selection
                // through SetSelectedColumnsNumber.
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Lazily created once; clears only the column ticks, not the status or dates.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters));
            }
        }
        #endregion


        #region Constructor

        public EntitySalesInvoiceSearchRequestMainViewModel(INavigationContext navigationContext, Action onSearchTypeChanged, bool IsFromVessel)
            : base(navigationContext, false)
        {
            this._onSearchTypeChanged = onSearchTypeChanged;
            _isFromVessel = IsFromVessel;
            // The callback is stored before Initialise runs. Initialise recounts columns, but the
            // count is zero then, so the callback is not fired during construction.
            Initialise();
        }
        #endregion

        #region Methods
        protected override void OnCreation()
        {
            // The status list holds the description text of every SalesInvoiceStatus value, and
            // SelectedInvoiceStatusDescription is compared against these strings rather than enum
            // values.
            _invoiceStatuses = EnumsHelper.GetValues<SalesInvoiceStatus>().Select(s => EnumsHelper.GetDescription(s)).ToList();
        }

        /// <summary>
        /// Copies the ticked state of each known column into its Fetch flag, and leaves flags for
        /// unmatched enum values untouched. A null or empty collection turns all six flags off.
        /// </summary>
        public void SetFetchAdditionalColumnData()
        {
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any())
            {
                foreach (var item in AdditionalColumnsWrapper)
                {
                    if (item.AdditionalColumn == Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum.ManagementType)
                    {
                        FetchManagementType = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum.Owner)
                    {
                        FetchOwner = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum.ResponsibleOffice)
                    {
                        FetchResponsibleOffice = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum.Vessel)
                    {
                        FetchVessel = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum.EffectiveGroupClient)
                    {
                        FetchEffectiveClient = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum.ServicePeriodStartandEndDate)
                    {
                        FetchServicePeriodFromDate = item.IsSelected;
                    }
                }
            }
            else
            {
                FetchManagementType = false;
                FetchOwner = false;
                FetchResponsibleOffice = false;
                FetchVessel = false;
                FetchEffectiveClient = false;
                FetchServicePeriodFromDate = false;
            }

        }

        private void Initialise()
        {
            // The column collection must be built before SetDefaultParamters, which iterates it.
            // ClearIsDirty comes last so the defaults are not counted as user edits.
            FetchNotes = true;
            BindAddColumnsDropdown();
            SetDefaultParamters();
            ClearIsDirty();
        }

        public void BindAddColumnsDropdown()
        {
            // One wrapper is made per column enum value, all unticked, and it replaces any
            // previous collection.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntitySalesInvoiceListAdditionalColumnsWrapper>(
                EnumsHelper.GetValues<Enumerations.EntitySalesInvoiceListAdditionalColumnsEnum>()
                .Select(x => new EntitySalesInvoiceListAdditionalColumnsWrapper()
                {
                    IsSelected = false, //default value set false
                    AdditionalColumn = x
                }).ToList());
            SetSelectedColumnsNumber();
        }

        public void SetSelectedColumnsNumber()
        {
            if (AdditionalColumnsWrapper != null)
            {
                // The callback fires only when at least one column is ticked, so unticking the
                // last column recounts without notifying.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();
                if (AdditionalColumnsWrapper.SelectedItemCount != 0)
                {
                    _onSearchTypeChanged?.Invoke();
                }
            }

        }

        public void ClearSearchFilters()
        {
            // Unticks every column, recounts (which does not notify, since the count becomes zero)
            // and marks the state clean; it throws if Cleanup has already nulled the collection.
            AdditionalColumnsWrapper.ToList().ForEach(x => x.IsSelected = false);
            SetSelectedColumnsNumber();
            ClearIsDirty();
        }

        public void SetDefaultParamters()
        {
            // Dates are written to their backing fields, so the order check, span check, dialog
            // and callback are bypassed; the property changes are raised at the end instead.
            SelectedInvoiceStatusDescription = EnumsHelper.GetDescription(SalesInvoiceStatus.Posted);
            SelectedSearchByDateType = "Invoice Date";
            if (_isFromVessel == true)
            {
                // Vessel searches cover six whole months: To is the last day of the current month
                // and From is the first day of the month five months earlier, e.g. in June From is
                // the 1st of January and To the 30th of June.
                _toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
                DateTime previousMonth = _toDate.Value.Date.AddMonths(-5);
                _fromDate = new DateTime(previousMonth.Year, previousMonth.Month, 1);
            }
            else
            {
                // Other searches cover three whole months around today: From is the first day of
                // the previous month and To is the last day of the next month, e.g. in May From is
                // the 1st of April and To the 30th of June.
                DateTime previousMonth = DateTime.Now.Date.AddMonths(-1);
                _fromDate = new DateTime(previousMonth.Year, previousMonth.Month, 1);
                IsSearchByInvoiceDate = true;
                DateTime nextMonth = DateTime.Now.Date.AddMonths(1);
                _toDate = new DateTime(nextMonth.Year, DateTime.Now.Date.AddMonths(1).Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month));
            }
            AdditionalColumnsWrapper.ToList().ForEach(x => x.IsSelected = false);
            SetSelectedColumnsNumber();
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }

        private bool ValidateDateRangeRestriction(DateTime? fromDate, DateTime? toDate)
        {
            if (fromDate.HasValue && toDate.HasValue)
            {
                var dateDifference = toDate.Value - fromDate.Value;
                // The span is added to the minimum DateTime, which falls in year 1, a 365-day
                // year. The check therefore passes for differences of up to 364 days, and a
                // 365-day gap lands in year 2 and fails. Callers run the order check first; a
                // negative span would fall below the minimum DateTime.
                return ((default(DateTime) + dateDifference).Year <= 1);
            }
            // If either date is empty, the span check is skipped.
            return true;
        }

        private bool ValidateFromDateLessThanToDate(DateTime? fromDate, DateTime? toDate, bool isFromDateValidation)
        {
            if (fromDate.HasValue && toDate.HasValue)
            {
                // Equal dates pass; only a strictly later From date is rejected. The warning text
                // depends on which setter is asking.
                if (fromDate.Value > toDate.Value)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, isFromDateValidation ? "From date should be less than to date." : "To date should be greater than from date.");
                    return false;
                }
            }
            return true;
        }

        #endregion


        #region Event Handler

        private void OnInvoiceTypeSelection()
        {
            // Acts only when a callback is registered: it switches to an invoice-date search and
            // notifies.
            if (_onSearchTypeChanged != null)
            {
                IsSearchByInvoiceDate = true;
                _onSearchTypeChanged?.Invoke();
            }
        }

        private void OnDueDateTypeSelection()
        {
            // Acts only when a callback is registered: it switches off the invoice-date search and
            // notifies.
            if (_onSearchTypeChanged != null)
            {
                IsSearchByInvoiceDate = false;
                _onSearchTypeChanged?.Invoke();
            }

        }
        public override void Cleanup()
        {
            // Releases the column collection, the status list, the cached commands and the
            // callback before the base cleanup. After this, methods that iterate the columns must
            // not be called.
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
        #endregion
    }
    /// <summary>
    /// Exposes the fields of a GroupAccountMappingResponse entity. Each setter does nothing without
    /// an entity. It writes and marks the model dirty only when the value differs, but raises the
    /// change notification whenever an entity exists. Getters return null or false when there is no
    /// entity.
    /// </summary>
    public class GroupAccountMappingResponseViewModel : BaseEntityWrapper<GroupAccountMappingResponse>
    {
        #region Propeties 
        public string DestinationGcmId
        {
            get { return Entity != null ? Entity.DestinationGcmId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DestinationGcmId, value))
                    {
                        Entity.DestinationGcmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationGcmId);
                }
            }
        }
        public string GchId
        {
            get { return Entity != null ? Entity.GchId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GchId, value))
                    {
                        Entity.GchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GchId);
                }
            }
        }
        public string GroupDesc
        {
            get { return Entity != null ? Entity.GroupDesc : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupDesc, value))
                    {
                        Entity.GroupDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupDesc);
                }
            }
        }
        public string AccId
        {
            get { return Entity != null ? Entity.AccId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        public bool IsMatchingAccFound
        {
            get { return Entity != null && Entity.IsMatchingAccFound; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMatchingAccFound, value))
                    {
                        Entity.IsMatchingAccFound = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMatchingAccFound);
                }
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Wraps an existing entity with dirty marking on by default.
        /// </summary>
        public GroupAccountMappingResponseViewModel(GroupAccountMappingResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public GroupAccountMappingResponseViewModel(GroupAccountMappingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public GroupAccountMappingResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh empty entity to wrap.
        /// </summary>
        public GroupAccountMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GroupAccountMappingResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        public GroupAccountMappingResponseViewModel()
        {
        }

        #endregion

    }
}
