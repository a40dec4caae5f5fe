/*
 * Shows the recovery lines of one entity invoice detail line. Refresh expects a dictionary holding
 * the line id under "IndId" and the line itself under "Details". It cancels any earlier load and
 * fetches the recovery lines for that id. It then takes the currency from the lines and wraps each
 * line in a view model. AmountColor is computed from Details and flags negative amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityRecoveryLinesDialogViewModel : BaseNavigationViewModel
    {
        private string _invoiceDetailId;
        private SpecialisedObservableCollection<RecoveryEditEntityResponseViewModel> _recoveryLineCollection;

        private string _curId;
        private EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails _details;

        public SpecialisedObservableCollection<RecoveryEditEntityResponseViewModel> RecoveryLineCollection
        {
            get
            {
                return _recoveryLineCollection;
            }
            set
            {
                Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value);
            }
        }

        public string CurId
        {
            get
            {
                return _curId;
            }
            set
            {
                Set(() => CurId, ref _curId, value);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails Details
        {
            get
            {
                return _details;
            }
            set
            {
                Set(() => Details, ref _details, value);
            }
        }

        /// <summary>
        /// The value is computed on read and not stored, so Refresh must raise a change for it
        /// after Details is set. For example, an amount of -15 gives Negative, while 0 or 15 gives
        /// None.
        /// </summary>
        public KPI AmountColor
        {
            get
            {
                if (Details != null && Details.Amount < 0)
                {
                    return KPI.Negative;
                }
                return KPI.None;
            }
        }

        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Precondition: parameter is a Dictionary<string, object> with both keys, and
                // "IndId" holds a string. Any other type makes input null, so the next line
                // throws.
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                _invoiceDetailId = (string)input["IndId"];
                Details = input["Details"] as EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails;

                this.RaisePropertyChanged(() => AmountColor);

                // The load is awaited before the base refresh, so the base refresh runs only after
                // the recovery lines have been fetched.
                await GetRecoveryLines(_invoiceDetailId);
            }
            base.Refresh(parameter);
        }

        #region model activities

        private async Task GetRecoveryLines(string indId)
        {
            // Any load still running is cancelled before the new one starts.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            List<RecoveryEditEntityResponse> recoveryLines = null;

            AddIsBusy();
            try
            {
                recoveryLines = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceRecoveryLinesByIndId(indId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation recoveryLines stays null, so both the currency and the previous
            // collection are left as they were.
            if (recoveryLines != null)
            {
                // The first line's currency wins; for example, lines in "USD", "EUR", "USD" give
                // "USD". An empty list gives null.
                CurId = recoveryLines.Select(x => x.CurId).Distinct().FirstOrDefault();
                RecoveryLineCollection = new SpecialisedObservableCollection<RecoveryEditEntityResponseViewModel>(
                  recoveryLines.Select(x => new RecoveryEditEntityResponseViewModel(x, NavigationContext))
                  );
            }
        }

        #endregion

        #region Cleanup Methods

        public override void Cleanup()
        {
            if (_recoveryLineCollection != null)
            {
                // The line view models are cleaned up before the collection that holds them.
                _recoveryLineCollection.CleanupItems();
                _recoveryLineCollection.Cleanup();
                _recoveryLineCollection = null;
            }

            if (_details != null)
            {
                _details = null;
            }

            base.Cleanup();
        }

        #endregion

    }

}
