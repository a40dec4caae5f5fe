/*
 * Holds the details of one failed replication record as bindable properties: vessel identifiers,
 * table, an identifying field and its value, primary keys, referenced failed tables, failure date,
 * SQL error code, operation type, request sent, status and retry count. Each setter goes through
 * the base Set helper so that bound views can be told of the change. The class has no logic beyond
 * storing these values, and every value except the failure date is plain text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class DummyReplicationFailedDetailEntity:BaseViewModel
    {
        #region | Properties |

        private string _vesselId;
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        private string _vesselName;
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        private string _vesseShortName;
        public string VesselShortName
        {
            get => _vesseShortName;
            set => Set(() => VesselShortName, ref _vesseShortName, value);
        }

        private string _tableName;
        public string TableName
        {
            get => _tableName;
            set => Set(() => TableName, ref _tableName, value);
        }
        private string _uniqueIdentifierField;
        public string UniqueIdentifierField
        {
            get => _uniqueIdentifierField;
            set => Set(() => UniqueIdentifierField, ref _uniqueIdentifierField, value);
        }
        private string _uniqueIdentifierFieldValue;
        public string UniqueIdentifierFieldValue
        {
            get => _uniqueIdentifierFieldValue;
            set => Set(() => UniqueIdentifierFieldValue, ref _uniqueIdentifierFieldValue, value);
        }



        /// <summary>
        /// Referenced failed tables and, below, primary keys are each held in a single string, with
        /// no parsing or validation in this class.
        /// </summary>
        private string _referenceFailedTables;
        public string ReferenceFailedTables
        {
            get => _referenceFailedTables;
            set => Set(() => ReferenceFailedTables, ref _referenceFailedTables, value);
        }
        private string _primaryKeys;
        public string PrimaryKeys
        {
            get => _primaryKeys;
            set => Set(() => PrimaryKeys, ref _primaryKeys, value);
        }


        
        /// <summary>
        /// Nullable, so a record without a known failure time stays null instead of taking
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _failedDate;
        public DateTime? FailedDate
        {
            get => _failedDate;
            set => Set(() => FailedDate, ref _failedDate, value);
        }




        /// <summary>
        /// The SQL error code is kept as a string, so it is shown as received with no numeric
        /// conversion.
        /// </summary>
        private string _sqlErrorCode;
        public string SqlErrorCode
        {
            get => _sqlErrorCode;
            set => Set(() => SqlErrorCode, ref _sqlErrorCode, value);
        }

        private string _operationType;
        public string OperationType
        {
            get => _operationType;
            set => Set(() => OperationType, ref _operationType, value);
        }

        private string _requestSend;
        public string RequestSend
        {
            get => _requestSend;
            set => Set(() => RequestSend, ref _requestSend, value);
        }
        private string _status;
                      
        public string Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

        /// <summary>
        /// The retry count is stored as text, so any arithmetic or comparison on it needs parsing
        /// by the consumer; an empty or non-numeric string is accepted as is.
        /// </summary>
        private string _retryCount;

        public string RetryCount
        {
            get => _retryCount;
            set => Set(() => RetryCount, ref _retryCount, value);
        }


        #endregion
    }
}
