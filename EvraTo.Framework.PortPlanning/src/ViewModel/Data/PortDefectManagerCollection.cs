/*
 * Loads defect rows for a vessel's port call from the port-planning data service. SetParameters
 * stores the vessel id, POS id and an optional start date. Refresh builds a request from them only
 * when both ids are non-blank, calls the service inside the busy counter, and stamps each
 * resulting row with the same start date. OnRefreshComplete fires after each refresh that
 * completes normally. The parameterless constructor builds the collection on a design-time
 * navigation context.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortDefectManagerCollection : BaseEntityCollection<PortDefectManagerDetailsViewModel>
    {
        #region Properties

        public Action OnRefreshComplete;

        private string _posId;
        private string _vesselId;
        private DateTime? _startDate;

        #endregion

        #region Constructor
        public PortDefectManagerCollection(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Design-time constructor; it supplies a DesignContext navigation context so the type can
        /// be created without a real one.
        /// </summary>
        public PortDefectManagerCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The request is built before the try block, so a missing id skips the service call
        /// without touching it. Cancellation is swallowed and leaves result null, so nothing is
        /// added but OnRefreshComplete still runs; the busy count is released in finally in every
        /// case.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<PortDefectManagerDetails> result = null;
            var request = GetRequest();
            try
            {
                if(request != null)
                {
                    result = await VMService.DataService.PortPlanningService.GetDefectsByPosId(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each row gets the same start date that was sent to the service as PosEospDate.
                AddRange(result.Select(lf => new PortDefectManagerDetailsViewModel(lf, NavigationContext, false) { StartDate = _startDate}));
            }
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Stores the values only; a separate Refresh is needed to load with them.
        /// </summary>
        public void SetParameters(string vesselId, string posId, DateTime? startDate)
        {
            _vesselId = vesselId;
            _posId = posId;
            _startDate = startDate;
        }

        /// <summary>
        /// Returns null unless both ids are non-blank; the start date may be null and is passed
        /// through unchanged.
        /// </summary>
        private PortDefectManagerRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_posId))
            {
                return new PortDefectManagerRequest
                {
                    Vesselid = _vesselId,
                    PosId = _posId,
                    PosEospDate = _startDate
                };
            }
            return null;
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        #endregion
        
        #region Cleanup

        public override void Cleanup()
        {
            OnRefreshComplete = null;
            base.Cleanup();
        }
        #endregion
    }
}
