/*
 * Drives a dialog for adding salary adjustments for one crew member. Refresh reads the navigation
 * parameter dictionary, takes or builds the crew details depending on payroll status and
 * off-signer flag, and creates an adjustment collection for that crew's PPC id and pay id.
 * SaveCommand is enabled only while that collection has items. Saving validates the entries,
 * refuses crews excluded from the pay period, sends the adjustments to the gross payroll service,
 * and on success notifies the parent context and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AddAdjustmentNavigateDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Created lazily on the first read of SaveCommand. Cleanup resets it to null, so a later
        /// read builds a fresh command.
        /// </summary>
        private RelayCommand _saveCommand;
        private CrewTransactionAdjustmentCollectionViewModel _crewAdjustmentList;
        private CrewTransactionContracViewModel _crewDetails;
        private string _nationality;
        private string _currency;
        private string _vesselName;
        private string _clientId;
        private string _payId;
        private PayrollStatus? _status;
        private bool _isCrewOffsigner;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData,CanSaveData));                
            }
        }

        public CrewTransactionAdjustmentCollectionViewModel CrewAdjustmentList
        {
            get { return _crewAdjustmentList; }
            set { Set(() => CrewAdjustmentList, ref _crewAdjustmentList, value); }
        }

        public CrewTransactionContracViewModel CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }

        public string Natinality
        {
            get { return _nationality; }
            set { Set(() => Natinality, ref _nationality, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public AddAdjustmentNavigateDialogViewModel() : base("Add Adjustment", "Add Adjustment", null)
        {

        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding ClientId, Status, Currency,
        /// IsCrewOffsigner, VesselName, CrewDetail and PayId. A missing key throws when indexed,
        /// and IsCrewOffsigner is unboxed directly, so it must be a bool.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var vals = parameter as Dictionary<string, object>;
                _clientId = vals["ClientId"] as string;
                _status = vals["Status"] as PayrollStatus?;
                Currency = vals["Currency"] as string;
                _isCrewOffsigner = (bool)vals["IsCrewOffsigner"];
                VesselName = vals["VesselName"] as string;
                // With no status, CrewDetail is not read and CrewDetails keeps its previous value.
                if (_status.HasValue)
                {
                    // Off-signers, and crews in Edit or Active payrolls, arrive with a ready
                    // CrewTransactionContracViewModel.
                    if (_isCrewOffsigner)
                    {
                        CrewDetails = vals["CrewDetail"] as CrewTransactionContracViewModel;
                    }
                    else if (_status == PayrollStatus.Edit || _status == PayrollStatus.Active)
                    {
                        CrewDetails = vals["CrewDetail"] as CrewTransactionContracViewModel;
                    }
                    else
                    {
                        // Any other status supplies a PayrollCrewSummaryResponseViewModel. It is
                        // copied field by field into a summary response, with PaymentStatusId
                        // becoming CrewStatus, and then wrapped in a new view model.
                        var crewData = vals["CrewDetail"] as PayrollCrewSummaryResponseViewModel;
                       var crewSummary = new  Contracts.Custom.GrossPayroll.CrewEarningDeductionSummaryResponse
                       {
                             CrewFirstName = crewData.FirstName,
                             CrewLastName = crewData.LastName,
                             CrewMiddleName = crewData.MiddleName,
                             CrewId = crewData.CrewId,
                             SetId = crewData.SetId,
                             RankDescription = crewData.RankDescription,
                             DepartmentName = crewData.DepartmentName,
                             CrewStatus = crewData.PaymentStatusId,
                             NatId = crewData.NatId,
                             PPCId = crewData.PpcId,
                             VesselName = crewData.VesselName
                           };
                        CrewDetails = new CrewTransactionContracViewModel(crewSummary,NavigationContext);
                    }                    
                }

                _payId = vals["PayId"] as string;
            }

            // Rebuilt on every Refresh that leaves CrewDetails set, keyed by the crew's PPC id
            // plus the pay id and status read above. RaiseCommandChanges is passed in as its
            // callback.
            if (CrewDetails != null)
            {
                CrewAdjustmentList = new CrewTransactionAdjustmentCollectionViewModel(NavigationContext, RaiseCommandChanges, _clientId, CrewDetails.PPCId,_payId,_status);                
            }
               base.Refresh(parameter);
            
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Any stops at the first entry whose Validate returns false, so later entries are not
        /// validated on that attempt. Nothing is sent while any entry fails.
        /// </summary>
        private async void SaveData()
        {
            if (CrewAdjustmentList != null && CrewAdjustmentList.Any())
            {
                var isInvalid = CrewAdjustmentList.ToList().Any(x => !x.Validate());

                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        /// <summary>
        /// Uses the same test as SaveData's first guard, so the command is disabled exactly when
        /// SaveData would stop there.
        /// </summary>
        private bool CanSaveData()
        {
            return CrewAdjustmentList != null && CrewAdjustmentList.Any();
        }

        private async Task SaveDataAsync()
        {
            // Entities are gathered before any await, so items added to or removed from the list
            // during the request are not part of this save.
            var entityList = CrewAdjustmentList.Select(x => x.Entity).ToList();

            // have to release cancellation token so that we can restablish
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            // Paired with RemoveIsBusy in the finally block, so the busy state clears on success,
            // failure and cancellation alike.
            AddIsBusy();

            try
            {
                // If the crew's PPCId appears in the list returned for this pay id, an alert is
                // shown and no save request is sent.
                var excludedPpcIds = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payId, false, token);

                if (CrewDetails != null && excludedPpcIds != null && excludedPpcIds.Any(x => x.PpcId == CrewDetails.PPCId))
                {
                    VMService.DialogService.Alert(string.Format("Operation cannot been performed for the crew '{0}' as it have been excluded for the current pay period.",CrewDetails.CrewFullName));
                }
                else
                {
                    var result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAdjustments(new Framework.Common.Model.GrossPayroll.SaveCrewAdjustmentsRequest()
                    {
                        AdjustmentList = entityList,
                        IsForBulkAdjustment = false,
                        IsForOffSigners = _isCrewOffsigner,
                    },
                    token);

                    // A null result is reported as a failed save. An empty list means success. A
                    // non-empty list names adjustments that were reported as already added.
                    if (result != null)
                    {
                        if (!result.Any())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Adjustment for {0} have been added successfully.", CrewDetails.CrewFullName));

                            if (_isCrewOffsigner)
                            {
                                // Sends a null message of the given type with the parent context's
                                // ID as token; MVVM Light's messenger delivers it only to
                                // recipients registered with that token.
                                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<CrewDetailsOffsignersDetailViewModel>(null, NavigationContext.ParentNavigationContext.ID);
                            }
                            else
                            {
                                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<Payroll.PayrollItemViewModel>(null, NavigationContext.ParentNavigationContext.ID);
                            }

                            CloseAfterSave();
                        }
                        else
                        {
                            // Joins the names of the returned items with ", ": results naming
                            // items A and B give "A, B". Each name is found in AdjustmentList
                            // where PayScaleItemId equals the result's PayScaleNameId.
                            var adjustmentNames = string.Empty;
                            var count = 0;
                            foreach (var item in result)
                            {
                                var itemName = CrewAdjustmentList.AdjustmentList.Where(z => z.PayScaleItemId == item.PayScaleNameId).FirstOrDefault().PayScaleItemName;
                                if (count == 0)
                                {
                                    adjustmentNames += itemName;
                                }
                                else
                                {
                                    adjustmentNames = adjustmentNames + ", " + itemName;
                                }
                                count++;
                            }

                            VMService.DialogService.Alert(string.Format("Following adjustment(s) are already added for this crew: \n {0}", adjustmentNames));
                        }

                    }
                    else
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                }
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// _crewDetails is cleared through its field, so unlike CrewAdjustmentList no
        /// property-change notification is raised for it.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewAdjustmentList != null)
            {
                _crewAdjustmentList.Cleanup();
                CrewAdjustmentList = null;
            }    
            
            if (_crewDetails != null)
            {
                _crewDetails.Cleanup();
                _crewDetails = null;
            }

            _saveCommand = null;

            base.Cleanup();
            
        }
    }
}
