using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.BlockSpares
{
    /// <summary>
    /// Fetch Blocked Spare Detail
    /// </summary>
    public class BlockedSpareDetailEntityCollection : BaseEntityCollection<BlockedSpareDetailViewModel>
    {
        /// <summary>
        /// The _request
        /// </summary>
        private BlockedSpareDetailRequest _request;

        /// <summary>
        /// The _vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The _vessel name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// The SourceId
        /// </summary>
        private string _sourceId;

        /// <summary>
        /// The Source Id to indentify is Blueprint or workorder
        /// </summary>
        private string _sourceTypeId;

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockedSpareDetailEntityCollection" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="request">The request.</param>
        /// <param name="parameter"></param>
        public BlockedSpareDetailEntityCollection(INavigationContext navigationContext, BlockedSpareDetailRequest request, PMSNavigationParameter parameter) : base(navigationContext)
        {
            _request = request;
            // Without a parameter the vessel and source fields stay null, so no row is marked as
            // allocated to the selected source.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _vesselName = parameter.VesselName;
                _sourceTypeId = parameter.SourceTypeId;
                _sourceId = parameter.SourceId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockedSpareDetailEntityCollection"/> class.
        /// </summary>
        public BlockedSpareDetailEntityCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        /// <param name="token">The token.</param>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<BlockedSpareDetail> responseList = null;
            try
            {
                // No service call is made without an inventory id; the collection then stays
                // empty.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.InventoryId))
                {
                    responseList = await VMService.DataService.VesselPMSService.GetBlockedSpareDetail(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Triggered when loading page is stopped
            }
            finally
            {
                RemoveIsBusy();
            }

            if (responseList != null && responseList.Any())
            {
                AddRange(responseList.Select(x => new BlockedSpareDetailViewModel(NavigationContext, x, _vesselId, _vesselName)
                {
                    IsAllocatedToSelectedSource = _sourceId == x.SourceId && _sourceTypeId == x.MlaIdSource
                }));
            }
        }
        public override void Cleanup()
        {
            // Dropping the request stops a later refresh from querying again after cleanup.
            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
    }
}
