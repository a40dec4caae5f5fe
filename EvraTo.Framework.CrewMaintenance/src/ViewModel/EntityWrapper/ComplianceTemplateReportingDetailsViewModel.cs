/*
 * Wraps a ComplianceTemplateReportingDetails entity for data binding. Each property reads from and
 * writes to the wrapped entity, calls AddConditionalIsDirty when a value actually changes, and
 * raises a property-change notification. Picking a document from a Lookup copies its Identifier
 * and Description into DocId and DocDesc. The constructors that take a navigation context register
 * validation rules for the document, the description and both date ranges, and the
 * duplicate-document check is left to subscribers of SelectedDocumentValidating. Cleanup clears
 * the document choice and detaches those subscribers before the base cleanup runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class ComplianceTemplateReportingDetailsViewModel : BaseEntityWrapper<ComplianceTemplateReportingDetails>
    {
        /// <summary>
        /// The Lookup itself is kept only in the wrapper; the entity stores just the DocId and
        /// DocDesc copied from it.
        /// </summary>
        private Lookup _selectedDocument;
        /// <summary>
        /// Handlers receive this wrapper and return false when its selected document should be
        /// rejected, which the validation rule reports as "already exists".
        /// </summary>
        public event Predicate<ComplianceTemplateReportingDetailsViewModel> SelectedDocumentValidating;

        public bool IsSelectedDocumentValid
        {
            get
            {
                // With no subscriber the document counts as valid. With several subscribers,
                // invoking a multicast Predicate returns only the last handler's result, so the
                // answers of the earlier handlers are dropped.
                if (SelectedDocumentValidating != null)
                    return SelectedDocumentValidating(this);
                return true;
            }
        }

        public Lookup SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                // The copy runs only when Set reports a change. Assigning null clears both DocId
                // and DocDesc because of the null-conditional reads.
                if (Set(() => SelectedDocument, ref _selectedDocument, value))
                {
                    DocId = SelectedDocument?.Identifier;
                    DocDesc = SelectedDocument?.Description; 
                }                
            }
        }

        /// <summary>
        /// Each rule returns the message to show, or an empty string or null when the value passes.
        /// OnInitialised calls this method, so only the constructors that take a context install
        /// these rules.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => SelectedDocument, delegate
            {
                // The blank check comes first, so a null selection never invokes the
                // SelectedDocumentValidating handlers.
                if (SelectedDocument == null)
                    return "Document cannot be blank.";
                else if (SelectedDocument != null && !IsSelectedDocumentValid)
                    return string.Format("Selected Document already exists.");
                else return string.Empty;
            });

            AddPropertyValidation(() => TdiDesc, delegate
            {
                if (string.IsNullOrWhiteSpace(TdiDesc))
                    return "Description cannot be blank.";
                else return string.Empty;
            });

            AddPropertyValidation(() => EffectiveStartDate, delegate
            {
                // A missing start date is reported as blank before any range check is made.
                if (EffectiveStartDate == null)
                    return "Effective Start Date cannot be blank.";

                // Equal start and end dates pass, but a start one day after the end fails. If
                // either date is null the comparison is skipped.
                if (EffectiveStartDate.HasValue && EffectiveEndDate.HasValue && EffectiveStartDate.Value > EffectiveEndDate.Value)             
                    return "Effective Start Date cannot be greater than End date.";               
                else return string.Empty;
            });

            AddPropertyValidation(() => EffectiveEndDate, () => 
            {
                // This repeats the start rule's comparison from the end side so that each field
                // carries its own message. If the start is null, the lifted < comparison is false
                // and no message is produced. On success this rule returns null rather than
                // string.Empty.
                if (this.EffectiveEndDate != null && this.EffectiveEndDate < this.EffectiveStartDate)
                    return "Effective End Date cannot be less than Start date."; return null;
            });

            AddPropertyValidation(() => ReportingStartDate, delegate
            {
                if (ReportingStartDate == null)
                    return "Reporting Start Date cannot be blank.";

                // Same range rule as for the effective dates: equal dates pass and a missing end
                // date skips the comparison.
                if (ReportingStartDate.HasValue && ReportingEndDate.HasValue && ReportingStartDate.Value > ReportingEndDate.Value)
                    return "Reporting Start Date cannot be greater than End date.";
                else return string.Empty;
            });

            AddPropertyValidation(() => ReportingEndDate, () =>
            {
                // The mirror of the reporting start rule. A null start gives no message, and
                // success returns null.
                if (this.ReportingEndDate != null && this.ReportingEndDate < this.ReportingStartDate)
                    return "Reporting End Date cannot be less than Start date."; return null;
            });
        }

        public override void Cleanup()
        {
            // Going through the setter rather than the field also clears DocId and DocDesc on the
            // entity when a document was selected.
            SelectedDocument = null;

            if (SelectedDocumentValidating != null)
            {
                // Removing each handler and then nulling the event means this wrapper no longer
                // holds references to the subscribing objects.
                foreach (var d in SelectedDocumentValidating.GetInvocationList())
                {
                    SelectedDocumentValidating -= (Predicate<ComplianceTemplateReportingDetailsViewModel>)d;
                }
                SelectedDocumentValidating = null;
            }

            // The base cleanup runs only after the document and the handlers have been cleared.
            base.Cleanup();
        }

        public string TdiId
        {
            get { return Entity?.TdiId; }
            // With no wrapped entity the setter does nothing and raises no notification. Otherwise
            // the entity is written and AddConditionalIsDirty is called only when the value
            // differs, but PropertyChanged is raised every time, even for an unchanged value. The
            // setters below follow the same pattern.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TdiId, value))
                    {
                        Entity.TdiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TdiId);

                }
            }
        }


        public string TdiDesc
        {
            get { return Entity?.TdiDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TdiDesc, value))
                    {
                        // The description rule rejects an empty or whitespace-only value, so a
                        // value of three spaces is stored here but then fails validation.
                        Entity.TdiDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TdiDesc);

                }
            }
        }


        public DateTime? EffectiveStartDate
        {
            get { return Entity?.EffectiveStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EffectiveStartDate, value))
                    {
                        Entity.EffectiveStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EffectiveStartDate);

                }
            }
        }


        public DateTime? EffectiveEndDate
        {
            get { return Entity?.EffectiveEndDate; }
            set
            {

                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EffectiveEndDate, value))
                    {
                        Entity.EffectiveEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EffectiveEndDate);

                }
            }
        }


        public DateTime? ReportingStartDate
        {
            get { return Entity?.ReportingStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportingStartDate, value))
                    {
                        Entity.ReportingStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportingStartDate);

                }
            }
        }


        public DateTime? ReportingEndDate
        {
            get { return Entity?.ReportingEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportingEndDate, value))
                    {
                        Entity.ReportingEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportingEndDate);

                }
            }
        }


        public bool IsAllRanks
        {
            // Returns false when no entity is wrapped; IsActive below behaves the same way.
            get { return Entity == null ? false : Entity.IsAllRanks; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAllRanks, value))
                    {
                        Entity.IsAllRanks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAllRanks);

                }
            }
        }


        public bool IsActive
        {
            get { return Entity == null ? false : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);

                }
            }
        }


        public string UpdatedBy
        {
            get { return Entity?.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);

                }
            }
        }


        public DateTime? UpdatedOn
        {
            get { return Entity?.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);

                }
            }
        }


        /// <summary>
        /// SelectedDocument normally fills this value. Setting it directly does not update
        /// SelectedDocument.
        /// </summary>
        public string DocId
        {
            get { return Entity?.DocId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocId);

                }
            }
        }


        public string DocDesc
        {
            get { return Entity?.DocDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocDesc, value))
                    {
                        Entity.DocDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocDesc);

                }
            }
        }

        #region constructor

        /// <summary>
        /// The overloads without the flag pass true for isStartMarkingDirty.
        /// </summary>
        public ComplianceTemplateReportingDetailsViewModel(ComplianceTemplateReportingDetails entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// The third base argument is false here, where the caller supplies the entity, and true in
        /// the overload that creates a new ComplianceTemplateReportingDetails.
        /// </summary>
        public ComplianceTemplateReportingDetailsViewModel(ComplianceTemplateReportingDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public ComplianceTemplateReportingDetailsViewModel(INavigationContext context) : this(context, true)
        {

        }

        public ComplianceTemplateReportingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ComplianceTemplateReportingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// This constructor passes no entity to the base and skips OnInitialised, so no validation
        /// rules are registered.
        /// </summary>
        public ComplianceTemplateReportingDetailsViewModel()
        {
        }
        #endregion
        private void OnInitialised()
        {
            CreateValidationRules();
        }
    }
}
