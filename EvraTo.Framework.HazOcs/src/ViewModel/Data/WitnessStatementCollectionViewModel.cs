/*
 * Lists the witness statements of one incident and sends add and edit to the witness details
 * screen. The vessel, incident, visibility settings and date passed there come from the preview
 * parameter. Deletion is delegated to each item, and the list reloads when an item reports a
 * successful delete or when a bool message arrives under this instance's ID. Those reloads clear
 * dirty state first, and Refresh resets the list before fetching, so results replace earlier ones.
 * Add needs an incident id and a vessel in management; edit and delete need a selection.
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
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class WitnessStatementCollectionViewModel : BaseEntityCollection<IncidentWitnessViewModel>
    {
        string _vesselId;
        string _incidentId;
        HazOccPreviewResponseViewModel _parameter;
        DateTime? _incidentDate;

        private bool _isVesselInManagement;

        public WitnessStatementCollectionViewModel(INavigationContext context, HazOccPreviewResponseViewModel parameter, bool isVesselInManagement) : base(context)
        {
            // Keyed by ID, the same value that is passed as ParentId to the details screen.
            Messenger.Default.Register<bool>(this, ID, new Action<bool>(RefreshWitnessPage));
            ExtractParameters(parameter);
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor: unlike the runtime one, it registers nothing and holds no
        /// parameter.
        /// </summary>
        public WitnessStatementCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Builds an Edit and a Delete entry bound to EditCommand and DeleteCommand.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> rootMenus = new List<MenuItem>()
            {
                new MenuItem(){
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry")
                },
                new MenuItem()
                {
                    Label="Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                }
            };

            return rootMenus;
        }
        protected override void ExecuteAdd()
        {
            // A missing incident date is sent as DateTime.MinValue; otherwise only its date part
            // is kept.
            var param = new Common.ModuleNavigation.HazOcs.HazOcsParameter()
            {
                VesselId = _vesselId,
                ReportId = _incidentId,
                ParentId = ID,
                IncidentVisibilities = _parameter?.IncidentCommon,
                IncidentDate = _incidentDate == null ? DateTime.MinValue : _incidentDate.Value.Date
            };
            VMService.ModuleNavigationService.HazOcs.NavigateToWitnessDetails(NavigationContext, param);
        }

        protected override bool CanAdd()
        {
            // A null constructor parameter leaves _incidentId unset, which keeps Add disabled.
            return _isVesselInManagement && !string.IsNullOrWhiteSpace(_incidentId);
        }
        protected override void ExecuteEdit(IncidentWitnessViewModel item)
        {
            // Same parameters as Add, plus the selected statement's id.
            var param = new Common.ModuleNavigation.HazOcs.HazOcsParameter()
            {
                VesselId = _vesselId,
                ReportId = _incidentId,
                StatementId = item?.IcwId,
                IncidentVisibilities = _parameter?.IncidentCommon,
                ParentId = ID,
                IncidentDate = _incidentDate == null ? DateTime.MinValue : _incidentDate.Value.Date
            };
            VMService.ModuleNavigationService.HazOcs.NavigateToWitnessDetails(NavigationContext, param);
        }

        protected override bool CanEdit()
        {
            return _isVesselInManagement && SelectedItem != null;
        }

        protected override async Task ExecuteDelete(IncidentWitnessViewModel item)
        {
            // The handler is attached before the await so the item's completion event is not
            // missed; it reloads only on a true result.
            item.DeleteExecuted += Item_DeleteExecuted;
            AddIsBusy();

            try
            {
                await item.Delete();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override bool CanDelete()
        {
            return _isVesselInManagement && SelectedItem != null;
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // Clearing first means a reload replaces the list instead of appending to it; a blank
            // id or a cancellation leaves it empty.
            this.Reset();

            IEnumerable<IncidentWitness> witnessList = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                    witnessList = await VMService.DataService.VesselHazoccService.GetIncidentWitnesses(_incidentId, token);
            }
            catch (OperationCanceledException)
            {
                // cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (witnessList != null && witnessList.Any())
                AddRange(witnessList.Select(x => new IncidentWitnessViewModel(x, NavigationContext)));
        }

        /// <summary>
        /// A null parameter leaves the ids and the date unset, so Refresh loads nothing.
        /// </summary>
        void ExtractParameters(HazOccPreviewResponseViewModel parameter)
        {
            _parameter = parameter;
            if (_parameter != null)
            {
                _incidentId = _parameter.Identifier;
                _vesselId = _parameter.VesselId;
                _incidentDate = _parameter.IncidentDate;
             }
        }

        /// <summary>
        /// The flag is not read: any message clears dirty state on this list and on its navigation
        /// context, then reloads.
        /// </summary>
        private void RefreshWitnessPage(bool flag)
        {
            ClearIsDirty();
            if (NavigationContext != null)
                NavigationContext.ClearIsDirty();
            Refresh();
        }

        private void Item_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Null arguments or a false result skip the reload.
            if (eventArgs != null && eventArgs.Data)
                RefreshWitnessPage(eventArgs.Data);
        }

        public override void Cleanup()
        {
            // A new delegate for the same method and target matches the registration made in the
            // constructor.
            Messenger.Default.Unregister<bool>(this, ID, new Action<bool>(RefreshWitnessPage));
            base.Cleanup();
        }
    }
}
