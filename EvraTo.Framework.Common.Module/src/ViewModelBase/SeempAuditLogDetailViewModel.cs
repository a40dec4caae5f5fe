/*
 * Presents one SeempAuditLogDetail entry as bindable properties over the wrapped Entity: its UTC
 * and local timestamps, event, description, old and new values, and the user's name and role.
 * Getters return DateTime.MinValue or null when there is no entity, and setters do nothing in that
 * case. When an entity exists, a setter stores the value and calls AddConditionalIsDirty only if
 * it differs from the stored one, then raises a change notification either way. The constructor
 * just passes the entity and navigation context to the base wrapper.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP ; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SeempAuditLogDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SeempAuditLogDetail>
	{
		#region Custom Properties

		#region LogDateUTC

		public DateTime LogDateUTC
		{
			get { return Entity == null ? default(DateTime) : Entity.LogDateUTC ; } 
			set 
			{
				if (Entity != null)
				{
                    // DateTime equality compares ticks only and ignores Kind. Assigning the same
                    // instant with Kind Utc over a stored Unspecified value therefore counts as
                    // unchanged: the old Kind is kept and nothing is marked dirty.
                    if (!Object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.LogDateUTC);
				}
			}
		}
		#endregion 

		#region LogDateLocal

		public DateTime LogDateLocal
		{
			// LogDateLocal is stored independently of LogDateUTC; setting one never updates or
			// checks the other.
			get { return Entity == null ? default(DateTime) : Entity.LogDateLocal ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.LogDateLocal);
				}
			}
		}
		#endregion 

		#region Event

		public string Event
		{
			get { return Entity == null ? default(string) : Entity.Event ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Event);
				}
			}
		}
		#endregion 

		#region Description

		public string Description
		{
			get { return Entity == null ? default(string) : Entity.Description ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Description);
				}
			}
		}
		#endregion 

		#region OldValue

		public string OldValue
		{
			get { return Entity == null ? default(string) : Entity.OldValue ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.OldValue);
				}
			}
		}
		#endregion 

		#region NewValue

		public string NewValue
		{
			get { return Entity == null ? default(string) : Entity.NewValue ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        this.AddConditionalIsDirty();
                    }
					// The notification follows the write, so handlers reading NewValue see the
					// stored value. It also fires when nothing changed.
					RaisePropertyChanged(() => this.NewValue);
				}
			}
		}
		#endregion 

		#region UserName

		public string UserName
		{
			get { return Entity == null ? default(string) : Entity.UserName ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.UserName);
				}
			}
		}
		#endregion 

		#region UserRole

		public string UserRole
		{
			get { return Entity == null ? default(string) : Entity.UserRole ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.UserRole);
				}
			}
		}
		#endregion 

		#endregion Custom Properties

	    /// <summary>
	    /// Takes no isStartMarkingDirty argument, so whatever the two-argument base constructor
	    /// does applies to every audit log wrapper built here.
	    /// </summary>
	    public SeempAuditLogDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SeempAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
	        : base(entity, context)
	    {
	    }
	}
}
