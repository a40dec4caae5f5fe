/*
 * Holds one snapshot of database health figures as a bindable object. It carries vessel identity,
 * log and backup dates, and file names, sizes and free space for two databases. It also holds
 * package and log counters, job and order counts, and host details. Unlike the entity wrappers
 * beside it, it keeps values in its own backing fields rather than in a wrapped entity, so it has
 * no dirty tracking. Each setter goes through Set with its own property expression, which assigns
 * the field and raises PropertyChanged for that property name only when the value actually
 * changes.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class DatabaseHealthRecordResponse: BaseViewModel
    {

        /// <summary>
        /// Backing fields keep CLR defaults until a setter runs: zero for ints, false for the bool
        /// and null for strings. A zero count therefore cannot be told apart from one that was
        /// never filled.
        /// </summary>
        private int _databaseHealthRecordId;
        private string _vesselId;
        private string _vesselName;
        private string _shortName;
        /// <summary>
        /// Non-nullable dates default to DateTime.MinValue when unset, which a binding shows as a
        /// real date rather than a blank.
        /// </summary>
        private DateTime _logDate;
        private DateTime _lastDBBackup;
        /// <summary>
        /// The Shipsure fields and the Replicator fields below form matching groups: file name,
        /// file size, log file name, log file size and disk free space. The ints carry no unit in
        /// this class.
        /// </summary>
        private string _shipsureDBFileName;
        private int _shipsureDBLogFileSize;
        private string _shipsureLogFileName;
        private int _shipsureDBFileSize;
        private int _shipsureDBDiskFreeSpace;
        private string _replicatorDBFileName;
        private int _replicatorDBFileSize;
        private string _replicatorLogFileName;
        private int _replicatorDBLogFileSize;
        private int _replicatorDBDiskFreeSpace;
        private int _lastChangeOutPackage;
        private int _lastChangeInPackage;
        private int _logTableRecords;
        private int _archiveLogTableRecords;
        private int _recordsNotProcessedInChangeLogIn;
        private bool _isPPM;
        private int _officeOverdueJob;
        private int _onBoardOverdueJob;
        /// <summary>
        /// This is the only nullable date, so an absent value stays null instead of falling to
        /// DateTime.MinValue like LogDate and LastDBBackup.
        /// </summary>
        private DateTime? _lastPurchaseOrderDate;
        private string _serverName;
        private string _productVersion;
        private string _windowsVersion;
        private int _ppmWorkOrderCount;
        private int _purchOrderCount;



        /// <summary>
        /// The lambda passed to Set names this property, so a refactoring rename keeps the raised
        /// notification name in step. Every property below follows the same pattern.
        /// </summary>
        public int DatabaseHealthRecordId
        {
            get { return _databaseHealthRecordId; }
            set { Set(() => DatabaseHealthRecordId, ref _databaseHealthRecordId, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public string ShortName
        {
            get { return _shortName; }
            set { Set(() => ShortName, ref _shortName, value); }
        }

        public DateTime LogDate
        {
            get { return _logDate; }
            // DateTime compares by value, so assigning the same instant again raises no
            // notification.
            set { Set(() => LogDate, ref _logDate, value); }
        }

        public DateTime LastDBBackup
        {
            get { return _lastDBBackup; }
            set { Set(() => LastDBBackup, ref _lastDBBackup, value); }
        }

        public string ShipsureDBFileName
        {
            get { return _shipsureDBFileName; }
            set { Set(() => ShipsureDBFileName, ref _shipsureDBFileName, value); }
        }

        /// <summary>
        /// Assigning an int its current number, for example 0 to 0 on a fresh object, raises
        /// nothing.
        /// </summary>
        public int ShipsureDBLogFileSize
        {
            get { return _shipsureDBLogFileSize; }
            set { Set(() => ShipsureDBLogFileSize, ref _shipsureDBLogFileSize, value); }
        }

        public string ShipsureLogFileName
        {
            get { return _shipsureLogFileName; }
            set { Set(() => ShipsureLogFileName, ref _shipsureLogFileName, value); }
        }

        public int ShipsureDBFileSize
        {
            get { return _shipsureDBFileSize; }
            set { Set(() => ShipsureDBFileSize, ref _shipsureDBFileSize, value); }
        }

        public int ShipsureDBDiskFreeSpace
        {
            get { return _shipsureDBDiskFreeSpace; }
            set { Set(() => ShipsureDBDiskFreeSpace, ref _shipsureDBDiskFreeSpace, value); }
        }

        public string ReplicatorDBFileName
        {
            get { return _replicatorDBFileName; }
            set { Set(() => ReplicatorDBFileName, ref _replicatorDBFileName, value); }
        }

        public int ReplicatorDBFileSize
        {
            get { return _replicatorDBFileSize; }
            set { Set(() => ReplicatorDBFileSize, ref _replicatorDBFileSize, value); }
        }

        public string ReplicatorLogFileName
        {
            get { return _replicatorLogFileName; }
            set { Set(() => ReplicatorLogFileName, ref _replicatorLogFileName, value); }
        }

        public int ReplicatorDBLogFileSize
        {
            get { return _replicatorDBLogFileSize; }
            set { Set(() => ReplicatorDBLogFileSize, ref _replicatorDBLogFileSize, value); }
        }

        public int ReplicatorDBDiskFreeSpace
        {
            get { return _replicatorDBDiskFreeSpace; }
            set { Set(() => ReplicatorDBDiskFreeSpace, ref _replicatorDBDiskFreeSpace, value); }
        }

        public int LastChangeOutPackage
        {
            get { return _lastChangeOutPackage; }
            set { Set(() => LastChangeOutPackage, ref _lastChangeOutPackage, value); }
        }

        public int LastChangeInPackage
        {
            get { return _lastChangeInPackage; }
            set { Set(() => LastChangeInPackage, ref _lastChangeInPackage, value); }
        }

        public int LogTableRecords
        {
            get { return _logTableRecords; }
            set { Set(() => LogTableRecords, ref _logTableRecords, value); }
        }

        public int ArchiveLogTableRecords
        {
            get { return _archiveLogTableRecords; }
            set { Set(() => ArchiveLogTableRecords, ref _archiveLogTableRecords, value); }
        }

        public int RecordsNotProcessedInChangeLogIn
        {
            get { return _recordsNotProcessedInChangeLogIn; }
            set { Set(() => RecordsNotProcessedInChangeLogIn, ref _recordsNotProcessedInChangeLogIn, value); }
        }

        /// <summary>
        /// An unset object reads as false here, which is indistinguishable from an explicit false.
        /// </summary>
        public bool IsPPM
        {
            get { return _isPPM; }
            set { Set(() => IsPPM, ref _isPPM, value); }
        }

        public int OfficeOverdueJob
        {
            get { return _officeOverdueJob; }
            set { Set(() => OfficeOverdueJob, ref _officeOverdueJob, value); }
        }

        public int OnBoardOverdueJob
        {
            get { return _onBoardOverdueJob; }
            set { Set(() => OnBoardOverdueJob, ref _onBoardOverdueJob, value); }
        }

        /// <summary>
        /// Set compares nullable values so that null to null is no change, while null to a date or
        /// a date to null each notify.
        /// </summary>
        public DateTime? LastPurchaseOrderDate
        {
            get { return _lastPurchaseOrderDate; }
            set { Set(() => LastPurchaseOrderDate, ref _lastPurchaseOrderDate, value); }
        }

        /// <summary>
        /// The host details are plain strings, and Set treats null and empty as different values,
        /// so switching between them raises a notification.
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
            set { Set(() => ServerName, ref _serverName, value); }
        }

        public string ProductVersion
        {
            get { return _productVersion; }
            set { Set(() => ProductVersion, ref _productVersion, value); }
        }

        public string WindowsVersion
        {
            get { return _windowsVersion; }
            set { Set(() => WindowsVersion, ref _windowsVersion, value); }
        }

        /// <summary>
        /// Counts are plain ints with no range check here, so any value, negative included, is
        /// stored and shown as given.
        /// </summary>
        public int PpmWorkOrderCount
        {
            get { return _ppmWorkOrderCount; }
            set { Set(() => PpmWorkOrderCount, ref _ppmWorkOrderCount, value); }
        }

        public int PurchOrderCount
        {
            get { return _purchOrderCount; }
            set { Set(() => PurchOrderCount, ref _purchOrderCount, value); }
        }
    }
}
