/*
 * Wraps a risk-rating detail entity for binding, passing seven properties through to the entity:
 * string identifiers and texts plus an integer start and end of a range. Each getter returns the
 * type's default while no entity is attached, and each setter is dropped entirely in that case.
 * When an entity is present, a setter writes only a differing value and asks the base wrapper to
 * record a dirty state for it. It then raises a property change whether or not anything was
 * written.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeInspection;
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
    /// The view model wrapper for the <see cref="OfficInspectionRiskRatingDetail"/> entity.
    /// </summary>
    public class OfficInspectionRiskRatingDetailViewModel : BaseEntityWrapper<OfficInspectionRiskRatingDetail>
    {
        #region Validatable properties
		/// <summary>
		/// Sets and gets the RitId.
		/// </summary>
		public global::System.String RitId
		{
			// Null is returned both when there is no entity and when the entity's id is null, so
			// callers cannot tell the two apart from this value.
			get { return Entity != null ? Entity.RitId : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					// object.Equals compares strings by ordinal value, so null and an empty string
					// count as different, and assigning "" over null marks the wrapper dirty.
					if(!object.Equals(Entity.RitId, value))
					{
						Entity.RitId = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RitId);
				}
			}
		}
		/// <summary>
		/// Sets and gets the StartRange.
		/// </summary>
		public global::System.Int32 StartRange
		{
			// Without an entity the start reads as 0, the same as a real start of 0, so the
			// boundary value and the missing case look alike.
			get { return Entity != null ? Entity.StartRange : default(global::System.Int32); }
			set
			{
				if (Entity != null)
				{
					// The ints are boxed and compared by value; setting 10 over 10 skips the write
					// and the dirty mark but still notifies below.
					if(!object.Equals(Entity.StartRange, value))
					{
						Entity.StartRange = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartRange);
				}
			}
		}
		/// <summary>
		/// Sets and gets the EndRange.
		/// </summary>
		public global::System.Int32 EndRange
		{
			get { return Entity != null ? Entity.EndRange : default(global::System.Int32); }
			set
			{
				if (Entity != null)
				{
					// No check ties EndRange to StartRange here, so an end below the start, such
					// as 5 after a start of 10, is stored as given.
					if(!object.Equals(Entity.EndRange, value))
					{
						Entity.EndRange = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndRange);
				}
			}
		}
		/// <summary>
		/// Sets and gets the RiskRatingDescription.
		/// </summary>
		public global::System.String RiskRatingDescription
		{
			get { return Entity != null ? Entity.RiskRatingDescription : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.RiskRatingDescription, value))
					{
						Entity.RiskRatingDescription = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RiskRatingDescription);
				}
			}
		}
		/// <summary>
		/// Sets and gets the Action.
		/// </summary>
		public global::System.String Action
		{
			get { return Entity != null ? Entity.Action : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.Action, value))
					{
						Entity.Action = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Action);
				}
			}
		}
		/// <summary>
		/// Sets and gets the Adjustment.
		/// </summary>
		public global::System.String Adjustment
		{
			get { return Entity != null ? Entity.Adjustment : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.Adjustment, value))
					{
						Entity.Adjustment = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Adjustment);
				}
			}
		}
		/// <summary>
		/// Sets and gets the RiskRatingType.
		/// </summary>
		public global::System.String RiskRatingType
		{
			get { return Entity != null ? Entity.RiskRatingType : default(global::System.String); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.RiskRatingType, value))
					{
						Entity.RiskRatingType = value;
                        AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RiskRatingType);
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
