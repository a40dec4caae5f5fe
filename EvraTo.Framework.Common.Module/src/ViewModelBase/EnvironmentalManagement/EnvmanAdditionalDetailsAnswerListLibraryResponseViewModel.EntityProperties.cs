/*
 * Entity-backed properties and constructors for one user-defined answer-list entry. Each entity
 * property reads the wrapped response and passes a new value through its Changing hook; on a real
 * change it writes the value, marks the entry dirty and calls its Changed hook. Constructors give
 * the entity to the base wrapper, then run OnInitialised, which derives the child flag and
 * registers the name and sequence validations. The fixed texts at the end are the save, create and
 * delete messages handed to the base class.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
	/// <summary>
	/// Wraps one entry of a user-defined answer list. Validation rules for name and sequence are
	/// registered once at initialisation and read the current values each time they run.
	/// </summary>
	public partial class EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel : BaseEntityWrapper<EnvmanAdditionalDetailsAnswerListLibraryResponse>
	{

        /// <summary>
        /// Not stored on the entity, so it is neither saved nor marks the entry dirty;
        /// OnInitialised derives it, and the validations read it to decide whether the uniqueness
        /// and sequence rules apply.
        /// </summary>
        public bool IsChildListValue
        {
		    get { return this._isChildListValue;}
		    set { this.Set(() =>this.IsChildListValue, ref this._isChildListValue,  value);}
        }

		/// <summary>
		/// All entity-backed setters do nothing while Entity is null. They mark the entry dirty
		/// only on a real change, but always raise the change notification.
		/// </summary>
		public string EllId
		{		
			get 
			{ 
				    return (Entity != null) ?Entity.EllId: default(string);
			}
			set 
			{ 
				if(Entity != null)
				{
					// The hook takes the value by ref so it could rewrite it before the
					// comparison; its body is empty, so the value passes through unchanged.
					OnEllIdChanging(ref value);
					// object.Equals treats two nulls as equal, so clearing an id that is already
					// empty counts as no change.
					if(!Equals(Entity.EllId, value))
					{
        				Entity.EllId = value;
                        AddConditionalIsDirty();
					    OnEllIdChanged();
					}
					RaisePropertyChanged(()=>EllId);
				}
            }
		}

		public string EllIdParent
		{		
			get 
			{ 
				    return (Entity != null) ?Entity.EllIdParent: default(string);
			}
			set 
			{ 
				if(Entity != null)
				{
					OnEllIdParentChanging(ref value);
					if(!Equals(Entity.EllIdParent, value))
					{
        				// Changing the parent id here does not update IsChildListValue, which is
        				// only derived in OnInitialised.
        				Entity.EllIdParent = value;
                        AddConditionalIsDirty();
					    OnEllIdParentChanged();
					}
					RaisePropertyChanged(()=>EllIdParent);
				}
            }
		}

		public string EllName
		{		
			get 
			{ 
				    return (Entity != null) ?Entity.EllName: default(string);
			}
			set 
			{ 
				if(Entity != null)
				{
					OnEllNameChanging(ref value);
					if(!Equals(Entity.EllName, value))
					{
        				Entity.EllName = value;
                        AddConditionalIsDirty();
					    OnEllNameChanged();
					}
					RaisePropertyChanged(()=>EllName);
				}
            }
		}

		public string EllDescription
		{		
			get 
			{ 
				    return (Entity != null) ?Entity.EllDescription: default(string);
			}
			set 
			{ 
				if(Entity != null)
				{
					OnEllDescriptionChanging(ref value);
					if(!Equals(Entity.EllDescription, value))
					{
        				Entity.EllDescription = value;
                        AddConditionalIsDirty();
					    OnEllDescriptionChanged();
					}
					RaisePropertyChanged(()=>EllDescription);
				}
            }
		}

		public bool  IsDeleted
		{		
			get 
			{ 
				    return (Entity != null) ?Entity.IsDeleted: default(bool);
			}
			set 
			{ 
				if(Entity != null)
				{
					OnIsDeletedChanging(ref value);
					if(!Equals(Entity.IsDeleted, value))
					{
        				// Deleted and active are independent flags; setting one leaves the other
        				// as it is.
        				Entity.IsDeleted = value;
                        AddConditionalIsDirty();
					    OnIsDeletedChanged();
					}
					RaisePropertyChanged(()=>IsDeleted);
				}
            }
		}

		public bool  IsActive
		{		
			get 
			{ 
				    return (Entity != null) ?Entity.IsActive: default(bool);
			}
			set 
			{ 
				if(Entity != null)
				{
					OnIsActiveChanging(ref value);
					if(!Equals(Entity.IsActive, value))
					{
        				Entity.IsActive = value;
                        AddConditionalIsDirty();
					    OnIsActiveChanged();
					}
					RaisePropertyChanged(()=>IsActive);
				}
            }
		}

        /// <summary>
        /// Existing-entity constructors run OnInitialised only. The new-entity constructors also
        /// run OnCreated. The parameterless one registers no validations.
        /// </summary>
        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(EnvmanAdditionalDetailsAnswerListLibraryResponse entity,INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Its third base argument is false for a supplied entity and true in the new-entity
        /// constructor below; the remaining flags are passed alike.
        /// </summary>
        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(EnvmanAdditionalDetailsAnswerListLibraryResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base (entity, context, false,isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so EllId and EllIdParent already read from the
            // supplied entity. For example, EllId set with EllIdParent blank makes a parent value,
            // and both set makes a child.
            OnInitialised();
        }

        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(INavigationContext context) : this(context, true)
        {

        }        

        /// <summary>
        /// OnInitialised decides the child flag only if the new entity already carries an EllId;
        /// otherwise the owner must set IsChildListValue for the sequence rules to apply.
        /// </summary>
        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base (new EnvmanAdditionalDetailsAnswerListLibraryResponse(), context,true,isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised; its body is empty.
            OnCreated();
            OnInitialised();            
        }

        /// <summary>
        /// Runs no hooks, so IsChildListValue stays false.
        /// </summary>
        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel()
        {

        }

        private void OnCreated() { }

        private void OnEllIdChanging(ref string  value) { }
        private void OnEllIdChanged() { }
        private void OnEllIdParentChanging(ref string  value) { }
        private void OnEllIdParentChanged() { }
        private void OnEllNameChanging(ref string  value) { }
        private void OnEllNameChanged() { }
        private void OnEllDescriptionChanging(ref string  value) { }
        private void OnEllDescriptionChanged() { }
        /// <summary>
        /// Sequence and TotalQuestionsMapped, declared in the other part of the class, call these
        /// hooks.
        /// </summary>
        private void OnSequenceChanging(ref int?  value) { }
        private void OnSequenceChanged() { }
        private void OnIsDeletedChanging(ref bool  value) { }
        private void OnIsDeletedChanged() { }
        private void OnTotalQuestionsMappedChanging(ref int?  value) { }
        private void OnTotalQuestionsMappedChanged() { }
        private void OnIsActiveChanging(ref bool  value) { }
        private void OnIsActiveChanged() { }


        protected override string GetSuccessSaveMessage(EnvmanAdditionalDetailsAnswerListLibraryResponse entity)
        {
            return "User Defined list detail saved successfully.";
        }        

        /// <summary>
        /// Same text as the save message, so the user sees no difference between creating and
        /// updating a list detail.
        /// </summary>
        protected override string GetSuccessCreateMessage(EnvmanAdditionalDetailsAnswerListLibraryResponse entity)
        {
            return "User Defined list detail saved successfully.";
        }


        protected override string GetConfirmDeleteMessage(EnvmanAdditionalDetailsAnswerListLibraryResponse entity)
        {
            // Delete is presented to the user as a deactivation.
            return "Are you sure you want to deactivate the selected user defined list?";
        }

        protected override string GetSuccessDeleteMessage(EnvmanAdditionalDetailsAnswerListLibraryResponse entity)
        {
            return "User Defined list deleted successfully.";
        }
    }
}
