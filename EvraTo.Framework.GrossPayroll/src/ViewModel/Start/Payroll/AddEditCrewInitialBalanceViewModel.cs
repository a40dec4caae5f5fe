/*
 * Lets the user edit crew initial (rollover) balances for one payroll period and save only what
 * changed. Refresh reads a GrossPayrollNavParameter whose SharedObject must be a
 * PayrollSummaryRequest, builds a CrewInitialBalanceCollectionViewModel from it and hooks that
 * collection's RaiseCommandChanged so the Save button follows the user's edits. Save turns each
 * dirty row, and each dirty column inside it, into one CrewInitialBalanceRequest and sends the
 * whole list to the gross payroll API in a single call. On success it alerts, closes and messages
 * the parent navigation context so the parent can react. _requestParameter is the state shared
 * between Refresh and the save path.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AddEditCrewInitialBalanceViewModel : BaseNavigationViewModel
    {
        #region DECLARATIONS

        /// <summary>
        /// Set only by Refresh; SaveAsync reads ClientId from it for every request item, so a save
        /// needs a Refresh that received a PayrollSummaryRequest.
        /// </summary>
        private PayrollSummaryRequest _requestParameter;
        private CrewInitialBalanceCollectionViewModel _earningDeductionList;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        RelayCommand _saveCommand;
        #endregion

        #region PROPERTIES
        public CrewInitialBalanceCollectionViewModel EarningDeductionList
        {
            get
            {
                return _earningDeductionList;
            }
            set
            {
                Set(() => EarningDeductionList, ref _earningDeductionList, value);
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; CanSave is checked again only when
                // RaiseCanExecuteChanged is raised through RaiseCommandChanges.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region CONSTRUCTORS
        public AddEditCrewInitialBalanceViewModel() : base("Edit Initial Balance", "Edit Initial Balance", null)
        {

        }

        #endregion

        #region METHODS


        /// <summary>
        /// Enabled only when the list exists and at least one row is dirty, so an unedited or
        /// missing list keeps Save disabled.
        /// </summary>
        private bool CanSave()
        {
            return EarningDeductionList != null && EarningDeductionList.Any(x => x.IsDirty);
        }
        /// <summary>
        /// Starts SaveAsync without awaiting it, so the command returns at once while the save
        /// continues in the background.
        /// </summary>
        private void Save()
        {
            Task saveTask = SaveAsync();
        }
        private async Task SaveAsync()
        {
            // A null or empty list ends the method with no request and no alert.
            if (EarningDeductionList != null && EarningDeductionList.Any())
            {
                bool isSavedSuccess = false;
                var request = new List<CrewInitialBalanceRequest>();

                // Every dirty row becomes one request carrying its rollover balance, even when
                // none of its columns changed; in that case CrewTransactionDetails stays an empty
                // list rather than null.
                foreach (var item in EarningDeductionList.Where(x=>x.IsDirty))
                {
                    CrewInitialBalanceRequest crewChanges = new CrewInitialBalanceRequest();
                    crewChanges.PPCId = item.PPCId;
                    crewChanges.RolloverBalance = item.RolloverBalance;
                    crewChanges.ClientId = _requestParameter.ClientId;
                    crewChanges.CrewTransactionDetails = new List<CrewEarningDeductionColumnDetails>();

                    if (item.Columns != null && item.Columns.Any(x => x.IsDirty))
                    {
                        foreach (var column in item.Columns.Where(x => x.IsDirty))
                        {
                            // The row's PPCId is copied onto each column detail, and CrewId comes
                            // from the column's Identifier; for a row with three columns of which
                            // one is dirty, exactly one detail is added.
                            crewChanges.CrewTransactionDetails.Add(new CrewEarningDeductionColumnDetails
                            {
                                HeaderId = column.HeaderId,
                                Amount = column.Amount,
                                CrewId = column.Identifier,
                                PpcId = item.PPCId
                            });
                        }
                    }
                    request.Add(crewChanges);
                }


                // The busy indicator is cleared in finally, so it is released even when the call
                // is cancelled or throws.
                AddIsBusy();
                try
                {
                    // A cancellation is swallowed below and leaves isSavedSuccess false, so a
                    // cancelled save shows the failure alert.
                    isSavedSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewInitialBalanceList(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (isSavedSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Initial balance updated successfully.");
                    CloseAfterSave();
                    // Sends true with the parent context's ID as the token; only recipients
                    // registered for that token receive it.
                    Messenger.Default.Send(true, NavigationContext.ParentNavigationContext.ID);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initial balance update failed.");
                }

            }
        }

        #endregion

        /// <summary>
        /// The old collection is cleaned up and dropped before a new one is built, so edits never
        /// carry over between periods. If the parameter is not a GrossPayrollNavParameter, or its
        /// SharedObject is not a PayrollSummaryRequest, the list stays null and Save stays
        /// disabled. The final RaiseCommandChanges re-evaluates Save for whichever list is now set.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            AddIsBusy();

            if (parameter != null && parameter is GrossPayrollNavParameter)
            {
                var input = parameter as GrossPayrollNavParameter;
                VesselName = input.VesselName;
                _requestParameter = input.SharedObject as PayrollSummaryRequest;

                if (EarningDeductionList != null)
                {
                    EarningDeductionList.Cleanup();
                    EarningDeductionList = null;
                }

                if (_requestParameter != null)
                {
                    FromDate = _requestParameter.FromDate;
                    ToDate = _requestParameter.ToDate;
                    EarningDeductionList = new CrewInitialBalanceCollectionViewModel(NavigationContext, _requestParameter);
                    // Lets edits inside the collection re-evaluate SaveCommand through this view
                    // model.
                    EarningDeductionList.RaiseCommandChanged += RaiseCommandChanges;
                    EarningDeductionList.Refresh();
                }
            }
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Assigns the fields directly, so no property change notifications are raised during
        /// teardown; clearing _saveCommand means a fresh command is built on the next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_earningDeductionList != null)
            {
                _earningDeductionList.Cleanup();
                _earningDeductionList = null;
            }
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
