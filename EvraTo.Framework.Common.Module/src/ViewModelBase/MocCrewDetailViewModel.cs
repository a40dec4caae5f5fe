using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model wrapper for the entity class <see cref="MocCrewDetail"/>.
	/// </summary>
	public class MocCrewDetailViewModel : BaseEntityWrapper<MocCrewDetail>
	{
		/// <summary>
		/// Declared but not used by any member in the shown code.
		/// </summary>
		private bool _isSelected;
        /// <summary>
        /// Held only on the view model and never written to the entity, so editing it does not mark
        /// the record dirty.
        /// </summary>
        private string _crewName;
        /// <summary>
        /// Drives whether the crew member can be picked in the view; only OnInitialised sets it to
        /// true.
        /// </summary>
        private bool _isCrewSelectionEnable;
        private bool _isCrewRemoveCheck;

		#region Properties

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.MclId"></see> 
		/// </summary>
		public string MclId
		{
			get
			{
				return this.Entity != null ? this.Entity.MclId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.MclId, value))
					{
						this.Entity.MclId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => MclId);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.CrewId"></see> 
		/// </summary>
		public string CrewId
		{
			get
			{
				return this.Entity != null ? this.Entity.CrewId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewId, value))
					{
						this.Entity.CrewId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => CrewId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.RankId"></see> 
		/// </summary>
		public string RankId
		{
			get
			{
				return this.Entity != null ? this.Entity.RankId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RankId, value))
					{
						this.Entity.RankId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => RankId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.DeptId"></see> 
		/// </summary>
		public string DeptId
		{
			get
			{
				return this.Entity != null ? this.Entity.DeptId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.DeptId, value))
					{
						this.Entity.DeptId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => DeptId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.Department"></see> 
		/// </summary>
		public string Department
		{
			get
			{
				return this.Entity != null ? this.Entity.Department : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Department, value))
					{
						this.Entity.Department = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Department);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.DepartmentShortCode"></see> 
		/// </summary>
		public string DepartmentShortCode
		{
			get
			{
				return this.Entity != null ? this.Entity.DepartmentShortCode : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.DepartmentShortCode, value))
					{
						this.Entity.DepartmentShortCode = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => DepartmentShortCode);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.Rank"></see> 
		/// </summary>
		public string Rank
		{
			get
			{
				return this.Entity != null ? this.Entity.Rank : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Rank, value))
					{
						this.Entity.Rank = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Rank);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.RankShortCode"></see> 
		/// </summary>
		public string RankShortCode
		{
			get
			{
				return this.Entity != null ? this.Entity.RankShortCode : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RankShortCode, value))
					{
						this.Entity.RankShortCode = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => RankShortCode);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.LastName"></see> 
		/// </summary>
		public string LastName
		{
			get
			{
				return this.Entity != null ? this.Entity.LastName : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.LastName, value))
					{
						this.Entity.LastName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => LastName);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.FirstName"></see> 
		/// </summary>
		public string FirstName
		{
			get
			{
				return this.Entity != null ? this.Entity.FirstName : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.FirstName, value))
					{
						this.Entity.FirstName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => FirstName);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.HasMeetingAttended"></see> 
		/// </summary>
		public Nullable<bool> HasMeetingAttended
		{
			get
			{
				// A null answer means the question has not been answered yet, as distinct from an
				// explicit no.
				return this.Entity != null ? this.Entity.HasMeetingAttended : default(Nullable<bool>);
			}

			set
			{
				if (this.Entity != null)
				{
					// Moving between null and false counts as a change, so it marks the record
					// dirty.
					if (!Object.Equals(this.Entity.HasMeetingAttended, value))
					{
						this.Entity.HasMeetingAttended = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => HasMeetingAttended);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.HasWorkInstructionUnderstood"></see> 
		/// </summary>
		public Nullable<bool> HasWorkInstructionUnderstood
		{
			get
			{
				return this.Entity != null ? this.Entity.HasWorkInstructionUnderstood : default(Nullable<bool>);
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.HasWorkInstructionUnderstood, value))
					{
						this.Entity.HasWorkInstructionUnderstood = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => HasWorkInstructionUnderstood);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.HasSatisfiedWithPrecaution"></see> 
		/// </summary>
		public Nullable<bool> HasSatisfiedWithPrecaution
		{
			get
			{
				return this.Entity != null ? this.Entity.HasSatisfiedWithPrecaution : default(Nullable<bool>);
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.HasSatisfiedWithPrecaution, value))
					{
						this.Entity.HasSatisfiedWithPrecaution = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => HasSatisfiedWithPrecaution);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.Notes"></see> 
		/// </summary>
		public string Notes
		{
			get
			{
				return this.Entity != null ? this.Entity.Notes : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Notes, value))
					{
						this.Entity.Notes = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Notes);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.IsDeleted"></see> 
		/// </summary>
		public bool IsDeleted
		{
			// With no entity this reads false, so a detached wrapper looks like a live row.
			get
			{
				return this.Entity != null ? this.Entity.IsDeleted : default(bool);
			}

			set
			{
				if (this.Entity != null)
				{
					// Flagging a row as deleted goes through the same dirty tracking as any other
					// edit.
					if (!Object.Equals(this.Entity.IsDeleted, value))
					{
						this.Entity.IsDeleted = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => IsDeleted);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.Status"></see> 
		/// </summary>
		public string Status
		{
			get
			{
				return this.Entity != null ? this.Entity.Status : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Status, value))
					{
						this.Entity.Status = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Status);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MocCrewDetail.JoinDate"></see> 
		/// </summary>
		public Nullable<System.DateTime> JoinDate
		{
			get
			{
				return this.Entity != null ? this.Entity.JoinDate : default(Nullable<System.DateTime>);
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.JoinDate, value))
					{
						this.Entity.JoinDate = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => JoinDate);
				}
			}
		}
		#endregion

		#region Non Entity Properties

		/// <summary>
		/// This setter raises a notification on every assignment and never touches dirty tracking,
		/// since the value is view state only.
		/// </summary>
		public bool IsCrewSelectionEnable
		{
			get { return _isCrewSelectionEnable; }
			set
			{
				_isCrewSelectionEnable = value;
				RaisePropertyChanged(()=> this.IsCrewSelectionEnable);
			}
		}

		/// <summary>
		/// Not tied to IsDeleted; setting it leaves the entity unchanged.
		/// </summary>
		public bool IsCrewRemoveCheck
		{
			get { return _isCrewRemoveCheck; }
			set
			{
				_isCrewRemoveCheck = value;
				RaisePropertyChanged(()=> this.IsCrewRemoveCheck);
			}
		}

		/// <summary>
		/// A display value that is built once and not recomputed when FirstName or LastName change
		/// afterwards.
		/// </summary>
		public string CrewName
		{
			get { return _crewName; }
			set
			{
				_crewName = value;
                RaisePropertyChanged(()=> this.CrewName);
			}
		}
		#endregion Non Entity Properties

		#region Helper methods
		/// <summary>
		/// Private and not called in the shown code, so it only runs if something else invokes it.
		/// </summary>
		private void OnInitialised()
        {
            this.IsCrewSelectionEnable = true;
            // Formatted as "Last, First". With both names null this becomes ", ", because null
            // strings concatenate as empty, for example LastName "Smith" and FirstName "Ann" gives
            // "Smith, Ann".
            this.CrewName = (this.LastName + ", ") + this.FirstName;
        }

		#endregion Helper methods
	}
}
