/*
 * Exposes the two string fields of a wrapped OrderNoteTypeDetails for binding: getters read
 * through to the entity, setters write back, flag dirtiness only on a real change, then raise
 * change notification. Constructors either wrap a supplied entity or create a new one, defaulting
 * isStartMarkingDirty to true.
 */
using System;
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.DataServices.Shared;
//DataServiceProvider Namespace as per Dataservice reference
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public    partial class OrderNoteTypeDetailsViewModel :BaseEntityWrapper<OrderNoteTypeDetails>
    {
        #region Public Properties

		public string OntId
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.OntId;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  // Object.Equals tolerates nulls on either side, so setting null over null leaves
				  // the entity clean.
				  if (!Object.Equals(Entity.OntId, value))
				  {
					Entity.OntId = value;
					AddConditionalIsDirty();
				  }
				  // Raised even for an unchanged value; with no Entity the setter drops the value
				  // silently.
				  RaisePropertyChanged(()=> OntId);
				}  
			}  
		}


		public string OntName
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.OntName;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.OntName, value))
				  {
					Entity.OntName = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> OntName);
				}  
			}  
		}


        #endregion
          
        #region  Constructors


		public OrderNoteTypeDetailsViewModel(OrderNoteTypeDetails entity, INavigationContext context) : this(entity, context, true)
		{ }

		public OrderNoteTypeDetailsViewModel(OrderNoteTypeDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{ }

		public OrderNoteTypeDetailsViewModel(INavigationContext context) : this(context, true)
		{ }

		/// <summary>
		/// Builds a new entity and passes true as the third base argument, where the wrapping
		/// constructor passes false.
		/// </summary>
		public OrderNoteTypeDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OrderNoteTypeDetails(), context, true, isStartMarkingDirty, true)
		{ }

		public OrderNoteTypeDetailsViewModel()
		{ }

        #endregion
    }
}
