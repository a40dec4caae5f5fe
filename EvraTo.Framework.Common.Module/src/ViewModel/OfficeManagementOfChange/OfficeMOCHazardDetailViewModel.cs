/*
 * Wraps one OfficeMOCHazardDetail entity for a bound view and exposes each of its fields as a
 * property that reads straight from the entity and writes back through the same setter pattern. A
 * set hands the value to a Changing hook by reference, compares the possibly adjusted value with
 * what the entity holds, and only on a real difference writes the entity, calls
 * AddConditionalIsDirty and then the Changed hook; the property-changed notification is raised in
 * both cases. Every property value lives in the wrapped entity, and the wrapper keeps no copy of
 * its own. The constructor hands a fresh empty entity to the base and then runs OnCreated before
 * OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using System;
    using EvraTo.Contracts.Custom.OfficeManagementOfChange;
    using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Marine.OfficeManagementOfChange;

    /* Wrapper for the Model, entity : OfficeMOCHazardDetail */

        /// <summary>
        /// OfficeMOCHazardDetailViewModel is a wrapper for the Model, entity : OfficeMOCHazardDetail

        /// </summary>
        public partial class OfficeMOCHazardDetailViewModel : BaseEntityWrapper<OfficeMOCHazardDetail>
        {
            #region Entity Properties

            /// <summary>
            /// 
            /// </summary>
            public string MohId
            {
                // With no wrapped entity the getter yields null rather than throwing, so bindings
                // stay quiet before an entity is attached.
                get { return Entity != null ? Entity.MohId : default(string); }
                // Every entity setter here follows the same order: the changing hook may rewrite
                // the value, the equality check stops a same-value write from marking the record
                // dirty, and the notification is raised either way.
                set
                {
                    // With no wrapped entity the assignment is dropped silently and no property
                    // change is raised.
                    if (Entity != null)
                    {
                        // The hook takes the value by reference, so the comparison and the stored
                        // value both use whatever the hook leaves in it.
                        OnMohIdChanging(ref value);
                        // Equals on strings compares content, so assigning an equal string leaves
                        // the dirty state and the changed hook untouched.
                        if (!Equals(Entity.MohId, value))
                        {
                            // The entity is written only after the compare, so it ends up holding
                            // the value the Changing hook left, and the next read of MohId returns
                            // that adjusted value rather than the one the caller passed in.
                            Entity.MohId = value;
                            // Dirty marking happens before the changed hook, so the hook already
                            // sees the record marked as edited.
                            AddConditionalIsDirty();
                            // The Changed hook runs after the write and the dirty marking but
                            // before this property's own notification; if the hook sets another
                            // property through its setter, that other property's notification is
                            // raised first.
                            OnMohIdChanged();
                        }
                        // The notification fires even when nothing changed, so a view can pick up
                        // a value that the changing hook rewrote.
                        RaisePropertyChanged(() => MohId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string ModId
            {
                // Every read goes to the entity's current ModId, so a change made on the entity
                // directly shows up on the next read but raises no notification from this class.
                get { return Entity != null ? Entity.ModId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        // The Changing hook is called on every set while an entity is present,
                        // including sets that turn out to change nothing, so a hook must not
                        // assume a change is under way.
                        OnModIdChanging(ref value);
                        // The string compare is ordinal and case-sensitive: "A-1" against "a-1",
                        // or "A-1" against "A-1 " with a trailing space, counts as different, so
                        // such an edit writes the entity and marks it dirty.
                        if (!Equals(Entity.ModId, value))
                        {
                            Entity.ModId = value;
                            // Nothing in this setter undoes a dirty mark, so setting "X" to "Y"
                            // and then back to "X" calls AddConditionalIsDirty twice and never
                            // clears anything here.
                            AddConditionalIsDirty();
                            OnModIdChanged();
                        }
                        // Passing a lambda rather than a string ties the notification to the
                        // property symbol, so a rename that misses this line fails to compile
                        // instead of notifying under a stale name.
                        RaisePropertyChanged(() => ModId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string MrkId
            {
                get { return Entity != null ? Entity.MrkId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnMrkIdChanging(ref value);
                        // Null and the empty string are not equal here, so assigning "" to a field
                        // that held null writes the entity and marks it dirty, while assigning
                        // null over null does not.
                        if (!Equals(Entity.MrkId, value))
                        {
                            Entity.MrkId = value;
                            AddConditionalIsDirty();
                            // The Changed hook takes no arguments and the entity already holds the
                            // new value, so a hook that needs the previous MrkId must capture it
                            // in OnMrkIdChanging, the last point where the old value is still on
                            // the entity.
                            OnMrkIdChanged();
                        }
                        RaisePropertyChanged(() => MrkId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string RahId
            {
                get { return Entity != null ? Entity.RahId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        // Because the hook can replace the value, it can also turn a non-null
                        // input into null; the compare and the write then act on null, which
                        // clears RahId on the entity.
                        OnRahIdChanging(ref value);
                        if (!Equals(Entity.RahId, value))
                        {
                            Entity.RahId = value;
                            AddConditionalIsDirty();
                            OnRahIdChanged();
                        }
                        RaisePropertyChanged(() => RahId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string RavId
            {
                // With no entity the conditional yields default(string), which is null, so a bound
                // text box shows empty both for a missing entity and for an unset RavId.
                get { return Entity != null ? Entity.RavId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnRavIdChanging(ref value);
                        if (!Equals(Entity.RavId, value))
                        {
                            Entity.RavId = value;
                            AddConditionalIsDirty();
                            OnRavIdChanged();
                        }
                        RaisePropertyChanged(() => RavId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string RghId
            {
                get { return Entity != null ? Entity.RghId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnRghIdChanging(ref value);
                        if (!Equals(Entity.RghId, value))
                        {
                            Entity.RghId = value;
                            AddConditionalIsDirty();
                            OnRghIdChanged();
                        }
                        RaisePropertyChanged(() => RghId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string RagId
            {
                get { return Entity != null ? Entity.RagId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnRagIdChanging(ref value);
                        if (!Equals(Entity.RagId, value))
                        {
                            Entity.RagId = value;
                            AddConditionalIsDirty();
                            OnRagIdChanged();
                        }
                        RaisePropertyChanged(() => RagId);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public Int32 HazardNumber
            {
                // Returns 0 when no entity is wrapped, which a view cannot tell apart from a real
                // hazard number of 0.
                get { return Entity != null ? Entity.HazardNumber : default(Int32); }
                set
                {
                    if (Entity != null)
                    {
                        // The Int32 is passed by reference, so the hook can replace the number
                        // before the compare; if it turned an input of 0 into 1 while the entity
                        // already held 1, the set would write nothing and only notify.
                        OnHazardNumberChanging(ref value);
                        // The Int32 values are boxed for Equals, and equal numbers compare as
                        // equal, so re-entering the same number marks nothing dirty.
                        if (!Equals(Entity.HazardNumber, value))
                        {
                            // The number is written as given once it differs; this setter applies
                            // no range limit, so zero and negative values are stored like any
                            // other.
                            Entity.HazardNumber = value;
                            AddConditionalIsDirty();
                            OnHazardNumberChanged();
                        }
                        RaisePropertyChanged(() => HazardNumber);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string Description
            {
                get { return Entity != null ? Entity.Description : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnDescriptionChanging(ref value);
                        if (!Equals(Entity.Description, value))
                        {
                            // The text is stored with no trimming, so leading or trailing spaces
                            // in the input stay in the entity and count toward the next compare.
                            Entity.Description = value;
                            AddConditionalIsDirty();
                            OnDescriptionChanged();
                        }
                        RaisePropertyChanged(() => Description);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string ControlMeasures
            {
                get { return Entity != null ? Entity.ControlMeasures : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnControlMeasuresChanging(ref value);
                        if (!Equals(Entity.ControlMeasures, value))
                        {
                            Entity.ControlMeasures = value;
                            AddConditionalIsDirty();
                            OnControlMeasuresChanged();
                        }
                        RaisePropertyChanged(() => ControlMeasures);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string Consequences
            {
                get { return Entity != null ? Entity.Consequences : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnConsequencesChanging(ref value);
                        if (!Equals(Entity.Consequences, value))
                        {
                            // Reached only for a real change, so OnConsequencesChanged sees each
                            // distinct Consequences value once, however many repeated sets of the
                            // same text arrive.
                            Entity.Consequences = value;
                            AddConditionalIsDirty();
                            OnConsequencesChanged();
                        }
                        RaisePropertyChanged(() => Consequences);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public Boolean HazardActive
            {
                // Returns false when no entity is wrapped, the same as a hazard that is really
                // inactive.
                get { return Entity != null ? Entity.HazardActive : default(Boolean); }
                set
                {
                    if (Entity != null)
                    {
                        OnHazardActiveChanging(ref value);
                        // Equals boxes both Boolean values and compares them by value, so setting
                        // true over true writes nothing and leaves the dirty state alone, while a
                        // switch from true to false does both.
                        if (!Equals(Entity.HazardActive, value))
                        {
                            Entity.HazardActive = value;
                            AddConditionalIsDirty();
                            OnHazardActiveChanged();
                        }
                        RaisePropertyChanged(() => HazardActive);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string LikelihoodId
            {
                get { return Entity != null ? Entity.LikelihoodId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnLikelihoodIdChanging(ref value);
                        if (!Equals(Entity.LikelihoodId, value))
                        {
                            // Only the id is written; LikelihoodDescription and
                            // LikelihoodDefinition are separate properties with their own setters,
                            // so changing the id leaves them as they were unless a Changed hook
                            // updates them.
                            Entity.LikelihoodId = value;
                            AddConditionalIsDirty();
                            OnLikelihoodIdChanged();
                        }
                        RaisePropertyChanged(() => LikelihoodId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string SeverityId
            {
                get { return Entity != null ? Entity.SeverityId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnSeverityIdChanging(ref value);
                        if (!Equals(Entity.SeverityId, value))
                        {
                            Entity.SeverityId = value;
                            AddConditionalIsDirty();
                            // This hook runs only after the new SeverityId is already on the
                            // entity, so code in it that reads SeverityId through the getter sees
                            // the new value, not the old one.
                            OnSeverityIdChanged();
                        }
                        RaisePropertyChanged(() => SeverityId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string LikelihoodDescription
            {
                get { return Entity != null ? Entity.LikelihoodDescription : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnLikelihoodDescriptionChanging(ref value);
                        if (!Equals(Entity.LikelihoodDescription, value))
                        {
                            Entity.LikelihoodDescription = value;
                            AddConditionalIsDirty();
                            OnLikelihoodDescriptionChanged();
                        }
                        RaisePropertyChanged(() => LikelihoodDescription);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string SeverityDescription
            {
                get { return Entity != null ? Entity.SeverityDescription : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnSeverityDescriptionChanging(ref value);
                        if (!Equals(Entity.SeverityDescription, value))
                        {
                            Entity.SeverityDescription = value;
                            AddConditionalIsDirty();
                            OnSeverityDescriptionChanged();
                        }
                        RaisePropertyChanged(() => SeverityDescription);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string RiskFactorDescription
            {
                get { return Entity != null ? Entity.RiskFactorDescription : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnRiskFactorDescriptionChanging(ref value);
                        if (!Equals(Entity.RiskFactorDescription, value))
                        {
                            Entity.RiskFactorDescription = value;
                            AddConditionalIsDirty();
                            OnRiskFactorDescriptionChanged();
                        }
                        RaisePropertyChanged(() => RiskFactorDescription);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public Int32 RiskCount
            {
                // Returns 0 when no entity is wrapped, which a view cannot tell apart from a
                // computed count of 0.
                get { return Entity != null ? Entity.RiskCount : default(Int32); }
                set
                {
                    if (Entity != null)
                    {
                        OnRiskCountChanging(ref value);
                        if (!Equals(Entity.RiskCount, value))
                        {
                            // RiskCount is written only through this setter within this class;
                            // setting LikelihoodId or SeverityId does not alter it here, so it
                            // keeps its old value until something assigns it.
                            Entity.RiskCount = value;
                            AddConditionalIsDirty();
                            OnRiskCountChanged();
                        }
                        RaisePropertyChanged(() => RiskCount);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public Boolean IsAdditionalHazard
            {
                // Returns false with no entity, which reads the same as a hazard whose
                // IsAdditionalHazard flag is cleared.
                get { return Entity != null ? Entity.IsAdditionalHazard : default(Boolean); }
                set
                {
                    if (Entity != null)
                    {
                        OnIsAdditionalHazardChanging(ref value);
                        if (!Equals(Entity.IsAdditionalHazard, value))
                        {
                            Entity.IsAdditionalHazard = value;
                            AddConditionalIsDirty();
                            OnIsAdditionalHazardChanged();
                        }
                        RaisePropertyChanged(() => IsAdditionalHazard);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public DateTime? ReportedDate
            {
                // Null means either no wrapped entity or no reported date; the getter does not
                // tell the two apart.
                get { return Entity != null ? Entity.ReportedDate : default(DateTime?); }
                set
                {
                    if (Entity != null)
                    {
                        // The hook gets a nullable date by reference, so it may clear the date by
                        // setting null or fill one in where the caller passed null, and the
                        // compare then uses that result.
                        OnReportedDateChanging(ref value);
                        // Equals on two nullable dates treats two nulls as equal, so clearing an
                        // already empty date marks nothing dirty.
                        if (!Equals(Entity.ReportedDate, value))
                        {
                            // DateTime equality compares ticks and ignores Kind, so a local and a
                            // UTC value with the same ticks count as equal here and a set that
                            // differs only in Kind leaves the stored date and its Kind unchanged.
                            Entity.ReportedDate = value;
                            AddConditionalIsDirty();
                            OnReportedDateChanged();
                        }
                        RaisePropertyChanged(() => ReportedDate);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string InitialLikelihoodId
            {
                get { return Entity != null ? Entity.InitialLikelihoodId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnInitialLikelihoodIdChanging(ref value);
                        if (!Equals(Entity.InitialLikelihoodId, value))
                        {
                            // The initial and current likelihood ids sit in separate entity
                            // fields; assigning this one leaves LikelihoodId untouched, and
                            // setting LikelihoodId leaves this one untouched too.
                            Entity.InitialLikelihoodId = value;
                            AddConditionalIsDirty();
                            OnInitialLikelihoodIdChanged();
                        }
                        RaisePropertyChanged(() => InitialLikelihoodId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string InitialSeverityId
            {
                get { return Entity != null ? Entity.InitialSeverityId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnInitialSeverityIdChanging(ref value);
                        if (!Equals(Entity.InitialSeverityId, value))
                        {
                            Entity.InitialSeverityId = value;
                            AddConditionalIsDirty();
                            OnInitialSeverityIdChanged();
                        }
                        RaisePropertyChanged(() => InitialSeverityId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string InitialLikelihoodDescription
            {
                get { return Entity != null ? Entity.InitialLikelihoodDescription : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnInitialLikelihoodDescriptionChanging(ref value);
                        if (!Equals(Entity.InitialLikelihoodDescription, value))
                        {
                            Entity.InitialLikelihoodDescription = value;
                            AddConditionalIsDirty();
                            OnInitialLikelihoodDescriptionChanged();
                        }
                        RaisePropertyChanged(() => InitialLikelihoodDescription);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string InitialSeverityDescription
            {
                get { return Entity != null ? Entity.InitialSeverityDescription : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnInitialSeverityDescriptionChanging(ref value);
                        if (!Equals(Entity.InitialSeverityDescription, value))
                        {
                            Entity.InitialSeverityDescription = value;
                            AddConditionalIsDirty();
                            OnInitialSeverityDescriptionChanged();
                        }
                        RaisePropertyChanged(() => InitialSeverityDescription);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public Boolean IsDeleted
            {
                // Returns false when no entity is wrapped, so a missing entity reads as not
                // deleted.
                get { return Entity != null ? Entity.IsDeleted : default(Boolean); }
                set
                {
                    if (Entity != null)
                    {
                        // A Changing hook that sets value back to the current flag makes the
                        // compare see no difference, so the delete flag stays as it was and only
                        // the notification is raised.
                        OnIsDeletedChanging(ref value);
                        // Setting the flag only changes the wrapped entity and the dirty state;
                        // this wrapper removes nothing by itself.
                        if (!Equals(Entity.IsDeleted, value))
                        {
                            Entity.IsDeleted = value;
                            AddConditionalIsDirty();
                            OnIsDeletedChanged();
                        }
                        RaisePropertyChanged(() => IsDeleted);
                    }
                }
            }

              /// <summary>
             /// 
             /// </summary>
            public Int32 InitialRiskCount
            {
                // Returns 0 when no entity is wrapped, the same as a real initial count of 0.
                get { return Entity != null ? Entity.InitialRiskCount : default(Int32); }
                set
                {
                    if (Entity != null)
                    {
                        OnInitialRiskCountChanging(ref value);
                        if (!Equals(Entity.InitialRiskCount, value))
                        {
                            // Like RiskCount this is a plain stored number; setting the same value
                            // again, for example 12 over 12, writes nothing, marks nothing and
                            // calls no Changed hook.
                            Entity.InitialRiskCount = value;
                            AddConditionalIsDirty();
                            OnInitialRiskCountChanged();
                        }
                        RaisePropertyChanged(() => InitialRiskCount);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string InitialRiskFactorDescription
            {
                get { return Entity != null ? Entity.InitialRiskFactorDescription : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnInitialRiskFactorDescriptionChanging(ref value);
                        if (!Equals(Entity.InitialRiskFactorDescription, value))
                        {
                            Entity.InitialRiskFactorDescription = value;
                            AddConditionalIsDirty();
                            OnInitialRiskFactorDescriptionChanged();
                        }
                        RaisePropertyChanged(() => InitialRiskFactorDescription);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string SeverityDefinition
            {
                get { return Entity != null ? Entity.SeverityDefinition : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnSeverityDefinitionChanging(ref value);
                        if (!Equals(Entity.SeverityDefinition, value))
                        {
                            Entity.SeverityDefinition = value;
                            AddConditionalIsDirty();
                            OnSeverityDefinitionChanged();
                        }
                        RaisePropertyChanged(() => SeverityDefinition);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string LikelihoodDefinition
            {
                get { return Entity != null ? Entity.LikelihoodDefinition : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnLikelihoodDefinitionChanging(ref value);
                        if (!Equals(Entity.LikelihoodDefinition, value))
                        {
                            // The definition text is held in its own field next to
                            // LikelihoodDescription; the two are set independently and nothing in
                            // this setter copies one into the other.
                            Entity.LikelihoodDefinition = value;
                            AddConditionalIsDirty();
                            OnLikelihoodDefinitionChanged();
                        }
                        RaisePropertyChanged(() => LikelihoodDefinition);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string RiskFactorDefinition
            {
                get { return Entity != null ? Entity.RiskFactorDefinition : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnRiskFactorDefinitionChanging(ref value);
                        if (!Equals(Entity.RiskFactorDefinition, value))
                        {
                            Entity.RiskFactorDefinition = value;
                            AddConditionalIsDirty();
                            OnRiskFactorDefinitionChanged();
                        }
                        RaisePropertyChanged(() => RiskFactorDefinition);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string StatusId
            {
                get { return Entity != null ? Entity.StatusId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnStatusIdChanging(ref value);
                        if (!Equals(Entity.StatusId, value))
                        {
                            // The status id is stored as text with no check against any list of
                            // statuses in this setter; any string, including null, is written once
                            // it differs from the current value.
                            Entity.StatusId = value;
                            AddConditionalIsDirty();
                            OnStatusIdChanged();
                        }
                        RaisePropertyChanged(() => StatusId);
                    }
                }
            }

            #endregion

            /// <summary>
            /// Initializes a new instance of the OfficeMOCHazardDetailViewModel class.
            /// </summary>
            public OfficeMOCHazardDetailViewModel (INavigationContext context, bool isStartMarkingDirty)
                : base(new OfficeMOCHazardDetail(), context, true, isStartMarkingDirty, true)
            {
                // OnCreated runs before OnInitialised, so initialisation hooks can rely on
                // creation hooks having run.
                OnCreated();
                OnInitialised();
            }
        /// <summary>
        /// Each property has a Changing and a Changed partial method declared here without a body;
        /// where no other part of the class implements one, calls to it have no effect and their
        /// arguments are not evaluated, so the setter reduces to compare, write, dirty mark and
        /// notify.
        /// </summary>
        partial void OnMohIdChanging(ref string value);
        partial void OnMohIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnMrkIdChanging(ref string value);
        partial void OnMrkIdChanged();
        partial void OnRahIdChanging(ref string value);
        partial void OnRahIdChanged();
        partial void OnRavIdChanging(ref string value);
        partial void OnRavIdChanged();
        partial void OnRghIdChanging(ref string value);
        partial void OnRghIdChanged();
        partial void OnRagIdChanging(ref string value);
        partial void OnRagIdChanged();
        /// <summary>
        /// The Int32, Boolean and DateTime? hooks take their value by reference like the string
        /// ones, so whatever a hook leaves in its parameter is what the setter compares and stores.
        /// </summary>
        partial void OnHazardNumberChanging(ref Int32 value);
        partial void OnHazardNumberChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnControlMeasuresChanging(ref string value);
        partial void OnControlMeasuresChanged();
        partial void OnConsequencesChanging(ref string value);
        partial void OnConsequencesChanged();
        partial void OnHazardActiveChanging(ref Boolean value);
        partial void OnHazardActiveChanged();
        partial void OnLikelihoodIdChanging(ref string value);
        partial void OnLikelihoodIdChanged();
        partial void OnSeverityIdChanging(ref string value);
        partial void OnSeverityIdChanged();
        partial void OnLikelihoodDescriptionChanging(ref string value);
        partial void OnLikelihoodDescriptionChanged();
        partial void OnSeverityDescriptionChanging(ref string value);
        partial void OnSeverityDescriptionChanged();
        partial void OnRiskFactorDescriptionChanging(ref string value);
        partial void OnRiskFactorDescriptionChanged();
        partial void OnRiskCountChanging(ref Int32 value);
        partial void OnRiskCountChanged();
        partial void OnIsAdditionalHazardChanging(ref Boolean value);
        partial void OnIsAdditionalHazardChanged();
        partial void OnReportedDateChanging(ref DateTime? value);
        partial void OnReportedDateChanged();
        partial void OnInitialLikelihoodIdChanging(ref string value);
        partial void OnInitialLikelihoodIdChanged();
        partial void OnInitialSeverityIdChanging(ref string value);
        partial void OnInitialSeverityIdChanged();
        partial void OnInitialLikelihoodDescriptionChanging(ref string value);
        partial void OnInitialLikelihoodDescriptionChanged();
        partial void OnInitialSeverityDescriptionChanging(ref string value);
        partial void OnInitialSeverityDescriptionChanged();
        partial void OnIsDeletedChanging(ref Boolean value);
        partial void OnIsDeletedChanged();
        partial void OnInitialRiskCountChanging(ref Int32 value);
        partial void OnInitialRiskCountChanged();
        partial void OnInitialRiskFactorDescriptionChanging(ref string value);
        partial void OnInitialRiskFactorDescriptionChanged();
        partial void OnSeverityDefinitionChanging(ref string value);
        partial void OnSeverityDefinitionChanged();
        partial void OnLikelihoodDefinitionChanging(ref string value);
        partial void OnLikelihoodDefinitionChanged();
        partial void OnRiskFactorDefinitionChanging(ref string value);
        partial void OnRiskFactorDefinitionChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
    }
}
