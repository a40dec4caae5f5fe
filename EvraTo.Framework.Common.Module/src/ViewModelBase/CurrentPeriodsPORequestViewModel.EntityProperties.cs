/*
 * Exposes a CurrentPeriodsPORequest's vessel, account, company and currency keys, plus its page
 * number and page size, as bindable properties. Every getter reads through Entity. Every setter
 * writes to Entity only when one is wrapped, calls AddConditionalIsDirty only when the new value
 * differs from the stored one, and then raises a change notice for its own name either way. The
 * constructors either wrap a supplied request or create a new one, and all but the parameterless
 * one pass the context and the dirty-marking choice on to BaseEntityWrapper.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.ShipSure.DAL;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Pdf;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
	/// <summary>
	/// Paging request for current purchase-order periods. The numeric properties read as 0 when
	/// there is no Entity.
	/// </summary>
	public  partial class CurrentPeriodsPORequestViewModel : BaseEntityWrapper<CurrentPeriodsPORequest>
	{
				  				  /// <summary>
				  				  /// With no Entity this reads null, and a write is dropped without
				  				  /// any change notice, so a binding keeps showing null.
				  				  /// </summary>
				  				  public string VesselId
				  {
					get
					{
						return Entity == null ? null : Entity.VesselId;
					}
					
					set
					{
						if (Entity != null)
						{
							// object.Equals compares string contents, so writing "V1" over "V1",
							// or null over null, leaves the dirty state untouched.
							if (!object.Equals(Entity.VesselId, value))
							{
																Entity.VesselId = value;
								AddConditionalIsDirty();
							}
						  // Raised even when nothing changed, so bindings re-read after every
						  // write made while an Entity exists.
						  RaisePropertyChanged(() => VesselId);
						}
					}
				  }
				  				  public string AccountCodeId
				  {
					get
					{
						return Entity == null ? null : Entity.AccountCodeId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.AccountCodeId, value))
							{
																Entity.AccountCodeId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => AccountCodeId);
						}
					}
				  }
				  				  public string CompanyId
				  {
					get
					{
						return Entity == null ? null : Entity.CompanyId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.CompanyId, value))
							{
																Entity.CompanyId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => CompanyId);
						}
					}
				  }
				  				  public string CurrenyId
				  {
					get
					{
						return Entity == null ? null : Entity.CurrenyId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.CurrenyId, value))
							{
																Entity.CurrenyId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => CurrenyId);
						}
					}
				  }
				  				  public int PageNumber
				  {
					get
					{
						// With no Entity, 0 is returned, so page and size are never null to a
						// binding.
						return Entity == null ? 0 : Entity.PageNumber;
					}
					
					set
					{
						if (Entity != null)
						{
							// Both ints are boxed and compared by value, so setting page 3 when 3
							// is stored skips AddConditionalIsDirty but still notifies.
							if (!object.Equals(Entity.PageNumber, value))
							{
																Entity.PageNumber = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => PageNumber);
						}
					}
				  }
				  				  /// <summary>
				  				  /// Reads 0 both for a missing Entity and for a stored size of 0,
				  				  /// so callers cannot tell the two apart from this value.
				  				  /// </summary>
				  				  public int PageSize
				  {
					get
					{
						return Entity == null ? 0 : Entity.PageSize;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.PageSize, value))
							{
																Entity.PageSize = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => PageSize);
						}
					}
				  }
				  		
		#region Constructors
		/// <summary>
		/// Turns dirty-marking on by default.
		/// </summary>
		public CurrentPeriodsPORequestViewModel(CurrentPeriodsPORequest entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps an existing request and starts dirty-marking by default.
		/// </summary>
		public CurrentPeriodsPORequestViewModel(CurrentPeriodsPORequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) 
        {
		}

		/// <summary>
		/// Chains to the two-argument form with dirty-marking on, and that form creates the request
		/// to wrap.
		/// </summary>
		public CurrentPeriodsPORequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty CurrentPeriodsPORequest to wrap, so PageNumber, PageSize and
        /// TotalRecords start at 0.
        /// </summary>
        public CurrentPeriodsPORequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CurrentPeriodsPORequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies neither entity nor context, unlike every other constructor here.
        /// </summary>
        public CurrentPeriodsPORequestViewModel() : base()
        {
        }	
		#endregion
	}
}
