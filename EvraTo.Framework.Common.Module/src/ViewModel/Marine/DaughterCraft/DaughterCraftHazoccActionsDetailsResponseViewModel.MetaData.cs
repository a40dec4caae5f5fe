using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
	/// <summary>
	/// <see cref="DaughterCraftHazoccActionsDetailsResponse"/> entity wrapper class for View Model
	/// </summary>
	public partial class DaughterCraftHazoccActionsDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftHazoccActionsDetailsResponse>
	{
  
		/// <summary>
		/// Gets / sets <see cref="VesselId"/> entity property with IsDirty support
		/// </summary>
		public string VesselId
		{
			// This class has no changing or changed hooks; a set with an entity only compares,
			// stores, marks dirty on a real change and always raises the notification.
			get { return Entity != null ? Entity.VesselId : null; }
			set
			{
				if (Entity != null)
				{
					// Equals compares by value, so assigning an equal string leaves IsDirty
					// untouched.
					if (!Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value did not change, so a view always re-reads the
					// property after a set.
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="VesselName"/> entity property with IsDirty support
		/// </summary>
		public string VesselName
		{
			get { return Entity != null ? Entity.VesselName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="VesselType"/> entity property with IsDirty support
		/// </summary>
		public string VesselType
		{
			get { return Entity != null ? Entity.VesselType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselType, value))
					{
						Entity.VesselType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselType);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ImrId"/> entity property with IsDirty support
		/// </summary>
		public string ImrId
		{
			// This id is used as a key: it gates navigation to the incident report and picks the
			// report that opens.
			get { return Entity != null ? Entity.ImrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ImrId, value))
					{
						Entity.ImrId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ImrId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ShipRefNo"/> entity property with IsDirty support
		/// </summary>
		public string ShipRefNo
		{
			get { return Entity != null ? Entity.ShipRefNo : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ShipRefNo, value))
					{
						Entity.ShipRefNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ShipRefNo);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="TypeId"/> entity property with IsDirty support
		/// </summary>
		public string TypeId
		{
			get { return Entity != null ? Entity.TypeId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TypeId, value))
					{
						Entity.TypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TypeId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="Type"/> entity property with IsDirty support
		/// </summary>
		public string Type
		{
			get { return Entity != null ? Entity.Type : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Type, value))
					{
						Entity.Type = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Type);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="CategoryId"/> entity property with IsDirty support
		/// </summary>
		public string CategoryId
		{
			get { return Entity != null ? Entity.CategoryId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CategoryId, value))
					{
						Entity.CategoryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CategoryId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="Category"/> entity property with IsDirty support
		/// </summary>
		public string Category
		{
			get { return Entity != null ? Entity.Category : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Category, value))
					{
						Entity.Category = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Category);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ActualSeverityId"/> entity property with IsDirty support
		/// </summary>
		public string ActualSeverityId
		{
			get { return Entity != null ? Entity.ActualSeverityId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActualSeverityId, value))
					{
						Entity.ActualSeverityId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActualSeverityId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ActualSeverity"/> entity property with IsDirty support
		/// </summary>
		public string ActualSeverity
		{
			get { return Entity != null ? Entity.ActualSeverity : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActualSeverity, value))
					{
						Entity.ActualSeverity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActualSeverity);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="PotentialSeverityId"/> entity property with IsDirty support
		/// </summary>
		public string PotentialSeverityId
		{
			get { return Entity != null ? Entity.PotentialSeverityId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PotentialSeverityId, value))
					{
						Entity.PotentialSeverityId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PotentialSeverityId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="PotentialSeverity"/> entity property with IsDirty support
		/// </summary>
		public string PotentialSeverity
		{
			get { return Entity != null ? Entity.PotentialSeverity : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PotentialSeverity, value))
					{
						Entity.PotentialSeverity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PotentialSeverity);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="OccurenceDate"/> entity property with IsDirty support
		/// </summary>
		public DateTime? OccurenceDate
		{
			// Navigation reads this date without checking for null, so an action with an ImrId
			// needs an occurrence date before it can be opened.
			get { return Entity != null ? Entity.OccurenceDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OccurenceDate, value))
					{
						Entity.OccurenceDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OccurenceDate);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="IaeId"/> entity property with IsDirty support
		/// </summary>
		public string IaeId
		{
			get { return Entity != null ? Entity.IaeId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IaeId, value))
					{
						Entity.IaeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IaeId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ActionType"/> entity property with IsDirty support
		/// </summary>
		public string ActionType
		{
			get { return Entity != null ? Entity.ActionType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActionType, value))
					{
						Entity.ActionType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActionType);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ActionToBeTaken"/> entity property with IsDirty support
		/// </summary>
		public string ActionToBeTaken
		{
			get { return Entity != null ? Entity.ActionToBeTaken : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActionToBeTaken, value))
					{
						Entity.ActionToBeTaken = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActionToBeTaken);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="DueDate"/> entity property with IsDirty support
		/// </summary>
		public DateTime? DueDate
		{
			get { return Entity != null ? Entity.DueDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DueDate, value))
					{
						Entity.DueDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DueDate);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="Description"/> entity property with IsDirty support
		/// </summary>
		public string Description
		{
			get { return Entity != null ? Entity.Description : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="ReportTitle"/> entity property with IsDirty support
		/// </summary>
		public string ReportTitle
		{
			get { return Entity != null ? Entity.ReportTitle : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReportTitle, value))
					{
						Entity.ReportTitle = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReportTitle);
				}
			}
		}		

	}
}
