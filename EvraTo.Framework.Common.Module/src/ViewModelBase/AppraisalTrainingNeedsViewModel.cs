/*
 * Exposes an appraisal training-need record to a bound view, with each entity-backed property
 * reading through to the wrapped entity. Construction always wraps a new entity. It then derives
 * the Yes/No display text, lets a non-blank DocumentDescription replace CourseName, and registers
 * two validation rules. IsCourseFound, IsMandatoryValue and TempTndId live only in the view model
 * and never touch the entity or its dirty state. IsCourseFound switches off the CourseId rule, and
 * CourseId changes are reported to whoever sets OnCourseIdChange. Cleanup drops that callback and
 * OnCourseFoundChanged before the base cleanup.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class AppraisalTrainingNeedsViewModel : BaseEntityWrapper<Contracts.Custom.AppraisalManagement.AppraisalTrainingNeeds>
	{
		#region Constructor
		/// <summary>
		/// OnInitialised runs only after the base constructor has received the entity, so its
		/// property reads and writes already go through that entity.
		/// </summary>
		public AppraisalTrainingNeedsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new Contracts.Custom.AppraisalManagement.AppraisalTrainingNeeds(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		} 

		/// <summary>
		/// A training need over a new entity in a design context, as the designer's sample rows
		/// are built.
		/// </summary>
		public AppraisalTrainingNeedsViewModel()
			: this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
		{
		}
		#endregion

		#region Properties

		private string _alternateCourse;

		/// <summary>
		/// Held only in the view model, not on the entity; while true, it turns off the
		/// blank-course check registered in CreateValidation.
		/// </summary>
		private bool _isCourseFound;
		public Action OnCourseFoundChanged;

		private string _tempTndId;
		private string _isMandatoryValue;
		private SpecialisedObservableCollection<AppraisalItemDetailsResponseViewModel> _ratingsList;

		public Action<AppraisalTrainingNeedsViewModel> OnCourseIdChange;
		/// <summary>
		/// Every entity-backed property shares this shape. With no entity, the getter gives null or
		/// the type default and the setter does nothing. Otherwise the entity is written and
		/// AddConditionalIsDirty is called only when object.Equals sees a different value, while
		/// PropertyChanged is raised on every set, even an unchanged one.
		/// </summary>
		public string TndId { get { return Entity != null ? Entity.TndId : null; } set { if (Entity != null) { if (!object.Equals(Entity.TndId, value)) { Entity.TndId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TndId); } } }
		/// <summary>
		/// A real change here also invokes OnCourseIdChange after the dirty mark, so the subscriber
		/// already sees the new CourseId on the entity.
		/// </summary>
		public string CourseId { get { return Entity != null ? Entity.CourseId : null; } set { if (Entity != null) { if (!object.Equals(Entity.CourseId, value)) { Entity.CourseId = value; AddConditionalIsDirty(); OnCourseIdChanged(); } RaisePropertyChanged(() => CourseId); } } }
		public string TstId { get { return Entity != null ? Entity.TstId : null; } set { if (Entity != null) { if (!object.Equals(Entity.TstId, value)) { Entity.TstId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TstId); } } }
		public string CourseName { get { return Entity != null ? Entity.CourseName : null; } set { if (Entity != null) { if (!object.Equals(Entity.CourseName, value)) { Entity.CourseName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CourseName); } } }
		public string CertificateName { get { return Entity != null ? Entity.CertificateName : null; } set { if (Entity != null) { if (!object.Equals(Entity.CertificateName, value)) { Entity.CertificateName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CertificateName); } } }
		public string RaisedBy { get { return Entity != null ? Entity.RaisedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.RaisedBy, value)) { Entity.RaisedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RaisedBy); } } }
		/// <summary>
		/// Normalising before the equality check means setting 14:30 Local on a day already stored
		/// as 00:00 Unspecified compares equal, and the record stays clean.
		/// </summary>
		public DateTime? RaisedOn { get { return Entity != null ? Entity.RaisedOn : default(DateTime?); } set { if (Entity != null) { OnRaisedOnChanging(ref value); if (!object.Equals(Entity.RaisedOn, value)) { Entity.RaisedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RaisedOn); } } }
		public DateTime? EstimatedCloseOut { get { return Entity != null ? Entity.EstimatedCloseOut : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.EstimatedCloseOut, value)) { Entity.EstimatedCloseOut = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EstimatedCloseOut); } } }
		public DateTime? ActualCloseOut { get { return Entity != null ? Entity.ActualCloseOut : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.ActualCloseOut, value)) { Entity.ActualCloseOut = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ActualCloseOut); } } }
		public bool? IsMandatory { get { return Entity != null ? Entity.IsMandatory : default(bool?); } set { if (Entity != null) { if (!object.Equals(Entity.IsMandatory, value)) { Entity.IsMandatory = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsMandatory); } } }
		public bool? IsDeleted { get { return Entity != null ? Entity.IsDeleted : default(bool?); } set { if (Entity != null) { if (!object.Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsDeleted); } } }
		public string TrainingStatus { get { return Entity != null ? Entity.TrainingStatus : null; } set { if (Entity != null) { if (!object.Equals(Entity.TrainingStatus, value)) { Entity.TrainingStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TrainingStatus); } } }
		public string SetId { get { return Entity != null ? Entity.SetId : null; } set { if (Entity != null) { if (!object.Equals(Entity.SetId, value)) { Entity.SetId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SetId); } } }
		public bool? IsAddedByVessel { get { return Entity != null ? Entity.IsAddedByVessel : default(bool?); } set { if (Entity != null) { if (!object.Equals(Entity.IsAddedByVessel, value)) { Entity.IsAddedByVessel = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsAddedByVessel); } } }
		public int? DocSequence { get { return Entity != null ? Entity.DocSequence : default(int?); } set { if (Entity != null) { if (!object.Equals(Entity.DocSequence, value)) { Entity.DocSequence = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocSequence); } } }
		public int? ValidationStatusId { get { return Entity != null ? Entity.ValidationStatusId : default(int?); } set { if (Entity != null) { if (!object.Equals(Entity.ValidationStatusId, value)) { Entity.ValidationStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ValidationStatusId); } } }
		public string ValidationStatusDescription { get { return Entity != null ? Entity.ValidationStatusDescription : null; } set { if (Entity != null) { if (!object.Equals(Entity.ValidationStatusDescription, value)) { Entity.ValidationStatusDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ValidationStatusDescription); } } }
		public string ValidationStatusShortCode { get { return Entity != null ? Entity.ValidationStatusShortCode : null; } set { if (Entity != null) { if (!object.Equals(Entity.ValidationStatusShortCode, value)) { Entity.ValidationStatusShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ValidationStatusShortCode); } } }
		public string ValidationStatusColorCode { get { return Entity != null ? Entity.ValidationStatusColorCode : null; } set { if (Entity != null) { if (!object.Equals(Entity.ValidationStatusColorCode, value)) { Entity.ValidationStatusColorCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ValidationStatusColorCode); } } }
		public int? CouDeliveryMode { get { return Entity != null ? Entity.CouDeliveryMode : default(int?); } set { if (Entity != null) { if (!object.Equals(Entity.CouDeliveryMode, value)) { Entity.CouDeliveryMode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CouDeliveryMode); } } }
		public string DocId { get { return Entity != null ? Entity.DocId : null; } set { if (Entity != null) { if (!object.Equals(Entity.DocId, value)) { Entity.DocId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocId); } } }
		public string DocumentDescription { get { return Entity != null ? Entity.DocumentDescription : null; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentDescription, value)) { Entity.DocumentDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentDescription); } } }
		
		#endregion

		#region Commands
		#endregion

		#region Private Methods
		private void OnInitialised()
		{
			// Null and false both give "No". The text is set only here, so later IsMandatory
			// changes leave it as it was.
			IsMandatoryValue = (IsMandatory.HasValue && IsMandatory.Value) ? "Yes" : "No";

			// This goes through the CourseName setter, so a differing description is marked dirty
			// just like a user edit.
			if (!string.IsNullOrWhiteSpace(DocumentDescription))
			{
				CourseName = DocumentDescription;
			}

			CreateValidation();
		}
		


		private void OnCourseIdChanged()
		{
			if (OnCourseIdChange != null)
			{
				OnCourseIdChange(this);
			}
		}

		private void OnRaisedOnChanging(ref DateTime? value)
		{
			// Unspecified values pass through with their time intact; any other value loses its
			// time and its Kind. For example, 14:30 Utc becomes 00:00 Unspecified on the same
			// calendar day, with no conversion between Utc and local time.
			if (value.HasValue && value.Value.Kind != DateTimeKind.Unspecified)
			{
				value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
			}
		} 
		/// <summary>
		/// object.Equals compares these lists by reference. Assigning a new list with equal
		/// contents therefore marks the record dirty, while adding to the current list in place
		/// neither marks it nor raises a notification.
		/// </summary>
		public List<string> AidIds { get { return Entity != null ? Entity.AidIds : null; } set { if (Entity != null) { if (!object.Equals(Entity.AidIds, value)) { Entity.AidIds = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AidIds); } } }
		#endregion

		#region Validation Methods
		private void CreateValidation()
		{
			// While IsCourseFound is true this rule always yields an empty message. Otherwise a
			// null, empty or whitespace CourseId yields the blank-course message.
			AddPropertyValidation(() => CourseId, () => !IsCourseFound ? string.IsNullOrWhiteSpace(CourseId) ? "Course cannot be blank." : string.Empty : string.Empty);
			// Order is checked only when both dates exist, and only by date: RaisedOn 18:00 with a
			// close-out of 09:00 on the same day passes, while a RaisedOn a day later fails.
			AddPropertyValidation(() => RaisedOn, () => !RaisedOn.HasValue ? Messages.RaisedOnBlankMessage : (EstimatedCloseOut.HasValue ? ((RaisedOn.Value.Date > EstimatedCloseOut.Value.Date) ? "Raised on Date cannot be greater than Estimate close out date." : string.Empty) : string.Empty));
			
		} 
		#endregion

		#region Cleanup Methods
		/// <summary>
		/// With both callbacks cleared, a CourseId change after cleanup reaches no subscriber, and
		/// the view model stops holding their handlers.
		/// </summary>
		public override void Cleanup()
		{
			if (OnCourseFoundChanged != null)
			{
				OnCourseFoundChanged = null;
			}

			if (OnCourseIdChange != null)
			{
				OnCourseIdChange = null;
			}

			base.Cleanup();
		} 
		#endregion

        public bool IsCourseFound
        {
            get { return _isCourseFound; }
            set
            {
                _isCourseFound = value;
                RaisePropertyChanged(() => IsCourseFound);
            }
        }

        public string IsMandatoryValue
        {
            get { return _isMandatoryValue; }
            set
            {
                _isMandatoryValue = value;
                RaisePropertyChanged(() => IsMandatoryValue);
            }
        }

        /// <summary>
        /// Kept apart from the entity's TndId; setting it neither compares the value nor marks
        /// anything dirty.
        /// </summary>
        public string TempTndId
        {
            get { return _tempTndId; }
            set
            {
                _tempTndId = value;
                RaisePropertyChanged(() => TempTndId);
            }
        }

	}
}
