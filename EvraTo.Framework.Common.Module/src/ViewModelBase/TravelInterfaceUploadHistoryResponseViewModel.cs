/*
 * Wraps a TravelInterfaceUploadHistoryResponse so a view can bind to its fields. Each property
 * reads through to the wrapped entity. Each setter writes back only when the value differs, marks
 * the wrapper dirty through AddConditionalIsDirty, then raises PropertyChanged. When Entity is
 * null, getters return null and setters drop the value without notifying. The constructor hands
 * the base a new entity and then calls OnInitialised, which copies the date part of TELBELIXDate
 * into a private filter field once.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceUploadHistoryResponseViewModel : BaseEntityWrapper<TravelInterfaceUploadHistoryResponse>
    {
        /// <summary>
        /// Date-only copy of TELBELIXDate taken during construction. It stays null when
        /// TELBELIXDate has no value at that point, and only OnInitialised assigns it.
        /// </summary>
        private DateTime? _telbelixDateFilter;

        #region Public properties

        public string ID
        {
            get => Entity?.ID;
            // PropertyChanged fires even when the value is unchanged, but the dirty mark is added
            // only on a real change. Strings compare with ordinal, case-sensitive equality, so
            // replacing "abc" with "ABC" counts as a change.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ID, value))
                    {
                        Entity.ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ID);
                }
            }
        }

        public DateTime? TELBELIXDate
        {
            get => Entity?.TELBELIXDate;
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare by value, and two non-null values are equal when
                    // their ticks match. Re-assigning the same instant therefore adds no dirty
                    // mark.
                    if (!Equals(Entity.TELBELIXDate, value))
                    {
                        Entity.TELBELIXDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TELBELIXDate);
                }
            }
        }

        public string FileName
        {
            get => Entity?.FileName;
            set
            {
                if (Entity != null)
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
            get => Entity?.ShortName;
            set
            {
                if (Entity != null)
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
            get => Entity?.UserName;
            set
            {
                if (Entity != null)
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
        
        public string Reason
        {
            get => Entity?.Reason;
            set
            {
                if (Entity != null)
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

        public int? Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by number, and null equals null, so clearing an
                    // already-null Status only re-raises PropertyChanged.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        #endregion Public properties

        #region Constructors

        /// <summary>
        /// The base receives a freshly constructed entity, so every property starts at that
        /// entity's defaults; isStartMarkingDirty is passed straight through to the base.
        /// </summary>
        public TravelInterfaceUploadHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TravelInterfaceUploadHistoryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs inside the constructor against a brand-new entity, so TELBELIXDate is normally null
        /// here and the filter stays unset. Setting TELBELIXDate later does not refresh the filter.
        /// </summary>
        private void OnInitialised()
        {
            if (TELBELIXDate.HasValue)
            {
                // Date strips the time of day while keeping the Kind, so a TELBELIXDate at 14:30
                // yields midnight of the same day.
                _telbelixDateFilter = TELBELIXDate.Value.Date;
            }
        }
        #endregion Constructors
    }
}
