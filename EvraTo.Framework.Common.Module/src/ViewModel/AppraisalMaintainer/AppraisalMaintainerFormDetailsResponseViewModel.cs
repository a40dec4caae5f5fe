/*
 * Wraps an appraisal form details record for editing and saving. Each property reads from and
 * writes to the wrapped Entity. While Entity is null a setter does nothing. Otherwise it runs the
 * optional changing hook, stores a value that differs, marks the wrapper dirty through
 * AddConditionalIsDirty, runs the changed hook and raises PropertyChanged. A change to IsDefault
 * is passed on to whatever handler IsDefaultFlagChanged holds, and both constructors install
 * blank-value rules for FormName and Version. Saving hands the entity to
 * CrewOnboardAPI.UpdateAppraisalFormMaintainer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer
{
    public partial class AppraisalMaintainerFormDetailsResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalMaintainerFormDetailsResponse>
    {
        /// <summary>
        /// The changing hook takes the value by ref, so an implementation can replace it before the
        /// comparison. PropertyChanged is raised even when the value is equal, but only a real
        /// change marks the entity dirty. The next five properties follow the same pattern.
        /// </summary>
        public String AfmId  { get { return Entity?.AfmId;} set { if (Entity != null) { OnAfmIdChanging(ref value); if (!object.Equals(Entity.AfmId, value)) {Entity.AfmId = value; AddConditionalIsDirty(); OnAfmIdChanged(); } RaisePropertyChanged(() => AfmId); } } }
        public String FormName  { get { return Entity?.FormName;} set { if (Entity != null) { OnFormNameChanging(ref value); if (!object.Equals(Entity.FormName, value)) {Entity.FormName = value; AddConditionalIsDirty(); OnFormNameChanged(); } RaisePropertyChanged(() => FormName); } } }
        public String Status  { get { return Entity?.Status;} set { if (Entity != null) { OnStatusChanging(ref value); if (!object.Equals(Entity.Status, value)) {Entity.Status = value; AddConditionalIsDirty(); OnStatusChanged(); } RaisePropertyChanged(() => Status); } } }
        public bool? IsDefault  { get { return Entity?.IsDefault;} set { if (Entity != null) { OnIsDefaultChanging(ref value); if (!object.Equals(Entity.IsDefault, value)) {Entity.IsDefault = value; AddConditionalIsDirty(); OnIsDefaultChanged(); } RaisePropertyChanged(() => IsDefault); } } }
        public String Version  { get { return Entity?.Version;} set { if (Entity != null) { OnVersionChanging(ref value); if (!object.Equals(Entity.Version, value)) {Entity.Version = value; AddConditionalIsDirty(); OnVersionChanged(); } RaisePropertyChanged(() => Version); } } }
        public String VMSUrlLink  { get { return Entity?.VMSUrlLink;} set { if (Entity != null) { OnVMSUrlLinkChanging(ref value); if (!object.Equals(Entity.VMSUrlLink, value)) {Entity.VMSUrlLink = value; AddConditionalIsDirty(); OnVMSUrlLinkChanged(); } RaisePropertyChanged(() => VMSUrlLink); } } }
        /// <summary>
        /// QuestionsTitle, QuestionsDesc and the three lists below have no changing or changed
        /// hooks.
        /// </summary>
        public String QuestionsTitle  { get { return Entity?.QuestionsTitle;} set { if (Entity != null) { if (!object.Equals(Entity.QuestionsTitle, value)) {Entity.QuestionsTitle = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuestionsTitle); } } }
        public String QuestionsDesc  { get { return Entity?.QuestionsDesc;} set { if (Entity != null) { if (!object.Equals(Entity.QuestionsDesc, value)) {Entity.QuestionsDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuestionsDesc); } } }
        /// <summary>
        /// For lists, object.Equals compares references. Assigning a different list instance marks
        /// the wrapper dirty even when the contents are equal, while adding to or removing from the
        /// current list never passes through this setter.
        /// </summary>
        public List<EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalItemSectionsResponse> AppraisalItemSectionList  { get { return Entity?.AppraisalItemSectionList;} set { if (Entity != null) { if (!object.Equals(Entity.AppraisalItemSectionList, value)) {Entity.AppraisalItemSectionList = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalItemSectionList); } } }
        public List<EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalCommentsHeadersResponse> AppraisalCommentsHeaderList  { get { return Entity?.AppraisalCommentsHeaderList;} set { if (Entity != null) { if (!object.Equals(Entity.AppraisalCommentsHeaderList, value)) {Entity.AppraisalCommentsHeaderList = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalCommentsHeaderList); } } }
        public List<EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.QuestionLibraryToMapAppraisalFormsResponse> MappedQuestionLibrary  { get { return Entity?.MappedQuestionLibrary;} set { if (Entity != null) { if (!object.Equals(Entity.MappedQuestionLibrary, value)) {Entity.MappedQuestionLibrary = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MappedQuestionLibrary); } } }

		/// <summary>
		/// Builds a fresh empty entity and passes true as the third base flag, where the
		/// constructor for an existing entity passes false. In both constructors OnCreated runs
		/// before OnInitialised.
		/// </summary>
		public AppraisalMaintainerFormDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalMaintainerFormDetailsResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Overrides the base save step: it forwards the entity and token to
		/// CrewOnboardAPI.UpdateAppraisalFormMaintainer and returns its UpdateResponse as is.
		/// </summary>
		protected override async Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalMaintainerFormDetailsResponse>> ExecuteSave(EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalMaintainerFormDetailsResponse entity, System.Threading.CancellationToken token) { return await VMService.DataService.CrewOnboardAPI.UpdateAppraisalFormMaintainer(entity, token); }

		#region Methods


		#endregion

		#region Events
		/// <summary>
		/// This is a public field rather than an event, so assigning it replaces any earlier
		/// handler. It is invoked only when IsDefault actually changes.
		/// </summary>
		public Action<bool> IsDefaultFlagChanged;
		private void OnIsDefaultChanged()
		{
			if (IsDefaultFlagChanged != null)
			{
				// A null IsDefault is reported as false; for example, changing the flag from true
				// to null calls the handler with false.
				IsDefaultFlagChanged(IsDefault.GetValueOrDefault());
			}
		}
		#endregion

		private void OnInitialised()
		{
			CreateValidations();
		}

		private void CreateValidations()
		{
			// Each rule re-reads the property when it is evaluated. Whitespace-only text such as "
			// " counts as blank and yields the message, and any other value returns null.
			AddPropertyValidation(() => FormName, () => string.IsNullOrWhiteSpace(FormName) ? "Appraisal type cannot be blank." : null);
			AddPropertyValidation(() => Version, () => string.IsNullOrWhiteSpace(Version) ? "Version number cannot be blank." : null);
		}
        /// <summary>
        /// OnIsDefaultChanged is not among these declarations; it is the ordinary private method
        /// above, which the IsDefault setter calls.
        /// </summary>
        partial void OnAfmIdChanging(ref String value);
        partial void OnAfmIdChanged();
        partial void OnFormNameChanging(ref String value);
        partial void OnFormNameChanged();
        partial void OnStatusChanging(ref String value);
        partial void OnStatusChanged();
        partial void OnIsDefaultChanging(ref bool? value);
        partial void OnVersionChanging(ref String value);
        partial void OnVersionChanged();
        partial void OnVMSUrlLinkChanging(ref String value);
        partial void OnVMSUrlLinkChanged();

        /// <summary>
        /// Wraps an existing entity and always passes true where the other constructor passes the
        /// caller's isStartMarkingDirty.
        /// </summary>
        public AppraisalMaintainerFormDetailsResponseViewModel(EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.AppraisalMaintainerFormDetailsResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
			OnCreated();
			OnInitialised();
		}
    }
}
