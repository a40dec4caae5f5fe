/*
 * Presents a task-completion record of a change-management entity to the view, forwarding eight
 * properties to the entity. These are vessel, task and status identifiers, the completing user's
 * id and name, remarks, a status description and an optional completion date. All storage lives in
 * the entity held by the base wrapper, and this class adds no fields. Each setter is a no-op while
 * no entity is attached; otherwise it writes only a changed value, flags the wrapper dirty through
 * the base, and raises the property change in every case.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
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
    /// The view model wrapper for the <see cref="OfficeCompleteMocTaskDetail"/> entity.
    /// </summary>
    public class OfficeCompleteMocTaskDetailViewModel : BaseEntityWrapper<OfficeCompleteMocTaskDetail>
    {
        #region Constructors




        #endregion
           
        #region Validatable properties
		/// <summary>
		/// Sets and gets the VesselId.
		/// </summary>
		public global::System.String VesselId
		{
			get { return Entity != null ? Entity.VesselId : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>
		/// Sets and gets the MtdId.
		/// </summary>
		public global::System.String MtdId
		{
			get { return Entity != null ? Entity.MtdId : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.MtdId, value))
					{
						Entity.MtdId = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MtdId);
				}
			}
		}
		/// <summary>
		/// Sets and gets the CompletionDate.
		/// </summary>
		public global::System.Nullable<DateTime> CompletionDate
		{
			// The date is nullable, so both a missing entity and an entity with no completion date
			// read as null.
			get { return Entity != null ? Entity.CompletionDate : default(global::System.Nullable<DateTime>); }
			set
			{
				if (Entity != null)
				{
					// Boxing a Nullable<DateTime> yields null or a boxed DateTime, so null against
					// null counts as equal and null against a date as different. Two dates compare
					// by ticks only, so a local and a UTC value with the same ticks are treated as
					// unchanged.
					if(!object.Equals(Entity.CompletionDate, value))
					{
						Entity.CompletionDate = value;
                        AddConditionalIsDirty();
					}
					// Raised after the optional write so a view sees the current entity value even
					// when an equal date was assigned.
					RaisePropertyChanged(() => CompletionDate);
				}
			}
		}
		/// <summary>
		/// Sets and gets the CompletionRemarks.
		/// </summary>
		public global::System.String CompletionRemarks
		{
			get { return Entity != null ? Entity.CompletionRemarks : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CompletionRemarks, value))
					{
						Entity.CompletionRemarks = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompletionRemarks);
				}
			}
		}
		/// <summary>
		/// Sets and gets the CompletedBy.
		/// </summary>
		public global::System.String CompletedBy
		{
			get { return Entity != null ? Entity.CompletedBy : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					// CompletedBy and CompletedByName are stored independently; changing the id
					// does not update the name, so callers set both to keep them matching.
					if(!object.Equals(Entity.CompletedBy, value))
					{
						Entity.CompletedBy = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompletedBy);
				}
			}
		}
		/// <summary>
		/// Sets and gets the CompletedByName.
		/// </summary>
		public global::System.String CompletedByName
		{
			get { return Entity != null ? Entity.CompletedByName : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CompletedByName, value))
					{
						Entity.CompletedByName = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompletedByName);
				}
			}
		}
		/// <summary>
		/// Sets and gets the StatusId.
		/// </summary>
		public global::System.String StatusId
		{
			get { return Entity != null ? Entity.StatusId : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					// StatusId and StatusDescription are likewise separate writes with no link
					// enforced here; each marks the wrapper dirty on its own change.
					if(!object.Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}
		/// <summary>
		/// Sets and gets the StatusDescription.
		/// </summary>
		public global::System.String StatusDescription
		{
			get { return Entity != null ? Entity.StatusDescription : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.StatusDescription, value))
					{
						Entity.StatusDescription = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusDescription);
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
