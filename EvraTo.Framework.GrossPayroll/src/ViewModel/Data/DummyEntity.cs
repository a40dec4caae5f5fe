/*
 * Placeholder view model types with no logic of their own: an empty view model, a payroll row
 * whose client, vessel and status properties raise change notifications through Set, and an entity
 * wrapper over that row type.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class DummyEntityForPrototype : BaseViewModel
    {
        public DummyEntityForPrototype() { }

    }

    public class DummyEntityPayroll : BaseViewModel
    {

        private string _clientId;
        public string ClientId
        {
            get => _clientId;
            set => Set(() => ClientId, ref _clientId, value);
        }

        private string _clientName;
        public string ClientName
        {
            get => _clientName;
            set => Set(() => ClientName, ref _clientName, value);
        }

        private string _vesselName;
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        private bool _status;
        public bool Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

    }

    public class DummyEntityPayrollList : BaseEntityWrapper<DummyEntityPayroll>
    {
        public DummyEntityPayrollList() { }
        /// <summary>
        /// Passes the entity and navigation context to the base wrapper together with two false
        /// flags. Their meaning is defined in the base class.
        /// </summary>
        public DummyEntityPayrollList(DummyEntityPayroll entity, INavigationContext navigationContext) : base(entity, navigationContext, false, false) { }
    }
}
