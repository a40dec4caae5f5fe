/*
 * Wraps a VesselAssessment entity for binding. Each entity-backed property reads through to the
 * entity and, on a real change, writes the value back and flags the wrapper dirty. The selection
 * properties turn a picked lookup or work activity into those entity fields, so choosing a work
 * activity fills interval, description, activity id and system area in one step. Changes are
 * announced through the MvvmLight default Messenger under string tokens. Toggling the generic risk
 * assessment flag clears the current selections and adds or removes the rule that requires a work
 * activity.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Linq.Expressions;

using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.ShipSure.DAL;

using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAssessmentViewModel : BaseEntityWrapper<VesselAssessment>
    {

        /// <summary>
        /// With no entity the getter yields null and the setter does nothing. Otherwise a changed
        /// value is stored, marked dirty and announced by message, while PropertyChanged is raised
        /// even when the value is unchanged.
        /// </summary>
        public String WorkActivityId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.WorkActivityId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WorkActivityId, value))
                    {
                        this.Entity.WorkActivityId = value; this.AddConditionalIsDirty();
                        // Runs only after the entity already holds the new id, so listeners that
                        // read the entity see the updated value.
                        this.OnWorkActivityIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public String VesselId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats null and an empty string as different, so moving from
                    // null to "" still counts as a change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public String SystemAreaId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SystemAreaId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public String Originator
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Originator;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Originator, value))
                    {
                        this.Entity.Originator = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Originator);
                }
            }
        }

        public String ActivityDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ActivityDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityDescription, value))
                    {
                        this.Entity.ActivityDescription = value; this.AddConditionalIsDirty();
                        // Fires only on a real change, so assigning the same description twice
                        // sends one message.
                        this.OnActivityDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }

        /// <summary>
        /// Reads false when no entity is wrapped, so a bound control shows unchecked rather than
        /// failing.
        /// </summary>
        public Boolean Active
        {
            get
            {
                return this.Entity == null ? false : this.Entity.Active;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Active, value))
                    {
                        this.Entity.Active = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Active);
                }
            }
        }

        public String UpdatedSite
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedSite;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedSite, value))
                    {
                        this.Entity.UpdatedSite = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        /// <summary>
        /// Like Active, this reads false when no entity exists. The boxed comparison means
        /// reassigning the same flag leaves the dirty state alone.
        /// </summary>
        public Boolean CRM
        {
            get
            {
                return this.Entity == null ? false : this.Entity.CRM;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CRM, value))
                    {
                        this.Entity.CRM = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CRM);
                }
            }
        }

        public Boolean Moc
        {
            get
            {
                return this.Entity == null ? false : this.Entity.Moc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Moc, value))
                    {
                        this.Entity.Moc = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Moc);
                }
            }
        }

        public String ReviewTeam
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ReviewTeam;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewTeam, value))
                    {
                        this.Entity.ReviewTeam = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReviewTeam);
                }
            }
        }

        public String RavId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RavId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RavId, value))
                    {
                        this.Entity.RavId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RavId);
                }
            }
        }

        /// <summary>
        /// Takes an existing entity with dirty marking on by default. It delegates to the
        /// three-argument form so validations are created once.
        /// </summary>
        public VesselAssessmentViewModel(VesselAssessment entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Starts true, so a new instance is in generic mode before any toggle.
        /// </summary>
        private Boolean _isGenericRiskAssessmentChecked = true;

        /// <summary>
        /// Passes false to the base for an entity supplied by the caller, whereas the context-only
        /// form below passes true with a freshly created entity. CreateValidations runs only after
        /// the base has received the entity.
        /// </summary>
        public VesselAssessmentViewModel(VesselAssessment entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public VesselAssessmentViewModel(INavigationContext context) : this(context, true)
        {
        }

        public VesselAssessmentViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new VesselAssessment(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Calls no OnInitialised, so CreateValidations is not run for instances built this way.
        /// </summary>
        public VesselAssessmentViewModel() : base()
        {
        }

        private void OnInitialised()
        {
            this.CreateValidations();
        }

        private void OnWorkActivityIdChanged()
        {
            // Sends the current SelectedWorkActivity, not the id, under the "WorkActivityChanged"
            // token. When the selection was cleared, the payload is null.
            Messenger.Default.Send(this.SelectedWorkActivity, "WorkActivityChanged");
        }

        private void OnActivityDescriptionChanged()
        {
            // Carries no data; the token alone tells listeners the description changed.
            Messenger.Default.Send(string.Empty, "ActivityDescription");
        }


        /// <summary>
        /// A null selection, or one with a blank Identifier, leaves SystemAreaId as it was, so
        /// clearing the picker does not clear the entity field.
        /// </summary>
        public Lookup SelectedSystemArea
        {
            get { return this._selectedSystemArea; }
            set
            {
                if (this.Set(() => SelectedSystemArea, ref this._selectedSystemArea, value))
                {
                    if (this.SelectedSystemArea != null && !string.IsNullOrWhiteSpace(this.SelectedSystemArea.Identifier))
                    {
                        this.SystemAreaId = this.SelectedSystemArea.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// Set stores the new selection before the copying below, so the WorkActivityId message
        /// triggered along the way already carries it.
        /// </summary>
        public WorkActivityDetailViewModel SelectedWorkActivity
        {
            get { return this._selectedWorkActivity; }
            set
            {
                if (this.Set(() => SelectedWorkActivity, ref this._selectedWorkActivity, value))
                {
                    if (this.SelectedWorkActivity != null)
                    {
                        // Order matters for listeners: ActivityDescription is assigned before
                        // WorkActivityId, so the "ActivityDescription" message goes out first,
                        // then "WorkActivityChanged".
                        this.Interval = this.SelectedWorkActivity.Interval;
                        this.ActivityDescription = this.SelectedWorkActivity.ActivityDescription;
                        this.WorkActivityId = this.SelectedWorkActivity.ActivityId;
                        // The system area is taken from the work activity directly, bypassing
                        // SelectedSystemArea, so that picker is not updated here.
                        if (Entity != null)
                            this.SystemAreaId = this.SelectedWorkActivity.SystemAreaId;

                        RaiseCommandChanges();
                    }
                    else
                    {
                        // Clearing writes an empty string, not null. If the id was null this still
                        // counts as a change and sends "WorkActivityChanged" with a null payload.
                        this.WorkActivityId = string.Empty;
                    }

                    // Sent on every accepted change, with or without a selection.
                    Messenger.Default.Send(string.Empty, "SelectedWorkActivity");
                }
            }
        }

        /// <summary>
        /// Example: switching from true to false sets Interval to 12, clears system area,
        /// description and work activity, sends the type-change message and drops the work-activity
        /// rule. Switching back restores the rule.
        /// </summary>
        public Boolean IsGenericRiskAssessmentChecked
        {
            get
            {
                return this._isGenericRiskAssessmentChecked;
            }
            set
            {
                if (this.Set(() => IsGenericRiskAssessmentChecked, ref this._isGenericRiskAssessmentChecked, value))
                {
                    // Interval is reset to 12 on every toggle in either direction, overwriting any
                    // value copied from a previously selected work activity.
                    this.Interval = 12;

                    this.SelectedSystemArea = null;
                    this.ActivityDescription = null;
                    // Clearing the selection here already sends "SelectedWorkActivity" when one
                    // was set, so listeners may receive the explicit message below as a second
                    // notice.
                    this.SelectedWorkActivity = null;
                    Messenger.Default.Send(string.Empty, "SelectedWorkActivity");

                    Messenger.Default.Send(string.Empty, "RiskAssessmentTyeChanged");

                    if (this.IsGenericRiskAssessmentChecked)
                    {
                        // The key checks keep the rule from being added twice or removed when
                        // absent. With no ValidationRules dictionary, neither branch acts.
                        if (this.ValidationRules != null && !this.ValidationRules.ContainsKey("SelectedWorkActivity"))
                        {
                            this.AddPropertyValidation(() => SelectedWorkActivity, () => { return this.SelectedWorkActivity == null ? "Work/Activity cannot be blank." : string.Empty; });
                        }
                    }
                    else
                    {
                        if (this.ValidationRules != null && this.ValidationRules.ContainsKey("SelectedWorkActivity"))
                        {
                            this.RemovePropertyValidation(() => SelectedWorkActivity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The message is fixed and ignores the saved entity.
        /// </summary>
        protected override string GetSuccessSaveMessage(VesselAssessment entity)
        {
            return "Risk assessment saved successfully.";
        }
    }
}
