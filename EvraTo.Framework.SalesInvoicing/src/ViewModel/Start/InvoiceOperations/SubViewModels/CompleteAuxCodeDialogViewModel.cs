/*
 * Drives a dialog where the user completes auxiliary codes on invoice lines that arrive as a
 * CompleteAuxCodeCollectionViewModel through Refresh. Refresh wires the collection's callbacks to
 * this dialog, backs up each line's aux values, asks the accounts service for default aux per
 * customer and account, fills the blanks, and then lets each line record its starting dirty state.
 * Save clears the dirty flag and closes, keeping the edits on the lines. Close asks for
 * confirmation when dirty and, if the user agrees, restores each line's backup. CopyHFMAux pushes
 * the selected line's HFM C1/C3 choices onto every other line that requires them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// Dialog view model; command enablement depends on NavigationContext.IsDirty and the
    /// collection's SelectedItem, so it is re-queried whenever an item or the collection reports a
    /// change.
    /// </summary>
    public class CompleteAuxCodeDialogViewModel : BaseNavigationViewModel
    {
        #region Members 
        /// <summary>
        /// Backing field for the lines being edited; CopyHFMAux reads it directly instead of the
        /// property.
        /// </summary>
        private CompleteAuxCodeCollectionViewModel _completeAuxCodeCollection;
        /// <summary>
        /// Created lazily by SaveCommand and set back to null in Cleanup, so the next access builds
        /// a new command.
        /// </summary>
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily like _saveCommand; RaiseCommandChanges skips it while it is null.
        /// </summary>
        private RelayCommand _copyHFMAuxCommand;
        #endregion // members

        #region Public Properties
        public CompleteAuxCodeCollectionViewModel CompleteAuxCodeCollection
        {
            get { return _completeAuxCodeCollection; }
            set
            {
                // MvvmLight's Set raises PropertyChanged only when the new reference differs from
                // the stored one.
                Set(() => CompleteAuxCodeCollection, ref _completeAuxCodeCollection, value);
            }
        }

        /// <summary>
        /// CanSave is evaluated again each time RaiseCommandChanges calls RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        
        public RelayCommand CopyHFMAuxCommand => _copyHFMAuxCommand ?? (_copyHFMAuxCommand = new RelayCommand(CopyHFMAux, CanCopyHFMAux));
        #endregion

        #region Constructors
        /// <summary>
        /// The base receives the title, the header text and the icon; lines are only filled here
        /// when running inside a designer.
        /// </summary>
        public CompleteAuxCodeDialogViewModel()
            : base("Complete Aux Code", "Complete Aux Code", new ResourceIcon("SalesInvoicingGeometry"))
        {
            // Designer sample: the same three account codes for each of two customers, each line
            // with a different set of applicable aux flags.
            if (IsInDesignMode)
            {
                CompleteAuxCodeCollection = new CompleteAuxCodeCollectionViewModel(NavigationContext, "TQAH", "USD");
                CompleteAuxCodeCollection.Add(new AuxCodeWrapperViewModel(new AuxiliaryParameter() { AccountCode = "321018" }, NavigationContext, "TQAH")
                { Amount = (decimal)3121.23, Description="Line 1", Customer=new KeyValuePair<string, string>("156566", "Northwind Carriers Inc."),
                    AccountAuxFlags = new Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel()
                    {
                        AuxClaims = true, AuxNationality = true, AuxSeasonal = true
                    }
                });
                CompleteAuxCodeCollection.Add(new AuxCodeWrapperViewModel(new AuxiliaryParameter() { AccountCode = "321054" }, NavigationContext, "TQAH")
                {Amount = (decimal)556.12, Description="Line 2", Customer=new KeyValuePair<string, string>("156566", "Northwind Carriers Inc."),
                    AccountAuxFlags = new Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel()
                    {
                        AuxClaims = true, AuxNationality = true, AuxSeasonal = true,  AuxGeneral1 = true, AuxVessel = true
                    }
                });
                CompleteAuxCodeCollection.Add(new AuxCodeWrapperViewModel(new AuxiliaryParameter() { AccountCode = "321090" }, NavigationContext, "TQAH")
                {Amount = (decimal)8658.55, Description="Line 3", Customer=new KeyValuePair<string, string>("156566", "Northwind Carriers Inc."),
                    AccountAuxFlags = new Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel()
                    { AuxRank = true }
                });
                CompleteAuxCodeCollection.Add(new AuxCodeWrapperViewModel(new AuxiliaryParameter() { AccountCode = "321018" }, NavigationContext, "TQAH")
                { Amount = (decimal)3121.23, Description="Line 1", Customer=new KeyValuePair<string, string>("87787", "Bluewater Freight Ltd."),
                    AccountAuxFlags = new Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel()
                    {
                        AuxClaims = true, AuxNationality = true, AuxSeasonal = true
                    }
                });
                CompleteAuxCodeCollection.Add(new AuxCodeWrapperViewModel(new AuxiliaryParameter() { AccountCode = "321054" }, NavigationContext, "TQAH")
                {Amount = (decimal)556.12, Description="Line 2", Customer=new KeyValuePair<string, string>("87787", "Bluewater Freight Ltd."),
                    AccountAuxFlags = new Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel()
                    {
                        AuxClaims = true, AuxNationality = true, AuxSeasonal = true,  AuxGeneral1 = true, AuxVessel = true
                    }
                });
                CompleteAuxCodeCollection.Add(new AuxCodeWrapperViewModel(new AuxiliaryParameter() { AccountCode = "321090" }, NavigationContext, "TQAH")
                {Amount = (decimal)8658.55, Description="Line 3", Customer=new KeyValuePair<string, string>("87787", "Bluewater Freight Ltd."),
                    AccountAuxFlags = new Framework.Common.Module.ViewModelBase.ApplicableAccountAuxiliariesViewModel()
                    { AuxRank = true }
                });
            }
        }
        #endregion // Constructors
        #region Base override Methods
        /// <summary>
        /// Runs as async void: the code after the await resumes once the service answers, and
        /// base.Refresh is called only at the very end, after the merge.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            //Load data
            if (parameter != null)
            {
                // The parameter is cast with as, so only a CompleteAuxCodeCollectionViewModel is
                // taken.
                CompleteAuxCodeCollection = parameter as CompleteAuxCodeCollectionViewModel;
                // These callbacks let the collection re-query this dialog's commands and mark the
                // navigation context dirty.
                CompleteAuxCodeCollection.RaiseParentCommandChanges = RaiseCommandChanges;
                CompleteAuxCodeCollection.SetMarkIsDirty = AddIsDirty;
                CompleteAuxCodeCollection.RefreshCustomerAux();
                // The backup is taken before any defaults are merged, so a confirmed cancel in
                // Confirm also discards the merged defaults.
                CompleteAuxCodeCollection.ToList().ForEach(x => x.TakeAuxBackup());

                List<string> customers = CompleteAuxCodeCollection.GetAllCustomers();
                List<string> accounts = CompleteAuxCodeCollection.GetAllAccountCode();
                // The service is called only when at least one customer and one account code
                // exist.
                if (customers.Any() && accounts.Any())
                {
                    List<AuxiliaryParameter> listCustomerAux = new List<AuxiliaryParameter>();
                    ReleaseCurrentCancelationToken();
                    // The token is read right after the current one is released and is passed to
                    // the service call.
                    CancellationToken token = GetCurrentCancellationToken();

                    // Busy is removed in finally, so the indicator is cleared even when the call
                    // throws.
                    AddIsBusy();
                    try
                    {
                        // A cancellation is swallowed by the empty catch, leaving listCustomerAux
                        // as the empty list, so the branch that only wires the items runs.
                        listCustomerAux = await VMService.DataService.AccountsServiceCoreAPI.GetDefaultAuxByCustomerId(new GetDefaultAuxByCustomerIdRequest
                        {
                            SupplierAccountingCompanyId = CompleteAuxCodeCollection.AccountingCompanyId,
                            CustomerId = customers,
                            AccountId = accounts,
                        }, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // With defaults available every line is merged; otherwise the else branch only
                    // subscribes and notifies.
                    if (listCustomerAux != null && listCustomerAux.Any())
                    {
                        if (CompleteAuxCodeCollection != null && CompleteAuxCodeCollection.Any())
                        {
                            foreach (AuxCodeWrapperViewModel item in CompleteAuxCodeCollection)
                            {
                                // A default must match both the line's customer key and its
                                // account code; if several match, the first wins. For example, a
                                // line for customer 156566 and account 321054 only takes the
                                // default for that exact pair.
                                AuxiliaryParameter aux = listCustomerAux.Where(x => x.CustomerId == item.Customer.Key && x.AccountCode == item.Entity.AccountCode).FirstOrDefault();
                                if (aux != null)
                                {
                                    // A line with no detail adopts the service's detail object as
                                    // it is; otherwise its fields are merged one by one.
                                    if (item.Entity.AuxiliaryDetail == null)
                                    {
                                        item.Entity.AuxiliaryDetail = aux.AuxiliaryDetail;
                                    }
                                    else
                                    {
                                        // A field the line already holds, one that is not blank,
                                        // wins over the default. The vessel field is kept or
                                        // filled only when the Vessel flag is true, and is cleared
                                        // to null in every other case.
                                        if (item.AccountAuxFlags != null && item.AccountAuxFlags.Vessel.HasValue && item.AccountAuxFlags.Vessel.Value)
                                            item.Entity.AuxiliaryDetail.EntityVesselId = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.EntityVesselId) ? item.Entity.AuxiliaryDetail.EntityVesselId : aux.AuxiliaryDetail.EntityVesselId;
                                        else
                                            item.Entity.AuxiliaryDetail.EntityVesselId = null;
                                        // For example, a blank DepartmentId takes the default
                                        // "D1", while an existing "D2" is kept.
                                        item.Entity.AuxiliaryDetail.DepartmentId = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.DepartmentId) ? item.Entity.AuxiliaryDetail.DepartmentId : aux.AuxiliaryDetail.DepartmentId;
                                        item.Entity.AuxiliaryDetail.EmployeeId = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.EmployeeId) ? item.Entity.AuxiliaryDetail.EmployeeId : aux.AuxiliaryDetail.EmployeeId;
                                        item.Entity.AuxiliaryDetail.ProjectId = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.ProjectId) ? item.Entity.AuxiliaryDetail.ProjectId : aux.AuxiliaryDetail.ProjectId;
                                        // Group follows the vessel rule: filled only when the
                                        // Group flag is true, and cleared otherwise.
                                        if (item.AccountAuxFlags != null && item.AccountAuxFlags.Group.HasValue && item.AccountAuxFlags.Group.Value)
                                            item.Entity.AuxiliaryDetail.GroupId = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.GroupId) ? item.Entity.AuxiliaryDetail.GroupId : aux.AuxiliaryDetail.GroupId;
                                        else
                                            item.Entity.AuxiliaryDetail.GroupId = null;
                                        item.Entity.AuxiliaryDetail.ExpenseId = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.ExpenseId) ? item.Entity.AuxiliaryDetail.ExpenseId : aux.AuxiliaryDetail.ExpenseId;
                                        item.Entity.AuxiliaryDetail.Aux7Id = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.Aux7Id) ? item.Entity.AuxiliaryDetail.Aux7Id : aux.AuxiliaryDetail.Aux7Id;
                                        item.Entity.AuxiliaryDetail.Aux8Id = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.Aux8Id) ? item.Entity.AuxiliaryDetail.Aux8Id : aux.AuxiliaryDetail.Aux8Id;
                                        item.Entity.AuxiliaryDetail.Aux9Id = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.Aux9Id) ? item.Entity.AuxiliaryDetail.Aux9Id : aux.AuxiliaryDetail.Aux9Id;
                                        // The HFM C1 and C3 short codes are merged with the same
                                        // rule as the other fields.
                                        item.Entity.AuxiliaryDetail.Hfmc1ShortCode = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.Hfmc1ShortCode) ? item.Entity.AuxiliaryDetail.Hfmc1ShortCode : aux.AuxiliaryDetail.Hfmc1ShortCode;
                                        item.Entity.AuxiliaryDetail.Hfmc3ShortCode = !string.IsNullOrWhiteSpace(item.Entity.AuxiliaryDetail.Hfmc3ShortCode) ? item.Entity.AuxiliaryDetail.Hfmc3ShortCode : aux.AuxiliaryDetail.Hfmc3ShortCode;
                                    }
                                }
                                // Any property change on a line now re-queries Save and
                                // CopyHFMAux.
                                item.PropertyChanged += Item_PropertyChanged;
                                // Assigning the property to itself runs its setter again with the
                                // current flags.
                                item.AccountAuxFlags = item.AccountAuxFlags;
                                // Raised after the merge, so the line's incomplete indicator
                                // reflects the filled defaults.
                                item.RaiseIsAuxIncompleteChanged();
                            }
                        }
                    }
                    else
                    {
                        if (CompleteAuxCodeCollection != null && CompleteAuxCodeCollection.Any())
                        {
                            foreach (AuxCodeWrapperViewModel item in CompleteAuxCodeCollection)
                            {
                                item.PropertyChanged += Item_PropertyChanged;
                                item.AccountAuxFlags = item.AccountAuxFlags;
                                item.RaiseIsAuxIncompleteChanged();
                            }
                        }
                    }
                }

                // Runs after all merging, so each line records its starting state with the merged
                // values in place.
                CompleteAuxCodeCollection.ToList().ForEach(x => x.SetStartMarkDirty());
            }
            // Called even when the parameter is null.
            base.Refresh(parameter);
        }
        #endregion
        #region Command Methods 
        /// <summary>
        /// Shared handler for every line's PropertyChanged event.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The null-conditional calls are needed because the commands exist only after their first
        /// access and are cleared in Cleanup.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _copyHFMAuxCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Save is enabled only when there are unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Clearing the dirty flag first and calling base.Close skips the confirmation in this
        /// class's Close; the edited values stay on the lines because no backup is restored.
        /// </summary>
        private void Save()
        {
            ClearIsDirty();
            base.Close();
        }

        /// <summary>
        /// With unsaved changes, closing waits for the user's answer in Confirm; otherwise it
        /// closes at once.
        /// </summary>
        public override void Close()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?",
                    Confirm);
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// Only an explicit true closes the dialog; false or null keeps it open and leaves the
        /// edits in place.
        /// </summary>
        private void Confirm(bool? close)
        {
            if (close == true)
            {
                if (CompleteAuxCodeCollection != null)
                {
                    // Restores each line to the values saved by TakeAuxBackup during Refresh.
                    CompleteAuxCodeCollection.ToList().ForEach(x => x.ResetAuxBackup());
                }
                // Cleared before base.Close so the closed dialog no longer reports unsaved
                // changes.
                ClearIsDirty();
                base.Close();
            }
        }

        /// <summary>
        /// The copy runs only after the user confirms.
        /// </summary>
        private void CopyHFMAux()
        {
            VMService.DialogService.Confirm("Are you sure you want to copy selected invoice lines HFM aux to all other lines ?", (bool? confirm) =>
            {
                if (confirm.HasValue && confirm.Value)
                {
                    // The selected line is read when the answer arrives, not when the command was
                    // invoked.
                    AuxCodeWrapperViewModel item = _completeAuxCodeCollection.SelectedItem;
                    AuxiliaryListLookupWrapper selectedHFMC1 = item.AuxiliaryLookups.Hfmc1Lookup?.SelectedItem;
                    AuxiliaryListLookupWrapper selectedHFMC3 = item.AuxiliaryLookups.Hfmc3Lookup?.SelectedItem;
                    // Every line except the selected one, compared by reference.
                    foreach (AuxCodeWrapperViewModel selecteItem in _completeAuxCodeCollection.Where(x => x != item))
                    {
                        // A missing detail is created so InitAuxHfmC1C3 always receives an object.
                        if (selecteItem.Entity.AuxiliaryDetail == null)
                            selecteItem.Entity.AuxiliaryDetail = new AuxiliaryDetail();

                        selecteItem.AuxiliaryLookups.InitAuxHfmC1C3(selecteItem.Entity.AuxiliaryDetail);
                        // Copied only when the source has a C1 choice and the target line requires
                        // C1. The target gets a new wrapper built from a new AuxiliaryResponse
                        // holding the five copied fields, so it does not share the source line's
                        // wrapper.
                        if (selectedHFMC1 != null && selecteItem.AuxiliaryLookups != null && selecteItem.AuxiliaryLookups.IsAuxiliaryHfmc1Required)
                        {
                            selecteItem.AuxiliaryLookups.Hfmc1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(
                                new AuxiliaryResponse
                                {
                                    CoyID = selectedHFMC1.Entity.CoyID,
                                    Description = selectedHFMC1.Entity.Description,
                                    Identifier = selectedHFMC1.Entity.Identifier,
                                    ShortCode = selectedHFMC1.Entity.ShortCode,
                                    Type = selectedHFMC1.Entity.Type,
                                }, Auxiliary.Hfmc1);
                        }
                        // Same rule as for C1, checked separately, so a line may receive C1
                        // without C3 or the other way round.
                        if (selectedHFMC3 != null && selecteItem.AuxiliaryLookups != null && selecteItem.AuxiliaryLookups.IsAuxiliaryHfmc3Required)
                        {
                            selecteItem.AuxiliaryLookups.Hfmc3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(
                            new AuxiliaryResponse
                            {
                                CoyID = selectedHFMC3.Entity.CoyID,
                                Description = selectedHFMC3.Entity.Description,
                                Identifier = selectedHFMC3.Entity.Identifier,
                                ShortCode = selectedHFMC3.Entity.ShortCode,
                                Type = selectedHFMC3.Entity.Type,
                            }, Auxiliary.Hfmc3);
                        }
                        // Refreshes the line's incomplete indicator after the copy.
                        selecteItem.RaiseIsAuxIncompleteChanged();

                    }
                }
            });
        }
        /// <summary>
        /// Copying needs a selected line to copy from.
        /// </summary>
        private bool CanCopyHFMAux()
        {
            return CompleteAuxCodeCollection != null && CompleteAuxCodeCollection.SelectedItem != null;
        }
        #endregion
        #region Clean up
        /// <summary>
        /// Drops both commands so they are rebuilt on their next access.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _copyHFMAuxCommand = null;
            base.Cleanup();
        }
        #endregion // Clean up
    }
}
