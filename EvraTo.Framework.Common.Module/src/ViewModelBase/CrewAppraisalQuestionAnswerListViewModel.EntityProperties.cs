/*
 * Presents one CrewAppraisalQuestionAnswerList record as bindable properties that read and write
 * straight through to the wrapped Entity. While an Entity exists, every setter raises the change
 * notification on each assignment, but calls AddConditionalIsDirty only when object.Equals finds a
 * difference. With no Entity a set does nothing and a get returns null or false. Two constructors
 * wrap a supplied entity, two create a new one and also run OnCreated, and the parameterless one
 * runs neither hook.
 */
using System;
using System.Windows;
using EvraTo.Contracts.Custom.AppraisalManagement;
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
	/// Wrapper for one appraisal answer. Each setter passes the incoming value through a Changing
	/// hook before comparing. It then calls the Changed hook only when the stored value really
	/// differs.
	/// </summary>
	public  partial class CrewAppraisalQuestionAnswerListViewModel : BaseEntityWrapper<CrewAppraisalQuestionAnswerList>
	{
				  				  /// <summary>
				  				  /// With no Entity the getter returns null and the setter drops
				  				  /// the value, skipping both hooks and the notification as well.
				  				  /// </summary>
				  				  public string AqaId
				  {
					get
					{
						return Entity == null ? null : Entity.AqaId;
					}
					
					set
					{
						if (Entity != null)
						{
							// The value is passed by ref, so the hook can rewrite it. The
							// comparison and the stored value then use the rewritten value.
							OnAqaIdChanging(ref value);
							// object.Equals compares string contents, so writing an equal string
							// such as "Q1" over a stored "Q1" leaves the dirty state alone, while
							// writing "" over a stored null counts as a change.
							if (!object.Equals(Entity.AqaId, value))
							{
								Entity.AqaId = value;
								AddConditionalIsDirty();
								// Runs after Entity is updated and the wrapper marked dirty, but
								// before the property-changed notification.
								OnAqaIdChanged();
							}
						  // This sits outside the inner if, so bindings hear about every
						  // assignment, including one that matched the stored value.
						  RaisePropertyChanged(() => AqaId);
						}
					}
				  }
				  				  public string VesId
				  {
					get
					{
						return Entity == null ? null : Entity.VesId;
					}
					
					set
					{
						if (Entity != null)
						{
							OnVesIdChanging(ref value);
							if (!object.Equals(Entity.VesId, value))
							{
								Entity.VesId = value;
								AddConditionalIsDirty();
								OnVesIdChanged();
							}
						  RaisePropertyChanged(() => VesId);
						}
					}
				  }
				  				  public string QadId
				  {
					get
					{
						return Entity == null ? null : Entity.QadId;
					}
					
					set
					{
						if (Entity != null)
						{
							OnQadIdChanging(ref value);
							if (!object.Equals(Entity.QadId, value))
							{
								Entity.QadId = value;
								AddConditionalIsDirty();
								OnQadIdChanged();
							}
						  RaisePropertyChanged(() => QadId);
						}
					}
				  }
				  				  public string QalId
				  {
					get
					{
						return Entity == null ? null : Entity.QalId;
					}
					
					set
					{
						if (Entity != null)
						{
							OnQalIdChanging(ref value);
							if (!object.Equals(Entity.QalId, value))
							{
								Entity.QalId = value;
								AddConditionalIsDirty();
								OnQalIdChanged();
							}
						  RaisePropertyChanged(() => QalId);
						}
					}
				  }
				  				  public string AnswerName
				  {
					get
					{
						return Entity == null ? null : Entity.AnswerName;
					}
					
					set
					{
						if (Entity != null)
						{
							OnAnswerNameChanging(ref value);
							if (!object.Equals(Entity.AnswerName, value))
							{
								Entity.AnswerName = value;
								AddConditionalIsDirty();
								OnAnswerNameChanged();
							}
						  RaisePropertyChanged(() => AnswerName);
						}
					}
				  }
				  				  public bool IsDeleted
				  {
					get
					{
						// Reads false with no Entity, the same as a stored false, so an unwrapped
						// answer never looks deleted.
						return Entity != null && Entity.IsDeleted;
					}
					
					set
					{
						if (Entity != null)
						{
							OnIsDeletedChanging(ref value);
							// The two bools are boxed and compared by value, so setting false over
							// false stores nothing but still notifies below.
							if (!object.Equals(Entity.IsDeleted, value))
							{
								Entity.IsDeleted = value;
								AddConditionalIsDirty();
								OnIsDeletedChanged();
							}
						  RaisePropertyChanged(() => IsDeleted);
						}
					}
				  }
				  public bool IsSelectedAnswer
				  {
					get
					{
						return Entity != null && Entity.IsSelectedAnswer;
					}
					
					set
					{
						if (Entity != null)
						{
							OnIsSelectedAnswerChanging(ref value);
							if (!object.Equals(Entity.IsSelectedAnswer, value))
							{
								Entity.IsSelectedAnswer = value;
								AddConditionalIsDirty();
								// Because this runs after the entity update, a handler reading
								// IsSelectedAnswer already sees the new value. The notification
								// for this property has not been raised yet at that point.
								OnIsSelectedAnswerChanged();
							}
						  RaisePropertyChanged(() => IsSelectedAnswer);
						}
					}
				  }
				  				  /// <summary>
				  				  /// QalIdParent is compared and stored on its own, and setting it
				  				  /// does not touch QalId or any other field.
				  				  /// </summary>
				  				  public string QalIdParent
				  {
					get
					{
						return Entity == null ? null : Entity.QalIdParent;
					}
					
					set
					{
						if (Entity != null)
						{
							OnQalIdParentChanging(ref value);
							if (!object.Equals(Entity.QalIdParent, value))
							{
								Entity.QalIdParent = value;
								AddConditionalIsDirty();
								OnQalIdParentChanged();
							}
						  RaisePropertyChanged(() => QalIdParent);
						}
					}
				  }
				  		
		#region Constructors
		/// <summary>
		/// Defaults isStartMarkingDirty to true and reaches OnInitialised through the
		/// three-argument body.
		/// </summary>
		public CrewAppraisalQuestionAnswerListViewModel(CrewAppraisalQuestionAnswerList entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the third base argument for an existing entity, where the new-entity
		/// constructor passes true. OnCreated is not called on this path.
		/// </summary>
		public CrewAppraisalQuestionAnswerListViewModel(CrewAppraisalQuestionAnswerList entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) 
        {
			
			OnInitialised();
			}

		/// <summary>
		/// Chains with isStartMarkingDirty true, so this path also creates a new entity and runs
		/// OnCreated, then OnInitialised.
		/// </summary>
		public CrewAppraisalQuestionAnswerListViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public CrewAppraisalQuestionAnswerListViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAppraisalQuestionAnswerList(), context, true, isStartMarkingDirty, true)
        {
            // Runs only for a freshly created entity, before OnInitialised.
            OnCreated();

			OnInitialised();
			}

        /// <summary>
        /// Skips both OnCreated and OnInitialised.
        /// </summary>
        public CrewAppraisalQuestionAnswerListViewModel() : base()
        {
        }	
		#endregion
		/// <summary>
		/// OnCreated, OnInitialised and every property hook below have empty bodies. Each Changing
		/// hook therefore leaves its value as passed, and a setter's only effects are the entity
		/// write, the dirty mark and the notification.
		/// </summary>
		private void OnCreated() { }
		
		private void OnInitialised() { }

		
		private void OnAqaIdChanging(ref string value) { }
		
		private void OnAqaIdChanged() { }
		
		private void OnVesIdChanging(ref string value) { }
		
		private void OnVesIdChanged() { }
		
		private void OnQadIdChanging(ref string value) { }
		
		private void OnQadIdChanged() { }
		
		private void OnQalIdChanging(ref string value) { }
		
		private void OnQalIdChanged() { }
		
		private void OnAnswerNameChanging(ref string value) { }
		
		private void OnAnswerNameChanged() { }
		
		private void OnIsDeletedChanging(ref bool value) { }
		
		private void OnIsDeletedChanged() { }
		
		private void OnIsSelectedAnswerChanging(ref bool value) { }
		
		private void OnQalIdParentChanging(ref string value) { }
		
		private void OnQalIdParentChanged() { }
		
		
	}
}
