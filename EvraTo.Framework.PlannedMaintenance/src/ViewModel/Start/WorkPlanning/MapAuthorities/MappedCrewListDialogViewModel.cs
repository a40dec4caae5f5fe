/*
 * Shows the crew already mapped to one authority on a vessel. Refresh takes the start parameter
 * and turns its authority id into display text through the enum's description. It then loads the
 * mapped crew for that vessel and authority into a collection that is created once and reused
 * until Cleanup.
 */
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    public class MappedCrewListDialogViewModel : BaseNavigationViewModel
    {
        private PlannedMaintenanceStartParameter _parameter;
        private string _authorityCertificate;

        private CertifiedCrewListCollection _mappedCrewList;
        public CertifiedCrewListCollection MappedCrewList
        {
            get { return _mappedCrewList; }
            set { Set(() => MappedCrewList, ref _mappedCrewList, value); }
        }

        public string AuthorityCertificate
        {
            get { return _authorityCertificate; }
            set { Set(() => AuthorityCertificate, ref _authorityCertificate, value); }
        }       
        
        public MappedCrewListDialogViewModel() : base("Mapped Crew List", "Mapped Crew List")
        {
        }

        protected override void Refresh(object parameter)
        {
            _parameter = parameter as PlannedMaintenanceStartParameter;
            if (_parameter != null && _parameter.MenuItem != null)
            {
                // A blank authority id leaves AuthorityCertificate at its previous value, but the
                // mapped crew are still requested.
                if (!string.IsNullOrWhiteSpace(_parameter.MlaId))
                {
                    AuthorityCertificate = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumById<CrewPerformanceAuthority>(_parameter.MlaId));
                }
                GetMappedCrewDetails();
            }
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        private void GetMappedCrewDetails()
        {
            CertifiedCrewListRequest request = new CertifiedCrewListRequest
            {
                VesselId = _parameter.MenuItem.Identifier,
                MlaId = _parameter.MlaId
            };
            if (MappedCrewList == null)
            {
                // Created only on the first load; later refreshes reuse it and just reload its
                // rows through RefreshMappedCrews.
                MappedCrewList = new CertifiedCrewListCollection(NavigationContext);
            }
            MappedCrewList.RefreshMappedCrews(request);
        }

        public override void Cleanup()
        {
            if (_mappedCrewList != null)
            {
                // The collection is cleaned up before the field is dropped, so a later Refresh
                // creates a new one.
                _mappedCrewList.Cleanup();
                _mappedCrewList = null;
            }
            base.Cleanup();
        }
    }
}
