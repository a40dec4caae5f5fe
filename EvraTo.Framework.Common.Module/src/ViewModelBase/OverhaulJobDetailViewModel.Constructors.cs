#pragma warning disable FXCOP
// ReSharper disable All

using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model class that represents OverhaulJobDetail
    /// </summary>
    public partial class OverhaulJobDetailViewModel : BaseEntityWrapper<OverhaulJobDetail>
    {

        #region Entity Properties

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        public OverhaulJobDetailViewModel(OverhaulJobDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public OverhaulJobDetailViewModel(OverhaulJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        public OverhaulJobDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public OverhaulJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OverhaulJobDetail(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        public OverhaulJobDetailViewModel()
        { }

        #endregion
    }
}
