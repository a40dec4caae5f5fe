/*
 * Wraps an AutoAssignDepartment record that ties a vessel area, group and defect type to a
 * department, and exposes each field as a bindable property that writes straight through to the
 * wrapped entity. Every setter ignores writes while no entity is wrapped, marks the record dirty
 * only when the value differs, and raises change notification whenever an entity is present. The
 * constructor sets edit mode from HavId and HaoId and registers blank and duplicate checks; the
 * duplicate check is left to whatever the owner assigns to CheckForDuplicateCombination. Changing
 * AreaId clears GroupId and then raises AreaIdChanged, and Cleanup detaches these callbacks and
 * the group list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class AutoAssignDepartmentViewModel : BaseEntityWrapper<AutoAssignDepartment>
	{
		/// <summary>
		/// Wraps the given record.
		/// </summary>
		public AutoAssignDepartmentViewModel(AutoAssignDepartment entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: base(entity, context)
		{
			// Runs after the base constructor has stored the entity, so the HavId and HaoId checks
			// in OnInitialised read the wrapped record's values.
			OnInitialised();
		}

		/// <summary>
		/// The owner sets this to report whether this row's area, group and defect type combination
		/// already exists; while it is null, IsDuplicateCombinationFound is false and the duplicate
		/// messages never appear.
		/// </summary>
		public Func<AutoAssignDepartmentViewModel, bool> CheckForDuplicateCombination;

		#region PrivateFields
		/// <summary>
		/// Is in edit mode
		/// </summary>
		private bool _isInEditMode;

		/// <summary>
		/// List of group types
		/// </summary>
		private List<Lookup> _groupTypesList;

		#endregion PrivateFields

		#region VesselId
		/// <summary>
		/// Gets or sets the VesselId
		/// </summary>
		public string VesselId
		{
			get { return Entity != null ? Entity.VesselId : null; }
			set
			{
				if (Entity != null)
				{
					// Object.Equals treats two nulls as equal, so assigning null to a field that
					// is already null does not mark the record dirty, though the notification
					// below is still raised.
					if (!Object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}

					// Raised even when the value did not change, so bound controls refresh after
					// any assignment while an entity exists.
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		#endregion VesselId	
		
		#region HaoId
		/// <summary>
		/// Gets or sets the HaoId
		/// </summary>
		public string HaoId
		{
			get { return Entity != null ? Entity.HaoId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HaoId, value))
					{
						Entity.HaoId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HaoId);
				}
			}
		}

		#endregion HaoId	
		
		#region HavId
		/// <summary>
		/// Gets or sets the HavId
		/// </summary>
		public string HavId
		{
			get { return Entity != null ? Entity.HavId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HavId, value))
					{
						Entity.HavId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HavId);
				}
			}
		}

		#endregion HavId	
		
		#region AreaId
		/// <summary>
		/// Gets or sets the AreaId
		/// </summary>
		public string AreaId
		{
			get { return Entity != null ? Entity.AreaId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.AreaId, value))
					{
						Entity.AreaId = value;
						AddConditionalIsDirty();
						// Only a real change of area reaches this, so assigning the same area
						// again keeps the current GroupId.
						OnAreaIdChanged();
					}

					// By this point GroupId has already been cleared and AreaIdChanged listeners
					// have already run, before the AreaId notification itself goes out.
					RaisePropertyChanged(() => AreaId);
				}
			}
		}

		#endregion AreaId	
		
		#region AreaName
		/// <summary>
		/// Gets or sets the AreaName
		/// </summary>
		public string AreaName
		{
			get { return Entity != null ? Entity.AreaName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.AreaName, value))
					{
						Entity.AreaName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AreaName);
				}
			}
		}

		#endregion AreaName	
		
		#region GroupId
		/// <summary>
		/// Gets or sets the GroupId
		/// </summary>
		public string GroupId
		{
			get { return Entity != null ? Entity.GroupId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.GroupId, value))
					{
						Entity.GroupId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => GroupId);
				}
			}
		}

		#endregion GroupId	
		
		#region GroupName
		/// <summary>
		/// Gets or sets the GroupName
		/// </summary>
		public string GroupName
		{
			get { return Entity != null ? Entity.GroupName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.GroupName, value))
					{
						Entity.GroupName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => GroupName);
				}
			}
		}


		#endregion GroupName	
		
		#region DefectTypeId
		/// <summary>
		/// Gets or sets the DefectTypeId
		/// </summary>
		public string DefectTypeId
		{
			get { return Entity != null ? Entity.DefectTypeId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.DefectTypeId, value))
					{
						Entity.DefectTypeId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DefectTypeId);
				}
			}
		}

		#endregion DefectTypeId	
		
		#region DefectType
		/// <summary>
		/// Gets or sets the DefectType
		/// </summary>
		public string DefectType
		{
			get { return Entity != null ? Entity.DefectType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.DefectType, value))
					{
						Entity.DefectType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DefectType);
				}
			}
		}

		#endregion DefectType	
		
		#region Department
		/// <summary>
		/// Gets or sets the DepartmentId
		/// </summary>
		public string DepartmentId
		{
			get { return Entity != null ? Entity.DepartmentId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.DepartmentId, value))
					{
						Entity.DepartmentId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentId);
				}
			}
		}

		#endregion Department	
		
		#region DepartmentName
		/// <summary>
		/// Gets or sets the Department
		/// </summary>
		public string Department
		{
			get { return Entity != null ? Entity.Department : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Department, value))
					{
						Entity.Department = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Department);
				}
			}
		}

		#endregion DepartmentName	
		
		#region UpdatedBy
		/// <summary>
		/// Gets or sets the UpdatedBy
		/// </summary>
		public string UpdatedBy
		{
			get { return Entity != null ? Entity.UpdatedBy : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.UpdatedBy, value))
					{
						Entity.UpdatedBy = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}

		#endregion UpdatedBy	
		
		#region UpdatedOn
		/// <summary>
		/// Gets or sets the UpdatedOn
		/// </summary>
		public DateTime UpdatedOn
		{
			// With no entity this returns DateTime.MinValue, the type's default, because the
			// property cannot be null.
			get { return Entity != null ? Entity.UpdatedOn : default(DateTime); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.UpdatedOn, value))
					{
						Entity.UpdatedOn = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UpdatedOn);
				}
			}
		}

		#endregion UpdatedOn	
		
		#region IsDeleted
		/// <summary>
		/// Gets or sets the IsDeleted
		/// </summary>
		public bool IsDeleted
		{
			get { return Entity != null ? Entity.IsDeleted : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		#endregion IsDeleted

		#region Private Methods
		/// <summary>
		/// On initialisation
		/// </summary>
		private void OnInitialised()
		{
			// Edit mode is on when either identifier is filled in; for example, HavId "A1" with
			// HaoId null gives true, while both null or whitespace gives false.
			IsInEditMode = !string.IsNullOrWhiteSpace(HavId) || !string.IsNullOrWhiteSpace(HaoId);

			AddValidations();
		}

		/// <summary>
		/// Called on AreaId Changed
		/// </summary>
		private void OnAreaIdChanged()
		{
			// Goes through the GroupId setter, so clearing a group that was filled marks the
			// record dirty and notifies bindings; the group chosen for the old area is dropped
			// before listeners hear of the new area.
			GroupId = null;

			if (AreaIdChanged != null)
			{
				AreaIdChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler AreaIdChanged;

		/// <summary>
		/// IsDuplicateCombinationFound
		/// </summary>
		private bool IsDuplicateCombinationFound
		{
			// Short-circuits to false when no checker is assigned; otherwise it passes this
			// instance to the owner's callback.
			get { return CheckForDuplicateCombination != null && CheckForDuplicateCombination(this); }
		}

		/// <summary>
		/// Adds the validations
		/// </summary>
		private void AddValidations()
		{
			// Each of the three key fields reports a blank value first and reaches the duplicate
			// check only when filled in; the same duplicate message is attached to AreaId, GroupId
			// and DefectTypeId, so a clash shows on all three.
			AddPropertyValidation(() => AreaId, () =>
			{
				if (string.IsNullOrWhiteSpace(AreaId))
				{
					return "Area cannot be blank.";
				}
				else if (!string.IsNullOrWhiteSpace(AreaId) && IsDuplicateCombinationFound)
				{
					return "Same combination of area, group and defect type already exists.";
				}

				return null;
			});

			AddPropertyValidation(() => GroupId, () =>
			{
				if (string.IsNullOrWhiteSpace(GroupId))
				{
					return "Group cannot be blank.";
				}
				else if (!string.IsNullOrWhiteSpace(GroupId) && IsDuplicateCombinationFound)
				{
					return "Same combination of area, group and defect type already exists.";
				}

				return null;
			});

			AddPropertyValidation(() => DefectTypeId, () =>
			{
				if (string.IsNullOrWhiteSpace(DefectTypeId))
				{
					return "Defect Type cannot be blank.";
				}
				else if (!string.IsNullOrWhiteSpace(DefectTypeId) && IsDuplicateCombinationFound)
				{
					return "Same combination of area, group and defect type already exists.";
				}

				return null;
			});

			// Department is checked only for blank; it takes no part in the duplicate combination.
			AddPropertyValidation(() => DepartmentId, () =>
			{
				if (string.IsNullOrWhiteSpace(DepartmentId))
				{
					return "Department cannot be blank.";
				}

				return null;
			});
		}

		/// <summary>
		/// Cleanup
		/// </summary>
		public override void Cleanup()
		{
			// Each attached delegate is removed one at a time and the field is then nulled, so
			// this view model no longer holds the owner's callbacks after cleanup.
			if (CheckForDuplicateCombination != null)
			{
				foreach (Func<AutoAssignDepartmentViewModel, bool> d in CheckForDuplicateCombination.GetInvocationList())
				{
					CheckForDuplicateCombination -= d;
				}

				CheckForDuplicateCombination = null;
			}

			// Handlers attached to AreaIdChanged are dropped the same way, so none of them fire
			// after cleanup.
			if (AreaIdChanged != null)
			{
				foreach (EventHandler h in AreaIdChanged.GetInvocationList())
				{
					AreaIdChanged -= h;
				}

				AreaIdChanged = null;
			}

			// The list is emptied before the reference is dropped, and assigning null through the
			// setter also raises a notification.
			if (GroupTypesList !=  null)
			{
				GroupTypesList.Clear();
				GroupTypesList = null;
			}

			// Base cleanup runs last, after this class has released its own callbacks and list.
			base.Cleanup();
		}
		#endregion Private Methods

        /// <summary>
        /// Set from HavId and HaoId at construction; the setter notifies on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        /// <summary>
        /// Held only by the view model and not stored on the entity, so assigning it never marks
        /// the record dirty.
        /// </summary>
        public List<Lookup> GroupTypesList
        {
            get { return _groupTypesList; }
            set
            {
                _groupTypesList = value;
                RaisePropertyChanged(() => GroupTypesList);
            }
        }
	}
}
