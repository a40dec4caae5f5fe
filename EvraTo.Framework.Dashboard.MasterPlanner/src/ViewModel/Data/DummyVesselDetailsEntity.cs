/*
 * Holds vessel name, type, client and office as a bindable view model whose constructor fills all
 * four with fixed sample values.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class DummyVesselDetailsEntity : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Propeties

        private string _vesselName;

        private string _vesselType;

        /// <summary>
        /// Like the other fields, this is null only if a caller later assigns null, since the
        /// constructor always sets it.
        /// </summary>
        private string _clientName;
        private string _officeName;

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set<string>(() => VesselName, ref _vesselName, value);
            }
        }

        public string VesselType
        {
            get
            {
                return _vesselType;
            }
            set
            {
                Set<string>(() => VesselType, ref _vesselType, value);
            }
        }

        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                Set<string>(() => ClientName, ref _clientName, value);
            }
        }

        public string OfficeName
        {
            get
            {
                return _officeName;
            }
            set
            {
                Set<string>(() => OfficeName, ref _officeName, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Assigns through the properties rather than the fields, so the sample values pass through
        /// the base class's Set like any later change. Every new instance starts with these same
        /// four values until a caller overwrites them.
        /// </summary>
        public DummyVesselDetailsEntity()
        {
            VesselName = "Example Star I";
            VesselType = "Bulk Carrier";
            ClientName = "Northwind Maritime Holdings Ltd";
            OfficeName = "EvraTo MANILA";
        }
        #endregion
    }
}
