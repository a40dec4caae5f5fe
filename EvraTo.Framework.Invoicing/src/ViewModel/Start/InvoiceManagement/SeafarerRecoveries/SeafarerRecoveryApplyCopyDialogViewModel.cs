/*
 * Copies account and auxiliary details, company details, or both, from one chosen seafarer
 * recovery line onto a set of other selected lines, and saves them in one batch. Refresh gets the
 * source line, the target lines and a list-refresh callback from a parameter dictionary. The two
 * flags enable the copy command. Copy rejects a source that is also a target and asks for
 * confirmation before SaveCopyDetails builds one request per target and sends them. An empty
 * result closes the dialog with a success message and a list refresh. A non-empty result opens a
 * save summary, and closing that summary also refreshes the list and closes this dialog.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
    using EvraTo.Framework.Common.ViewModel;

    public class  SeafarerRecoveryApplyCopyDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback supplied by the opener. It is invoked after a fully successful save or when the
        /// save summary closes, so the calling list reloads.
        /// </summary>
        private Action _refreshList;
        /// <summary>
        /// Target lines that receive the copied values. It is set only from the parameter
        /// dictionary and cleared after a fully successful save.
        /// </summary>
        public ObservableCollection<EntSeafarerRecoveriesDetailsResponseViewModel> _selectedItemsForCopy;
        /// <summary>
        /// Source line whose values are copied. Copy compares its SeafarerRecoveryId against every
        /// target's id.
        /// </summary>
        public EntSeafarerRecoveriesDetailsResponseViewModel _selectedCopyItem;

        /// <summary>
        /// When true, the account and the whole block of auxiliary codes come from the source line;
        /// otherwise each target keeps its own.
        /// </summary>
        private bool _isAccountAuxSelected;
        public bool IsAccountAuxSelected
        {
            get => _isAccountAuxSelected;

            set
            {
                // Set returns true only when the value actually changed, so the command's enabled
                // state is re-checked only on a real toggle.
                if (Set(() => IsAccountAuxSelected, ref _isAccountAuxSelected, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// When true, RecoveryCompanyId and RecoveryCoyId both come from the source line; otherwise
        /// each target keeps its own.
        /// </summary>
        private bool _isCoyIdCompanySelected;
        public bool IsCoyIdCompanySelected
        {
            get => _isCoyIdCompanySelected;

            set
            {
                if (Set(() => IsCoyIdCompanySelected, ref _isCoyIdCompanySelected, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _copyCommand;
        /// <summary>
        /// Created on first use. It is enabled while at least one of the two flags is set, as
        /// decided by CanCopy.
        /// </summary>
        public RelayCommand CopyCommand => _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy));

        public SeafarerRecoveryApplyCopyDialogViewModel() 
            : base("Apply Copy Changes", "Apply Copy Changes")
        {
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves the earlier value in place. A value of
        /// the wrong type makes its cast throw an InvalidCastException.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is System.Collections.Generic.Dictionary<string, Object>) //In case a dictionary has been passed
            {
                var paramDict = parameter as System.Collections.Generic.Dictionary<string, Object>;
                {
                    if (paramDict.ContainsKey("RefreshAction"))
                    {
                        _refreshList = (Action)paramDict["RefreshAction"];
                    }

                    if (paramDict.ContainsKey("SelectedItemsForCopy"))
                    {
                        _selectedItemsForCopy = (ObservableCollection<EntSeafarerRecoveriesDetailsResponseViewModel>)paramDict["SelectedItemsForCopy"];
                    }

                    if (paramDict.ContainsKey("SelectedCopyItem"))
                    {
                        _selectedCopyItem = (EntSeafarerRecoveriesDetailsResponseViewModel)paramDict["SelectedCopyItem"];
                    }
                }
            }

            base.Refresh(parameter);
        }

        private bool CanCopy()
        {
            return IsAccountAuxSelected || IsCoyIdCompanySelected;
        }

        private void Copy()
        {
            // If either the source or the targets are missing, the click does nothing and shows no
            // message.
            if (_selectedItemsForCopy != null && _selectedCopyItem != null)
            {
                // Example: a source with id 5 and targets with ids 3, 5 and 8 goes to the else
                // branch, because a line cannot be copied onto itself.
                if (!_selectedItemsForCopy.Any(x => x.SeafarerRecoveryId == _selectedCopyItem.SeafarerRecoveryId))
                {
                    VMService.DialogService.Confirm(new DialogParameters()
                    {
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Content = "Are you sure you want to copy details to all selected invoices lines?",
                        Closed = async (value) =>
                        {
                            // Only a closing value equal to true starts the save; a false or null
                            // value does nothing.
                            if (Equals(value, true))
                            {
                                // Errors in SaveCopyDetails are reported to the user here.
                                try
                                {
                                    await SaveCopyDetails();
                                }
                                catch (Exception ex)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                                }
                            }
                        }
                    });
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "You cannot select the same recovery line for copy from and apply copy changes.");
                }
            }
        }

        /// <summary>
        /// Builds one SeafarerRecoveriesSaveRequest per target line. Account and auxiliary codes
        /// come from the source when IsAccountAuxSelected is set, and the company ids come from the
        /// source when IsCoyIdCompanySelected is set. Every other field comes from the target
        /// itself.
        /// </summary>
        private async Task SaveCopyDetails()
        {
            var saveRequest = new List<SeafarerRecoveriesSaveRequest>();

            if (_selectedItemsForCopy != null && _selectedItemsForCopy.Any() && _selectedCopyItem != null)
            {
                // The account check runs first, so if both flags are set and both source values
                // are blank, only the account message is shown. Either message stops the whole
                // batch before any request is built.
                if(IsAccountAuxSelected && string.IsNullOrWhiteSpace(_selectedCopyItem.Account))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Copied Account details are missing.");
                    return;
                }
                else if(IsCoyIdCompanySelected && string.IsNullOrWhiteSpace(_selectedCopyItem.RecoveryCompany))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Copied Company details are missing");
                    return;
                }
                else
                {
                    foreach (var seafarerRecoveryRow in _selectedItemsForCopy)
                    {
                        // The auxiliary codes are copied as a unit. All eleven come from the same
                        // line and are never mixed between source and target.
                        var auxiliary = !IsAccountAuxSelected ?
                            new AuxiliaryDetail()
                            {
                                Aux7Id = seafarerRecoveryRow.Aux7ShortCode,
                                Aux8Id = seafarerRecoveryRow.Aux8ShortCode,
                                Aux9Id = seafarerRecoveryRow.Aux9ShortCode,
                                DepartmentId = seafarerRecoveryRow.DepartmentShortCode,
                                EmployeeId = seafarerRecoveryRow.EmployeeShortCode,
                                EntityVesselId = seafarerRecoveryRow.EntityVesselShortCode,
                                GroupId = seafarerRecoveryRow.GroupShortCode,
                                ExpenseId = seafarerRecoveryRow.ExpenseShortCode,
                                ProjectId = seafarerRecoveryRow.ProjectShortCode,
                                Hfmc1ShortCode = seafarerRecoveryRow.Hfmc1ShortCode,
                                Hfmc3ShortCode = seafarerRecoveryRow.Hfmc3ShortCode
                            }
                            :
                            new AuxiliaryDetail()
                            {
                                Aux7Id = _selectedCopyItem.Aux7ShortCode,
                                Aux8Id = _selectedCopyItem.Aux8ShortCode,
                                Aux9Id = _selectedCopyItem.Aux9ShortCode,
                                DepartmentId = _selectedCopyItem.DepartmentShortCode,
                                EmployeeId = _selectedCopyItem.EmployeeShortCode,
                                EntityVesselId = _selectedCopyItem.EntityVesselShortCode,
                                GroupId = _selectedCopyItem.GroupShortCode,
                                ExpenseId = _selectedCopyItem.ExpenseShortCode,
                                ProjectId = _selectedCopyItem.ProjectShortCode,
                                Hfmc1ShortCode = _selectedCopyItem.Hfmc1ShortCode,
                                Hfmc3ShortCode = _selectedCopyItem.Hfmc3ShortCode
                            };

                        var account = IsAccountAuxSelected ? _selectedCopyItem.Account : seafarerRecoveryRow.Account;
                        // The check above tests RecoveryCompany, but the values sent are
                        // RecoveryCompanyId and RecoveryCoyId, taken together from the same line.
                        var recoveryCompanyId = IsCoyIdCompanySelected ? _selectedCopyItem.RecoveryCompanyId : seafarerRecoveryRow.RecoveryCompanyId;
                        var recoveryCoyId = IsCoyIdCompanySelected ? _selectedCopyItem.RecoveryCoyId : seafarerRecoveryRow.RecoveryCoyId;

                        // RecoveryAction holds an enum description. It is mapped to the
                        // OCRSeafarerRecoveryAction item name, parsed into the enum and then
                        // turned into its key value. If the mapped name is null or not a member,
                        // Enum.Parse throws, which abandons the whole batch and reaches the error
                        // alert in Copy.
                        saveRequest.Add(new SeafarerRecoveriesSaveRequest()
                        {
                            SeafarerRecoveryId = seafarerRecoveryRow.SeafarerRecoveryId,
                            Account = account,
                            Auxiliary = auxiliary,
                            CrewMovementId = seafarerRecoveryRow.CrewMovementId,
                            IsOBValidated = seafarerRecoveryRow.IsOBValidated,
                            ProcessingStatus = seafarerRecoveryRow.ProcessingStatus,
                            ServiceId = seafarerRecoveryRow.ServiceId,
                            VesselId = seafarerRecoveryRow.VesselId,
                            RecoveryCompanyId = recoveryCompanyId,
                            RecoveryCoyId = recoveryCoyId,
                            Action = EnumsHelper.GetKeyValue((OCRSeafarerRecoveryAction)Enum.Parse(typeof(OCRSeafarerRecoveryAction), EnumsHelper.GetEnumItemFromDescription(typeof(OCRSeafarerRecoveryAction), seafarerRecoveryRow.RecoveryAction))),
                            CrewId = seafarerRecoveryRow.CrewId,
                            CrewPcn = seafarerRecoveryRow.CrewPCN
                        });
                    }
                }

                if (saveRequest != null && saveRequest.Any())
                {
                    var cancellationToken = CreateCurrentCancelationToken();
                    Dictionary<string, string> result = null;

                    // The busy indicator is paired with RemoveIsBusy in finally, so it clears on
                    // success, on failure and on cancellation. Errors other than cancellation
                    // still propagate to the alert in Copy.
                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.SSFinanceAPI.SaveOCRSeafarerRecoveryDetails(saveRequest, cancellationToken);
                    }
                    catch (OperationCanceledException) { return; }
                    finally { RemoveIsBusy(); }

                    // A null or empty result counts as full success. A cancelled save returns
                    // above without a message.
                    if (result == null || result.Count == 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Seafarer recovery details copied successfully.");
                        // Clearing the source and the targets makes a second Copy click do nothing
                        // until Refresh supplies new items.
                        _selectedCopyItem = null;
                        _selectedItemsForCopy = null;
                        _refreshList?.Invoke();

                        Close();
                    }
                    else if (result != null && result.Count > 0)
                    {
                        // The result dictionary is passed to the summary view.
                        // OnSaveSummaryDialogClose refreshes the list and closes this dialog when
                        // the summary is dismissed, and the targets stay set here.
                        VMService.ModuleNavigationService.Invoicing.NavigateSaveSeafarerRecoverySummary(NavigationContext, result, OnSaveSummaryDialogClose);
                    }
                }
            }
        }

        private void OnSaveSummaryDialogClose()
        {
            _refreshList?.Invoke();

            Close();
        }

        /// <summary>
        /// Re-checks CopyCommand's enabled state before the base commands. The null-conditional
        /// call avoids creating the command just to notify it.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _copyCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the callback and the command. The source and target items are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            if (_refreshList != null)
                _refreshList = null;
            _copyCommand = null;
            base.Cleanup();
        }
    }
}
