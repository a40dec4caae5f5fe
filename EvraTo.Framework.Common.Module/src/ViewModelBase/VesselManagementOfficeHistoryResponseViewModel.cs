/*
 * Wraps a vessel management office history response so its previous, new and upload dates can be
 * bound and edited. Each date setter does nothing without an entity. Otherwise it lets a Changing
 * hook adjust the value by reference, writes it and marks the wrapper dirty only if it differs,
 * then fires a Changed hook and always raises a notification. CheckUpdatedValues compares the new
 * name and dates against the previous ones to set update flags.
 */
using System;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementOfficeHistoryResponseViewModel: BaseEntityWrapper<VesselManagementOfficeHistoryResponse>
    {
        #region Properties
        public DateTime? PreviousValidFrom
        {
            get => Entity?.PreviousValidFrom;
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so both the equality check and the
                    // stored value use whatever the hook leaves in value.
                    OnPreviousValidFromChanging(ref value);
                    if (!object.Equals(Entity.PreviousValidFrom, value))
                    {
                        Entity.PreviousValidFrom = value;
                        AddConditionalIsDirty();
                        // Runs only after the entity holds the new value and the dirty mark is
                        // added, so it sees the updated state; it is skipped when nothing changed.
                        OnPreviousValidFromChanged();
                    }

                    RaisePropertyChanged(() => PreviousValidFrom);
                }
            }
        }
    
    
        public DateTime? PreviousValidTo
        {
            get => Entity?.PreviousValidTo;
            set
            {
                if (Entity != null)
                {
                    OnPreviousValidToChanging(ref value);
                    if (!object.Equals(Entity.PreviousValidTo, value))
                    {
                        Entity.PreviousValidTo = value;
                        AddConditionalIsDirty();
                        OnPreviousValidToChanged();
                    }

                    RaisePropertyChanged(() => PreviousValidTo);
                }
            }
        }
    
    
        public DateTime? NewValidFrom
        {
            get => Entity?.NewValidFrom;
            set
            {
                if (Entity != null)
                {
                    OnNewValidFromChanging(ref value);
                    if (!object.Equals(Entity.NewValidFrom, value))
                    {
                        Entity.NewValidFrom = value;
                        AddConditionalIsDirty();
                        OnNewValidFromChanged();
                    }

                    RaisePropertyChanged(() => NewValidFrom);
                }
            }
        }
    
    
        public DateTime? NewValidTo
        {
            get => Entity?.NewValidTo;
            set
            {
                if (Entity != null)
                {
                    OnNewValidToChanging(ref value);
                    if (!object.Equals(Entity.NewValidTo, value))
                    {
                        Entity.NewValidTo = value;
                        AddConditionalIsDirty();
                        OnNewValidToChanged();
                    }

                    RaisePropertyChanged(() => NewValidTo);
                }
            }
        }
    
    
        public DateTime? UploadDate
        {
            get => Entity?.UploadDate;
            set
            {
                if (Entity != null)
                {
                    OnUploadDateChanging(ref value);
                    if (!object.Equals(Entity.UploadDate, value))
                    {
                        Entity.UploadDate = value;
                        AddConditionalIsDirty();
                        OnUploadDateChanged();
                    }

                    RaisePropertyChanged(() => UploadDate);
                }
            }
        }
    
        private bool _isNewNameValueUpdated;
        private bool _isNewValidFromUpdated;
        private bool _isNewValidToDateUpdated;
        #endregion

        #region Private Methods

        /// <summary>
        /// Each flag is set only when its new value is present. A blank new name or a null new date
        /// leaves that flag as it was rather than clearing it.
        /// </summary>
        private void CheckUpdatedValues()
        {
         if(!string.IsNullOrWhiteSpace(NewName))
         {
             // The name counts as updated when no previous name exists or the text differs by an
             // ordinal, case-sensitive comparison. For example, previous "North" and new "north"
             // gives true.
             IsNewNameValueUpdated = string.IsNullOrWhiteSpace(PreviousName) || !NewName.Equals(PreviousName);
         }
         if (NewValidFrom != null)
         {
             // A null previous date with any new date counts as updated. DateTime equality
             // compares ticks, so the same ticks give false even if their Kind differs.
             IsNewVlidFromUpdated = PreviousValidFrom == null || NewValidFrom.Value != PreviousValidFrom.Value;
         }
         if (NewValidTo != null)
         {
             IsNewValidToDateUpdated = PreviousValidTo == null || NewValidTo.Value != PreviousValidTo.Value;
            }
        }
        #endregion
    }
}
