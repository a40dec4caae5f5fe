/*
 * Lists the statements recorded for one incident and lets the user add, edit or delete them only
 * while the vessel is in management. Add and edit navigate to a statement-details screen and pass
 * this collection's ID as ParentId. The constructor registers RefreshPage for bool messages under
 * that same ID token. A delete subscribes to the item's DeleteExecuted event and reloads when that
 * reports success. Each Refresh clears the list and reloads it from the service by incident id.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class InjuredPartyStatementCollectionViewModel : BaseEntityCollection<IncidentWitnessViewModel>
    {
        private string _vesselId;
        private string _incidentId;
        private DateTime? _incidentDate;
        private bool _isVesselInManagement;
        public InjuredPartyStatementCollectionViewModel(INavigationContext context, string vesselId, string incidentId, DateTime? incidentDate, bool isVesselInManagement) : base(context)
        {
            // Registered with this instance's ID as the token, so only bool messages sent with
            // that token reach RefreshPage, which ignores the bool value.
            Messenger.Default.Register<bool>(this, ID, RefreshPage);
            _vesselId = vesselId;
            _incidentId = incidentId;
            _incidentDate = incidentDate;
            _isVesselInManagement = isVesselInManagement;

        }
        public InjuredPartyStatementCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext()) { }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>()
            {
                new MenuItem(){ Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry")},
                new MenuItem(){ Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry")},
            };
            return contextMenu;
        }
        protected override void ExecuteAdd()
        {
            // IncidentDate keeps only the date part, so a time of 14:30 becomes midnight of the
            // same day, and it falls back to DateTime.MinValue when no incident date is known.
            HazOcsParameter parameters = new HazOcsParameter()
            {
                VesselId = _vesselId,
                ReportId = _incidentId,
                ParentId = ID,
                IncidentDate = _incidentDate.HasValue ? _incidentDate.Value.Date : DateTime.MinValue///reset the time because not needed here
            };
            VMService.ModuleNavigationService.HazOcs.NavigateToStatementDetails(NavigationContext, parameters);
        }
        protected override bool CanAdd()
        {
            // Adding also needs a non-blank incident id, because the details screen receives it as
            // ReportId and statements are loaded by it.
            return _isVesselInManagement && !string.IsNullOrWhiteSpace(_incidentId);
        }

        protected override void ExecuteEdit(IncidentWitnessViewModel item)
        {
            // StatementId is the item's IcwId, or null when item is null, in which case the
            // details screen gets no statement id.
            HazOcsParameter parameters = new HazOcsParameter()
            {
                VesselId = _vesselId,
                ReportId = _incidentId,
                ParentId = ID,
                StatementId = item?.IcwId,
                IncidentDate = _incidentDate.HasValue ? _incidentDate.Value.Date : DateTime.MinValue///reset the time because not needed here
            };
            VMService.ModuleNavigationService.HazOcs.NavigateToStatementDetails(NavigationContext, parameters);
        }
        protected override bool CanEdit()
        {
            // Edit and delete need a selection but, unlike add, do not check the incident id.
            return _isVesselInManagement && SelectedItem != null;
        }

        protected async override Task ExecuteDelete(IncidentWitnessViewModel item)
        {
            // The handler is attached before awaiting Delete, so a DeleteExecuted raised during
            // the call reaches Item_DeleteExecuted.
            item.DeleteExecuted += Item_DeleteExecuted;
           AddIsBusy();
            // finally keeps the busy counter balanced if Delete throws; the exception still
            // propagates to the caller.
            try { await item.Delete(); } finally { RemoveIsBusy(); }
        }
        protected override bool CanDelete()
        {
            return _isVesselInManagement && SelectedItem != null;
        }

        protected override void OnSelectedItemChanged()
        {
            // CanEdit and CanDelete depend on SelectedItem, so command state is raised again on
            // every selection change.
            RaiseCommandChanges();
        }

        protected async override Task Refresh(CancellationToken token)
        {
            // Reset runs before loading, so the list stays empty when the incident id is blank,
            // the call is cancelled or no statements come back.
            Reset();
            List<IncidentWitness> result = null;
            AddIsBusy();
            // The service is called only for a non-blank incident id, and cancellation is
            // swallowed so result stays null.
            try { if (!string.IsNullOrWhiteSpace(_incidentId)) { result = await VMService.DataService.VesselHazoccService.GetIncidentStatements(_incidentId, token); } } catch (OperationCanceledException) { } finally { RemoveIsBusy(); }
            if(result != null && result.Any())
            {
                AddRange(result.Select(x => new IncidentWitnessViewModel(x, NavigationContext)));
            }
        }

        private void RefreshPage(bool flag)
        {
            // Dirty flags are cleared on this collection and on the navigation context before
            // reloading; a null context is skipped.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            Refresh();
        }
        private void Item_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // The list reloads only when the event carries true; null arguments or false leave it
            // unchanged.
            if (eventArgs != null && eventArgs.Data)
            {
                RefreshPage(eventArgs.Data);
            }
        }
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshInjuryStatementListing", new Action<bool>(RefreshPage));
            base.Cleanup();
        }
    }
}
