/*
 * Exposes the fields of a wrapped PMSRequest as bindable properties. Each entity getter reads
 * through Entity and falls back to its type's default while none is attached. Each setter writes
 * only when an entity exists, calls AddConditionalIsDirty only when the value really differs, then
 * raises PropertyChanged. The constructors wrap either a given entity or a fresh one flagged as
 * new, and then run OnInitialised from the other part of the class. Edits to NewJobDescription and
 * Comments also invoke the public NewJobDescriptionChanged and ExternalChanges delegates, which
 * Cleanup clears. HasSameJobDescription is the one property kept in the view model rather than on
 * the entity.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.FormatProviders.Html;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PMSRequest that changes a job description. Both descriptions are kept as HTML, and
    /// owners are notified of comment and new-description edits.
    /// </summary>
    public partial class PMSRequestViewModel : BaseEntityWrapper<PMSRequest>
    {

        #region Event

        #endregion

        #region Constructors

        public PMSRequestViewModel(PMSRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public PMSRequestViewModel(PMSRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context: context, isStartMarkingDirty: isStartMarkingDirty)
        {
            // OnInitialised writes the converted HTML straight to Entity rather than through these
            // setters, so the conversion calls no AddConditionalIsDirty and raises neither
            // PropertyChanged nor the description delegate.
            OnInitialised();
        }

        public PMSRequestViewModel(INavigationContext context) 
            : this(context,true) 
        { }

        /// <summary>
        /// Builds a fresh PMSRequest and passes isNew: true, unlike the entity constructors, which
        /// do not pass isNew at all.
        /// </summary>
        public PMSRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSRequest(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Leaves Entity unset and skips OnInitialised, so no HTML conversion or same-description
        /// check runs.
        /// </summary>
        public PMSRequestViewModel() { }

        #endregion
        #region Events

        /// <summary>
        /// Reached only from the NewJobDescription setter after a real change. It does not
        /// recompute HasSameJobDescription, which this class computes only during initialisation.
        /// </summary>
        private void OnNewJobDescriptionChanged()
        {
            RaiseNewJobDescriptionChanged();
            
        }

        /// <summary>
        /// Only Comments triggers this hook; RequestorComments and the other fields change without
        /// invoking ExternalChanges.
        /// </summary>
        private void OnCommentsChanged()
        {
            RaiseExternalChanges();
        }

        #endregion

        #region Properties

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two strings by value, so assigning "A" over "A"
                    // skips the dirty mark, and null over null also counts as equal.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every write while an entity exists, even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RequestId
        {
            get { return Entity != null ? Entity.RequestId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestId);
                }
            }
        }

        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string Source
        {
            get { return Entity != null ? Entity.Source : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }

        public string Status
        {
            get { return Entity != null ? Entity.Status : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// The change check goes through object.Equals, which calls EditWorkOrderRequest's own
        /// Equals when both sides are non-null, so what counts as a change depends on that type.
        /// </summary>
        public EditWorkOrderRequest EditRequest
        {
            get { return Entity != null ? Entity.EditRequest : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EditRequest, value))
                    {
                        Entity.EditRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EditRequest);
                }
            }
        }

        public string NewJobDescription
        {
            // After construction this holds HTML when the loaded text was non-blank and did not
            // already start with an HTML doctype.
            get { return Entity != null ? Entity.NewJobDescription : default; }
            set
            {
                if (Entity != null)
                {
                    // Values assigned here are stored as given; only OnInitialised converts plain
                    // text to HTML.
                    if (!Equals(Entity.NewJobDescription, value))
                    {
                        Entity.NewJobDescription = value;
                        AddConditionalIsDirty();
                        // Raised before the PropertyChanged below, so handlers see the new value
                        // on the entity before bindings are told of it.
                        OnNewJobDescriptionChanged();
                    }
                    RaisePropertyChanged(() => NewJobDescription);
                }
            }
        }

        /// <summary>
        /// Unlike NewJobDescription, changing this invokes no delegate, so owners learn of it only
        /// through PropertyChanged.
        /// </summary>
        public string OldJobDescription
        {
            get { return Entity != null ? Entity.OldJobDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldJobDescription, value))
                    {
                        Entity.OldJobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldJobDescription);
                }
            }
        }

        public string RequestXml
        {
            get { return Entity != null ? Entity.RequestXml : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestXml, value))
                    {
                        Entity.RequestXml = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestXml);
                }
            }
        }

        public string Comments
        {
            get { return Entity != null ? Entity.Comments : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        // Invokes ExternalChanges before PropertyChanged for Comments is raised.
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string RequestorComments
        {
            get { return Entity != null ? Entity.RequestorComments : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestorComments, value))
                    {
                        Entity.RequestorComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestorComments);
                }
            }
        }
        /// <summary>
        /// Not backed by the entity and not dirty-tracked; Set stores the value and raises a change
        /// only when it differs.
        /// </summary>
        public bool HasSameJobDescription
        {
            get { return _hasSameJobDescription; }
            set { Set(() => HasSameJobDescription, ref _hasSameJobDescription, value); }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Drops the owners' delegates before the base cleanup, so this view model stops keeping
        /// their targets reachable.
        /// </summary>
        public override void Cleanup()
        {
            // Once these are cleared, later edits to NewJobDescription or Comments still update
            // the entity but notify no one, since both raise helpers check for null first.
            ExternalChanges = null;
            NewJobDescriptionChanged = null;
            base.Cleanup();
        }

        #endregion
    }
}
