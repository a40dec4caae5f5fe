/*
 * Wraps one work planning attribute answer record for data binding, with each stored field exposed
 * as a property that reads from and writes to the wrapped entity. A write goes through the field's
 * partial Changing hook, which may rewrite the value by ref. Only a value that still differs is
 * copied to the entity, marked dirty and followed by the Changed hook. A property-changed
 * notification is raised after every write made while an entity exists.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningAttributeValueResponseViewModel : BaseEntityWrapper<WorkPlanningAttributeValueResponse>
    {
	    # pragma warning disable 1591

        /// <summary>
        /// Every property below follows one pattern: reads give null or default while Entity is
        /// null, and writes are ignored then. A write passes through the partial Changing hook, and
        /// only an actual change updates the entity and marks it dirty.
        /// </summary>
        public string PwvId
        {
            get { return Entity == null ? null : Entity.PwvId;  }
            // The hook runs before the comparison. If a hook rewrites the incoming value to the
            // stored one, nothing is marked dirty, but the notification still fires so bound
            // controls show the rewritten value.
            set { if (Entity != null) { OnPwvIdChanging(ref value);  if (Entity.PwvId != value){ Entity.PwvId = value; AddConditionalIsDirty();  OnPwvIdChanged(); } RaisePropertyChanged(() => PwvId); } }
        }
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId;  }
            set { if (Entity != null) { OnVesIdChanging(ref value);  if (Entity.VesId != value){ Entity.VesId = value; AddConditionalIsDirty();  OnVesIdChanged(); } RaisePropertyChanged(() => VesId); } }
        }
        public string PpwId
        {
            get { return Entity == null ? null : Entity.PpwId;  }
            set { if (Entity != null) { OnPpwIdChanging(ref value);  if (Entity.PpwId != value){ Entity.PpwId = value; AddConditionalIsDirty();  OnPpwIdChanged(); } RaisePropertyChanged(() => PpwId); } }
        }
        public string MlaIdAttribute
        {
            get { return Entity == null ? null : Entity.MlaIdAttribute;  }
            set { if (Entity != null) { OnMlaIdAttributeChanging(ref value);  if (Entity.MlaIdAttribute != value){ Entity.MlaIdAttribute = value; AddConditionalIsDirty();  OnMlaIdAttributeChanged(); } RaisePropertyChanged(() => MlaIdAttribute); } }
        }
        /// <summary>
        /// Nullable answer slots for one attribute: boolean, text, numeric or date. Null means
        /// unanswered. Setting one slot does not clear the others.
        /// </summary>
        public System.Boolean? BoolValue
        {
            get { return Entity == null ? default(System.Boolean?) : Entity.BoolValue;  }
            // Nullable comparison is lifted: null != false is true. So answering false on an
            // unanswered slot counts as a change and marks the record dirty.
            set { if (Entity != null) { OnBoolValueChanging(ref value);  if (Entity.BoolValue != value){ Entity.BoolValue = value; AddConditionalIsDirty();  OnBoolValueChanged(); } RaisePropertyChanged(() => BoolValue); } }
        }
        public string TextValue
        {
            get { return Entity == null ? null : Entity.TextValue;  }
            // String inequality here is ordinal, so changing only the letter case, as from "abc"
            // to "ABC", is a real change and marks dirty.
            set { if (Entity != null) { OnTextValueChanging(ref value);  if (Entity.TextValue != value){ Entity.TextValue = value; AddConditionalIsDirty();  OnTextValueChanged(); } RaisePropertyChanged(() => TextValue); } }
        }
        public System.Decimal? NumericValue
        {
            get { return Entity == null ? default(System.Decimal?) : Entity.NumericValue;  }
            // Decimal equality ignores scale: 1.0m == 1.00m. Writing 1.00m over a stored 1.0m
            // therefore neither marks dirty nor changes the stored scale.
            set { if (Entity != null) { OnNumericValueChanging(ref value);  if (Entity.NumericValue != value){ Entity.NumericValue = value; AddConditionalIsDirty();  OnNumericValueChanged(); } RaisePropertyChanged(() => NumericValue); } }
        }
        public System.DateTime? DateValue
        {
            get { return Entity == null ? default(System.DateTime?) : Entity.DateValue;  }
            // DateTime equality compares ticks and ignores Kind. A value with the same ticks but a
            // different Kind counts as unchanged and is not stored.
            set { if (Entity != null) { OnDateValueChanging(ref value);  if (Entity.DateValue != value){ Entity.DateValue = value; AddConditionalIsDirty();  OnDateValueChanged(); } RaisePropertyChanged(() => DateValue); } }
        }
        public string Comments
        {
            get { return Entity == null ? null : Entity.Comments;  }
            set { if (Entity != null) { OnCommentsChanging(ref value);  if (Entity.Comments != value){ Entity.Comments = value; AddConditionalIsDirty();  OnCommentsChanged(); } RaisePropertyChanged(() => Comments); } }
        }
        /// <summary>
        /// Nullable here, so a missing entity reads as null rather than false.
        /// </summary>
        public System.Boolean? IsDeleted
        {
            get { return Entity == null ? default(System.Boolean?) : Entity.IsDeleted;  }
            // As with BoolValue, moving from null to false is a change, so it marks the record
            // dirty even though neither value means deleted.
            set { if (Entity != null) { OnIsDeletedChanging(ref value);  if (Entity.IsDeleted != value){ Entity.IsDeleted = value; AddConditionalIsDirty();  OnIsDeletedChanged(); } RaisePropertyChanged(() => IsDeleted); } }
        }
		# pragma warning restore 1591

        /// <summary>
        /// Wraps a new empty answer record. OnCreated runs before OnInitialised, so any hook that
        /// fills the entity must do so first.
        /// </summary>
        public WorkPlanningAttributeValueResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new WorkPlanningAttributeValueResponse(), context, true, isStartMarkingDirty, true)
        {
            //Partial method
            OnCreated();
            //Partial method
            OnInitialised();  
        }
        /// <summary>
        /// Under C# rules, a partial method with no implementing declaration does nothing, and the
        /// arguments at its call sites are not evaluated. Each setter therefore works as a plain
        /// guarded copy until a hook is implemented. An implemented Changing hook sees the value
        /// before the equality test.
        /// </summary>
        partial void OnPwvIdChanging(ref string value);
        partial void OnPwvIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnMlaIdAttributeChanging(ref string value);
        partial void OnMlaIdAttributeChanged();
        partial void OnBoolValueChanging(ref System.Boolean? value);
        partial void OnBoolValueChanged();
        partial void OnTextValueChanging(ref string value);
        partial void OnTextValueChanged();
        partial void OnNumericValueChanging(ref System.Decimal? value);
        partial void OnNumericValueChanged();
        partial void OnDateValueChanging(ref System.DateTime? value);
        partial void OnDateValueChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnIsDeletedChanging(ref System.Boolean? value);
        partial void OnIsDeletedChanged();
    }
}
