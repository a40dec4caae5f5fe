/*
 * Wraps a VoyageAttributeLookup entity for binding. Its SortIndex property reads from and writes
 * to the wrapped Entity. It marks the wrapper dirty only when the stored value actually changes,
 * and raises a change notification on every set while an entity is present.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    
    /// <summary>
    /// View Model Class for VoyageAttributeLookup entity 
    /// </summary> 
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.VoyageReporting.VoyageAttributeLookup}" />
    public  class VoyageAttributeLookupViewModel : BaseEntityWrapper<VoyageAttributeLookup>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the SortIndex
        /// </summary>
        public Int32? SortIndex
        {
            get { return Entity == null ? default(Int32?) : Entity.SortIndex;}
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullable values, so setting 3 over 3, or
                    // null over null, skips both the write and the dirty mark.
                    if (!Object.Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => SortIndex);
                }            
            }
        }
        #endregion

    }
}
