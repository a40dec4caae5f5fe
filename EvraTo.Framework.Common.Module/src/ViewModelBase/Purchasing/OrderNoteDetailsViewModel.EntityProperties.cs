/*
 * Exposes the text fields of an OrderNoteDetails as bindable properties that read and write the
 * wrapped Entity, together with the usual set of constructors. Each setter stores a changed value,
 * asks the base to mark the entity dirty, and then raises PropertyChanged for that one property;
 * no setter runs a hook or refreshes commands. The other part of the class adds the date and reply
 * fields and two read-only properties, ReplyPending and MemoFrom, which derive from MorReplied,
 * UsrDisplayName and MorFrom. No setter raises a change for those derived properties, so bindings
 * to them are not told when their sources change.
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
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
//DataServiceProvider Namespace as per Dataservice reference
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps OrderNoteDetails for display and editing. With no Entity, the getters return null, a
    /// null int? or default(DateTime), and the setters do nothing. No validation rules are
    /// registered.
    /// </summary>
    public    partial class OrderNoteDetailsViewModel :BaseEntityWrapper<OrderNoteDetails>
    {
        #region Public Properties

		public string CoyId
		{ 
			// Returns null both when there is no Entity and when the stored value is null, so a
			// caller cannot tell those two cases apart through this property.
			get 
			{
			  if (Entity != null)
				 return Entity.CoyId;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  // As in the other wrappers, only a real change marks the entity dirty.
				  // PropertyChanged is raised either way.
				  if (!Object.Equals(Entity.CoyId, value))
				  {
					Entity.CoyId = value;
					AddConditionalIsDirty();
				  }
				  // The lambda form takes the property name from the expression, so renaming the
				  // property keeps the notification in step.
				  RaisePropertyChanged(()=> CoyId);
				}  
			}  
		}


		/// <summary>
		/// MemoFrom falls back to this value when UsrDisplayName is blank: with UsrDisplayName ""
		/// and MorFrom "abc", MemoFrom reads "abc". This setter raises only MorFrom, so a binding
		/// to MemoFrom keeps its old text after an edit here.
		/// </summary>
		public string MorFrom
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorFrom;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorFrom, value))
				  {
					Entity.MorFrom = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorFrom);
				}  
			}  
		}


		public string MorId
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorId;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorId, value))
				  {
					Entity.MorId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorId);
				}  
			}  
		}


		public string MorMessage
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorMessage;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorMessage, value))
				  {
					Entity.MorMessage = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorMessage);
				}  
			}  
		}


		public string MorTitle
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorTitle;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorTitle, value))
				  {
					Entity.MorTitle = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorTitle);
				}  
			}  
		}


		public string MorTo
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorTo;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorTo, value))
				  {
					Entity.MorTo = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorTo);
				}  
			}  
		}


		public string MorToCompanyId
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorToCompanyId;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorToCompanyId, value))
				  {
					Entity.MorToCompanyId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorToCompanyId);
				}  
			}  
		}


		public string MorToUserId
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorToUserId;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorToUserId, value))
				  {
					Entity.MorToUserId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorToUserId);
				}  
			}  
		}


		public string MorUpdatedBy
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.MorUpdatedBy;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.MorUpdatedBy, value))
				  {
					Entity.MorUpdatedBy = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> MorUpdatedBy);
				}  
			}  
		}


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
				  if (!Object.Equals(Entity.OntId, value))
				  {
					Entity.OntId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> OntId);
				}  
			}  
		}


		public string OrdOrderNo
		{ 
			get 
			{
			  if (Entity != null)
				 return Entity.OrdOrderNo;
			   return null;
			} 
			set
			{
				if (Entity != null)
				{
				  if (!Object.Equals(Entity.OrdOrderNo, value))
				  {
					Entity.OrdOrderNo = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(()=> OrdOrderNo);
				}  
			}  
		}
		#endregion
          
        #region  Constructors


		/// <summary>
		/// Defaults isStartMarkingDirty to true for an existing entity.
		/// </summary>
		public OrderNoteDetailsViewModel(OrderNoteDetails entity, INavigationContext context) : this(entity, context, true)
		{ }

		/// <summary>
		/// Wraps an existing entity and passes false as the base's third argument.
		/// </summary>
		public OrderNoteDetailsViewModel(OrderNoteDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{ }

		/// <summary>
		/// Defaults isStartMarkingDirty to true and lets the chained overload create the new
		/// entity.
		/// </summary>
		public OrderNoteDetailsViewModel(INavigationContext context) : this(context, true)
		{ }

		/// <summary>
		/// Builds a fresh OrderNoteDetails and passes true as the base's third argument.
		/// </summary>
		public OrderNoteDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OrderNoteDetails(), context, true, isStartMarkingDirty, true)
		{ }

		/// <summary>
		/// Uses the base's parameterless constructor.
		/// </summary>
		public OrderNoteDetailsViewModel()
		{ }

        #endregion
    }
}
