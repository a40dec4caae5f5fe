/*
 * Exposes four boolean flags of a wrapped inspection-type entity as bindable properties, each
 * reading and writing straight through to the entity held by the base wrapper. Every setter
 * follows one pattern: it ignores writes while no entity is attached, copies a changed value onto
 * the entity, records a dirty state through the base class, and then raises a change notification.
 * No state is kept here apart from the entity itself, so the view model reflects whatever entity
 * the base currently holds.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;
using ComponentModel = System.ComponentModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Shared;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{ 
    /// <summary>
    /// The view model wrapper for the <see cref="InspectionTypesMandatoryDetails"/> entity.
    /// </summary>
    public class InspectionTypesMandatoryDetailsViewModel : BaseEntityWrapper<InspectionTypesMandatoryDetails>
    {
        #region Constructors




        #endregion
           
        #region Validatable properties
		/// <summary>
		/// Sets and gets the IsNextVisitDueVisible.
		/// </summary>
		public global::System.Boolean IsNextVisitDueVisible
		{
			// With no entity attached the flag reads as false, so a binding sees a hidden,
			// optional, disabled state until an entity is set.
			get { return Entity != null ? Entity.IsNextVisitDueVisible : default(global::System.Boolean); }
			set
			{
				if (Entity != null)
				{
					// Only an actual change marks the wrapper dirty; writing the same value again,
					// for example true over true, leaves the dirty state alone.
					if(!object.Equals(Entity.IsNextVisitDueVisible, value))
					{
						Entity.IsNextVisitDueVisible = value;
                        AddConditionalIsDirty();
					}
					// The notification is raised even when the value did not change, so bound
					// views refresh on every write while an entity is present.
					RaisePropertyChanged(() => IsNextVisitDueVisible);
				}
			}
		}
		/// <summary>
		/// Sets and gets the IsNextVisitDueMandatory.
		/// </summary>
		public global::System.Boolean IsNextVisitDueMandatory
		{
			get { return Entity != null ? Entity.IsNextVisitDueMandatory : default(global::System.Boolean); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.IsNextVisitDueMandatory, value))
					{
						Entity.IsNextVisitDueMandatory = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsNextVisitDueMandatory);
				}
			}
		}
		/// <summary>
		/// Sets and gets the IsReordPurposeLableVisible.
		/// </summary>
		public global::System.Boolean IsReordPurposeLableVisible
		{
			get { return Entity != null ? Entity.IsReordPurposeLableVisible : default(global::System.Boolean); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.IsReordPurposeLableVisible, value))
					{
						Entity.IsReordPurposeLableVisible = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsReordPurposeLableVisible);
				}
			}
		}
		/// <summary>
		/// Sets and gets the IsNextVisitDueEnabled.
		/// </summary>
		public global::System.Boolean IsNextVisitDueEnabled
		{
			get { return Entity != null ? Entity.IsNextVisitDueEnabled : default(global::System.Boolean); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.IsNextVisitDueEnabled, value))
					{
						Entity.IsNextVisitDueEnabled = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsNextVisitDueEnabled);
				}
			}
		}
        #endregion

        #region Non-validatable properties
        #endregion

        #region Methods

        #endregion

        #region Commands


        #endregion
       
    }
}
