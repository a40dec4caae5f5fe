/*
 * Describes one table in replication details as bindable string properties: its id and name, a
 * unique identifier field and its value, referenced failed tables and primary keys. Each setter
 * passes its backing field and new value to the base Set method, and nothing is parsed or
 * validated here.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class TableDetails : BaseViewModel
    {
        private string _tableId;
        public string TableId
        {
            get { return _tableId; }
            set { Set(() => TableId, ref _tableId, value); }
        }
        private string _tableName;
        public string TableName
        {
            get { return _tableName; }
            set { Set(() => TableName, ref _tableName, value); }
        }
        /// <summary>
        /// The field name and its value are kept as separate strings, and setting one does not
        /// update the other.
        /// </summary>
        private string _uniqueIdentifierField;
        public string UniqueIdentifierField
        {
            get { return _uniqueIdentifierField; }
            set { Set(() => UniqueIdentifierField, ref _uniqueIdentifierField, value); }
        }
        private string _uniqueIdentifierFieldValue;
        public string UniqueIdentifierFieldValue
        {
            get { return _uniqueIdentifierFieldValue; }
            set { Set(() => UniqueIdentifierFieldValue, ref _uniqueIdentifierFieldValue, value); }
        }

        /// <summary>
        /// A single string. Any structure inside it is not interpreted by this class.
        /// </summary>
        private string _referenceFailedTables;
        public string ReferenceFailedTables
        {
            get { return _referenceFailedTables; }
            set { Set(() => ReferenceFailedTables, ref _referenceFailedTables, value); }
        }

        /// <summary>
        /// Also a single string, stored exactly as assigned.
        /// </summary>
        private string _primaryKeys;
        public string PrimaryKeys
        {
            get { return _primaryKeys; }
            set { Set(() => PrimaryKeys, ref _primaryKeys, value); }
        }
    }
}
