/*
 * This view model backs a dialog that previews crew seniority details for one pay period and hands
 * a seniority-rate import request to a callback supplied by the caller. Refresh passes a parameter
 * dictionary to ExtractParameters. That method either adopts a details collection passed in, or
 * builds and refreshes a new collection for the pay period and adopts it once its load raises
 * CollectionRangeChanged with rows. Selection changes on the adopted collection re-evaluate
 * ImportCommand. Import sends selected rows whose TotalRateSeniority is zero or less to a
 * confirmation dialog, with FillImportPayrollSeniorityRateRequestDetail as that dialog's action.
 * Otherwise it calls that method directly, which builds the request from positive rows, invokes
 * the callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Collections.Generic;
using System.Linq;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ImportCALNEVIOSeniorityRatePreviewDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "Action" key that receives the finished request; Import does
        /// nothing while it is null.
        /// </summary>
        private Action<ImportPayrollSeniorityRateRequest> _onImport { get; set; }
        /// <summary>
        /// Kept after the callback runs so that Cleanup can clear its CrewSeniorityRateList.
        /// </summary>
        private ImportPayrollSeniorityRateRequest _importRequest { get; set; }
        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        private PayrollPeriodHeaderViewModel _payPeriod;
        public PayrollPeriodHeaderViewModel PayPeriod
        {
            get { return _payPeriod; }
            set { Set(() => PayPeriod, ref _payPeriod, value); }
        }

        private string _currency;
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        private PayrollCrewCALNEVIODetailsCollectionViewModel _calnevioCrewDetails;
        public PayrollCrewCALNEVIODetailsCollectionViewModel CalnevioCrewDetails
        { 
            get { return _calnevioCrewDetails; }
            set { Set(() => CalnevioCrewDetails, ref _calnevioCrewDetails, value); }
        }

        /// <summary>
        /// Besides being copied into the request, this flag decides in ExtractParameters whether a
        /// supplied details collection is used or the list is reloaded for the pay period.
        /// </summary>
        private bool _isSeniorityRatesApplied;
        public bool IsSeniorityRatesApplied
        {
            get { return _isSeniorityRatesApplied; }
            set { Set(() => IsSeniorityRatesApplied, ref _isSeniorityRatesApplied, value); }
        }

        private RelayCommand _importCommand { get; set; }
        public RelayCommand ImportCommand
        {
            get
            {
                // Created on first access with CanImport as its can-execute check; until then
                // RaiseCommandChanges has nothing to notify.
                return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport));
            }
        }

        #region Constructors

        public ImportCALNEVIOSeniorityRatePreviewDialogViewModel()
            : base("CALNEVIO Seniority Rate", "CALNEVIO Seniority Rate", null)
        {
        }

        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a string-keyed object dictionary is ignored, and the
            // previous state stays as it was.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractParameters(parameter as Dictionary<string, object>);
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_importCommand != null)
            {
                _importCommand.RaiseCanExecuteChanged();
            }
        }

        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {
            if (inputParameter.ContainsKey("ClientName"))
            {
                ClientName = inputParameter["ClientName"] as string;
            }
            
            if (inputParameter.ContainsKey("PayPeriod"))
            {
                PayPeriod = inputParameter["PayPeriod"] as PayrollPeriodHeaderViewModel;
            }

            if (inputParameter.ContainsKey("Currency"))
            {
                Currency = inputParameter["Currency"] as string;
            }

            if (inputParameter.ContainsKey("IsSeniorityRatesApplied"))
            {
                // A direct cast, so a present key whose value is null or not a boolean throws here
                // instead of being skipped like the "as" casts above.
                IsSeniorityRatesApplied = (bool)inputParameter["IsSeniorityRatesApplied"];
            }

            if (inputParameter.ContainsKey("Action"))
            {
                _onImport = inputParameter["Action"] as Action<ImportPayrollSeniorityRateRequest>;
            }


            // IsSeniorityRatesApplied must already be set above, because it selects this branch.
            // The else branch also runs when the details key is absent.
            if (!IsSeniorityRatesApplied && inputParameter.ContainsKey("CALNEVIOSeniorityDetails"))
            {
                var calnevioCrewDetails = inputParameter["CALNEVIOSeniorityDetails"] as PayrollCrewCALNEVIODetailsCollectionViewModel;
                // A supplied value that is empty or of another type leaves CalnevioCrewDetails
                // unchanged, and no reload happens, because the else branch is not taken.
                if (calnevioCrewDetails != null && calnevioCrewDetails.Any())
                {
                    CalnevioCrewDetails = calnevioCrewDetails;
                    // The handler is attached before MarkSelectedItems, so any
                    // OnSelectedItemsChanged raised during marking already refreshes
                    // ImportCommand.
                    CalnevioCrewDetails.OnSelectedItemsChanged += CALNEVIOCrewDetailsListSelectedItemChanged;
                    CalnevioCrewDetails.MarkSelectedItems(CalnevioCrewDetails);
                }
            }
            else
            {
                // Without a pay period nothing is loaded, CalnevioCrewDetails stays null and
                // CanImport stays false.
                if (PayPeriod != null)
                {
                    // The reloaded list is not assigned yet. CalnevioCrewDetails is set only when
                    // CollectionRangeChanged fires with a non-empty result, so an empty load
                    // leaves Import disabled.
                    PayrollCrewCALNEVIODetailsCollectionViewModel detailsList = new PayrollCrewCALNEVIODetailsCollectionViewModel(null, PayPeriod.PayId, NavigationContext);
                    detailsList.PayPeriodStartDate = PayPeriod.PayPeriodStartDate;
                    // Once this list is adopted it becomes CalnevioCrewDetails, which is where
                    // Cleanup removes this subscription.
                    detailsList.CollectionRangeChanged += CalnevioCrewDetails_CollectionRangeChanged; ;
                    detailsList.DisplayDynamicColumns(true);
                    detailsList.Refresh();
                }
            }
        }

        /// <summary>
        /// Adopts the sender only when it is a details collection that contains rows, then wires
        /// selection changes and marks selected items, as the supplied-collection path does.
        /// </summary>
        void CalnevioCrewDetails_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<PayrollCrewCALNEVIODetailsViewModel> e)
        {
            if (sender != null && sender is PayrollCrewCALNEVIODetailsCollectionViewModel && (sender as PayrollCrewCALNEVIODetailsCollectionViewModel).Any())
            {
                CalnevioCrewDetails = sender as PayrollCrewCALNEVIODetailsCollectionViewModel;
                CalnevioCrewDetails.OnSelectedItemsChanged += CALNEVIOCrewDetailsListSelectedItemChanged;
                CalnevioCrewDetails.MarkSelectedItems(CalnevioCrewDetails);
            }
        }

        void CALNEVIOCrewDetailsListSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Splits the selection by TotalRateSeniority. For selected totals 50, 0 and -5, crews gets
        /// the 0 and -5 rows with SerialNumber 1 and 2, and the confirmation dialog opens. For
        /// totals 50 and 20, crews is empty and the request is built at once.
        /// </summary>
        private void Import()
        {
            // Rechecked because the command's can-execute state may be stale when execution
            // happens.
            if (CanImport())
            {
                if (_onImport != null)
                {
                    if (CalnevioCrewDetails != null && CalnevioCrewDetails.SelectedItems != null && CalnevioCrewDetails.SelectedItems.Any())
                    {
                        int index = 0;
                        List<CrewPayrollDetail> crews = new List<CrewPayrollDetail>();

                        // Pre-increment makes serial numbers start at 1 and follow the order of
                        // the selection.
                        CalnevioCrewDetails.SelectedItems.Where(item => item.TotalRateSeniority <= 0).ToList()
                            .ForEach(item => crews.Add(new CrewPayrollDetail { CrewName = item.CrewFirstName, SerialNumber = ++index }));

                        if (crews.Any())
                        {
                            NavigateToSeniorityRateConfirmationDialog(crews);
                        }
                        else
                        {
                            FillImportPayrollSeniorityRateRequestDetail();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used both as the command's can-execute check and as the guard inside Import.
        /// </summary>
        private bool CanImport()
        {
            return CalnevioCrewDetails != null && CalnevioCrewDetails.SelectedItems != null && CalnevioCrewDetails.SelectedItems.Any();
        }

        private void FillImportPayrollSeniorityRateRequestDetail()
        {
            // Requires at least one selected row with a positive total. If every selected row is
            // zero or less, no request is sent and the dialog stays open, even when reached from
            // the confirmation dialog.
            if (CalnevioCrewDetails != null && CalnevioCrewDetails.SelectedItems != null && CalnevioCrewDetails.SelectedItems.Any(item => item.TotalRateSeniority > 0))
            {
                _importRequest = new ImportPayrollSeniorityRateRequest ();
                _importRequest.IsApplySeniorityRates = IsSeniorityRatesApplied;
                // Only positive rows are sent. Null rank or company seniority becomes 0 through
                // GetValueOrDefault, and PSNIdListToCancel holds the rows' column HeaderIds, or an
                // empty list when there are no columns.
                _importRequest.CrewSeniorityRateList =
                    CalnevioCrewDetails.SelectedItems.Where(item => item.TotalRateSeniority > 0).Select
                    (item => new ImportPayrollSeniorityRateResponse
                    {
                        PPCId = item.PpcId,
                        RankSeniorityAmount = item.RankSeniority.GetValueOrDefault(),
                        CompanySeniorityAmount = item.CompanySeniority.GetValueOrDefault(),
                        PSNIdListToCancel = (item.Columns != null && item.Columns.Any() ? item.Columns.Select(x => x.HeaderId).ToList() : new List<string>())
                    }).ToList();
                // The callback runs before the dialog closes. This method is reached only after
                // Import has found _onImport non-null.
                _onImport(_importRequest);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Opens the confirmation dialog in the same NavigationContext, passing the numbered crew
        /// list, a note, a title and this view model's request builder as the action to run.
        /// </summary>
        private void NavigateToSeniorityRateConfirmationDialog(List<CrewPayrollDetail> crews)
        {
            if (crews != null && crews.Any())
            {
                Dictionary<string, object> inputParameter =
                    new Dictionary<string, object> 
                    {
                            { "CrewList", crews }, 
                            { "Action", new Action(FillImportPayrollSeniorityRateRequestDetail) }, 
                            { "Note", "Rank and Company seniority rates for the following crew(s) will not be applied as their Total Rate Seniority is not greater than 0.\nAre you sure you want to continue?" }, 
                            { "Title", "Seniority Rate Confirmation" }
                    };

                VMService.ModuleNavigationService.GrossPayroll.NavigateToSeniorityRateConfirmationDialog(NavigationContext, inputParameter);
            }
        }

        /// <summary>
        /// Detaches both handlers from the adopted collection before cleaning it up, releases the
        /// request, pay period and callback, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_importCommand != null)
            {
                _importCommand = null;
            }
            if (CalnevioCrewDetails != null)
            {
                CalnevioCrewDetails.CollectionRangeChanged -= CalnevioCrewDetails_CollectionRangeChanged;
                CalnevioCrewDetails.OnSelectedItemsChanged -= CALNEVIOCrewDetailsListSelectedItemChanged;
                CalnevioCrewDetails.Cleanup();
                CalnevioCrewDetails = null;
            }
            if (_importRequest != null)
            {
                // CrewSeniorityRateList is always assigned when _importRequest is created, so it
                // is not null here.
                _importRequest.CrewSeniorityRateList.Clear();
                _importRequest = null;
            }
            if (PayPeriod != null)
            {
                PayPeriod.Cleanup();
                PayPeriod = null;
            }
            if (_onImport != null)
            {
                _onImport = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
