/*
 * Loads the hazards of one work activity into a selectable collection. Each fetched hazard is
 * wrapped in a view model and numbered from 1 in the order returned. Its visibility is set from
 * its active status, then the batch is added and the first entry is selected. Listeners are told
 * about selection changes through a public delegate that Cleanup clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Riskassessment
{
    public class WorkActivityHazardCollectionViewModel : BaseEntityCollection<HazardsDetailViewModel>
    {
        /// <summary>
        /// Invoked before the base selection handling and cleared on Cleanup, so subscribers stop
        /// receiving calls after that.
        /// </summary>
        public Action SelectedItemChanged;
        private string _workActivityId;
        public string WorkActivityId
        {
            get { return _workActivityId; }
            set { Set(() => WorkActivityId, ref _workActivityId, value); }
        }

        public WorkActivityHazardCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public WorkActivityHazardCollectionViewModel(INavigationContext context,string workActivityId) : base(context)
        {
            // A blank id stores nothing and starts no load; the id must be set first because the
            // load reads WorkActivityId.
            if (!string.IsNullOrWhiteSpace(workActivityId))
            {
                WorkActivityId = workActivityId;
                base.Refresh();
            }
        }

        #region Refresh
        protected override async Task Refresh(CancellationToken token)
        {
            // Stays null when the call is cancelled, so the check below adds nothing.
            List<HazardsDetail> _hazardDetails = null;
            AddIsBusy();

            try
            {
                _hazardDetails = await VMService.DataService.VesselServiceCoreAPI.GetHazardsDetail(WorkActivityId, token);
            }
            catch (OperationCanceledException)
            {
                // Acceptable
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_hazardDetails != null && _hazardDetails.Any())
            {
                var hazardDetails = _hazardDetails.Select(x => new HazardsDetailViewModel(x, NavigationContext)).ToList();
                if(hazardDetails != null && hazardDetails.Any())
                {
                    // Numbers hazards in fetched order; three results get serial numbers 1, 2 and
                    // 3.
                    int _serialNumber = 1;
                    foreach (HazardsDetailViewModel hazard in hazardDetails)
                    {
                        if (hazard != null)
                        {
                            hazard.SerialNumber = _serialNumber;
                            _serialNumber += 1;
                            // A hazard whose active status is false starts hidden.
                            hazard.IsHazardVisible = hazard.HazardActiveStatus;
                        }
                    }
                    AddRange(hazardDetails);
                    // Selects the first entry of the whole collection after the batch is appended.
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }
        #endregion

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
            base.OnSelectedItemChanged();
        }
        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            base.Cleanup();
        }
    }
}
