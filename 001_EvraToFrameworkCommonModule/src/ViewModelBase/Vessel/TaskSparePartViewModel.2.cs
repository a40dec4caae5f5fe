using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// ViewModel for LocalTaskSparePart
    /// </summary>
    public class TaskSparePartViewModel : BaseEntityWrapper<TaskSparePart>
    {

        #region "Methods and Operators"
        /// <summary>
        /// Raise command changes
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// This is a screen-only flag. It is not stored on the entity and setting it never marks
        /// the row dirty.
        /// </summary>
        private bool _isSelectedForDelete;
        #region "Properties"

        /// <summary>
        /// Gets or sets PtsId
        /// </summary>
        public string PtsId
        {
            get
            {
                // Every property here is read-only despite its summary. Values come only from the
                // entity, and text falls back to string.Empty when there is none.
                return Entity == null ? string.Empty : Entity.PtsId;
            }
        }

        /// <summary>
        /// Gets or sets VivId
        /// </summary>
        public string VivId
        {
            get
            {
                return Entity == null ? string.Empty : Entity.VivId;
            }
        }

        /// <summary>
        /// Gets or sets PartId
        /// </summary>
        public string PartId
        {
            get
            {
                return Entity == null ? string.Empty : Entity.PartId;
            }
        }

        /// <summary>
        /// Gets or sets PartName
        /// </summary>
        public string PartName
        {
            get
            {
                return Entity == null ? string.Empty : Entity.PartName;
            }
        }

        /// <summary>
        /// Gets or sets MakerReferenceNo
        /// </summary>
        public string MakerReferenceNo
        {
            get
            {
                return Entity == null ? string.Empty : Entity.MakerReferenceNo;
            }
        }

        /// <summary>
        /// Gets or sets PartNo
        /// </summary>
        public string PartNo
        {
            get
            {
                return Entity == null ? string.Empty : Entity.PartNo;
            }
        }

        /// <summary>
        /// Gets or sets MeasurUnit
        /// </summary>
        public string MeasurUnit
        {
            get
            {
                return Entity == null ? string.Empty : Entity.MeasurUnit;
            }
        }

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

        /// <summary>
        /// Gets or sets NumberFitted
        /// </summary>
        public int? NumberFitted
        {
            get
            {
                return Entity == null ? default(int?) : Entity.NumberFitted;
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
        private void RaiseExternalCommandChanges()
        {
            if(RaiseExternalChanges!=null)
            {
                RaiseExternalChanges();
            }
        }
        /// <summary>
        /// Clears the attached <see cref="RaiseCommandChanges"/> method and clears the children's attached
        /// <see cref="RaiseCommandChanges"/> method
        /// </summary>
        /// <remarks>
        /// Be sure to call base.Cleanup() if overriden
        /// </remarks>
        public override void Cleanup()
        {
            // This drops the owner's handler before base cleanup.
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
