/*
 * Wraps a newly created crew promotion exclude/include request entity for binding. Four of its
 * fields are exposed as properties that read from the entity and write back to it. Each setter
 * writes only when the value differs, calls AddConditionalIsDirty after that write, and then
 * raises a change notification. The constructor passes a fresh entity and the dirty-marking flag
 * to the base, registers a required-date rule and then calls OnInitialised.
 */
using System;

using EvraTo.DataServices;
using EvraTo.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewPromotionExcludeIncludeRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewPromotionExcludeIncludeRequest>
    {
        #region Properties

        public string CrewPromotionId
        {
            get
            {
                // The getter returns null while no entity is attached, so a bound view gets an
                // empty value and no exception.
                return this.Entity == null ? null : this.Entity.CrewPromotionId;
            }
            set
            {
                // With no entity, the setter drops the value and raises no notification.
                if (this.Entity != null)
                {
                    // object.Equals compares by value, so assigning the same id string again skips
                    // the write and the AddConditionalIsDirty call.
                    if (!object.Equals(this.Entity.CrewPromotionId, value))
                    {
                        this.Entity.CrewPromotionId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, as long as an
                    // entity exists.
                    this.RaisePropertyChanged(() => this.CrewPromotionId);
                }
            }
        }
        public DateTime? NextAssessmentDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NextAssessmentDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For a nullable date, two equal dates or two nulls count as unchanged.
                    if (!object.Equals(this.Entity.NextAssessmentDate, value))
                    {
                        this.Entity.NextAssessmentDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NextAssessmentDate);
                }
            }
        }
        public string ExcludedCrewRemarks
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ExcludedCrewRemarks;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExcludedCrewRemarks, value))
                    {
                        this.Entity.ExcludedCrewRemarks = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExcludedCrewRemarks);
                }
            }
        }
        public bool CanIncludeCrew
        {
            get
            {
                // The getter falls back to false when no entity is attached.
                return this.Entity == null ? false : this.Entity.CanIncludeCrew;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CanIncludeCrew, value))
                    {
                        this.Entity.CanIncludeCrew = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CanIncludeCrew);
                }
            }
        }
        #endregion

        #region fields
        #endregion

        #region Constructor

        /// <summary>
        /// The validation rule is registered before OnInitialised is called.
        /// </summary>
        public CrewPromotionExcludeIncludeRequestViewModel(INavigationContext context,bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Crew.CrewPromotionExcludeIncludeRequest(),  context, true, isStartMarkingDirty,true)
        {
            AddPropertyValidations();
            OnInitialised();
            
        }

        #endregion

        #region EventHandler

        #endregion

        #region protected methods

        #endregion

        #region private methods
        
        private void AddPropertyValidations()
        {
            // The rule returns the message while the date is null and returns null once any date
            // is set. For example, clearing a set date brings the message back.
            AddPropertyValidation(() => this.NextAssessmentDate,()=> !NextAssessmentDate.HasValue ? "Next Assessment Date is mandatory." : null);
        }
        #endregion
    }
}
