using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    /// <summary>
    /// Dialog view model for adding, editing or viewing the recovery lines of one invoice detail
    /// line. It hands the edited lines back through caller-supplied callbacks.
    /// </summary>
    public class EntityPOAddEditRecoveryDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        private EntityPORecoveryCollectionViewModel _recoveryLineCollection;
        private string _curId;
        private string _chhId;
        private string _coyId;
        private string _selectedDetailLineId;
        private List<RecoveryEditEntityResponse> _recoveryLines;
        private string _customerCompanyId;
        private string _description;
        private decimal? _amount;
        private Action<List<RecoveryEditEntityResponse>> _actionOnSave;
        private Action<List<RecoveryEditEntityResponse>, string> _actionOnSaveWithIedId;
        private string _coyCurrencyId;
        private int _recoveryItemCount;
        private bool _isViewMode;

        #endregion

        #region Properties

        public EntityPORecoveryCollectionViewModel RecoveryLineCollection
        {
            get { return _recoveryLineCollection; }
            set { Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value); }
        }

        public string CurId
        {
            get { return _curId; }
            set { Set(() => CurId, ref _curId, value); }
        }

        public int RecoveryItemCount
        {
            get { return _recoveryItemCount; }
            set { Set(() => RecoveryItemCount, ref _recoveryItemCount, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Constructor

        public EntityPOAddEditRecoveryDialogViewModel() : base("Add Recovery", "Add Recovery")
        {
            if (IsInDesignMode)
            {
                // Design mode gets an empty collection so the designer has something to bind to.
                RecoveryLineCollection = new EntityPORecoveryCollectionViewModel(NavigationContext, new List<RecoveryEditEntityResponse>());
            }
        }

        #endregion

        #region Overrides

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Cleared on every refresh so lines from an earlier opening can't block the fetch
                // below; only lines passed in this time count.
                _recoveryLines = null;

                var paramData = parameter as Dictionary<string, object>;
                if (paramData != null)
                {
                    if (paramData.ContainsKey("IsView"))
                    {
                        // A null or non-bool value under "IsView" throws on unboxing.
                        IsViewMode = (bool)paramData["IsView"];
                    }

                    if (paramData.ContainsKey("ChartHeaderId"))
                    {
                        _chhId = (string)paramData["ChartHeaderId"];
                    }

                    if (paramData.ContainsKey("CoyId"))
                    {
                        _coyId = (string)paramData["CoyId"];
                    }

                    if (paramData.ContainsKey("SelectedDetailLineId"))
                    {
                        _selectedDetailLineId = (string)paramData["SelectedDetailLineId"];
                    }

                    if (paramData.ContainsKey(Constants.RecoveryLines))
                    {
                        var recoveryLines = paramData[Constants.RecoveryLines] as List<RecoveryEditEntityResponse>;
                        // An empty passed list is treated as absent: _recoveryLines stays null, so
                        // a known detail line id still triggers the fetch.
                        if (recoveryLines != null && recoveryLines.Any())
                        {
                            _recoveryLines = new List<RecoveryEditEntityResponse>();
                            _recoveryLines.AddRange(recoveryLines);

                            // The title changes only if at least one line is not deleted; a list
                            // where every line is deleted keeps "Add Recovery".
                            if (recoveryLines.Any(x => x.IsDeleted == false))
                            {
                                Title = "Edit Recovery";
                            }
                        }
                    }

                    if (paramData.ContainsKey(Constants.InvoiceCurrencyId))
                    {
                        CurId = (string)paramData[Constants.InvoiceCurrencyId];
                    }

                    if (paramData.ContainsKey(Constants.CoyCurrencyId))
                    {
                        _coyCurrencyId = (string)paramData[Constants.CoyCurrencyId];
                    }

                    if (paramData.ContainsKey("Description"))
                    {
                        _description = (string)paramData["Description"];
                    }

                    if (paramData.ContainsKey("Amount"))
                    {
                        // Unboxing needs a boxed decimal or null; a boxed int or double here
                        // throws InvalidCastException.
                        _amount = (decimal?)paramData["Amount"];
                    }

                    if (paramData.ContainsKey("CustomerCompany"))
                    {
                        _customerCompanyId = (string)paramData["CustomerCompany"];
                    }

                    if (paramData.ContainsKey("Action"))
                    {
                        _actionOnSave = paramData["Action"] as Action<List<RecoveryEditEntityResponse>>;
                    }

                    if (paramData.ContainsKey("SaveAction"))
                    {
                        _actionOnSaveWithIedId = paramData["SaveAction"] as Action<List<RecoveryEditEntityResponse>, string>;
                    }

                    // Lines are fetched from the service only when none were passed and a detail
                    // line id is known. Otherwise a collection is built once, and a later refresh
                    // keeps the existing collection and its edits.
                    if (_recoveryLines == null && !string.IsNullOrEmpty(_selectedDetailLineId))
                    {
                        await GetRecoveryLines(_selectedDetailLineId);
                    }
                    else if (RecoveryLineCollection == null)
                    {
                        if (_recoveryLines == null)
                        {
                            _recoveryLines = new List<RecoveryEditEntityResponse>();
                        }

                        // A null or non-positive amount is passed as 0, since a lifted comparison
                        // with null is false (null > 0 and -5 > 0 both give 0).
                        RecoveryLineCollection = new EntityPORecoveryCollectionViewModel(NavigationContext,
                            _recoveryLines, _chhId, _coyId, RaiseCommandChanges, CurId, _coyCurrencyId, null, _description, _amount > 0 ? _amount.Value : 0, _customerCompanyId);
                    }
                }
            }

            RaiseCommandChanges();
        }

        private async Task GetRecoveryLines(string iedId)
        {
            ReleaseCurrentCancelationToken();
            var ct = CreateCurrentCancelationToken();

            List<RecoveryEditEntityResponse> responseList = null;

            AddIsBusy();
            try
            {
                // A cancelled request leaves responseList null, and the else branch then builds an
                // empty collection.
                responseList = await VMService.DataService.AccountsServiceCoreAPI.GetEntInvRecoveryLinesByIedId(iedId, ct);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (responseList != null && responseList.Any())
            {
                Title = IsViewMode == true ? "Invoice Recovery Lines" : "Edit Recovery";

                RecoveryLineCollection = new EntityPORecoveryCollectionViewModel(NavigationContext, responseList, _chhId, _coyId,
                    RaiseCommandChanges, CurId, _coyCurrencyId, null, _description, _amount > 0 ? _amount.Value : 0, _customerCompanyId);
            }
            else
            {
                // A null or empty response still gets a collection, so new lines can be added; the
                // title is left unchanged.
                RecoveryLineCollection = new EntityPORecoveryCollectionViewModel(NavigationContext,responseList ?? new List<RecoveryEditEntityResponse>(), _chhId, _coyId,
                    RaiseCommandChanges, CurId, _coyCurrencyId, null, _description, _amount > 0 ? _amount.Value : 0, _customerCompanyId);
            }
        }

        #endregion

        private bool CanSave()
        {
            // Save is enabled only after the navigation context reports a change.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            if (RecoveryLineCollection != null)
            {
                if (_recoveryLines == null)
                {
                    _recoveryLines = new List<RecoveryEditEntityResponse>();
                }

                _recoveryLines.Clear();
                // Deleted lines are included, so callers receive the IsDeleted flags. The list is
                // rebuilt each time to avoid duplicates from an earlier save.
                _recoveryLines.AddRange(RecoveryLineCollection.Select(x => x.Entity));


                // Both callbacks run when both were supplied. The second also gets the detail line
                // id, which may be null.
                if (_actionOnSave != null)
                {
                    _actionOnSave(_recoveryLines);
                }

                if (_actionOnSaveWithIedId != null)
                {
                    _actionOnSaveWithIedId(_recoveryLines, _selectedDetailLineId);
                }
            }

            // The dialog closes even when no collection exists and no callback runs.
            CloseAfterSave();
        }

        public override void RaiseCommandChanges()
        {
            // The count shown excludes deleted lines, and is 0 before a collection exists.
            RecoveryItemCount = RecoveryLineCollection != null ? RecoveryLineCollection.Count(x => !x.IsDeleted) : 0;

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Releases the collection and drops the caller's callbacks so the dialog keeps no
            // references to them.
            if (_recoveryLineCollection != null)
            {
                _recoveryLineCollection.Cleanup();
                _recoveryLineCollection = null;
            }

            _saveCommand = null;
            _recoveryLines = null;
            _actionOnSave = null;
            _actionOnSaveWithIedId = null;
            base.Cleanup();
        }
    }
}
