/*
 * Extends the failed-record detail view model with two status checks and a selection flag for use
 * in lists. Both checks compare FailedRecordStatusId with the key values of members of the
 * FailedRecordStatus enumeration, aliased here as FailedRecordStatusEnum.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    using FailedRecordStatusEnum = DataServices.Shared.Enumerations.Replication.FailedRecordStatus;
    public class FailedRecordDetailsViewModelWrapper : FailedRecordDetailViewModel
    {
        /// <summary>
        /// Parses the Unprocessed key value as an int and compares it numerically. int.Parse throws
        /// if that key value is not numeric.
        /// </summary>
        public bool IsUnprocessed
        {
            get { return FailedRecordStatusId == int.Parse(FailedRecordStatusEnum.Unprocessed.GetKeyValue()); }
        }

        /// <summary>
        /// Compares the string form of FailedRecordStatusId with each key value. The check is true
        /// for Unprocessed, Resubmitted or Ignored and false for any other status.
        /// </summary>
        public bool IsRequestPending
        {
            get { return FailedRecordStatusId.ToString().Equals(FailedRecordStatusEnum.Unprocessed.GetKeyValue())
                || FailedRecordStatusId.ToString().Equals(FailedRecordStatusEnum.Resubmitted.GetKeyValue())
                || FailedRecordStatusId.ToString().Equals(FailedRecordStatusEnum.Ignored.GetKeyValue()); }
        }


        /// <summary>
        /// Backing field for IsSelected. It starts false and is not part of the wrapped entity.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }


        /// <summary>
        /// Forwards the entity, navigation context and isStartMarkingDirty flag unchanged to the
        /// base view model.
        /// </summary>
        public FailedRecordDetailsViewModelWrapper(FailedRecordDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isStartMarkingDirty)
        {
        }

        public FailedRecordDetailsViewModelWrapper()
        {
        }
    }
}
