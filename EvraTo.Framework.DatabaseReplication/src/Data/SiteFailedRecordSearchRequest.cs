/*
 * Collects the criteria for a failed-record search as bindable properties: site, status, table,
 * primary key, a from/to date range, SQL error code and operation. Every value except the dates is
 * a string, and the class does no validation, so a blank value and a null value are stored alike
 * and any meaning is given by the code that reads the request.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public  class SiteFailedRecordSearchRequest: BaseViewModel
    {
        #region | Properties |
        private string _siteId;
        public string SiteId
        {
            get => _siteId;
            set => Set(() => SiteId, ref _siteId, value);
        }

        private string _status;
        public string Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

        private string _tableId;
        public string TableId
        {
            get => _tableId;
            set => Set(() => TableId, ref _tableId, value);
        }

        private string _primaryKey;
        public string PrimaryKey
        {
            get => _primaryKey;
            set => Set(() => PrimaryKey, ref _primaryKey, value);
        }

        /// <summary>
        /// Both ends of the date range start as null, so a new request has neither date set.
        /// </summary>
        private DateTime? _fromDate = null;
        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);

        }

        private DateTime? _toDate = null;
        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);

        }
        private string _sqlErrorCode;
        public string SqlErrorCode
        {
            get => _sqlErrorCode;
            set => Set(() => SqlErrorCode, ref _sqlErrorCode, value);
        }

        private string _operationId;
        public string OperationId
        {
            get => _operationId;
            set => Set(() => OperationId, ref _operationId, value);
        }

        #endregion Properties 
    }
}
