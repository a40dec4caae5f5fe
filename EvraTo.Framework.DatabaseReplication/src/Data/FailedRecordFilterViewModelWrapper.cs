/*
 * Adds bindable selections to the failed-record filter and keeps the numeric filter ids in step
 * with them. Picking an enum value sets FailedRecordTypeId, and picking a Lookup sets
 * FailedRecordStatusId from its Identifier. Clearing either selection nulls the matching id.
 * ResetSearchFilter empties every selection and criterion so the filter can be reused for a fresh
 * search.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class FailedRecordFilterViewModelWrapper : FailedRecordFilterViewModel
    {
        private FailedRecordType? _selectedFailedRecordType;
        public FailedRecordType? SelectedFailedRecordType
        {
            get { return _selectedFailedRecordType; }
            set
            {
                // The id is recomputed after every assignment, even when Set finds the value
                // unchanged, so FailedRecordTypeId always matches the current selection.
                Set(() => SelectedFailedRecordType, ref _selectedFailedRecordType, value);
                if (SelectedFailedRecordType.HasValue)
                {
                    // The enum key value is turned into a string and parsed, so a key value of "3"
                    // gives FailedRecordTypeId 3. A non-numeric key value throws FormatException.
                    FailedRecordTypeId = int.Parse(SelectedFailedRecordType.Value.GetKeyValue().ToString());
                }
                else
                {
                    FailedRecordTypeId = null;
                }
            }
        }

        private Lookup _selectedFailedRecordStatus;
        public Lookup SelectedFailedRecordStatus
        {
            get { return _selectedFailedRecordStatus; }
            set
            {
                // Unlike the type setter, the status id is updated only when Set reports a change.
                // Null clears the id, and a non-numeric Identifier makes int.Parse throw.
                if (Set(() => SelectedFailedRecordStatus, ref _selectedFailedRecordStatus, value))
                {
                    FailedRecordStatusId = value == null ? null : int.Parse(value.Identifier);
                }
            }
        }


        public FailedRecordFilterViewModelWrapper(FailedRecordFilter entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isStartMarkingDirty)
        {
        }


        /// <summary>
        /// The selections are cleared first, and their setters already null the matching ids.
        /// FailedRecordStatusId and FailedRecordTypeId are still cleared explicitly because the
        /// status setter skips the id when the selection was already null.
        /// </summary>
        public void ResetSearchFilter()
        {
            SelectedFailedRecordType = null;
            SelectedFailedRecordStatus = null;
            SiteId = null;
            FailedRecordStatusId = null;
            TableId = null;
            PrimaryKeyValue = null;
            FromDate = null;
            ToDate = null;
            SqlErrorCode = null;
            FailedRecordTypeId = null;
            ConflictRetryExceed = null;
        }
    }
}
