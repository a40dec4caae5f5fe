/*
 * Runs the payslip preview dialog: Refresh unpacks the navigation parameter into fields, sets the
 * title, and may load header flags from the payroll service. It then builds and refreshes a
 * preview collection from those same fields. The collection's completion callback re-evaluates
 * SaveCommand, which is enabled only while the collection has items. Saving invokes the caller's
 * delegate and closes the dialog, and Cleanup releases the objects received or built along the
 * way.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll {
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Model.GrossPayroll;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class GeneratePayslipPreviewDialogViewModel : BaseNavigationViewModel {
        #region Fields

        /// <summary>
        /// Delegate taken from the navigation parameter; GeneratePayslip only calls it and then
        /// closes the dialog.
        /// </summary>
        private Action _generatePayslip;

        /// <summary>
        /// Held only to be forwarded to the preview collection's constructor.
        /// </summary>
        private bool _isForOffsigners;

        /// <summary>
        /// Read by SetDialogTitle and also forwarded to the preview collection.
        /// </summary>
        private PayslipGenerationStage _payslipGenerationFlag;

        private string _vesselName;

        private PayrollPeriodHeaderViewModel _payperiod;

        /// <summary>
        /// When true, GetPreviewPayslipHeaderDetails skips the header call; the value is also
        /// forwarded to the collection.
        /// </summary>
        private bool _fetchAdditionalDetails;

        private PreviewPayslipDetailsCollectionViewModel _payslipPreviewCollection;

        private List<PayrollPeriodRequest> _payrollPeriodRequest;

        private bool _sendPayslipToSeafarer;

        private bool _sendPayslipToVesselMaster;

        private RelayCommand _saveCommand;

        #endregion

        #region Properties
        public string VesselName {
            get {
                return _vesselName;
            }

            set {
                Set(() => this.VesselName, ref _vesselName, value);
            }
        }

        public PayrollPeriodHeaderViewModel PayPeriod {
            get {
                return _payperiod;
            }

            set {
                Set(() => this.PayPeriod, ref _payperiod, value);
            }
        }

        public bool FetchAdditionalDetails {
            get {
                return _fetchAdditionalDetails;
            }

            set {
                Set(() => this.FetchAdditionalDetails, ref _fetchAdditionalDetails, value);
            }
        }

        public PreviewPayslipDetailsCollectionViewModel PayslipPreviewCollection {
            get {
                return _payslipPreviewCollection;
            }

            set {
                Set(() => this.PayslipPreviewCollection, ref _payslipPreviewCollection, value);
            }
        }

        public List<PayrollPeriodRequest> PayrollPeriodRequest {
            get {
                return _payrollPeriodRequest;
            }

            set {
                Set(() => this.PayrollPeriodRequest, ref _payrollPeriodRequest, value);
            }
        }

        public bool SendPayslipToSeafarer {
            get {
                return _sendPayslipToSeafarer;
            }

            set {
                Set(() => this.SendPayslipToSeafarer, ref _sendPayslipToSeafarer, value);
            }
        }

        public bool SendPayslipToVesselMaster {
            get {
                return _sendPayslipToVesselMaster;
            }

            set {
                Set(() => this.SendPayslipToVesselMaster, ref _sendPayslipToVesselMaster, value);
            }
        }

        /// <summary>
        /// Created lazily on first read; CanGeneratePayslip is re-queried only when
        /// RaiseCanExecuteChanged fires, which happens after the preview collection reports that
        /// its refresh completed.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(this.GeneratePayslip, this.CanGeneratePayslip));
        #endregion

        #region Constructors & Destructor

        public GeneratePayslipPreviewDialogViewModel() : base() {

        }

        #endregion

        #region Implementations

        /// <summary>
        /// Order matters: ExtractParameter must run first because both the header fetch and the
        /// collection constructor read the fields it sets; base.Refresh runs only after the awaited
        /// header call returns.
        /// </summary>
        protected override async void Refresh(object parameter) {
            this.ExtractParameter(parameter as GeneratePayslipPreviewNavigationParameter);

            await this.GetPreviewPayslipHeaderDetails();

            // A new collection is built on every refresh, and the callback is set in the
            // initializer so it is already in place when Refresh below starts.
            this.PayslipPreviewCollection = new PreviewPayslipDetailsCollectionViewModel(this.NavigationContext, this.PayrollPeriodRequest, this._isForOffsigners, this.FetchAdditionalDetails, this._payslipGenerationFlag) {
                OnRefreshComplete = this.PreviewPayslipCollectionRefreshed
            };

            this.PayslipPreviewCollection.Refresh();

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges() {
            if(SaveCommand != null) {
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null parameter, including one of the wrong type turned into null by the `as` cast in
        /// Refresh, leaves every field and the title unchanged.
        /// </summary>
        private void ExtractParameter(GeneratePayslipPreviewNavigationParameter parameter) {
            if (parameter != null) {
                this._generatePayslip = parameter.GeneratePayslip;
                _isForOffsigners = parameter.IsForOffsigners;
                this._payslipGenerationFlag = parameter.PayslipGenerationFlag;
                this.FetchAdditionalDetails = parameter.FetchAdditionalDetails;
                this.PayPeriod = parameter.PayPeriodListSelectedItem;
                this.PayrollPeriodRequest = parameter.PayrollPeriodRequest;
                this.VesselName = parameter.VesselName;
                this.SetDialogTitle();
            }
        }

        /// <summary>
        /// Regenerate and RegenerateFailed share one title; any other stage leaves Title and
        /// Description as they were.
        /// </summary>
        private void SetDialogTitle() {
            switch (this._payslipGenerationFlag) {
                case PayslipGenerationStage.Generate:
                    this.Description = this.Title = "Generate Payslip Preview";
                    break;

                case PayslipGenerationStage.Regenerate:
                case PayslipGenerationStage.RegenerateFailed:
                    this.Description = this.Title = "Regenerate Payslip Preview";
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The call is made only when additional details are not requested and the pay period has a
        /// non-blank PayId; a cancelled call leaves result null, so both send flags keep their
        /// earlier values.
        /// </summary>
        private async Task GetPreviewPayslipHeaderDetails() {
            if (!this.FetchAdditionalDetails && this.PayPeriod != null && !string.IsNullOrWhiteSpace(this.PayPeriod.PayId)) {
                PreviewPayslipHeaderResponse result = null;
                this.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();

                try {
                    this.AddIsBusy();

                    result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPreviewPayslipHeader(this.PayPeriod.PayId, token);

                }
                catch (OperationCanceledException) {
                }
                finally {
                    // In finally so the busy marker added above is removed even when the call
                    // throws or is cancelled.
                    this.RemoveIsBusy();
                }

                if (result != null) {
                    this.SendPayslipToSeafarer = result.SendPayslipToSeafarer;
                    this.SendPayslipToVesselMaster = result.SendPayslipToVesselMaster;
                }
            }
        }

        /// <summary>
        /// Invoked by the collection once its refresh completes, when its item count is known, so
        /// SaveCommand can become enabled.
        /// </summary>
        private void PreviewPayslipCollectionRefreshed() {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// False before the first Refresh and after Cleanup, when the collection is null, and also
        /// when it is empty.
        /// </summary>
        private bool CanGeneratePayslip() {
            return this.PayslipPreviewCollection != null && this.PayslipPreviewCollection.Any();
        }

        /// <summary>
        /// Re-checks the guard because the command can be executed directly; with an empty preview
        /// or no delegate nothing happens and the dialog stays open.
        /// </summary>
        private void GeneratePayslip() {
            if (this.CanGeneratePayslip()) {
                if (this._generatePayslip != null) {
                    this._generatePayslip();
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// The request list and PayPeriod are the same instances the navigation parameter carried,
        /// so clearing the list here also empties the caller's list. Fields are nulled directly,
        /// bypassing the setters, so no change notifications are raised.
        /// </summary>
        public override void Cleanup() {
            this._generatePayslip = null;
            if (this._payrollPeriodRequest != null) {
                this._payrollPeriodRequest.Clear();
                this._payrollPeriodRequest = null;
            }
            if (this._payperiod != null) {
                this._payperiod.Cleanup();
                this._payperiod = null;
            }
            if (this._payslipPreviewCollection != null) {
                this._payslipPreviewCollection.Cleanup();
                this._payslipPreviewCollection = null;
            }
            this._saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }

}
