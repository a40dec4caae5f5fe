/*
 * Backs a list of journal vouchers awaiting approval for one company. RefreshAsync fetches the
 * vouchers for the stored company id through the finance dashboard service and wraps them in an
 * observable collection for binding. The navigate command opens a ledger view for a chosen
 * voucher. Each refresh releases the token of any earlier load before starting its own. Cleanup
 * releases the collection, the selection and the command before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Displays.UINotifications.MessageBox;
using EvraTo.Framework.Resource.Displays.UINotifications.SaveDialogBox;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.IView;
using static EvraTo.Framework.Common.ViewModel.BaseViewModel;

namespace EvraTo.Framework.Dashboard.EntityP2P.ViewModel
{
    public class EntityAwaitingJournalVoucherDetailsViewModel : BaseNavigationViewModel
    {

        #region Variables

        /// <summary>
        /// Fixed at construction; every refresh queries with this company id.
        /// </summary>
        private string _coyId;

        private SpecialisedObservableCollection<GlAwaitingApprovalVoucherDetailsResponse> _voucherCollection;
        public SpecialisedObservableCollection<GlAwaitingApprovalVoucherDetailsResponse> VoucherCollection
        {
            get
            {
                return _voucherCollection;

            }
            set
            {
                // Set raises a change notification, so a replaced collection rebinds the view.
                Set(() => VoucherCollection, ref _voucherCollection, value);

            }
        }

        private GlAwaitingApprovalVoucherDetailsResponse _selectedVoucher;
        public GlAwaitingApprovalVoucherDetailsResponse SelectedVoucher
        {
            get { return _selectedVoucher; }
            set { Set(() => SelectedVoucher, ref _selectedVoucher, value); }
        }

        #endregion Variables

        #region Relay Commands
        private RelayCommand<GlAwaitingApprovalVoucherDetailsResponse> _navigateToLedgerByVoucherCommand;
        public RelayCommand<GlAwaitingApprovalVoucherDetailsResponse> NavigateToLedgerByVoucherCommand
        {
            // Created on first read and cached; after Cleanup nulls the field, a later read builds
            // a new command.
            get { return _navigateToLedgerByVoucherCommand ?? (_navigateToLedgerByVoucherCommand = new RelayCommand<GlAwaitingApprovalVoucherDetailsResponse>(ExecuteNavigateToLedgerByVoucher)); }
        }

        #endregion Relay Commands


        #region Constructor
        /// <summary>
        /// Initializes a new entity awaiting journal voucher Object
        /// </summary>
        public EntityAwaitingJournalVoucherDetailsViewModel(string coyId) : base(null, null, null)
        {
            // The base is given null for all three of its arguments, and only the company id is
            // kept here.
            _coyId = coyId;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refresh
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Starts empty, so a cancelled call leaves nothing to apply below.
            List<GlAwaitingApprovalVoucherDetailsResponse> result = new List<GlAwaitingApprovalVoucherDetailsResponse>();

            // Releases the token of any earlier refresh before creating a new one, so only the
            // newest load holds the current token.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            // Paired with RemoveIsBusy in the finally block, so the busy state is undone even when
            // the call throws or is cancelled.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetGeneralLedgerAwaitingApprovalVoucherDetails(_coyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result, including one after cancellation, leaves the existing
            // collection in place rather than clearing it.
            if (result != null && result.Any())
            {
                // A fresh collection is built on each successful load, tied to the current
                // NavigationContext.
                this.VoucherCollection = new SpecialisedObservableCollection<GlAwaitingApprovalVoucherDetailsResponse>(NavigationContext, result);
            }
        }

        #endregion

        #region Relay Command Executions
        private void ExecuteNavigateToLedgerByVoucher(GlAwaitingApprovalVoucherDetailsResponse glAwaitingApprovalVoucherDetailsResponse)
        {
            // A null argument, such as no row being passed, does nothing.
            if (glAwaitingApprovalVoucherDetailsResponse != null)
            {
                Dictionary<string, object> navPara = new Dictionary<string, object>();
                navPara.Add("voucherId", glAwaitingApprovalVoucherDetailsResponse.GltVoucher);
                navPara.Add("accountingCompanyId", glAwaitingApprovalVoucherDetailsResponse.CoyId);
                navPara.Add("voucherType", glAwaitingApprovalVoucherDetailsResponse.JrnType);
                // The second argument is built by applying + to the voucher id and the company id.
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(navPara, glAwaitingApprovalVoucherDetailsResponse.GltVoucher + glAwaitingApprovalVoucherDetailsResponse.CoyId);
            }
        }

        #endregion Relay Command Executions

        /// <summary>
        /// Clean up all fields
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up before it is dropped, and setting the property raises a
            // change notification.
            if (VoucherCollection != null)
            {
                VoucherCollection.Cleanup();
                VoucherCollection = null;
            }

            // The selection is cleared through its field, so no change notification is raised for
            // it.
            if (_selectedVoucher != null)
            {
                _selectedVoucher.Cleanup();
                _selectedVoucher = null;
            }

            _navigateToLedgerByVoucherCommand = null;

            // Base cleanup runs last, after this view model's own references are released.
            base.Cleanup();
        }
    }
}
