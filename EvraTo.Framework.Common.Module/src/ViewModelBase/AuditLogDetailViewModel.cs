/*
 * Wraps an audit log detail entity for binding. Six properties pass reads and writes through to
 * the wrapped Entity with the same null guard, change check and notification pattern. The wrapper
 * also adds two date-only values, LocalDate and UTCDate, held in its own fields, which
 * OnInitialised fills from the local and UTC time stamps with the time of day removed. Editing
 * those two values changes neither the entity nor the dirty state.
 */
using System;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{  
    /// <summary>
    /// This is the wrapper to wrap Audit Log Detail Entity.
    /// </summary>
    public partial class AuditLogDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Common.AuditLogDetail>
    {
		 /// <summary>
		///  Log Date / Time.
        /// </summary>
		public System.DateTime LogDateLocal
		{
			get
			{
				// LogDateLocal is not nullable here, so with no entity it reads as
				// default(DateTime), which is DateTime.MinValue.
				return Entity?.LogDateLocal ?? default(System.DateTime);
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => LogDateLocal);
                }
			}
		}

		 /// <summary>
		///  Log Date / Time (UTC).
        /// </summary>
		public System.DateTime? LogDateUTC
		{
			get
			{
				// Null both when no entity is wrapped and when the entity has no UTC stamp; the
				// two cases cannot be told apart here.
				return Entity?.LogDateUTC;
			}
			set
			{
				if (Entity != null)
                {
                    // object.Equals on boxed nullable DateTimes compares values, so two nulls
                    // count as equal and do not mark the wrapper dirty.
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => LogDateUTC);
                }
			}
		}

		 /// <summary>
		///  Event Type.
        /// </summary>
		public System.String Event
		{
			get
			{
				return Entity?.Event;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => Event);
                }
			}
		}

		 /// <summary>
		///  Action Performed.
        /// </summary>
		public System.String Action
		{
			get
			{
				return Entity?.Action;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => Action);
                }
			}
		}

		 /// <summary>
		///  Updated By.
        /// </summary>
		public System.String UpdatedByName
		{
			get
			{
				return Entity?.UpdatedByName;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => UpdatedByName);
                }
			}
		}

		 /// <summary>
		///  Role Detail.
        /// </summary>
		public System.String UserRole
		{
			get
			{
				return Entity?.UserRole;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => UserRole);
                }
			}
		}


        /// <summary>
        /// Backing fields for the date-only display values; they live on the wrapper, not on the
        /// entity.
        /// </summary>
        private System.DateTime? _utcDate;
        private System.DateTime? _localDate;

        private void OnInitialised()
        {
            // UTCDate is set only when a UTC stamp exists; otherwise it keeps its previous value,
            // which is null on a fresh wrapper.
            if (LogDateUTC.HasValue)
            {
                // Date drops the time of day and keeps the Kind, so a stamp at 14:35 becomes
                // midnight of the same day.
                UTCDate = new DateTime?(LogDateUTC.Value.Date);
            }
            // LocalDate is always assigned; with no entity it becomes DateTime.MinValue rather
            // than null, because LogDateLocal is not nullable.
            LocalDate = new DateTime?(LogDateLocal.Date);
        }

        public System.DateTime? LocalDate
        {
            get { return _localDate; }
            // Unlike the entity-backed setters there is no equality check or dirty marking: every
            // assignment raises a notification, even when the value is unchanged.
            set
            {
                _localDate = value;
                RaisePropertyChanged(() => LocalDate);
            }
        }

        public System.DateTime? UTCDate
        {
            get { return _utcDate; }
            set
            {
                _utcDate = value;
                RaisePropertyChanged(() => UTCDate);
            }
        }
    }   
}
