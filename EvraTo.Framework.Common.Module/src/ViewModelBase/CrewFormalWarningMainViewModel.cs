/*
 * Wraps a CrewFormalWarningMain record so a screen can bind to it: each property reads from and
 * writes to the wrapped entity, marks it dirty on a real change and raises a change notification.
 * The constructor starts from a new empty entity. Saving hands the entity to the crewing data
 * service, which only reports success or failure. On success, the navigation context's dirty state
 * is cleared and the same entity is returned inside a response. A set of rules registered through
 * AddPropertyValidation requires rank, witness, witness rank, report text, master and issue date.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    #region Using Directives

    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion


    public partial class CrewFormalWarningMainViewModel : BaseEntityWrapper<CrewFormalWarningMain>
    {

        #region Property Declaration

        /// <summary>
        /// Like the foreign details screen, each setter marks dirty only on a real change and
        /// always raises the change notification.
        /// </summary>
        public string CrewId
        {
            get
            {
                // With no entity wrapped, the getter returns null rather than throwing, so a
                // binding evaluated before a record is set reads an empty field.
                return Entity != null ? Entity.CrewId : null;
            }

            set
            {
                // Without an entity the value is dropped and no notification is raised, so a write
                // at that point leaves no trace.
                if (Entity != null)
                {
                    // The two-argument call resolves to the static object.Equals, which compares
                    // strings by value and treats null and null as equal. For example, writing
                    // "R1" over "R1" leaves the dirty state alone.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        // The dirty mark is requested before the notification below, so listeners
                        // hear about the change only after the mark.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised for equal values too, so a rebinding view
                    // re-reads the property even when nothing changed.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string FormalWarningId
        {
            get
            {
                return Entity != null ? Entity.FormalWarningId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FormalWarningId, value))
                    {
                        Entity.FormalWarningId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FormalWarningId);
                }
            }
        }

        public bool IsAdmittedToMisconduct
        {
            get
            {
                // A missing entity and a stored false read the same, so the view cannot tell them
                // apart.
                return Entity != null ? Entity.IsAdmittedToMisconduct : false;
            }

            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so toggling true to true does
                    // not mark the record dirty.
                    if (!Equals(Entity.IsAdmittedToMisconduct, value))
                    {
                        Entity.IsAdmittedToMisconduct = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAdmittedToMisconduct);
                }
            }
        }

        public string MasterCrwId
        {
            get
            {
                return Entity != null ? Entity.MasterCrwId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterCrwId, value))
                    {
                        Entity.MasterCrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MasterCrwId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string SeafarerComment
        {
            get
            {
                return Entity != null ? Entity.SeafarerComment : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeafarerComment, value))
                    {
                        Entity.SeafarerComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeafarerComment);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            // The cast to DateTime? lets both branches of the conditional share one nullable type.
            get { return Entity == null ? null : Entity.ServiceEndDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string ServiceId
        {
            get
            {
                return Entity != null ? Entity.ServiceId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public DateTime? ServiceStartDate
        {
            // Null comes back both when no entity is wrapped and when the entity holds no start
            // date.
            get { return Entity == null ? null : Entity.ServiceStartDate; }

            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime equality compares ticks and ignores the Kind, so the same
                    // instant with a different Kind does not mark dirty. A different time of day
                    // on the same date does.
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public string SubstanceOfReport
        {
            get
            {
                return Entity != null ? Entity.SubstanceOfReport : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubstanceOfReport, value))
                    {
                        Entity.SubstanceOfReport = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubstanceOfReport);
                }
            }
        }

        public DateTime? WarningIssueDate
        {
            // This value is also read by the issue date validation rule, so clearing it here makes
            // that rule fail.
            get { return Entity == null ? null : Entity.WarningIssueDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarningIssueDate, value))
                    {
                        Entity.WarningIssueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarningIssueDate);
                }
            }
        }

        public string WitnessCrewId
        {
            get
            {
                return Entity != null ? Entity.WitnessCrewId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WitnessCrewId, value))
                    {
                        Entity.WitnessCrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WitnessCrewId);
                }
            }
        }

        public string WitnessName
        {
            get
            {
                return Entity != null ? Entity.WitnessName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WitnessName, value))
                    {
                        Entity.WitnessName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WitnessName);
                }
            }
        }

        public string WitnessRankDescription
        {
            get
            {
                return Entity != null ? Entity.WitnessRankDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WitnessRankDescription, value))
                    {
                        Entity.WitnessRankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WitnessRankDescription);
                }
            }
        }

        public string WitnessRankId
        {
            get
            {
                return Entity != null ? Entity.WitnessRankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WitnessRankId, value))
                    {
                        Entity.WitnessRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WitnessRankId);
                }
            }
        }



        #endregion

        /// <summary>
        /// The base receives a fresh entity flagged as new, so Entity is non-null from construction
        /// on. Rules are re-checked whenever a property changes.
        /// </summary>
        public CrewFormalWarningMainViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) :
            base(new CrewFormalWarningMain(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

            // The hook runs only after the base has wrapped the new entity, so it can rely on
            // Entity being set.
            OnInitialised();
        }
        /// <summary>
        /// Two view models match when their warning identifiers match; two unsaved ones with null
        /// identifiers compare equal, and a null argument throws.
        /// </summary>
        public bool Equals(CrewFormalWarningMainViewModel vm)
        {
            // This is the static two-argument object.Equals, not a recursive call to this method.
            // Identifiers are compared with case-sensitive string equality: "FW1" and "fw1" do not
            // match.
            return Equals(vm.FormalWarningId, FormalWarningId);
        }

        /// <summary>
        /// The service returns only success or failure, so the response is built here around the
        /// entity that was sent.
        /// </summary>
        protected override async Task<UpdateResponse<CrewFormalWarningMain>> ExecuteSave(CrewFormalWarningMain entity, CancellationToken token)
        {
            // The cancellation token is passed straight to the service. The call yields only a
            // bool, so no server-side copy of the entity comes back.
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewFormalWarning(entity, token);

            // On success the navigation context is cleared of pending changes before the response
            // is returned.
            if (result)
            {
                // This runs only on success; after a failure the navigation context keeps its
                // dirty state.
                this.NavigationContext.ClearIsDirty();
                // Result holds the very instance that was passed in, with any edits the service
                // may have made to it. The response's other members keep their defaults.
                return new UpdateResponse<CrewFormalWarningMain>() { Result = entity };
            }
            else
            {
                // A failed save returns null rather than a response carrying errors, so callers
                // must check for null.
                return null;
            }
        }

        #region Perform Validation

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise; whitespace-only
        /// text counts as blank.
        /// </summary>
        private void AddValidations()
        {
            // A rank of null, "" or "   " all fail this rule; any non-blank text passes with an
            // empty message.
            AddPropertyValidation(() => RankId, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(RankId))
                {
                    // The message text starts with a space, as it stands.
                    result = " rank cannot be blank.";
                }

                return result;
            });
            // Only the witness identifier is checked; WitnessName can stay blank while this rule
            // passes.
            AddPropertyValidation(() => WitnessCrewId, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(WitnessCrewId))
                {
                    result = "Witness cannot be blank.";
                }

                return result;
            });
            // This rule is separate from the witness rule, so a chosen witness with no rank still
            // fails here.
            AddPropertyValidation(() => WitnessRankId, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(WitnessRankId))
                {
                    result = "Witness rank cannot be blank.";
                }

                return result;
            });
            // The report text is checked only for non-blank content; no length limit is applied.
            AddPropertyValidation(() => SubstanceOfReport, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(SubstanceOfReport))
                {
                    result = "Substance of report cannot be blank.";
                }

                return result;
            });
            // MasterCrwId is checked like the other identifiers: any non-whitespace string passes.
            AddPropertyValidation(() => MasterCrwId, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(MasterCrwId))
                {
                    result = "Master cannot be blank.";
                }

                return result;
            });
            // The issue date is checked only for presence; any date value passes.
            AddPropertyValidation(() => WarningIssueDate, () =>
            {
                var result = string.Empty;
                // HasValue is the only test, so a stored DateTime.MinValue counts as filled in.
                if (!WarningIssueDate.HasValue)
                {
                    result = "Formal warning date cannot be blank.";
                }

                return result;
            });
        }
        #endregion
    }
}
