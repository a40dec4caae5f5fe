/*
 * Presents an ExtraordinaryItemDetails entity for binding through two pass-through properties,
 * FeiId and Description, which read from and write to the wrapped entity. A write with no entity
 * attached is ignored. Once an entity exists, a real change is stored and marks the wrapper dirty,
 * and PropertyChanged follows whether or not anything changed.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps an ExtraordinaryItemDetails and requires a description.
    /// </summary>
    public partial class ExtraordinaryItemDetailsViewModel : BaseEntityWrapper<ExtraordinaryItemDetails>
    {
        public string FeiId
        {
            get { return (Entity != null) ? Entity.FeiId : null; }
            // object.Equals treats null and null as equal, so clearing an already empty FeiId
            // leaves the record clean while still raising the notification.
            set { if (Entity != null) { if (!Object.Equals(Entity.FeiId, value)) { Entity.FeiId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FeiId); } }
        }
        public string Description
        {
            get { return (Entity != null) ? Entity.Description : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Description); } }
        }

        #region USER CODE REGION 2 - Constructors

        public ExtraordinaryItemDetailsViewModel(ExtraordinaryItemDetails entity, INavigationContext context) : this(entity, context, true) { }
        public ExtraordinaryItemDetailsViewModel(ExtraordinaryItemDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }
        public ExtraordinaryItemDetailsViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// New records start from an empty ExtraordinaryItemDetails and pass true as the third base
        /// argument, where the wrapping constructor passes false.
        /// </summary>
        public ExtraordinaryItemDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new ExtraordinaryItemDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// This constructor registers no validation.
        /// </summary>
        public ExtraordinaryItemDetailsViewModel() { }

        #endregion
        #region USER CODE REGION 3 - Methods
        #endregion

        #region USER CODE REGION 4 - Commands

        #endregion
    }
}
