//----------------------------------------------------------------------------------------------------------------------------------------
//            
//			This is automatically generated. Please don't modify anything in this file.
//
//-----------------------------------------------------------------------------------------------------------------------------------------
using System;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
/*
	This file is for the viewmodel to user can add more
	information that is irrelevant to Designer.
	This is so that when Designer is re-generated,
	the added information works

	The Designer class should not have constructors as it'll be 
	assigned during instantiation (to reduce/prevent redundant programming)

	However, the constructor in the Additional class
	would always be called after the constructors of its inherited classes.
	Thus, it is preferable to put the database queries and initialization code
	in the constructors in the extended/additional class.
*/
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	public partial class PartCostHistoryDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.PartCostHistoryDetail>
	{
		#region Exposed Business Properties / Fields
		/// <summary>
		/// The getter returns null while no Entity is attached, and the setter then does nothing
		/// and raises no notification.
		/// </summary>
		public String SupplierName
		{
			get { return (Entity == null) ? null : Entity.SupplierName; }
			set 
			{ 
				if (Entity != null)
				{
					// Dirty is marked only when the value really changes, but the change
					// notification below is raised even for an equal value.
					if (!object.Equals(Entity.SupplierName, value))
					{
						Entity.SupplierName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SupplierName);
				}
			}
		}

		/// <summary>
		/// Follows the same null and dirty rules as SupplierName.
		/// </summary>
		public String VesName
		{
			get { return (Entity == null) ? null : Entity.VesName; }
			set 
			{ 
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesName, value))
					{
						Entity.VesName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesName);
				}
			}
		}
		#endregion	

		#region Constructor
		#endregion
	}
}
