/*
 * Wraps one question mapped onto an appraisal form, exposing the entity's fields as bindable
 * properties with a hooked, dirty-marking setter pattern. Alongside the entity it holds a
 * view-only list of answer values. The ViewUserDefinedListDetail command loads those values by
 * QalId through the maintainer service and replaces UserDefinedListValues with a fresh collection
 * of wrappers. A second command navigates to the add/edit question view for this question's AqlId.
 * Cleanup releases the loaded collection and the cached commands before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer
{
    public partial class QuestionLibraryToMapAppraisalFormsResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.QuestionLibraryToMapAppraisalFormsResponse>
    {
        public String AqmId  { get { return Entity?.AqmId;} set { if (Entity != null) { OnAqmIdChanging(ref value); if (!object.Equals(Entity.AqmId, value)) {Entity.AqmId = value; AddConditionalIsDirty(); OnAqmIdChanged(); } RaisePropertyChanged(() => AqmId); } } }
        public String AfmId  { get { return Entity?.AfmId;} set { if (Entity != null) { OnAfmIdChanging(ref value); if (!object.Equals(Entity.AfmId, value)) {Entity.AfmId = value; AddConditionalIsDirty(); OnAfmIdChanged(); } RaisePropertyChanged(() => AfmId); } } }
        public String AqlId  { get { return Entity?.AqlId;} set { if (Entity != null) { OnAqlIdChanging(ref value); if (!object.Equals(Entity.AqlId, value)) {Entity.AqlId = value; AddConditionalIsDirty(); OnAqlIdChanged(); } RaisePropertyChanged(() => AqlId); } } }
        public String ReferenceNumber  { get { return Entity?.ReferenceNumber;} set { if (Entity != null) { OnReferenceNumberChanging(ref value); if (!object.Equals(Entity.ReferenceNumber, value)) {Entity.ReferenceNumber = value; AddConditionalIsDirty(); OnReferenceNumberChanged(); } RaisePropertyChanged(() => ReferenceNumber); } } }
        public String QuestionName  { get { return Entity?.QuestionName;} set { if (Entity != null) { OnQuestionNameChanging(ref value); if (!object.Equals(Entity.QuestionName, value)) {Entity.QuestionName = value; AddConditionalIsDirty(); OnQuestionNameChanged(); } RaisePropertyChanged(() => QuestionName); } } }
        public String AalIdAnswerType  { get { return Entity?.AalIdAnswerType;} set { if (Entity != null) { OnAalIdAnswerTypeChanging(ref value); if (!object.Equals(Entity.AalIdAnswerType, value)) {Entity.AalIdAnswerType = value; AddConditionalIsDirty(); OnAalIdAnswerTypeChanged(); } RaisePropertyChanged(() => AalIdAnswerType); } } }
        public String AnswerType  { get { return Entity?.AnswerType;} set { if (Entity != null) { OnAnswerTypeChanging(ref value); if (!object.Equals(Entity.AnswerType, value)) {Entity.AnswerType = value; AddConditionalIsDirty(); OnAnswerTypeChanged(); } RaisePropertyChanged(() => AnswerType); } } }
        public String Description  { get { return Entity?.Description;} set { if (Entity != null) { OnDescriptionChanging(ref value); if (!object.Equals(Entity.Description, value)) {Entity.Description = value; AddConditionalIsDirty(); OnDescriptionChanged(); } RaisePropertyChanged(() => Description); } } }
        public int? SequenceNumber  { get { return Entity?.SequenceNumber;} set { if (Entity != null) { OnSequenceNumberChanging(ref value); if (!object.Equals(Entity.SequenceNumber, value)) {Entity.SequenceNumber = value; AddConditionalIsDirty(); OnSequenceNumberChanged(); } RaisePropertyChanged(() => SequenceNumber); } } }
        /// <summary>
        /// Non-nullable flags read as false while no entity is wrapped, whereas the nullable and
        /// text properties read as null.
        /// </summary>
        public bool IsRequired  { get { return Entity!=null ? Entity.IsRequired : false;} set { if (Entity != null) { OnIsRequiredChanging(ref value); if (!object.Equals(Entity.IsRequired, value)) {Entity.IsRequired = value; AddConditionalIsDirty(); OnIsRequiredChanged(); } RaisePropertyChanged(() => IsRequired); } } }
        public bool IsCommentRequired  { get { return Entity!=null ? Entity.IsCommentRequired : false;} set { if (Entity != null) { OnIsCommentRequiredChanging(ref value); if (!object.Equals(Entity.IsCommentRequired, value)) {Entity.IsCommentRequired = value; AddConditionalIsDirty(); OnIsCommentRequiredChanged(); } RaisePropertyChanged(() => IsCommentRequired); } } }
        public int? MappedTemplateCount  { get { return Entity?.MappedTemplateCount;} set { if (Entity != null) { OnMappedTemplateCountChanging(ref value); if (!object.Equals(Entity.MappedTemplateCount, value)) {Entity.MappedTemplateCount = value; AddConditionalIsDirty(); OnMappedTemplateCountChanged(); } RaisePropertyChanged(() => MappedTemplateCount); } } }
        public bool IsDeleted  { get { return Entity!=null ? Entity.IsDeleted : false;} set { if (Entity != null) { OnIsDeletedChanging(ref value); if (!object.Equals(Entity.IsDeleted, value)) {Entity.IsDeleted = value; AddConditionalIsDirty(); OnIsDeletedChanged(); } RaisePropertyChanged(() => IsDeleted); } } }
        public String QalId  { get { return Entity?.QalId;} set { if (Entity != null) { OnQalIdChanging(ref value); if (!object.Equals(Entity.QalId, value)) {Entity.QalId = value; AddConditionalIsDirty(); OnQalIdChanged(); } RaisePropertyChanged(() => QalId); } } }
        public String AnswerName  { get { return Entity?.AnswerName;} set { if (Entity != null) { OnAnswerNameChanging(ref value); if (!object.Equals(Entity.AnswerName, value)) {Entity.AnswerName = value; AddConditionalIsDirty(); OnAnswerNameChanged(); } RaisePropertyChanged(() => AnswerName); } } }

		/// <summary>
		/// Not part of the entity: it is filled only by GetUserDefinedListValues and set to null by
		/// Cleanup.
		/// </summary>
		private SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel> _userDefinedListValues;
		private bool _isSelected;
		public Action<QuestionLibraryToMapAppraisalFormsResponseViewModel> OnQuestionSelectionChanged;
		private bool _isEnabled = true;
		private RelayCommand _viewUserDefinedListDetailCommand;
		private RelayCommand _navigateViewQuestionLibraryCommand;

		public RelayCommand ViewUserDefinedListDetailCommand
		{
			get
			{
				// The command is created on first access and cached. Cleanup clears the field, so
				// a later access builds a new command.
				return _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail));
			}
		}

		public RelayCommand NavigateViewQuestionLibraryCommand
		{
			get
			{
				return _navigateViewQuestionLibraryCommand ?? (_navigateViewQuestionLibraryCommand = new RelayCommand(NavigateViewQuestionLibrary));
			}
		}
		
		/// <summary>
		/// Unlike the constructor that creates a blank entity, this one does not call OnCreated;
		/// only OnInitialised runs.
		/// </summary>
		public QuestionLibraryToMapAppraisalFormsResponseViewModel(EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.QuestionLibraryToMapAppraisalFormsResponse entity, INavigationContext context, bool isStartMarkingDirty): base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new empty entity and passes true as the third base flag, where wrapping an
        /// existing entity passes false.
        /// </summary>
        public QuestionLibraryToMapAppraisalFormsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.QuestionLibraryToMapAppraisalFormsResponse(), context, true, isStartMarkingDirty, true)
        {
			OnCreated();
            OnInitialised();
        }

		#region Methods
		private async Task GetUserDefinedListValues()
		{
			// Busy is added before anything can throw, and the finally block removes it on every
			// path, including a cancelled or failed service call.
			AddIsBusy();
			// Any token left from an earlier load is released before the token for this load is
			// created, so each load runs under its own token.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();
			List<AppraisalAnswerListLibrary> userDefinedListValues = null;
			// A cancelled request is caught and swallowed, leaving the list null. Other exceptions
			// leave the method once the finally block has removed busy.
			try
			{
				// With a null, empty or whitespace QalId no service call is made and the list
				// stays null.
				if (!string.IsNullOrWhiteSpace(QalId))
				{
					userDefinedListValues = await VMService.DataService.MaintainerService.GetAnswerTypeByQalId(QalId, cancelToken);
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// Both outcomes replace UserDefinedListValues with a new collection. A blank QalId or
			// a cancelled load therefore shows an empty list rather than the values from an
			// earlier load.
			if (userDefinedListValues != null)
			{
				// Each returned record is wrapped in its own AppraisalAnswerListLibraryViewModel
				// that shares this wrapper's NavigationContext; for example, three records give a
				// collection of three wrappers.
				UserDefinedListValues = new SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel>(NavigationContext, userDefinedListValues.Select(x => new AppraisalAnswerListLibraryViewModel(x, NavigationContext)));
			}
			else
			{
				UserDefinedListValues = new SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel>(NavigationContext);
			}
		}
		/// <summary>
		/// Loads the answer values of the question's user defined list, so the detail can show them.
		/// </summary>
		private async void ViewUserDefinedListDetail()
		{
			// The command's execution returns at this await, before the values arrive. The results
			// appear later through the UserDefinedListValues property change.
			await GetUserDefinedListValues();
		}
		private void NavigateViewQuestionLibrary()
		{
			// Passes the base ID together with this question's AqlId and a true flag to the
			// navigation service.
			VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditAppraisalQuestionView(NavigationContext, ID, AqlId, true);
		}
		public override void Cleanup()
		{
			// The loaded collection is cleaned up and dropped first, then the cached commands are
			// cleared, and base.Cleanup runs last.
			if (_userDefinedListValues != null)
			{
				_userDefinedListValues.Cleanup();
				_userDefinedListValues = null;
			}
			_viewUserDefinedListDetailCommand = null;
			_navigateViewQuestionLibraryCommand = null;
			base.Cleanup();
		}
		#endregion

		/// <summary>
		/// Under C# partial method rules, a hook left without an implementation turns its call in
		/// the setter into a no-op. The setter then only compares, stores, marks dirty and
		/// notifies.
		/// </summary>
		partial void OnAqmIdChanging(ref String value);
		partial void OnAqmIdChanged();
		partial void OnAfmIdChanging(ref String value);
		partial void OnAfmIdChanged();
		partial void OnAqlIdChanging(ref String value);
		partial void OnAqlIdChanged();
		partial void OnReferenceNumberChanging(ref String value);
		partial void OnReferenceNumberChanged();
		partial void OnQuestionNameChanging(ref String value);
		partial void OnQuestionNameChanged();
		partial void OnAalIdAnswerTypeChanging(ref String value);
		partial void OnAalIdAnswerTypeChanged();
		partial void OnAnswerTypeChanging(ref String value);
		partial void OnAnswerTypeChanged();
		partial void OnDescriptionChanging(ref String value);
		partial void OnDescriptionChanged();
		partial void OnSequenceNumberChanging(ref int? value);
		partial void OnSequenceNumberChanged();
		partial void OnIsRequiredChanging(ref bool value);
		partial void OnIsRequiredChanged();
		partial void OnIsCommentRequiredChanging(ref bool value);
		partial void OnIsCommentRequiredChanged();
		partial void OnMappedTemplateCountChanging(ref int? value);
		partial void OnMappedTemplateCountChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnQalIdChanging(ref String value);
		partial void OnQalIdChanged();
		partial void OnAnswerNameChanging(ref String value);
		partial void OnAnswerNameChanged();

        public SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            // Assigning always raises PropertyChanged but never marks the wrapper dirty, since
            // this list lives outside the entity.
            set
            {
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }

        /// <summary>
        /// Shortcut for wrapping an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public QuestionLibraryToMapAppraisalFormsResponseViewModel(EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer.QuestionLibraryToMapAppraisalFormsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
	}
}
