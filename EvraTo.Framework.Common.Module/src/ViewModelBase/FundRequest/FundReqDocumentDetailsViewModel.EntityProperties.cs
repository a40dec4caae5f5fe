/*
 * Wraps a FundReqDocumentDetails entity as a bindable view model. Six string properties read and
 * write straight through to the entity, and four properties keep their values in fields on the
 * view model itself. The constructors either wrap a supplied entity or create a new one, pass a
 * dirty-tracking flag to the base class, and then call OnInitialised.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FundReqDocumentDetailsViewModel : BaseEntityWrapper<FundReqDocumentDetails>
    {
        #region USER CODE REGION 1 - Properties
        public string EttId
        {
            // With no entity, the getter returns null instead of throwing.
            get { return (Entity != null) ? Entity.EttId : null; }
            // With no entity, the value is dropped and no notification is raised. Object.Equals
            // handles null on either side, so the entity is marked dirty only on a real change,
            // but PropertyChanged is raised even when the value is unchanged. For example, setting
            // "A" over "A" skips AddConditionalIsDirty but still notifies.
            set { if (Entity != null) { if (!Object.Equals(Entity.EttId, value)) { Entity.EttId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.EttId); } }
        }
        public string FileName
        {
            get { return (Entity != null) ? Entity.FileName : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.FileName, value)) { Entity.FileName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FileName); } }
        }
        public string CreatedBy
        {
            get { return (Entity != null) ? Entity.CreatedBy : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.CreatedBy, value)) { Entity.CreatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CreatedBy); } }
        }
        public string UpdatedBy
        {
            get { return (Entity != null) ? Entity.UpdatedBy : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.UpdatedBy); } }
        }
        public string EtxId
        {
            get { return (Entity != null) ? Entity.EtxId : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.EtxId, value)) { Entity.EtxId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.EtxId); } }
        }
        public string FRReportType
        {
            get { return (Entity != null) ? Entity.FRReportType : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.FRReportType, value)) { Entity.FRReportType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FRReportType); } }
        }
        /// <summary>
        /// These four values live on the view model, not on Entity. Set notifies only when the
        /// value differs, and AddConditionalIsDirty is never called for them.
        /// </summary>
        public String FrdId { get { return _frdId; } set { Set(() => FrdId, ref _frdId, value); } }
        public DateTime? CreatedOnDate { get { return _createdOnDate; } set { Set(() => CreatedOnDate, ref _createdOnDate, value); } }
        public DateTime? UpdatedOnDate { get { return _updatedOnDate; } set { Set(() => UpdatedOnDate, ref _updatedOnDate, value); } }
        public bool IsNOI { get { return _isNOI; } set { Set(() => IsNOI, ref _isNOI, value); } }
        #endregion

        #region USER CODE REGION 2 - Constructors

        /// <summary>
        /// Passes true for isStartMarkingDirty.
        /// </summary>
        public FundReqDocumentDetailsViewModel(FundReqDocumentDetails entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// The third base argument is false for a supplied entity and true when the view model
        /// creates its own entity.
        /// </summary>
        public FundReqDocumentDetailsViewModel(FundReqDocumentDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs after the base constructor, so Entity is already assigned.
            OnInitialised();
        }
        public FundReqDocumentDetailsViewModel(INavigationContext context) : this(context, true) { }
        public FundReqDocumentDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new FundReqDocumentDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Calls neither the entity-taking base constructor nor OnInitialised.
        /// </summary>
        public FundReqDocumentDetailsViewModel() { }

        #endregion
        #region USER CODE REGION 3 - Methods
        #endregion
        #region USER CODE REGION 4 - Commands

        #endregion
    }
}
