/*
 * Wraps a WorkOrderSparePartDetail entity for binding. Its nullable PendingOrderCount property
 * returns null without an entity, writes and marks the wrapper dirty only when the value differs,
 * and notifies the view on every set while an entity is attached.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    
    /// <summary>
    /// View Model Class for WorkOrderSparePartDetail entity 
    /// </summary> 
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderSparePartDetail}" />
    public  partial class WorkOrderSparePartDetailViewModel : BaseEntityWrapper<WorkOrderSparePartDetail>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the PendingOrderCount
        /// </summary>
        public Int32? PendingOrderCount
        {
            get { return Entity == null ? default(Int32?) : Entity.PendingOrderCount;}
            set
            {
                if (Entity != null)
                {
                    // Setting 0 over null is a change and marks the wrapper dirty; setting 2 over
                    // 2 only notifies.
                    if (!Object.Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => PendingOrderCount);
                }            
            }
        }
        #endregion

    }
}
