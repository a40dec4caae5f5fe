/*
 * Exposes each field of a ContractSupplierTypeResponse as a bindable property and gives the ways
 * to build the wrapper. Every setter takes the same path: it does nothing when there is no Entity,
 * compares the old and new values with object.Equals, writes the value and calls
 * AddConditionalIsDirty only when they differ, then raises PropertyChanged for that property. The
 * constructors chain down to the base wrapper, either around an entity the caller supplies or
 * around a newly created empty one, and pass the isStartMarkingDirty choice through.
 */
using System;
using System.Windows;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.ShipSure.DAL;
using System.Linq.Expressions;
using System.Reflection;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Pdf;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Vessel;
namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
	/// <summary>
	/// Screen-side wrapper around a ContractSupplierTypeResponse. Each property reads through to
	/// Entity. Each setter writes to Entity only when Entity exists, and marks the wrapper dirty
	/// only when the value really differs.
	/// </summary>
	public  partial class ContractSupplierTypeResponseViewModel : BaseEntityWrapper<ContractSupplierTypeResponse>
	{
		  
		  				  public string VesselId
				  {
					get
					{
						// Before an entity is attached, a binding reads null here and shows an
						// empty field.
						return Entity == null ? null : Entity.VesselId;
					}
					
					set
					{
						// With no Entity the assignment is dropped and no change is raised.
						if (Entity != null)
						{
							// object.Equals compares by value, including for nulls. Assigning the
							// same value leaves the dirty state alone.
							if (!object.Equals(Entity.VesselId, value))
							{
																// The value goes straight into the wrapped entity,
																// so any other code holding the same
																// ContractSupplierTypeResponse instance sees the
																// change at once.
																Entity.VesselId = value;
								// This runs only when the value differs. Setting "A" and then
								// setting the original value back calls it twice, because nothing
								// here compares against the value that was first loaded.
								AddConditionalIsDirty();
							}
						  // This is raised even when the value did not change, so a binding that
						  // pushed an equal value is still refreshed.
						  RaisePropertyChanged(() => VesselId);
						}
					}
				  }
				  				  public string CstId
				  {
					get
					{
						return Entity == null ? null : Entity.CstId;
					}
					
					set
					{
						if (Entity != null)
						{
							// object.Equals on two strings is ordinal and case-sensitive. So "abc"
							// replacing "ABC" counts as a change and marks the record dirty, and
							// so does an empty string replacing null.
							if (!object.Equals(Entity.CstId, value))
							{
																Entity.CstId = value;
								AddConditionalIsDirty();
							}
						  // The property name comes from an expression rather than a string
						  // literal, so renaming the property keeps the notification in step with
						  // it.
						  RaisePropertyChanged(() => CstId);
						}
					}
				  }
				  				  public string ContractSupplierType
				  {
					get
					{
						return Entity == null ? null : Entity.ContractSupplierType;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.ContractSupplierType, value))
							{
																Entity.ContractSupplierType = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => ContractSupplierType);
						}
					}
				  }
				  				  public string Area
				  {
					get
					{
						return Entity == null ? null : Entity.Area;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.Area, value))
							{
																Entity.Area = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => Area);
						}
					}
				  }
				  				  /// <summary>
				  				  /// CompanyName is a separate field, and setting CmpId here does
				  				  /// not change it.
				  				  /// </summary>
				  				  public string CmpId
				  {
					get
					{
						return Entity == null ? null : Entity.CmpId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.CmpId, value))
							{
																Entity.CmpId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => CmpId);
						}
					}
				  }
				  				  public string CompanyName
				  {
					get
					{
						return Entity == null ? null : Entity.CompanyName;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.CompanyName, value))
							{
																Entity.CompanyName = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => CompanyName);
						}
					}
				  }
				  				  public string VcsId
				  {
					get
					{
						return Entity == null ? null : Entity.VcsId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.VcsId, value))
							{
																Entity.VcsId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => VcsId);
						}
					}
				  }
				  				  /// <summary>
				  				  /// The getter returns a plain bool, so a wrapper with no Entity
				  				  /// cannot be told apart from a record that is not deleted.
				  				  /// </summary>
				  				  public bool IsDeleted
				  {
					get
					{
						// With no Entity this reads as false rather than failing.
						return Entity != null && Entity.IsDeleted;
					}
					
					set
					{
						if (Entity != null)
						{
							// For object.Equals the bool is boxed and compared by value. Writing
							// true over true changes nothing and only raises the notification.
							if (!object.Equals(Entity.IsDeleted, value))
							{
																Entity.IsDeleted = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => IsDeleted);
						}
					}
				  }
				  				  public string Comment
				  {
					get
					{
						return Entity == null ? null : Entity.Comment;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.Comment, value))
							{
																Entity.Comment = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => Comment);
						}
					}
				  }
				  				  /// <summary>
				  				  /// AccountCodeDescription is its own field, and a change to AccId
				  				  /// does not refresh it.
				  				  /// </summary>
				  				  public string AccId
				  {
					get
					{
						return Entity == null ? null : Entity.AccId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.AccId, value))
							{
																Entity.AccId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => AccId);
						}
					}
				  }
				  				  public string AccountCodeDescription
				  {
					get
					{
						return Entity == null ? null : Entity.AccountCodeDescription;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.AccountCodeDescription, value))
							{
																Entity.AccountCodeDescription = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => AccountCodeDescription);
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
				  				  public string CoyId
				  {
					get
					{
						return Entity == null ? null : Entity.CoyId;
					}
					
					set
					{
						if (Entity != null)
						{
							// CoyOrderNo declares a dependency on this entity field, so changing
							// CoyId also changes that combined company and order text.
							if (!object.Equals(Entity.CoyId, value))
							{
																Entity.CoyId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => CoyId);
						}
					}
				  }
				  				  public string OrderNo
				  {
					get
					{
						return Entity == null ? null : Entity.OrderNo;
					}
					
					set
					{
						if (Entity != null)
						{
							// This entity field is the second input that CoyOrderNo depends on.
							// While it is blank, the combined text stays null whatever CoyId
							// holds.
							if (!object.Equals(Entity.OrderNo, value))
							{
																Entity.OrderNo = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => OrderNo);
						}
					}
				  }
				  				  public string ContractLengthPeriodName
				  {
					get
					{
						return Entity == null ? null : Entity.ContractLengthPeriodName;
					}
					
					set
					{
						if (Entity != null)
						{
							// ContractLengthPriod depends on this field. With a blank name it
							// reads null even when ContractLength has a value.
							if (!object.Equals(Entity.ContractLengthPeriodName, value))
							{
																Entity.ContractLengthPeriodName = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => ContractLengthPeriodName);
						}
					}
				  }
				  				  public string ContractNo
				  {
					get
					{
						return Entity == null ? null : Entity.ContractNo;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.ContractNo, value))
							{
																Entity.ContractNo = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => ContractNo);
						}
					}
				  }
				  		
		#region Constructors
		/// <summary>
		/// Wraps an existing entity and starts dirty-marking by default.
		/// </summary>
		public ContractSupplierTypeResponseViewModel(ContractSupplierTypeResponse entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the third base argument, where the context-only constructors pass true
		/// for a freshly created entity.
		/// </summary>
		public ContractSupplierTypeResponseViewModel(ContractSupplierTypeResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) 
        {
		}

		/// <summary>
		/// Chains to the context-only constructor with isStartMarkingDirty set to true, and that
		/// constructor creates a new empty entity to wrap.
		/// </summary>
		public ContractSupplierTypeResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty ContractSupplierTypeResponse to wrap, so every property starts at its
        /// type default.
        /// </summary>
        public ContractSupplierTypeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ContractSupplierTypeResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context of its own and leaves both to the parameterless base
        /// constructor.
        /// </summary>
        public ContractSupplierTypeResponseViewModel() : base()
        {
        }	
		#endregion
	}
}
