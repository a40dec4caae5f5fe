/*
 * Edits a crew's accumulator values in a dialog and saves only the changed rows. RefreshAsync
 * reads ids and a flag from a navigation dictionary and may fetch the client's accumulator
 * mappings. It then builds a CrewAccumulatorCollectionViewModel and wires that collection's events
 * to RaiseCommandChanges, so the save command's enabled state follows item dirtiness. SaveData
 * validates the dirty items. If none fails, SaveDataAsync maps them to transaction details and
 * posts them, and on success closes the dialog and broadcasts refresh messages. Cleanup unhooks
 * the events before cleaning up and dropping the collection.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AddEditCrewAccumulatorDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Taken from "PpcId" on refresh and stamped as PeriodTransactionHeaderId on every row that
        /// is saved.
        /// </summary>
        private string _ppcId;
        /// <summary>
        /// Taken from "IsCrewOffsigner", defaulting to false. It is passed to the save call and
        /// selects which screen's refresh message is sent afterwards.
        /// </summary>
        private bool _isFromCrewOffsignerScreen;
        private CrewAccumulatorCollectionViewModel _accumulatorDetailsList;
        #endregion

        #region Properties
        public CrewAccumulatorCollectionViewModel AccumulatorDetailsList
        {
            get
            {
                return _accumulatorDetailsList;
            }
            set { Set(() => AccumulatorDetailsList, ref _accumulatorDetailsList, value); }
        }
        #endregion

        #region Constructor
        public AddEditCrewAccumulatorDetailsDialogViewModel()
            : base("Accumulators Details", "Accumulators Details")
        {

        }
        #endregion

        #region Commands

        #region Save Command
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access with CanSaveData as its guard, and re-evaluated whenever
        /// RaiseCommandChanges runs.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveData, CanSaveData));
            }
        }

        private bool CanSaveData()
        {
            // False for a null collection, an empty collection, or one where no item is dirty.
            return AccumulatorDetailsList != null && AccumulatorDetailsList.Any(item => item.IsDirty);
        }

        private async void SaveData()
        {
            if (CanSaveData())
            {
                // ToList materialises the dirty items, then Any stops at the first one whose
                // Validate fails. With three dirty items where the second fails, the third is
                // never validated and nothing is saved.
                bool isInvalid = AccumulatorDetailsList.Where(item => item.IsDirty).ToList().Any(x => !x.Validate());

                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        private async Task SaveDataAsync()
        {
            bool saveResult = false;

            var entityList = new List<PayrollPeriodTransactionDetail>();
            // Only dirty items are mapped, and each becomes one PayrollPeriodTransactionDetail
            // carrying its value, reason, pay ids and deduction flag.
            entityList.AddRange(AccumulatorDetailsList.Where(item => item.IsDirty).Select(x => new PayrollPeriodTransactionDetail()
            {
                Value = x.AccumulativeValue,
                AdjustmentReason = x.AdjustmentReason,
                PayId = x.PayPeriodId,
                PayScaleNameId = x.PayScaleId,
                PRLPeriodAccumulatorId = x.PRLPeriodAccumulatorId,
                PeriodTransactionHeaderId = _ppcId,
                IsDeduction = x.IsDeduction,
                PayScaleName = x.PayScaleName
            }).ToList());

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A cancelled call leaves saveResult false, so cancellation ends in the failure
                // alert below.
                saveResult = await VMService.DataService.GrossPayrollServiceCoreAPI.AddEditCrewAccumulators(entityList, false, _isFromCrewOffsignerScreen, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (saveResult)
            {
                CloseAfterSave();

                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Accumulators details saved successfully.");
                // The refresh message is addressed with the parent navigation context's ID, or an
                // empty string when there is no context or no parent.
                Messenger.Default.Send<EntityChangedMessage<AccumulatorHistoryResponseViewModel>>(new EntityChangedMessage<AccumulatorHistoryResponseViewModel>(new AccumulatorHistoryResponseViewModel(), ChangeTypes.Refresh, 
                    (NavigationContext != null && NavigationContext.ParentNavigationContext != null) ? NavigationContext.ParentNavigationContext.ID : string.Empty));
                // Exactly one of the two token messages is sent, each with a null payload,
                // depending on the offsigner flag captured at refresh.
                if (_isFromCrewOffsignerScreen)
                {
                    Messenger.Default.Send<CrewDetailsOffsignersDetailViewModel>(null, "RefreshAfterCrewSummaryChangeToken");
                }
                else
                {
                    Messenger.Default.Send<PayrollItemViewModel>(null, "RefreshAfterCrewSummaryChangeToken");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Fail, "Failed to save crew accumulator details");
            }
        }
        #endregion

        #endregion

        #region Event Handler

        /// <summary>
        /// Items being added or removed re-evaluates whether Save is enabled.
        /// </summary>
        private void AccumulatorDetailsList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Common Method
        /// <summary>
        /// Missing keys fall back to defaults: null ids, DateTime.Now as the start date and false
        /// for the offsigner flag. A null parameter skips everything except the base refresh.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a string-to-object dictionary makes input null, and the
                // first ContainsKey call then throws.
                Dictionary<string, object> input = parameter as Dictionary<string, object>;

                var crewServiceSummaryId = input.ContainsKey("SetId") ? (string)input["SetId"] : null;
                var startDate = input.ContainsKey("PayRollPeriodStartDate") ? (DateTime)input["PayRollPeriodStartDate"] : DateTime.Now;
                var clientId = input.ContainsKey("ClientId") ? (string)input["ClientId"] : null;
                _ppcId = input.ContainsKey("PpcId") ? (string)input["PpcId"] : null;
                var payPeriodId = input.ContainsKey("PayPeriodId") ? (string)input["PayPeriodId"] : null;
                _isFromCrewOffsignerScreen = input.ContainsKey("IsCrewOffsigner") ? (bool)input["IsCrewOffsigner"] : false;

                // Starts empty, so the collection gets an empty mapping list when there is no
                // client id or when the mapping fetch is cancelled.
                var entityMappingList = new List<ClientAccumulatorMappingDetail>();
                if (!string.IsNullOrEmpty(clientId))
                {
                    AddIsBusy();
                    try
                    {
                        var entityMappingListResult = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientAccumulatorMappingById(clientId, GetCurrentCancellationToken());
                        entityMappingList = entityMappingListResult;
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // A new collection is built on every refresh from the header id, summary id, start
                // date, pay period id and mappings. Both handlers are attached before its Refresh,
                // so changes raised during loading already update the save command.
                AccumulatorDetailsList = new CrewAccumulatorCollectionViewModel(NavigationContext, _ppcId, crewServiceSummaryId, startDate, payPeriodId,  entityMappingList);
                AccumulatorDetailsList.CollectionChanged += AccumulatorDetailsList_CollectionChanged;
                AccumulatorDetailsList.RaiseCommandChanged += RaiseCommandChanges;
                AccumulatorDetailsList.Refresh();
            }

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // SaveCommand's getter creates the command on demand, so this check always passes and
            // the command is built here if it did not exist yet.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (AccumulatorDetailsList != null)
            {
                // Handlers are detached before the collection is cleaned up and released, so it no
                // longer calls back into this view model.
                AccumulatorDetailsList.CollectionChanged -= AccumulatorDetailsList_CollectionChanged;
                AccumulatorDetailsList.RaiseCommandChanged -= RaiseCommandChanges;
                AccumulatorDetailsList.Cleanup();
                AccumulatorDetailsList = null;
            }

            // Dropping the command means the next access to SaveCommand builds a fresh one.
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
