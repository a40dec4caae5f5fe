/*
 * Runs a dialog for adding, editing or viewing the recovery lines attached to one invoice detail
 * line. RefreshAsync reads company, currency and callback settings from a navigation dictionary
 * and creates an EntityPORecoveryCollectionViewModel over the shared _recoveryLines list. When an
 * IedId and a customer company are given, it also fetches the existing lines from the accounts
 * service. The collection calls back into RaiseCommandChanges, which keeps RecoveryItemCount and
 * the Save command's enabled state current. Save copies each row's entity back into
 * _recoveryLines, passes the list to whichever save callbacks were supplied and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public partial class EntityPOAddEditRecoveryDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private EntityPORecoveryCollectionViewModel _recoveryLineCollection;
        private string _curId;
        private string _chhId;

        private string _coyId;
        private string _selectedDetailLineId;
        /// <summary>
        /// Shared by GetRecoveryLines, which replaces it with the fetched list, and Save, which
        /// clears and refills it. Both save callbacks receive this same list object.
        /// </summary>
        private List<RecoveryEditEntityResponse> _recoveryLines;
        private string _customerCompanyId;

        private string _description;
        private decimal? _amount;

        private Action<List<RecoveryEditEntityResponse>> _actionOnSave;
        private Action<List<RecoveryEditEntityResponse>, string> _actionOnSaveWithIedId;

        private string _coyCurrencyId;

        /// <summary>
        /// Number of rows not marked deleted, recomputed after each load and on every
        /// RaiseCommandChanges.
        /// </summary>
        private int _recoveryItemCount = 0;

        private bool _isViewMode;
        #endregion



        public EntityPORecoveryCollectionViewModel RecoveryLineCollection
        {
            get => _recoveryLineCollection;
            set => Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value);
        }
        public string CurId
        {
            get { return _curId; }
            set { Set(() => CurId, ref _curId, value); }
        }
        public int RecoveryItemCount
        {
            get => _recoveryItemCount;
            set
            {
                Set(() => RecoveryItemCount, ref _recoveryItemCount, value);
            }
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }



        #region ICommand

        RelayCommand _saveCommand;

        public RelayCommand SaveCommand =>
                    _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructors

        public EntityPOAddEditRecoveryDialogViewModel() : base($"Add Recovery", "Add Recovery", null)
        {
            // Only design mode creates a collection here, and it is empty; at run time the
            // collection is created in RefreshAsync.
            if (IsInDesignMode)
                RecoveryLineCollection = new EntityPORecoveryCollectionViewModel(NavigationContext, new List<RecoveryEditEntityResponse>(), null,null,null,null,null,null,String.Empty,null,null);
        }

        public override async Task RefreshAsync(object parameter)
        {
            var navParamters = parameter as Dictionary<string, object>;
            // Without a ChhId key nothing is set up and RecoveryLineCollection stays null. With
            // it, AccountingCompanyId and CoyCurrencyId must also be present, or the indexer
            // throws.
            if (navParamters != null && navParamters.ContainsKey("ChhId"))
            {
                _chhId = parameter == null ? null : Convert.ToString(navParamters["ChhId"]);
                _coyId = navParamters["AccountingCompanyId"].ToString();
                _coyCurrencyId = navParamters["CoyCurrencyId"].ToString();

                // RaiseCommandChanges is handed to the collection as its change callback.
                // _recoveryLines is still null here unless an earlier load filled it.
                RecoveryLineCollection = new EntityPORecoveryCollectionViewModel(NavigationContext, _recoveryLines, _chhId, _coyId, RaiseCommandChanges, _curId,_coyCurrencyId,null,null,null,null);

                // Both callbacks are optional and independent; if both are supplied, Save invokes
                // both.
                if(navParamters.ContainsKey("ActionOnSave"))
                    _actionOnSave = navParamters["ActionOnSave"] as Action<List<RecoveryEditEntityResponse>>;
                if(navParamters.ContainsKey("ActionOnSaveWithIedId"))
                    _actionOnSaveWithIedId = navParamters["ActionOnSaveWithIedId"] as Action<List<RecoveryEditEntityResponse>, string>;

                if (navParamters.ContainsKey("ViewMode"))
                {
                    var viewMode = Convert.ToBoolean((navParamters["ViewMode"]));
                    // ViewMode can only switch view mode on; a false value leaves IsViewMode as it
                    // was.
                    if (viewMode)
                        IsViewMode = viewMode;
                }
                if (navParamters.ContainsKey("IedId"))
                {
                    _selectedDetailLineId = navParamters.ContainsKey("IedId") ? navParamters["IedId"] as String : null;
                    // In this branch CustomerCompanyId must be present, while Description and
                    // Amount are optional. The as casts yield null for a value of another type, so
                    // a boxed int amount of 5 becomes null rather than 5m.
                    _customerCompanyId = navParamters["CustomerCompanyId"].ToString();
                    _description = navParamters.ContainsKey("Description") ? navParamters["Description"] as string : null;
                    _amount = navParamters.ContainsKey("Amount") ? navParamters["Amount"] as decimal? : null;

                    _recoveryLineCollection._selectedTaxCoyId = _customerCompanyId;

                    // Existing lines are fetched only when a customer company is given. Otherwise
                    // the collection keeps the lines it was built with.
                    if (!string.IsNullOrWhiteSpace(_customerCompanyId))
                    {
                        _recoveryLineCollection._ediDescription = _description;
                        _recoveryLineCollection._ediLineAmount = _amount;

                        await GetRecoveryLines(_selectedDetailLineId);
                    }
                }
            }
        }


        private async Task GetRecoveryLines(string iedId)
        {
            AddIsBusy();
            try
            {
                // If the fetch throws, the error message is shown and _recoveryLines keeps its
                // previous value. The item count below is recomputed after finally, whether or not
                // the fetch succeeded.
                _recoveryLines = await VMService.DataService.AccountsServiceCoreAPI.GetEntInvRecoveryLinesByIedId(iedId, System.Threading.CancellationToken.None);
                RecoveryLineCollection.RefreshRecoveryCollection(_recoveryLines);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }

            RecoveryItemCount = RecoveryLineCollection != null ? RecoveryLineCollection.Count(x => !x.IsDeleted) : 0;
        }
        #endregion

        #region Methods

        private bool CanSave()
        {
            // Save is enabled only once the navigation context reports unsaved changes, and
            // RaiseCommandChanges re-evaluates this.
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
                // Every row's entity is copied in collection order, including rows whose IsDeleted
                // is set.
                _recoveryLines.AddRange(RecoveryLineCollection.Select(x => x.Entity));

                if (_actionOnSave != null)
                	_actionOnSave.Invoke(_recoveryLines);
				if (_actionOnSaveWithIedId != null)
					_actionOnSaveWithIedId.Invoke(_recoveryLines, _selectedDetailLineId);
			}
			// The dialog closes even when there is no collection, in which case no callback runs.
			CloseAfterSave();
		}

		public override void RaiseCommandChanges()
		{
			// Invoked by the collection on changes; it refreshes the count and then the Save
			// command's enabled state.
			RecoveryItemCount = RecoveryLineCollection != null ? RecoveryLineCollection.Count(x => !x.IsDeleted) : 0;

			_saveCommand?.RaiseCanExecuteChanged();

			base.RaiseCommandChanges();
		}

		public override void Cleanup()
		{
			// Cleans up the collection and drops the command, the list and both callbacks before
			// the base cleanup.
			_recoveryLineCollection?.Cleanup();
			_recoveryLineCollection = null;

			_saveCommand = null;
			_recoveryLines = null;
			_actionOnSave = null;
			_actionOnSaveWithIedId = null;
			base.Cleanup();
		}

		#endregion
	}
}
