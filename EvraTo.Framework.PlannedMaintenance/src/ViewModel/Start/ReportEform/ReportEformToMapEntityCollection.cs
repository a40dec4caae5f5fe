/*
 * Loads the report e-forms available for mapping from the e-form vessel service and wraps each
 * response in a ReportEFormDetailResponseViewModel. After loading, it selects the item whose EtpId
 * matches the id given to the constructor. Each selection change invokes
 * OnSelectedReportEformChanged before the base handling, so the owning view can update its
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Eforms;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportEform
{
    public class ReportEformToMapEntityCollection : BaseEntityCollection<ReportEFormDetailResponseViewModel>
    {
        #region Private Member Variables

        private string _selectedReportEformEtpId;
        /// <summary>
        /// Set by the owner; it is invoked on every selection change and cleared in Cleanup.
        /// </summary>
        public Action OnSelectedReportEformChanged;
        #endregion

        #region Constructor

        public ReportEformToMapEntityCollection(INavigationContext navigationContext, string selectedReportEformEtpId) : base(navigationContext)
        {
            _selectedReportEformEtpId = selectedReportEformEtpId; 
        }

        /// <summary>
        /// Design-time constructor with no preselected id, so the preselection step is skipped.
        /// </summary>
        public ReportEformToMapEntityCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// A cancelled request is swallowed and leaves response null, so nothing is added, while
        /// any other exception propagates after the busy count is released.
        /// </summary>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<Contracts.Custom.Eform.ReportEFormDetailResponse> response = null;
            try
            {
                response= await VMService.DataService.EformVesselServiceCoreAPI.GetReportEFormsToMap(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
                AddRange(response.Select(x => new ReportEFormDetailResponseViewModel(x, NavigationContext)));

            // For example, with id "A" and loaded items A and B, A becomes selected; if no EtpId
            // matches, FirstOrDefault sets the selection to null.
            if (!string.IsNullOrWhiteSpace(_selectedReportEformEtpId) && Items!=null && Items.Any())
            {
                SelectedItem = Items.FirstOrDefault(x => x.EtpId == _selectedReportEformEtpId);
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Notifies the owner first, then runs the base selection handling.
            if(OnSelectedReportEformChanged!=null)
                OnSelectedReportEformChanged();
            base.OnSelectedItemChanged();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            OnSelectedReportEformChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
