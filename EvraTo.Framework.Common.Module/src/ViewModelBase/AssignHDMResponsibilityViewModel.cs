using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model for assigning responsibility for a defect. It wraps the defect, crew, rank and
	/// department identifiers.
	/// </summary>
	public class AssignHDMResponsibilityViewModel : BaseEntityWrapper<AssignHDMResponsibility>
	{
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public AssignHDMResponsibilityViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new AssignHDMResponsibility(), context, true)
        {
        }

        /// <summary>
        /// Wraps a new, empty record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public AssignHDMResponsibilityViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new AssignHDMResponsibility(), context, true, isStartMarkingDirty, true)
        {
        }

		#region HdwId
		/// <summary>
		/// Gets or sets the HdwId
		/// </summary>
		public string HdwId
		{
			// With no Entity, reads return null and writes are ignored without any change
			// notification.
			get { return Entity != null ? Entity.HdwId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HdwId, value))
					{
						Entity.HdwId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HdwId);
				}
			}
		}

		#endregion HdwId	
		
		#region CrwId
		/// <summary>
		/// Gets or sets the CrwId
		/// </summary>
		public string CrwId
		{
			get { return Entity != null ? Entity.CrwId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CrwId, value))
					{
						Entity.CrwId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrwId);
				}
			}
		}

		#endregion CrwId	
		
		#region RnkId
		/// <summary>
		/// Gets or sets the RnkId
		/// </summary>
		public string RnkId
		{
			get { return Entity != null ? Entity.RnkId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.RnkId, value))
					{
						Entity.RnkId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RnkId);
				}
			}
		}

		#endregion RnkId	
		
		#region DepartmentId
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

		#endregion DepartmentId
		
		#region CrwIdTemp
		/// <summary>
		/// Gets or sets the CrwIdTemp
		/// </summary>
		public string CrwIdTemp
		{
			// CrwIdTemp is stored separately. Setting it never changes CrwId, and setting CrwId
			// never changes it.
			get { return Entity != null ? Entity.CrwIdTemp : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CrwIdTemp, value))
					{
						Entity.CrwIdTemp = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrwIdTemp);
				}
			}
		}
		#endregion CrwIdTemp	
	}
}
