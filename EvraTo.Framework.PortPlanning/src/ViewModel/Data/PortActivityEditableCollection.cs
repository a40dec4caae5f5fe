/*
 * Holds the editable list of port activities for the one vessel and position given at
 * construction, and creates new rows in the Planned status. Each new row's ExternalChanges
 * callback points at this collection's own. Edits in a row and row deletions therefore both reach
 * the single ExternalChanges listener set by the owner.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortActivityEditableCollection : BaseEditableCollection<PortPlanningActivityDetailViewModel>
    {
        public Action ExternalChanges;

        /// <summary>
        /// Copied into each row created afterwards, as the row's FromDate and its DefaultFromDate;
        /// rows already created keep the old value.
        /// </summary>
        private DateTime? _defaultFromDate;
        private string _vesselId;
        private string _posId;

        public DateTime? DeafultFromDate
        {
            get { return _defaultFromDate; }
            set { Set(() => DeafultFromDate, ref _defaultFromDate, value); }
        }

        public PortActivityEditableCollection(INavigationContext context, string vesselId, string posId) : base(context)
        {
            _posId = posId;
            _vesselId = vesselId;
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            return;
        }

        public override object Create()
        {
            var portPlanningActivityViewModel = new PortPlanningActivityDetailViewModel(new PortPlanningActivityDetail()
            {
                VesselId = _vesselId,
                PosId = _posId,
                StatusId = EnumsHelper.GetKeyValue(PortPlanningStatus.Planned),
                FromDate = DeafultFromDate
            }, NavigationContext);

            // Routing the row's callback through RaiseExternalChanges means a row still works
            // after Cleanup has nulled the owner's listener.
            portPlanningActivityViewModel.ExternalChanges = RaiseExternalChanges;
            portPlanningActivityViewModel.DefaultFromDate = _defaultFromDate;
            return portPlanningActivityViewModel;
        }

        protected override bool ValidateItem(PortPlanningActivityDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // The old values are ignored; validity depends only on the item's current state.
            return item.Validate();
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // The row's Cleanup runs before it is removed, and ExternalChanges is raised even
                // when nothing was selected.
                SelectedItem.Cleanup();
                Remove(SelectedItem);
            }
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public override void Cleanup()
        {
            // Clearing the callback before base.Cleanup stops any later row change from calling
            // back into the owner.
            ExternalChanges = null;

            base.Cleanup();
        }
    }
}
