using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// ViewModel for LocalTaskSparePart
    /// </summary>
    public partial class TaskSparePartViewModel : BaseEntityWrapper<TaskSparePart>
    {

        #region "Methods and Operators"
        #region "Properties"

        /// <summary>
        /// Gets or sets IsStore
        /// </summary>
        public bool IsStore
        {
            get
            {
                // IsStore is false when there is no entity.
                return Entity == null ? default(bool) : Entity.IsStore;
            }
        }

        /// <summary>
        /// Gets or sets QuantityNeeded
        /// </summary>
        public int QuantityNeeded
        {
            get
            {
                // QuantityNeeded is 0 with no entity, while NumberFitted below is null.
                return Entity == null ? default(int) : Entity.QuantityNeeded;
            }
        }
        /// <summary>
        /// IsDeleted is read-only here, so this view model cannot delete or restore the part
        /// itself.
        /// </summary>
        public bool IsDeleted {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
        }

        #endregion

        #region "Constructors"
        ///<summary>
        /// Generated
        /// </summary>
        ///<param name="entity">
        /// Entity instance
        /// </param>
        ///<param name="context">
        /// Navigation context
        /// </param>
        public TaskSparePartViewModel(TaskSparePart entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        ///<summary>
        /// Generated
        /// </summary>
        ///<param name="entity">
        /// Entity instance
        /// </param>
        ///<param name="context">
        /// Navigation context
        /// </param> 
        ///<param name="isStartMarkingDirty">
        /// Whether should start marking entity as dirty
        /// </param> 
        public TaskSparePartViewModel(TaskSparePart entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // OnInitialised is empty, so no validation rules apply to spare parts.
            OnInitialised();
        }

        ///<summary>
        /// Generated
        /// </summary>
        ///<param name="context">
        /// Navigation context
        /// </param>
        public TaskSparePartViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        ///<summary>
        /// Generated
        /// </summary>
        ///<param name="context">
        /// Navigation context
        /// </param> 
        ///<param name="isStartMarkingDirty">
        /// Whether should start marking entity as dirty
        /// </param> 
        public TaskSparePartViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TaskSparePart(), context, true, isStartMarkingDirty)
        {
            // A fresh TaskSparePart is passed to the base with true, unlike the existing-entity
            // path, which passes false.
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region "OnInitialised"

        private void OnInitialised()
        {

        }

        #endregion
        #region "OnCreated"

        private void OnCreated()
        {

        }

        #endregion
        #region "Properties"
        /// <summary>
        /// Gets or sets IsSelectedForDelete
        /// </summary>
        public bool IsSelectedForDelete
        {
            get
            {
                return _isSelectedForDelete;
            }
            set
            {
                // The owner is told only on a real change, typically to re-check a delete command.
                if (Set(() => IsSelectedForDelete, ref _isSelectedForDelete, value))
                {
                    RaiseExternalCommandChanges();
                }
            }
        }

        #endregion

        #endregion
    }
}
