/*
 * A bindable crew row with department, rank and name as plain strings, each written through the
 * base Set helper so bound views see the change; the class has no behaviour beyond these notifying
 * properties.
 */
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Assets = EvraTo.Framework.Resource.Lookup.Asset;
using Catalogues = EvraTo.Framework.Resource.Lookup.Catalogues;
using GetLookupKeys = EvraTo.Framework.Resource.Lookup.GetLookupKeys;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class DummyCrewItemViewModel : Common.ViewModel.BaseViewModel
    {
        private string _department;
        public string Department
        {
            get { return _department; }
            set
            {
                Set(() => Department, ref _department, value);
            }
        }

        private string _rank;
        public string Rank
        {
            get { return _rank; }
            set
            {
                // Rank is free text; no lookup or code translation happens here, so whatever
                // string is assigned is shown as it is.
                Set(() => Rank, ref _rank, value);
            }
        }

        private string _crewName;
        public string CrewName
        {
            get { return _crewName; }
            set
            {
                Set(() => CrewName, ref _crewName, value);
            }
        }
    }
}
