/*
 * Holds one field relationship as two sides, a parent table and field and a reference table and
 * field, each given by a table id, a table name and a field name. Every property is a string, and
 * each setter passes its backing field and new value to the base Set method. No rule links the ids
 * to the names, so callers must keep the pairs consistent.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class FieldRelationshipDetails : BaseViewModel
    {
        /// <summary>
        /// Table ids are kept as strings, not numbers, so any numeric comparison has to parse them
        /// first.
        /// </summary>
        private string _parentTableId;
        public string ParentTableId
        {
            get { return _parentTableId; }
            set { Set(() => ParentTableId, ref _parentTableId, value); }
        }
        private string _parentTableName;
        public string ParentTableName
        {
            get { return _parentTableName; }
            set { Set(() => ParentTableName, ref _parentTableName, value); }
        }
        private string _parentFieldName;
        public string ParentFieldName
        {
            get { return _parentFieldName; }
            set { Set(() => ParentFieldName, ref _parentFieldName, value); }
        }
        /// <summary>
        /// Reference-side values are independent of the parent-side values, and nothing here checks
        /// that both sides are filled.
        /// </summary>
        private string _referenceTableId;
        public string ReferenceTableId
        {
            get { return _referenceTableId; }
            set { Set(() => ReferenceTableId, ref _referenceTableId, value); }
        }
        private string _referenceTableName;
        public string ReferenceTableName
        {
            get { return _referenceTableName; }
            set { Set(() => ReferenceTableName, ref _referenceTableName, value); }
        }
        private string _referenceFieldName;
        public string ReferenceFieldName
        {
            get { return _referenceFieldName; }
            set { Set(() => ReferenceFieldName, ref _referenceFieldName, value); }
        }
    }
}
