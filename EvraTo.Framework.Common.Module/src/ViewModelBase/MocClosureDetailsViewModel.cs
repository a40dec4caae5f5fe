using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model wrapper for the entity class <see cref="MocClosureDetails"/>.
	/// </summary>
	public class MocClosureDetailsViewModel : BaseEntityWrapper<MocClosureDetails>
	{
		#region Properties

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocClosureDetails.ModId"></see> 
		/// </summary>
		public string ModId
		{
			get
			{
				return this.Entity != null ? this.Entity.ModId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ModId, value))
					{
						this.Entity.ModId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => ModId);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocClosureDetails.Remarks"></see> 
		/// </summary>
		public string Remarks
		{
			get
			{
				return this.Entity != null ? this.Entity.Remarks : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Remarks, value))
					{
						this.Entity.Remarks = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Remarks);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocClosureDetails.TypeId"></see> 
		/// </summary>
		public string TypeId
		{
			get
			{
				return this.Entity != null ? this.Entity.TypeId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.TypeId, value))
					{
						this.Entity.TypeId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => TypeId);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocClosureDetails.NextReviewDate"></see> 
		/// </summary>
		public Nullable<System.DateTime> NextReviewDate
		{
			// A missing entity and an unset review date both read as null, so the view cannot tell
			// them apart.
			get
			{
				return this.Entity != null ? this.Entity.NextReviewDate : default(Nullable<System.DateTime>);
			}

			set
			{
				if (this.Entity != null)
				{
					// Object.Equals on two nulls is true, so clearing an already empty date does
					// not mark the record dirty.
					if (!Object.Equals(this.Entity.NextReviewDate, value))
					{
						this.Entity.NextReviewDate = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => NextReviewDate);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocClosureDetails.LessonsLearned"></see> 
		/// </summary>
		public string LessonsLearned
		{
			get
			{
				return this.Entity != null ? this.Entity.LessonsLearned : null;
			}

			set
			{
				if (this.Entity != null)
				{
					// A change from null to an empty string counts as an edit and marks the record
					// dirty.
					if (!Object.Equals(this.Entity.LessonsLearned, value))
					{
						this.Entity.LessonsLearned = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => LessonsLearned);
				}
			}
		}
		#endregion
	}
}
