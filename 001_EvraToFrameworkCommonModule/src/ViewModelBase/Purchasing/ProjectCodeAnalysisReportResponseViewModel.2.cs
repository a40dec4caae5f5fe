//----------------------------------------------------------------------------------------------------------------------------------------
//            
//			This is automatically generated. Please don't modify anything in this file.
//
//-----------------------------------------------------------------------------------------------------------------------------------------
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helper;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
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
	public partial class ProjectCodeAnalysisReportResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.ProjectCodeAnalysisReportResponse>
	{
		#region Exposed Properties / Fields
		/// <summary>
		/// The text uses the current culture's short date pattern, so filter matches depend on the
		/// user's locale. It is null when the date is unset.
		/// </summary>
		public string OrdAuthDateFilter
		{
			get { return OrdAuthDate == null ? null : OrdAuthDate.Value.ToShortDateString(); }
		}

		public string EnteredDateFilter
		{
			get { return EnteredDate == null ? null : EnteredDate.Value.ToShortDateString(); }
		}

		public string OrdDateFilter
		{
			get { return OrdDate == null ? null : OrdDate.Value.ToShortDateString(); }
		}

		public string DeliveryDateFilter
		{
			get { return DeliveryDate == null ? null : DeliveryDate.Value.ToShortDateString(); }
		}

		public string OrdReceiveDateFilter
		{
			get { return OrdReceiveDate == null ? null : OrdReceiveDate.Value.ToShortDateString(); }
		}

		/// <summary>
		/// Status is checked before priority, so a row with no status shows Other even when urgent.
		/// Otherwise Urgent gives Danger, and any other or missing priority gives Safety.
		/// </summary>
		public EvraTo.Framework.Common.Model.KPI OrderStatusColor
		{
			get
			{
				const EvraTo.Framework.Common.Model.KPI kpisSafety = EvraTo.Framework.Common.Model.KPI.Safety;
				const EvraTo.Framework.Common.Model.KPI kpisDanger = EvraTo.Framework.Common.Model.KPI.Danger;

				if (Status == null) 	return EvraTo.Framework.Common.Model.KPI.Other;

				if (Priority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Urgent)  return kpisDanger;
				return kpisSafety;
			}
		}

		public PurchaseOrderPriority? Priority
		{
			// Enum.Parse throws if OrdPriority is not an enum name or number, and that exception
			// also surfaces through OrderStatusColor.
			get { return OrdPriority == null ? (PurchaseOrderPriority?)null : (PurchaseOrderPriority)Enum.Parse(typeof(PurchaseOrderPriority), this.OrdPriority); }
		}

		public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status
		{
			get
			{
				// OrdStatus is passed through EnumsHelper.GetEnumItemFromKeyValue, and its result
				// is parsed as a PurchaseOrderStatus name. A parse failure also surfaces through
				// OrderStatusColor.
				return OrdStatus == null ? (EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus?)null : (EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof (EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus), this.OrdStatus));
			}
		}
		#endregion

		#region Unmodified ViewModel Properties
		#endregion

		#region Constructor
		#endregion
	}
}
