/*
 * Wraps a SeaWasteCategoryResponse entity so its five fields can be bound and edited through
 * change notifications. Each property reads straight from the wrapped Entity and returns the
 * type's default when there is no entity. A setter writes back only when an entity exists, and it
 * calls AddConditionalIsDirty only when the stored value actually changes. Every write on a
 * present entity then raises a change notification, whether or not the value changed.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map ; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SeaWasteCategoryResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteCategoryResponse>
	{
		/// <summary>
		/// Delegates to the three-argument constructor with isStartMarkingDirty set to true, so
		/// callers that don't choose get that behaviour.
		/// </summary>
		public SeaWasteCategoryResponseViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteCategoryResponse entity, Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes the entity, the context and isStartMarkingDirty to the base together with two
		/// fixed flags; the class holds no other state of its own.
		/// </summary>
		public SeaWasteCategoryResponseViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.Map.SeaWasteCategoryResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		#region Custom Properties

		#region SeaWasteCategoryId

		public string SeaWasteCategoryId
		{
			get { return Entity == null ? default(string) : Entity.SeaWasteCategoryId ; } 
			set 
			{
				// With no entity the assignment is dropped silently and no notification fires, so
				// a later get still returns null.
				if (Entity != null)
				{
                    // Object.Equals uses ordinal string equality, so changing "abc" to "ABC"
                    // counts as a change and marks the wrapper dirty, while assigning the same
                    // text again does not.
                    if (!Object.Equals(Entity.SeaWasteCategoryId, value))
                    {
                        Entity.SeaWasteCategoryId = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SeaWasteCategoryId);
				}
			}
		}
		#endregion 

		#region Title

		public string Title
		{
			get { return Entity == null ? default(string) : Entity.Title ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Title);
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

		#region Color

		public string Color
		{
			get { return Entity == null ? default(string) : Entity.Color ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.Color, value))
                    {
                        Entity.Color = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Color);
				}
			}
		}
		#endregion 

		#region IsDeleted

		public bool IsDeleted
		{
			get { return Entity == null ? default(bool) : Entity.IsDeleted ; } 
			set 
			{
				if (Entity != null)
				{
                    // The bools are boxed for Object.Equals; setting true when the value is
                    // already true skips AddConditionalIsDirty but still raises the notification
                    // below.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}
		#endregion 

		#endregion Custom Properties
	}
}
