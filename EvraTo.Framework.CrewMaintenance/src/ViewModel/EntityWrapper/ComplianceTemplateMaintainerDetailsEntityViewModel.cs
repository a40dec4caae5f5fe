/*
 * Wraps a compliance template record (ComplianceTemplateMaintainerDetails) for data binding, and
 * each public property reads and writes straight through to Entity. The entity is therefore the
 * only store, apart from the IsCrewAssociationEnable flag. A setter copies a value into Entity and
 * calls AddConditionalIsDirty only when object.Equals reports a difference, then raises change
 * notification either way. Constructors that take a navigation context register a non-blank rule
 * on TemplateName through OnInitialised. Cleanup empties and detaches the mapped value list before
 * the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    /// <summary>
    /// With no Entity, every getter returns null or false, and every setter does nothing, not even
    /// raise a notification.
    /// </summary>
    public class ComplianceTemplateMaintainerDetailsEntityViewModel : BaseEntityWrapper<ComplianceTemplateMaintainerDetails>
    {
        /// <summary>
        /// Kept on the wrapper, not on Entity, so it starts false and follows IsRecruitment only
        /// after that property is changed through this wrapper's setter; changing it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private bool _isCrewAssociationEnable;
        public bool IsCrewAssociationEnable
        {
            get { return _isCrewAssociationEnable; }
            set { Set(() => IsCrewAssociationEnable, ref _isCrewAssociationEnable, value); }
        }
        public override void Cleanup()
        {
            // Clear runs before the null assignment because the getter returns Entity's own list,
            // so anything else holding that list sees it emptied. The null then goes through the
            // MappedValues setter, which detaches the list from Entity and calls
            // AddConditionalIsDirty, since a list never equals null. Without an Entity the getter
            // returns null and nothing is cleared.
            if (MappedValues != null)
            {
                MappedValues.Clear();
                MappedValues = null;
            }

            // Called last, so the base class cleans up only after the mapped list has been
            // released.
            base.Cleanup();
        }
        /// <summary>
        /// Pattern shared by every entity-backed property below: writing "A" over an existing "A"
        /// skips the store and AddConditionalIsDirty but still raises PropertyChanged, while
        /// writing "B" stores it and calls AddConditionalIsDirty first.
        /// </summary>
        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateId);
                }
            }
        }
        public string TemplateName
        {
            get { return Entity != null ? Entity.TemplateName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateName);
                }
            }
        }
        public string TemplateDescription
        {
            get { return Entity != null ? Entity.TemplateDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateDescription);
                }
            }
        }
        public string TemplateNotes
        {
            get { return Entity != null ? Entity.TemplateNotes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateNotes, value))
                    {
                        Entity.TemplateNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateNotes);
                }
            }
        }
        /// <summary>
        /// object.Equals boxes both bools and compares them by value, so writing true over true
        /// leaves the dirty state untouched.
        /// </summary>
        public bool IsCoreTeplate
        {
            get { return Entity != null ? Entity.IsCoreTeplate : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCoreTeplate, value))
                    {
                        Entity.IsCoreTeplate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCoreTeplate);
                }
            }
        }
        public bool IsTemplateActive
        {
            get { return Entity != null ? Entity.IsTemplateActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTemplateActive, value))
                    {
                        Entity.IsTemplateActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsTemplateActive);
                }
            }
        }
        public bool IsUseRankEquivaluents
        {
            get { return Entity != null ? Entity.IsUseRankEquivaluents : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUseRankEquivaluents, value))
                    {
                        Entity.IsUseRankEquivaluents = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsUseRankEquivaluents);
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, a real change here also updates IsCrewAssociationEnable; a
        /// repeated value only raises PropertyChanged.
        /// </summary>
        public bool IsRecruitment
        {
            get { return Entity != null ? Entity.IsRecruitment : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRecruitment, value))
                    {
                        Entity.IsRecruitment = value;
                        this.AddConditionalIsDirty();

                        // Must come after the store above, because OnIsRecruitmentChanged reads
                        // IsRecruitment, which now returns the new value from Entity.
                        OnIsRecruitmentChanged();
                    }
                    RaisePropertyChanged(() => this.IsRecruitment);
                }
            }
        }
        public string TemplateFlag
        {
            get { return Entity != null ? Entity.TemplateFlag : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateFlag, value))
                    {
                        Entity.TemplateFlag = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateFlag);
                }
            }
        }
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        /// <summary>
        /// object.Equals treats two nulls as equal, so clearing an already empty date is not
        /// counted as a change.
        /// </summary>
        public DateTime? UpdatedDate
        {
            get { return Entity != null ? Entity.UpdatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedDate);
                }
            }
        }
        /// <summary>
        /// object.Equals on a List compares references, so assigning a different list with the same
        /// items still counts as a change, while adding or removing items in the current list calls
        /// nothing here.
        /// </summary>
        public List<ComplianceTemplateMaintainerValueDetails> MappedValues
        {
            get { return Entity != null ? Entity.MappedValues : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedValues, value))
                    {
                        Entity.MappedValues = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MappedValues);
                }
            }
        }
        /// <summary>
        /// Compared with object.Equals, so whether a replacement with the same content counts as a
        /// change depends on how this type defines Equals.
        /// </summary>
        public ComplianceTemplateMaintainerAutoAssociationDetails AutoAssociation
        {
            get { return Entity != null ? Entity.AutoAssociation : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AutoAssociation, value))
                    {
                        Entity.AutoAssociation = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AutoAssociation);
                }
            }
        }
        public ComplianceTemplateMaintainerCrewAutoAssociationDetails CrewAutoAssociation
        {
            get { return Entity != null ? Entity.CrewAutoAssociation : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewAutoAssociation, value))
                    {
                        Entity.CrewAutoAssociation = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewAutoAssociation);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateMaintainerDetailsEntityViewModel(ComplianceTemplateMaintainerDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument where the
        /// context-only constructors pass true, and then registers the TemplateName rule.
        /// </summary>
        public ComplianceTemplateMaintainerDetailsEntityViewModel(ComplianceTemplateMaintainerDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        public ComplianceTemplateMaintainerDetailsEntityViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates a new, empty ComplianceTemplateMaintainerDetails to wrap, so every property
        /// starts at its entity default.
        /// </summary>
        public ComplianceTemplateMaintainerDetailsEntityViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateMaintainerDetails(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Supplies no entity and skips OnInitialised, so an instance built this way has no
        /// TemplateName rule.
        /// </summary>
        public ComplianceTemplateMaintainerDetailsEntityViewModel()
        {
        }

        /// <summary>
        /// The rule returns an error message or null for a valid name: null, "" and "   " all give
        /// "Name cannot be blank.", while " A " passes because it has a non-space character.
        /// </summary>
        private void OnInitialised()
        {
            this.AddPropertyValidation(() => this.TemplateName, () =>
            {
                if (string.IsNullOrWhiteSpace(TemplateName))
                    return "Name cannot be blank.";

                return null;
            });
        }
        private void OnIsRecruitmentChanged()
        {
            this.IsCrewAssociationEnable = this.IsRecruitment;
        }
    }
}
