/*
 * Wraps an MtsInterfaceHistoryResponse entity, exposing ID, TimeDate, FileName, ShortName,
 * UserName, Status and Reason as bindable pass-through properties. Setters write to the entity and
 * call AddConditionalIsDirty only when the value differs, and raise a notification whenever an
 * entity exists. The only constructor builds a fresh entity itself rather than taking one, then
 * runs OnInitialised, which copies the date part of TimeDate into a private filter field.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MtsInterfaceHistoryResponseViewModel : BaseEntityWrapper<MtsInterfaceHistoryResponse>
    {
        public string ID
        {
            get { return Entity?.ID; }
            set
            {
                // Without an entity the set is ignored and no notification is raised.
                if (Entity is not null)
                {
                    if (!Equals(Entity.ID, value))
                    {
                        Entity.ID = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so bound controls refresh on every set.
                    RaisePropertyChanged(() => ID);
                }
            }
        }

        public DateTime? TimeDate
        {
            get { return Entity?.TimeDate; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.TimeDate, value))
                    {
                        Entity.TimeDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeDate);
                }
            }
        }

        public string FileName
        {
            get { return Entity?.FileName; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        public string ShortName
        {
            get { return Entity?.ShortName; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }

        public string UserName
        {
            get { return Entity?.UserName; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        public int? Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity is not null)
                {
                    // Equals on int? compares values; clearing a null Status to null marks nothing
                    // dirty, while 0 to null does.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string Reason
        {
            get { return Entity?.Reason; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }


        /// <summary>
        /// Date-only copy of TimeDate taken when the view model is built; later TimeDate sets do
        /// not update it.
        /// </summary>
        private DateTime? _mtsDateFilter;

        #region Constructor
        /// <summary>
        /// The entity is always a new MtsInterfaceHistoryResponse, so any TimeDate seen by
        /// OnInitialised comes from that type's own initial state. The third base argument here is
        /// true, where the error-response wrapper passes false.
        /// </summary>
        public MtsInterfaceHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MtsInterfaceHistoryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // When TimeDate is null the filter stays null. Otherwise Date drops the time of day: a
            // TimeDate at 14:35 yields the same day at 00:00, keeping the same Kind.
            if (TimeDate != null)
            {
                _mtsDateFilter = TimeDate.Value.Date;
            }
        }
        #endregion
    }
}
