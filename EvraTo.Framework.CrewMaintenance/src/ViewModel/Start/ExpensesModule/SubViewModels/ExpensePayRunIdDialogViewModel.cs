/*
 * Drives a dialog that records a payrun id against a set of expense headers and marks them paid.
 * Refresh takes the header ids either as a bare List<int> or in a dictionary together with an
 * optional completion callback. Editing PayRunId marks the navigation context dirty, and its
 * IsDirtyChanged event, hooked in Initialise, re-queries CanSave so that save enables after the
 * first change. Save validates the id, sends one request for all headers and reports the outcome.
 * Only on success does it close the dialog and run the callback.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels
{
    public class ExpensePayRunIdDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties
        /// <summary>
        /// Invoked only after a successful save, once the dialog has been closed.
        /// </summary>
        private Action _onSaveExecuted = null;
        /// <summary>
        /// Headers marked paid in one request. When this is null or empty, Save reports failure
        /// without calling the service.
        /// </summary>
        private List<int> _headerIds;
        private string _payRunId;

        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties
        public string PayRunId
        {
            get { return _payRunId; }
            set
            {
                // Only an actual change marks the context dirty, which in turn enables
                // SaveCommand.
                if (Set(() => PayRunId, ref _payRunId, value))
                {
                    AddIsDirty();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Ctor.
        public ExpensePayRunIdDialogViewModel() : base("Payrun Id", "Payrun Id")
        {

        }
        #endregion

        #region Methods
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => PayRunId, () =>
            {
                string result = string.Empty;
                // Whitespace-only input counts as blank. A length of 12 passes and 13 fails, so
                // "ABCDEFGHIJKL" is accepted.
                if (string.IsNullOrWhiteSpace(PayRunId))
                {
                    result = "Payrun Id cannot be blank.";
                }
                else if (PayRunId.Length > 12)
                {
                    result = "Payrun Id should be less than 12 characters.";
                }

                return result;
            });
        }

        private bool CanSave()
        {
            // Save stays disabled until the context reports a change, and stays disabled whenever
            // there is no context.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            await SavePayrunId();
        }

        #endregion

        private async Task SavePayrunId()
        {
            bool valid = Validate();
            if (valid)
            {
                bool result = false;
                // Without header ids, result stays false and the failure alert below is shown.
                if (_headerIds != null && _headerIds.Any())
                {
                    AddIsBusy();
                    try
                    {
                        PaidExpenseHeaderRequest request = new PaidExpenseHeaderRequest()
                        {
                            HeaderIds = _headerIds,
                            PayRunId = PayRunId
                        };
                        result = await VMService.DataService.CrewExpensesService.PaidExpenses(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                }
                // A cancelled call also arrives here as false, shows the failure alert and leaves
                // the dialog open.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Expense status updated to Paid successfully.");
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to update expense status.");
                }

                if (result && _onSaveExecuted != null)
                {
                    _onSaveExecuted.Invoke();
                }
            }
        }

        #region Overrides
        protected override void Initialise()
        {
            CreateValidationRules();

            // Registers the validation rule and the dirty-change hook. CanSave depends on this
            // hook to be re-evaluated.
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }
        }

        protected override void Refresh(object parameter)
        {
            // A bare list supplies only the header ids, and no callback is set in that case.
            if (parameter != null && parameter is List<int>)
            {
                _headerIds = (List<int>)parameter;
            }

            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dict = parameter as Dictionary<string, object>;
                if (dict != null && dict.ContainsKey("HeaderIds"))
                {
                    _headerIds = dict["HeaderIds"] as List<int>;
                }
                if (dict != null && dict.ContainsKey("SaveAction"))
                {
                    _onSaveExecuted = dict["SaveAction"] as Action;
                }
            }

            base.Refresh(parameter);
        }
        #endregion

        #region Dispose

        public override void Cleanup()
        {
            // Refresh stored the list object passed by the opener, so Clear empties that same
            // instance before the reference is dropped.
            if (_headerIds != null)
            {
                _headerIds.Clear();
                _headerIds = null;
            }
            _saveCommand = null;
            _onSaveExecuted = null;
            base.Cleanup();
        }
        #endregion
    }
}
