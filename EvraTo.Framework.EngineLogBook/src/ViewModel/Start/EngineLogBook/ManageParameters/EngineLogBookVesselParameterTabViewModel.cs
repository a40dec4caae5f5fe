/*
 * Represents one tab of vessel parameters, owning the editable parameter collection, the list of
 * measurement units and the user's edit permission. Initialise must run before Refresh, because
 * Refresh uses the collection that Initialise creates. Refresh then loads the units in the
 * background while the collection reloads itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ManageParameters
{
    public class EngineLogBookVesselParameterTabViewModel : TabItemViewModel
    {
        private string _tabId;
        private string _vesselId;
        private Action _parentRaiseCommandChanges;

        private EngineLogBookVesselParameterEditableCollectionViewModel _vesselParameters;

        public EngineLogBookVesselParameterEditableCollectionViewModel VesselParameters
        {
            get { return _vesselParameters; }
            set { Set(() => VesselParameters, ref _vesselParameters, value); }
        }

        private List<Lookup> _unitList;

        /// <summary>
        /// GetUnitListAsync replaces this list as a whole. After a completed load it is never null,
        /// because an empty or null response gives an empty list.
        /// </summary>
        public List<Lookup> UnitList
        {
            get { return _unitList; }
            set { Set(() => UnitList, ref _unitList, value); }
        }

        private bool _hasEditRights;

        public bool HasEditRights
        {
            get => _hasEditRights;
            set => Set(() => HasEditRights, ref _hasEditRights, value);
        }

        public EngineLogBookVesselParameterTabViewModel(INavigationContext navigationContext,string tabId, string vesselId, string title, Action parentRaiseCommandChanges) : base(navigationContext, title, true, false)
        {
            this._tabId = tabId;
            this._vesselId = vesselId;
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        /// <summary>
        /// Designer-only constructor: Initialise runs here with null ids and a null callback.
        /// </summary>
        public EngineLogBookVesselParameterTabViewModel()
        {
            if (this.IsInDesignMode)
            {
                this.Initialise();
            }
        }

        public override void Initialise()
        {
            this.VesselParameters = new EngineLogBookVesselParameterEditableCollectionViewModel(_tabId, _vesselId, _parentRaiseCommandChanges, this.NavigationContext);
            // The edit permission comes from the module security key looked up under the log book
            // module name and the fixed key string.
            HasEditRights = this.VMService.ModuleService.GetSecurityKey(nameof(EngineLogBookModule.EngineLogBook),
                "3BCFB5E0-9AB3-49CC-8D53-5248152FA458").Permission;
        }

        public override void Refresh(object parameter)
        {
#pragma warning disable 4014
            // The task is started without being awaited, so unit loading and the collection
            // refresh run side by side, and this method never sees a failure in the unit task.
            var taskGetUnitList = GetUnitListAsync();
#pragma warning restore 4014

            this.VesselParameters.Refresh();
        }

        private async Task GetUnitListAsync()
        {
            // Releases the token from an earlier unit request before a new one is created and
            // passed to this request.
            this.ReleaseCurrentCancelationToken();

            List<Lookup> response;

            // There is no catch here. Cancellation or a service error escapes into the unawaited
            // task and leaves UnitList unchanged, while finally still balances the busy counter.
            try
            {
                AddIsBusy();
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetElbMeasurementUnitList(CreateCurrentCancelationToken());
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                UnitList = response;
            }
            else
            {
                UnitList = new List<Lookup>();
            }
        }

        public override void Cleanup()
        {
            // The child collection is cleaned first, then the unit list and the callback are
            // dropped, and only after that does the base cleanup run.
            if (this._vesselParameters != null)
            {
                this._vesselParameters.Cleanup();
                this._vesselParameters = null;
            }

            if (this.UnitList != null)
            {
                this.UnitList.Clear();
                this.UnitList = null;
            }

            _parentRaiseCommandChanges = null;

            base.Cleanup();
        }
    }
}
