/*
 * Shows the crew mapped to one authority for one vessel. Refresh reads the vessel id and MLA id
 * from the start parameters and sets the dialog's certificate text from the matching authority
 * description. It then loads the crew collection for that pair of ids. The existing collection is
 * reused and refreshed while both ids stay the same.
 */
using System.Collections.Generic;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    public class MappedCrewWithoutCertificateDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        PlannedMaintenanceStartParameter _parameter;
        string _vesselId;
        string _mlaId;
        string _authorityCertificate;

        CrewAuthorityMappingEntityCollection _mappedCrewList;

        #endregion

        #region Properties

        public string AuthorityCertificate
        {
            get => _authorityCertificate;
            set { Set(() => AuthorityCertificate, ref _authorityCertificate, value); }
        }

        public CrewAuthorityMappingEntityCollection MappedCrewList
        {
            get => _mappedCrewList;
            set { Set(() => MappedCrewList, ref _mappedCrewList, value); }

        }

        #endregion
        #region Constructors and Destructors

        public MappedCrewWithoutCertificateDialogViewModel()
            : base("Mapped Crew List", "Mapped Crew List")
        {
        }

        #endregion

        #region Methods (Protected)

        protected override void Refresh(object parameter)
        {
            _parameter = parameter as PlannedMaintenanceStartParameter;
            // Parameters without a menu item are ignored, and the previous list and title stay in
            // place.
            if (_parameter != null && _parameter.MenuItem != null)
            {
                // The ids are compared before being overwritten. A change in either one drops the
                // collection, so GetMappedCrewDetails creates one for the new pair.
                if (_mlaId != _parameter.MlaId || _vesselId != _parameter.MenuItem.Identifier)
                {
                    MappedCrewList = null;
                }
                _mlaId = _parameter.MlaId;
                _vesselId = _parameter.MenuItem.Identifier;
                // A blank MLA id keeps the previous certificate text.
                if (!string.IsNullOrWhiteSpace(_mlaId))
                {
                    // The id is resolved to a CrewPerformanceAuthority value, and that value's
                    // description becomes the certificate text.
                    AuthorityCertificate = EnumsHelper.GetEnumById<CrewPerformanceAuthority>(_mlaId).GetDescription();
                }


                GetMappedCrewDetails();
            }
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// The collection is built again whenever a Refresh passes another vessel or MLA id.
        /// </summary>
        private void GetMappedCrewDetails()
        {
            if (MappedCrewList == null)
            {
                MappedCrewList = new CrewAuthorityMappingEntityCollection(NavigationContext, vesId: _vesselId, mlaId: _mlaId);
            }

            MappedCrewList.Refresh();
        }

        /// <summary>
        /// Cleans up and releases the crew collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {          
            if (_mappedCrewList != null)
            {
                _mappedCrewList.Cleanup();
                _mappedCrewList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
