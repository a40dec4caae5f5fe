/*
 * Wraps one lock-in-process detail record for data binding. When it is built with a list of
 * records, it also acts as a group row that holds a child view model for each record. Each child's
 * SetAllLockInProcessReqSelected delegate is wired to the parent, so the parent can recompute
 * IsSelectAllInv. The check command pushes the parent's select-all flag down to every child. The
 * unlock command is enabled while some child has IsSelectData set. After a Yes confirmation it
 * sends the selected children to the accounts service, alerts on the returned text and, on
 * success, awaits both refresh delegates. Cleanup drops the children, delegates and cached
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class FNLockInProcessDetailsResponseViewModel : BaseEntityWrapper<FNLockInProcessDetailsResponse>
    {
        public delegate void SetAllLockInProcessReqSelectChanged();
        /// <summary>
        /// The parent attaches SetAllInvoiceSelectedOnSingleInvoiceSelection to each child's
        /// delegate, so invoking it on a child makes the parent re-evaluate its select-all flag and
        /// command state.
        /// </summary>
        public SetAllLockInProcessReqSelectChanged SetAllLockInProcessReqSelected;
        public delegate System.Threading.Tasks.Task RefreshAfterLockInProcessReqUnlocked();
        /// <summary>
        /// Set only on an instance built with a non-empty child list; after a successful unlock it
        /// is awaited together with RefreshCount.
        /// </summary>
        public RefreshAfterLockInProcessReqUnlocked RefreshAfterLockInProcessReqIsUnlocked;
        /// <summary>
        /// Handed to the children as well, so every instance in a group shares the same
        /// count-refresh callback.
        /// </summary>
        public Func<System.Threading.Tasks.Task> RefreshCount;

        #region Properties

        bool _isSelected = false;

        bool _isSelectAllInv = false;
        /// <summary>
        /// Written directly by SetInvoiceSelected as well as through the IsSelectData setter.
        /// </summary>
        bool _isSelectData = false;
        SpecialisedObservableCollection<FNLockInProcessDetailsResponseViewModel> _lockInProcessDataList = null;
        int _reqCount = 0;
        /// <summary>
        /// Without an entity the getter returns default(DateTime) and the setter does nothing. With
        /// an entity, the value is marked dirty only when it differs, but PropertyChanged is raised
        /// on every set.
        /// </summary>
        public System.DateTime LPD_CreatedOn
        {
            get { return Entity?.LPD_CreatedOn ?? new System.DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LPD_CreatedOn, value))
                    {
                        Entity.LPD_CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LPD_CreatedOn);
                }                
            }
        }
        public System.DateTime LPD_CreatedOnUTC
        {
            get { return Entity?.LPD_CreatedOnUTC ?? new System.DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LPD_CreatedOnUTC, value))
                    {
                        Entity.LPD_CreatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LPD_CreatedOnUTC);
                }
            }
        }
        /// <summary>
        /// Returns Guid.Empty when there is no entity.
        /// </summary>
        public System.Guid RowGuid
        {
            get { return Entity?.RowGuid ?? new System.Guid(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RowGuid, value))
                    {
                        Entity.RowGuid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowGuid);
                }
            }
        }
        /// <summary>
        /// String properties return null when there is no entity; the same set pattern applies:
        /// dirty only on change, notification on every set with an entity.
        /// </summary>
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string FK_MatchId
        {
            get { return Entity?.FK_MatchId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FK_MatchId, value))
                    {
                        Entity.FK_MatchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FK_MatchId);
                }
            }
        }
        public string ModuleId
        {
            get { return Entity?.ModuleId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleId);
                }
            }
        }
        public string LPD_Remark
        {
            get { return Entity?.LPD_Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LPD_Remark, value))
                    {
                        Entity.LPD_Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LPD_Remark);
                }
            }
        }
        #endregion

        #region Command Defines

        RelayCommand<FNLockInProcessDetailsResponseViewModel> _showLockInProcessDataListCommand = null;
        /// <summary>
        /// Each command is created on first read and cached in its field. Cleanup clears the field,
        /// so a later read builds a fresh command.
        /// </summary>
        public RelayCommand<FNLockInProcessDetailsResponseViewModel> ShowLockInProcessDataListCommand
        {
            get
            {
                return _showLockInProcessDataListCommand ?? (_showLockInProcessDataListCommand = new RelayCommand<FNLockInProcessDetailsResponseViewModel>(ShowLockInProcessDataList));
            }
        }

        RelayCommand<FNLockInProcessDetailsResponseViewModel> _hideLockInProcessDataListCommand = null;
        public RelayCommand<FNLockInProcessDetailsResponseViewModel> HideLockInProcessDataListCommand
        {
            get
            {
                return _hideLockInProcessDataListCommand ?? (_hideLockInProcessDataListCommand = new RelayCommand<FNLockInProcessDetailsResponseViewModel>(HideLockInProcessDataList));
            }
        }

        RelayCommand<FNLockInProcessDetailsResponseViewModel> _checkLockInProcessDataCommand = null;
        public RelayCommand<FNLockInProcessDetailsResponseViewModel> CheckLockInProcessDataCommand
        {
            get
            {
                return _checkLockInProcessDataCommand ?? (_checkLockInProcessDataCommand = new RelayCommand<FNLockInProcessDetailsResponseViewModel>(CheckLockInProcessDataRequest));
            }
        }

        RelayCommand<FNLockInProcessDetailsResponseViewModel> _unlockLockInProcessRequestCommand = null;
        public RelayCommand<FNLockInProcessDetailsResponseViewModel> UnlockLockInProcessRequestCommand
        {
            get
            {
                // CanUnlockProcessData is the CanExecute check, so the command is enabled only
                // while the passed item has at least one child with IsSelectData set;
                // RaiseCommandChanges makes bound controls ask again.
                return _unlockLockInProcessRequestCommand ?? (_unlockLockInProcessRequestCommand = new RelayCommand<FNLockInProcessDetailsResponseViewModel>(UnlockProcessData, CanUnlockProcessData));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Children are built with a null list and a null refresh delegate, so they have no
        /// children of their own and never store a refresh callback. They do receive refreshCount,
        /// and they start with dirty marking off.
        /// </summary>
        public FNLockInProcessDetailsResponseViewModel(FNLockInProcessDetailsResponse entity, 
                                                       INavigationContext context,
                                                       List<FNLockInProcessDetailsResponse> lockInProcessDataList,
                                                       RefreshAfterLockInProcessReqUnlocked refreshAfterLockInProcessReqUnlocked,
                                                       Func<System.Threading.Tasks.Task> refreshCount,
                                                       bool isStartMarkingDirty)
                                                       : base(entity, context, false, isStartMarkingDirty, true)
        {
            RefreshCount = refreshCount;

            // With a null or empty list no child collection is created and the refresh delegate is
            // not stored, so a successful unlock from this instance shows the alert but skips
            // refreshing.
            if (lockInProcessDataList != null && lockInProcessDataList.Any())
            {
                // NavigationContext is read here after the base constructor has run, so each child
                // shares the parent's context.
                LockInProcessDataList = new SpecialisedObservableCollection<FNLockInProcessDetailsResponseViewModel>(lockInProcessDataList.Select(y => new FNLockInProcessDetailsResponseViewModel(
                                                                                                                                                        y, NavigationContext, null, null, refreshCount, false)));


                if (LockInProcessDataList != null)
                {
                    foreach (var item in LockInProcessDataList)
                    {
                        item.SetAllLockInProcessReqSelected += SetAllInvoiceSelectedOnSingleInvoiceSelection;
                    }
                }

                // Adding to a null delegate simply assigns it, so this holds exactly the passed
                // callback, or null if null was passed.
                RefreshAfterLockInProcessReqIsUnlocked += refreshAfterLockInProcessReqUnlocked;
            }
        }

        /// <summary>
        /// The null-conditional call covers the case where the unlock command has not been read yet
        /// and so does not exist.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            _unlockLockInProcessRequestCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Expands the row passed in to show its records; a null argument is ignored.
        /// </summary>
        private void ShowLockInProcessDataList(FNLockInProcessDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Collapses the row passed in; a null argument is ignored.
        /// </summary>
        private void HideLockInProcessDataList(FNLockInProcessDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
        }

        /// <summary>
        /// Selection summary: IsSelectAllInv becomes true only when every child has IsSelectData
        /// set. For example, two of three children selected gives false, and no children gives
        /// false. The command refresh then updates the unlock button.
        /// </summary>
        private void SetAllInvoiceSelectedOnSingleInvoiceSelection()
        {
            if (LockInProcessDataList != null && LockInProcessDataList.Any())
            {
                if (LockInProcessDataList.All(x => x.IsSelectData))
                    IsSelectAllInv = true;
                else
                    IsSelectAllInv = false;
            }
            else
                IsSelectAllInv = false;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the backing field directly and raises the change itself, then refreshes this
        /// child's commands; it does not invoke SetAllLockInProcessReqSelected, so pushing values
        /// down from the parent does not call back into it.
        /// </summary>
        private void SetInvoiceSelected(bool setSelectValue)
        {
            _isSelectData = setSelectValue;
            RaisePropertyChanged(() => IsSelectData);

            RaiseCommandChanges();
        }

        /// <summary>
        /// Copies selectedItem.IsSelectAllInv to every child of selectedItem, so checking the
        /// header selects all rows and unchecking clears them. A null item or an empty list does
        /// nothing.
        /// </summary>
        private void CheckLockInProcessDataRequest(FNLockInProcessDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.LockInProcessDataList != null && selectedItem.LockInProcessDataList.Any())
            {
                foreach (var item in selectedItem.LockInProcessDataList)
                {
                    item.SetInvoiceSelected(selectedItem.IsSelectAllInv);
                }

                RaiseCommandChanges();
            }
        }

        private bool CanUnlockProcessData(FNLockInProcessDetailsResponseViewModel selectedItem)
        {
            // True when selectedItem has a child list containing at least one child with
            // IsSelectData set; a null item or null list gives false.
            return selectedItem != null && selectedItem.LockInProcessDataList != null && selectedItem.LockInProcessDataList.Any(x => x.IsSelectData) ? true : false;
        }

        /// <summary>
        /// Only an explicit true from the dialog starts the unlock; No (false) or a dismissal
        /// (null) does nothing.
        /// </summary>
        private void UnlockProcessData(FNLockInProcessDetailsResponseViewModel selectedItem)
        {
            DialogParameters parameters = new DialogParameters()
            {
                Content = "Are you sure you want to unlock the selected record(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async delegate (bool? returnValue)
                {
                    if (object.Equals(returnValue, true))
                    {
                        // The request task is started without being awaited, so the dialog's
                        // Closed handler returns at once.
                        var task = UnlockIssueBatchInvRequest(selectedItem);
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// The CanUnlockProcessData check is repeated here because the selection can change while
        /// the dialog is open. If no child is selected when the user confirms, nothing is sent.
        /// </summary>
        private async System.Threading.Tasks.Task UnlockIssueBatchInvRequest(FNLockInProcessDetailsResponseViewModel selectedItem)
        {
            if (CanUnlockProcessData(selectedItem))
            {
                UpdateResponse<string> result = null;
                // The busy count is raised here and lowered in the finally block, so it drops even
                // when the call fails or is cancelled.
                AddIsBusy();
                try
                {
                    List<ProcessingRecordDetails> request = new List<ProcessingRecordDetails>();

                    if (LockInProcessDataList != null && LockInProcessDataList.Any())
                    {
                        // The module is taken from the first child's ModuleId: EnumsHelper maps
                        // that key to an enum item name, which is then parsed. Every record in the
                        // request is sent with that one module.
                        LockProcessModule moduleEnum = (LockProcessModule)(System.Enum.Parse(typeof(LockProcessModule), EnumsHelper.GetEnumItemFromKeyValue(typeof(LockProcessModule), LockInProcessDataList.First().ModuleId.ToString())));

                        // A child is included when any one of IsSelected, IsSelectData or
                        // IsSelectAllInv is set, not only when its row checkbox is ticked.
                        request.AddRange(LockInProcessDataList.Where(x => x.IsSelected || x.IsSelectData || x.IsSelectAllInv)
                                                              .Select(y => new ProcessingRecordDetails()
                                                              {
                                                                  CoyId = y.CoyId,
                                                                  FKMatchId = y.FK_MatchId,
                                                                  ModuleId = moduleEnum,
                                                                  Remark = y.LPD_Remark
                                                              }));
                    }

                    // On cancellation the exception is swallowed and result stays null, so the
                    // flow falls through to the failure alert below.
                    result = await VMService.DataService.AccountsServiceCoreAPI.UnlockProcessRecord(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }//Do nothing it's a valid cancellation
                finally
                {
                    RemoveIsBusy();
                }

                // A blank or whitespace Result counts as success. Non-blank text is shown as an
                // information message, and a null result, as after cancellation, shows the failure
                // text.
                if (result != null && string.IsNullOrWhiteSpace(result.Result))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Voucher(s) unlocked successfully.");
                    if (RefreshAfterLockInProcessReqIsUnlocked != null)
                        await System.Threading.Tasks.Task.WhenAll(RefreshAfterLockInProcessReqIsUnlocked(), RefreshCount());
                }
                else if (result != null && !string.IsNullOrWhiteSpace(result.Result))
                {
                    VMService.DialogService.AlertOnUI(MessageType.INFORMATION, result.Result);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Voucher unlocked failed.");
                }                
            }
        }
        
        #endregion
        #region Clean-up
        /// <summary>
        /// Cleans the child collection before dropping it, then clears the delegates and cached
        /// commands, so this instance no longer holds the callbacks it was given.
        /// </summary>
        public override void Cleanup()
        {
            if (LockInProcessDataList != null)
            {
                LockInProcessDataList.Cleanup();
                LockInProcessDataList = null;
            }
            SetAllLockInProcessReqSelected = null;
            RefreshAfterLockInProcessReqIsUnlocked = null;
            RefreshCount = null;
            _unlockLockInProcessRequestCommand = null;
            _showLockInProcessDataListCommand = null;
            _hideLockInProcessDataListCommand = null;
            _checkLockInProcessDataCommand = null;
            base.Cleanup();
        }
        #endregion

        public SpecialisedObservableCollection<FNLockInProcessDetailsResponseViewModel> LockInProcessDataList
        {
            get { return _lockInProcessDataList; }
            set
            {
                _lockInProcessDataList = value;
                RaisePropertyChanged(() => LockInProcessDataList);
            }
        }

        /// <summary>
        /// The setter raises only the property change; callers that need the unlock command
        /// refreshed call RaiseCommandChanges themselves.
        /// </summary>
        public bool IsSelectAllInv
        {
            get { return _isSelectAllInv; }
            set
            {
                _isSelectAllInv = value;
                RaisePropertyChanged(() => IsSelectAllInv);
            }
        }

        /// <summary>
        /// Setting this through the property does not notify the parent or refresh commands; the
        /// parent learns of the change only when the child's SetAllLockInProcessReqSelected
        /// delegate is invoked.
        /// </summary>
        public bool IsSelectData
        {
            get { return _isSelectData; }
            set
            {
                _isSelectData = value;
                RaisePropertyChanged(() => IsSelectData);
            }
        }

    }
}
