/*
 * Lets the user edit a crew member's accumulator values for one payroll period and saves only the
 * rows that changed. RefreshAsync reads the navigation dictionary, loads the client's accumulator
 * mapping when a client id is given, and then builds and fills the collection. Changes to the
 * collection, and its RaiseCommandChanged event, re-evaluate whether Save is enabled. Saving
 * validates the dirty rows, maps them to transaction details stamped with the stored payroll
 * period header id, and sends them in one service call. On success it closes the dialog and
 * broadcasts refresh messages; Cleanup detaches the handlers that RefreshAsync attached.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
   /// <summary>
   /// Holds the period header id and the screen-origin flags from RefreshAsync so that the later
   /// save call can use them.
   /// </summary>
   public class AddEditCrewAccumulatorDetailsDialogViewModel_MV : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Payroll period header Id
        /// </summary>
        private string _pphId;
        /// <summary>
        /// Set from the "IsCrewOffsigner" parameter; it is passed to the save service and selects
        /// which refresh message is sent after a successful save.
        /// </summary>
        private bool _isFromCrewOffsignerScreen = false;
        /// <summary>
        /// Window parent Id
        /// </summary>
        private string _parentId = null;
        /// <summary>
        /// Used only when the offsigner flag is false, to pick the direct-employment refresh
        /// message instead of the multiple-vessel one.
        /// </summary>
        private bool _isDirectEmploymentClient = false;

        /// <summary>
        /// Returns/Sets AccumulatorDetailsList 
        /// </summary>
        private CrewAccumulatorCollectionViewModel_MV _accumulatorDetailsList;
        /// <summary>
        /// Replaced on each RefreshAsync that has a parameter; Set raises property-changed so the
        /// view rebinds to the new collection.
        /// </summary>
        public CrewAccumulatorCollectionViewModel_MV AccumulatorDetailsList
        {
            get { return _accumulatorDetailsList; }
            set { Set(() => AccumulatorDetailsList, ref _accumulatorDetailsList, value); }
        }

        /// <summary>
        /// Returns/Sets the _command 
        /// </summary>
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access, so the getter never returns null.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                                          SaveData, CanSaveData));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public AddEditCrewAccumulatorDetailsDialogViewModel_MV()
            : base("Accumulators Details", "Accumulators Details", null)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Save button check conditions
        /// </summary>
        /// <returns></returns>
        private bool CanSaveData()
        {
           
            // An empty or missing collection gives false, so Save stays disabled until at least
            // one row is dirty.
            return AccumulatorDetailsList != null && AccumulatorDetailsList.Any(item => item.IsDirty);
        }

        /// <summary>
        /// Save method
        /// </summary>
        private async void SaveData()
        {
            // Checked again because the method can run after the command's state has gone stale.
            if (CanSaveData())
            {
                // Any stops at the first row whose Validate returns false, so dirty rows after it
                // are not validated on this pass.
                var isInvalid = AccumulatorDetailsList.Where(item => item.IsDirty).ToList().Any(x => !x.Validate());

                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        /// <summary>
        /// Calls service method responsible for adding and editing crew accumulator detail value
        /// </summary>
        private async Task SaveDataAsync()
        {
            // variable holds the result of save
            var saveResult = false;

            // Prepares the accumulator data from model
            List<PayrollPeriodTransactionDetail> entityList = new List<PayrollPeriodTransactionDetail>();
            // Only dirty rows are sent; every row gets the header id stored by RefreshAsync rather
            // than a value from the row.
            entityList.AddRange(AccumulatorDetailsList.Where(item => item.IsDirty).Select(x => new PayrollPeriodTransactionDetail
            {
                Value = x.AccumulativeValue,
                AdjustmentReason = x.AdjustmentReason,
                PayId = x.PayPeriodId,
                PayScaleNameId = x.PayScaleId,
                PayrollPeriodHeaderId = _pphId,
                PRLPeriodAccumulatorId = x.PRLPeriodAccumulatorId,
                IsDeduction = x.IsDeduction,
                PayScaleName = x.PayScaleName

            }).ToList());
            // Releases the token held by earlier work before getting the one used for this save.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // If the call is cancelled, the exception is swallowed and saveResult stays false,
                // so the failure alert below is shown.
                saveResult = await VMService.DataService.GrossPayrollServiceCoreAPI.AddEditCrewAccumulators_MV(entityList, false, _isFromCrewOffsignerScreen, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even on cancellation or error, which keeps the AddIsBusy and RemoveIsBusy
                // calls paired.
                RemoveIsBusy();
            }
            // Close the dialog window
            if (saveResult)
            {
                // The dialog closes before the messages go out, so listeners refresh after it is
                // gone.
                CloseAfterSave();
                VMService.DialogService.AlertOnUI(MessageType.Success, "Accumulators details saved successfully.");
                // Tells the opening window, which listens on its own ParentId token, that the save
                // succeeded.
                Messenger.Default.Send<bool>(true, _parentId);
                if (_isFromCrewOffsignerScreen)
                {
                    // The generic type chooses the recipients that are registered on the shared
                    // token; the payload is null. The offsigner check comes first, so it wins when
                    // both flags are set.
                    Messenger.Default.Send<CrewDetailsOffsignersDetailViewModel>(null, "RefreshAfterCrewSummaryChangeToken");
                }
                else
                if(_isDirectEmploymentClient) 
                 {
                    Messenger.Default.Send<PayrollItemViewModel_NS>(null, "RefreshAfterCrewSummaryChangeToken");
                }
                else
                {
                    Messenger.Default.Send<PayrollItemViewModel_MV>(null, "RefreshAfterCrewSummaryChangeToken");
                }
            }
            else
            {
                // Also reached when the service returns false.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save crew accumulator details");
            }
        }

        /// <summary>
        /// To check whether the item is modified/not
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccumulatorDetailsList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the window based on paramater.
        /// </summary>
        /// <param name="parameter">parameter passed from the Main window</param>
        public override async Task RefreshAsync(object parameter)
        {
            // checks for the parameter 
            if (parameter != null)
            {
                var navparameter = parameter as Dictionary<string, object>;
                // A key that is missing gives null here, or DateTime.Now for the start date and
                // false for the two flags.
                _parentId = navparameter.ContainsKey("ParentId") ? (string)navparameter["ParentId"] : null;
                var crewId = navparameter.ContainsKey("CrweId") ? (string)navparameter["CrweId"] : null;
                var pRLStartDate = navparameter.ContainsKey("PayRollPeriodStartDate") ? (DateTime)navparameter["PayRollPeriodStartDate"] : DateTime.Now;
                var clientId = navparameter.ContainsKey("ClientId") ? (string)navparameter["ClientId"] : null;
                _pphId = navparameter.ContainsKey("PayrollPeriodHeaderId") ? (string)navparameter["PayrollPeriodHeaderId"] : null;
                var payPeriodId = navparameter.ContainsKey("PayPeriodId") ? (string)navparameter["PayPeriodId"] : null;

                _isFromCrewOffsignerScreen = navparameter.ContainsKey("IsCrewOffsigner") ? (bool)navparameter["IsCrewOffsigner"] : false;
                _isDirectEmploymentClient= navparameter.ContainsKey("IsDirectEmploymentClient") ? (bool)navparameter["IsDirectEmploymentClient"] : false;

                // Stays an empty list when there is no client id or the lookup is cancelled, so
                // the collection is still built.
                var ClientAccmapping = new List<ClientAccumulatorMappingDetail>();

                if (!string.IsNullOrEmpty(clientId))
                {
                    AddIsBusy();
                    try
                    {
                        ClientAccmapping = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientAccumulatorMappingById(clientId, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                       RemoveIsBusy();
                    }
                }

                // Built from the values just read; it is not filled until Refresh is called below.
                AccumulatorDetailsList = new CrewAccumulatorCollectionViewModel_MV(NavigationContext, crewId, _pphId, pRLStartDate, payPeriodId,ClientAccmapping);
                // Handlers are attached before Refresh so that changes made while loading also
                // update Save's state.
                AccumulatorDetailsList.CollectionChanged += new NotifyCollectionChangedEventHandler(AccumulatorDetailsList_CollectionChanged);
                AccumulatorDetailsList.RaiseCommandChanged += new Action(RaiseCommandChanges);
                AccumulatorDetailsList.Refresh();
            }
            // Called whether or not a parameter was supplied.
            base.Refresh(parameter);
        }

       
        /// <summary>
        /// Overrides the RaiseCommandChanges method to refresh all the comamnds under this ensuring the their CanExecuted() is invoked for same
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates it if needed, so CanSaveData is always re-evaluated
            // here.
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Cleanup

        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (AccumulatorDetailsList != null)
            {
                // Detached before Cleanup so the collection can no longer call back into this view
                // model.
                AccumulatorDetailsList.CollectionChanged -= AccumulatorDetailsList_CollectionChanged;
                AccumulatorDetailsList.RaiseCommandChanged -= RaiseCommandChanges;
                AccumulatorDetailsList.Cleanup();
                AccumulatorDetailsList = null;
            }

            // A later access to SaveCommand would build a fresh command.
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
