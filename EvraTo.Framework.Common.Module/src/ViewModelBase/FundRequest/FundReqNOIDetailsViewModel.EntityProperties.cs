/*
 * Binds one notice-of-item line of a fund request to the wrapped FundReqNOIDetails and registers
 * its validations. String and flag properties write through to the entity with the usual guard:
 * nothing happens without an entity, dirty is marked only on a real change, and the change is
 * raised either way. Every constructor that wraps or creates an entity ends by calling
 * OnInitialised.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps a notice-of-item line. The description is always required, and the amount is checked
    /// only when IsNOIDashboard is true.
    /// </summary>
    public partial class FundReqNOIDetailsViewModel : BaseEntityWrapper<FundReqNOIDetails>
    {
        public string VeiId
        {
            get { return (Entity != null) ? Entity.VeiId : null; }
            // object.Equals treats null and an empty string as different, so changing a null VeiId
            // to "" still marks the row dirty.
            set { if (Entity != null) { if (!Object.Equals(Entity.VeiId, value)) { Entity.VeiId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VeiId); } }
        }
        public string FrdId
        {
            get { return (Entity != null) ? Entity.FrdId : null; }
            // FrdId is stored on the entity here, so changing it marks the row dirty like any
            // other field.
            set { if (Entity != null) { if (!Object.Equals(Entity.FrdId, value)) { Entity.FrdId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FrdId); } }
        }
        public string Description
        {
            get { return (Entity != null) ? Entity.Description : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Description); } }
        }
        public string FrmId
        {
            get { return (Entity != null) ? Entity.FrmId : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.FrmId, value)) { Entity.FrmId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FrmId); } }
        }
        public bool IsDeleted
        {
            // With no Entity, IsDeleted and IsNOIDashboard report false.
            get { return (Entity != null) ? Entity.IsDeleted : false; }
            // For the bool flags object.Equals compares the boxed values, so setting true over
            // true is no change and marks nothing dirty.
            set { if (Entity != null) { if (!Object.Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsDeleted); } }
        }
        public string Reason
        {
            get { return (Entity != null) ? Entity.Reason : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.Reason, value)) { Entity.Reason = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Reason); } }
        }
        public bool IsNOIDashboard
        {
            // With no entity this reads false, so under the class's rule the amount is not
            // checked.
            get { return (Entity != null) ? Entity.IsNOIDashboard : false; }
            set { if (Entity != null) { if (!Object.Equals(Entity.IsNOIDashboard, value)) { Entity.IsNOIDashboard = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsNOIDashboard); } }
        }
        #region USER CODE REGION 2 - Constructors

        public FundReqNOIDetailsViewModel(FundReqNOIDetails entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// OnInitialised runs after the base constructor, so the entity is already wrapped when the
        /// validations are added.
        /// </summary>
        public FundReqNOIDetailsViewModel(FundReqNOIDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }
        public FundReqNOIDetailsViewModel(INavigationContext context) : this(context, true) { }
        public FundReqNOIDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new FundReqNOIDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// The flag goes through the property setter, so it is stored on the new entity before the
        /// validations are registered.
        /// </summary>
        public FundReqNOIDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty, Boolean IsNOIDashboard) : base(new FundReqNOIDetails(), context, true, isStartMarkingDirty)
        {
            // The parameter shares the property's name, so this. is needed; without it the
            // parameter would be assigned to itself and the entity would never get the flag.
            this.IsNOIDashboard = IsNOIDashboard;
            OnInitialised();
        }
        /// <summary>
        /// This constructor registers no validation.
        /// </summary>
        public FundReqNOIDetailsViewModel() { }

        #endregion

        #region USER CODE REGION 3 - Methods
        /// <summary>
        /// Each entity constructor calls this exactly once, as its last step.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
        }
        #endregion

        #region USER CODE REGION 4 - Commands

        #endregion
    }
}
