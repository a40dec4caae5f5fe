/*
 * Exposes the fields of an RCRecalcLogDetails entity as bindable properties. Every getter reads
 * the wrapped Entity, falling back to null or default when none is held. Every setter writes
 * through only on a real change, calling AddConditionalIsDirty, and raises a notification on each
 * assignment. The class declares no constructors, so only a parameterless constructor exists and
 * the entity must reach it by whatever means the base provides.
 */
using System;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Tabs, not spaces, indent this class; keep that when adding members.
	/// </summary>
	public class RCRecalcLogDetailsViewModel : BaseEntityWrapper<RCRecalcLogDetails>
	{
		/// <summary>
		/// Gets or sets the UTCDateTIme
		/// </summary>
		public DateTime UTCDateTIme
		{
			// With no entity this yields DateTime.MinValue, the default for DateTime.
			get { return this.Entity != null ? this.Entity.UTCDateTIme : default; }
			set
			{
				if (this.Entity != null)
				{
					// DateTime.Equals ignores Kind: a Utc value and a Local value with the same
					// ticks compare equal, so the stored value and its Kind stay as they are.
					if (!Object.Equals(this.Entity.UTCDateTIme, value))
					{
						this.Entity.UTCDateTIme = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.UTCDateTIme);
				}
			}
		}
		/// <summary>
		/// Gets or sets the LocalDateTIme
		/// </summary>
		public DateTime LocalDateTIme
		{
			get { return this.Entity != null ? this.Entity.LocalDateTIme : default; }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.LocalDateTIme, value))
					{
						this.Entity.LocalDateTIme = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LocalDateTIme);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Description
		/// </summary>
		public String Description
		{
			// Strings are compared ordinally and case-sensitively below, so changing only letter
			// case still counts as an edit.
			get { return this.Entity != null ? this.Entity.Description : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Description);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserName
		/// </summary>
		public String UserName
		{
			get { return this.Entity != null ? this.Entity.UserName : null; }
			set
			{
				if (this.Entity != null)
				{
					// null and "" are different values here, so clearing a name by assigning ""
					// marks a change.
					if (!Object.Equals(this.Entity.UserName, value))
					{
						this.Entity.UserName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.UserName);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Role
		/// </summary>
		public String Role
		{
			get { return this.Entity != null ? this.Entity.Role : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Role, value))
					{
						this.Entity.Role = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Role);
				}
			}
		}
	}
}
