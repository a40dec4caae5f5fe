/*
 * Holds the editable details of one replication site as bindable properties whose setters all go
 * through the base Set method with a backing field. It includes identity, naming, transport and
 * connectivity settings, active state, contact and management details, and two optional start
 * dates. Most values are strings, including ids, so no numeric or format checks are applied. Text
 * values and their matching ids are stored side by side with nothing keeping them consistent.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    /// <summary>
    /// No property depends on another, so each value can be assigned in any order.
    /// </summary>
    public class ManageSiteDetails : BaseViewModel
    {
        /// <summary>
        /// The only integer id here. It defaults to 0 until assigned, while SiteId below is a
        /// separate string value.
        /// </summary>
        private int _ReplicationSiteId;
        public int ReplicationSiteId
        {
            get { return _ReplicationSiteId; }
            set { Set(() => ReplicationSiteId, ref _ReplicationSiteId, value); }
        }
        /// <summary>
        /// String site id, kept alongside the integer ReplicationSiteId. Setting one does not
        /// change the other.
        /// </summary>
        private string _siteId;
        public string SiteId
        {
            get { return _siteId; }
            set { Set(() => SiteId, ref _siteId, value); }
        }
        private string _name;
        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }
        private string _shortName;
        public string ShortName
        {
            get { return _shortName; }
            set { Set(() => ShortName, ref _shortName, value); }
        }
        /// <summary>
        /// Display text for the transport type. TransportTypeId below holds its id, and the caller
        /// must set both.
        /// </summary>
        private string _transportType;
        public string TransportType
        {
            get { return _transportType; }
            set { Set(() => TransportType, ref _transportType, value); }
        }
        /// <summary>
        /// Stored as a string even though it is an id, so it must be parsed before any numeric use.
        /// </summary>
        private string _transportTypeId;
        public string TransportTypeId
        {
            get { return _transportTypeId; }
            set { Set(() => TransportTypeId, ref _transportTypeId, value); }
        }
        /// <summary>
        /// Display text for connectivity, paired with ConnectivityId in the same way as the
        /// transport fields.
        /// </summary>
        private string _connectivity;
        public string Connectivity
        {
            get { return _connectivity; }
            set { Set(() => Connectivity, ref _connectivity, value); }
        }
        private string _connectivityId;
        public string ConnectivityId
        {
            get { return _connectivityId; }
            set { Set(() => ConnectivityId, ref _connectivityId, value); }
        }
        /// <summary>
        /// Defaults to false, so a newly created site counts as inactive until it is set.
        /// </summary>
        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set { Set(() => IsActive, ref _isActive, value); }
        }
        /// <summary>
        /// Stored as plain text with no format check in this class.
        /// </summary>
        private string _vesselEmail;
        public string VesselEmail
        {
            get { return _vesselEmail; }
            set { Set(() => VesselEmail, ref _vesselEmail, value); }
        }
        private string _techManagementOffice;
        public string TechManagementOffice
        {
            get { return _techManagementOffice; }
            set { Set(() => TechManagementOffice, ref _techManagementOffice, value); }
        }
        private string _managementType;
        public string ManagementType
        {
            get { return _managementType; }
            set { Set(() => ManagementType, ref _managementType, value); }
        }
        /// <summary>
        /// Kept as a string id like the other ids in this class.
        /// </summary>
        private string _coyId;
        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }
        private string _vesselProcurementProgram;
        public string VesselProcurementProgram
        {
            get { return _vesselProcurementProgram; }
            set { Set(() => VesselProcurementProgram, ref _vesselProcurementProgram, value); }
        }
        /// <summary>
        /// Nullable, so null means no management start date has been given, distinct from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _managementStartDate;
        public DateTime? ManagementStartDate
        {
            get { return _managementStartDate; }
            set { Set(() => ManagementStartDate, ref _managementStartDate, value); }
        }
        /// <summary>
        /// Nullable in the same way as ManagementStartDate, and set independently of it.
        /// </summary>
        private DateTime? _purchasingStartDate;
        public DateTime? PurchasingStartDate
        {
            get { return _purchasingStartDate; }
            set { Set(() => PurchasingStartDate, ref _purchasingStartDate, value); }
        }
        /// <summary>
        /// A separate string key with no link to SiteId or ReplicationSiteId in this class.
        /// </summary>
        private string _vesselIdentifierKey;
        public string VesselIdentifierKey
        {
            get { return _vesselIdentifierKey; }
            set { Set(() => VesselIdentifierKey, ref _vesselIdentifierKey, value); }
        }
    }
}
