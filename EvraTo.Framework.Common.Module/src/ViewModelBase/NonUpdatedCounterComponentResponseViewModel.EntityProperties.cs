/*
 * Presents a counter that has not been updated recently as a bindable row. PtrId, ComponentName,
 * CounterType and Total read through to the wrapped NonUpdatedCounterComponentResponse, returning
 * null or 0 when none is wrapped. Their setters write back, mark the row dirty only on a real
 * change, and notify on each assignment that has an entity. RemainingDays is read-only and filled
 * once by CalculateRemainingDays through OnInitialised, which the entity and context constructors
 * run after the base has stored the entity.
 */
using System;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Command;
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
	/// Wrapper for a counter whose value has not been updated recently. RemainingDays holds the
	/// days since LastUpdatedOn.
	/// </summary>
	public  partial class NonUpdatedCounterComponentResponseViewModel : BaseEntityWrapper<NonUpdatedCounterComponentResponse>
	{
		  		  /// <summary>
		  		  /// This is computed once, at construction. Setting LastUpdatedOn later does not
		  		  /// recompute it.
		  		  /// </summary>
		  		  public int RemainingDays
		  {
			// No setter exists, so this property raises no change notification of its own.
			get
			{

				return _remainingDays;
			}
		  }
		  				  /// <summary>
		  				  /// With no entity, an assignment is dropped and no notification is
		  				  /// raised.
		  				  /// </summary>
		  				  public string PtrId
				  {
					get
					{
						return Entity == null ? null : Entity.PtrId;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.PtrId, value))
							{
																Entity.PtrId = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => PtrId);
						}
					}
				  }
				  				  public string ComponentName
				  {
					get
					{
						return Entity == null ? null : Entity.ComponentName;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.ComponentName, value))
							{
																Entity.ComponentName = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => ComponentName);
						}
					}
				  }
				  				  public string CounterType
				  {
					get
					{
						return Entity == null ? null : Entity.CounterType;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.CounterType, value))
							{
																Entity.CounterType = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => CounterType);
						}
					}
				  }
				  				  /// <summary>
				  				  /// Returns 0 when no entity is wrapped, so an empty row shows 0
				  				  /// rather than null.
				  				  /// </summary>
				  				  public int Total
				  {
					get
					{
						return Entity == null ? 0 : Entity.Total;
					}
					
					set
					{
						if (Entity != null)
						{
							if (!object.Equals(Entity.Total, value))
							{
																Entity.Total = value;
								AddConditionalIsDirty();
							}
						  RaisePropertyChanged(() => Total);
						}
					}
				  }
				  		
		#region Constructors
		/// <summary>
		/// Delegates with isStartMarkingDirty set to true.
		/// </summary>
		public NonUpdatedCounterComponentResponseViewModel(NonUpdatedCounterComponentResponse entity, INavigationContext context) : this(entity, context, true)
		{
		}

		public NonUpdatedCounterComponentResponseViewModel(NonUpdatedCounterComponentResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) 
        {
			
			// Runs after the base constructor, so Entity is already set when the day count is
			// taken.
			OnInitialised();
			}

		public NonUpdatedCounterComponentResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created entity, so Entity is set before OnInitialised computes the day
        /// count.
        /// </summary>
        public NonUpdatedCounterComponentResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NonUpdatedCounterComponentResponse(), context, true, isStartMarkingDirty, true)
        {
			
			OnInitialised();
			}

        /// <summary>
        /// Does not run OnInitialised, so RemainingDays stays 0.
        /// </summary>
        public NonUpdatedCounterComponentResponseViewModel() : base()
        {
        }	
		#endregion
		/// <summary>
		/// Shared by the two constructors that call the base with an entity, so the day count is
		/// computed once per instance.
		/// </summary>
		private void OnInitialised()
        {
			CalculateRemainingDays();
		}
	}
}
