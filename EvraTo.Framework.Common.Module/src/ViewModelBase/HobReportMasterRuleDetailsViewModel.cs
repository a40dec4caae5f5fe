/*
 * Wraps a HobReportMasterRuleDetails entity for data binding. Each property passes reads and
 * writes through to the entity and marks the wrapper dirty only on a real change. It raises a
 * change notification on every assignment while an entity is present. With no entity, getters
 * return null, false or a default DateTime, and setters do nothing. Two validation rules, for the
 * name and the short code, are registered once per instance during construction.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HobReportMasterRuleDetailsViewModel : BaseEntityWrapper<HobReportMasterRuleDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobReportMasterRuleDetailsViewModel(HobReportMasterRuleDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobReportMasterRuleDetailsViewModel(HobReportMasterRuleDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers the validation rules. The two-argument existing-entity constructor reaches
            // this by chaining, so it runs once per instance.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public HobReportMasterRuleDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        
        
        public string HMRId
        {
            // Null when no entity is wrapped; other string getters behave the same way.
            get { return Entity?.HMRId; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals compares strings by value and treats two nulls as equal, so
                    // only a real change marks the wrapper dirty.
                    if (!Equals(Entity.HMRId, value))
                    {
                        Entity.HMRId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => this.HMRId);
                }
            }
        }

        
        public string HMRName
        {
            get { return Entity?.HMRName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMRName, value))
                    {
                        Entity.HMRName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HMRName);
                }
            }
        }

        
        public string HMRDescriprion
        {
            get { return Entity?.HMRDescriprion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMRDescriprion, value))
                    {
                        Entity.HMRDescriprion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HMRDescriprion);
                }
            }
        }

        
        public int? HMRValue
        {
            // Returns null both when there is no entity and when the entity holds no value, so a
            // caller reading this cannot tell the two cases apart.
            get { return Entity?.HMRValue; }
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed int? values compares the numbers, so assigning 5 over 5
                    // leaves the dirty state alone. Null over null is likewise no change.
                    if (!Equals(Entity.HMRValue, value))
                    {
                        Entity.HMRValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HMRValue);
                }
            }
        }

        
        public int? HMRMinValue
        {
            get { return Entity?.HMRMinValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMRMinValue, value))
                    {
                        Entity.HMRMinValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HMRMinValue);
                }
            }
        }


        public int? HMRMaxValue
        {
            get { return Entity?.HMRMaxValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMRMaxValue, value))
                    {
                        Entity.HMRMaxValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HMRMaxValue);
                }
            }
        }


        public bool IsActive
        {
            // False when no entity is wrapped.
            get { return Entity != null && Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActive);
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
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        
        public DateTime UpdatedOn
        {
            // Because this property is not nullable, the absence of an entity yields new
            // DateTime(), which equals DateTime.MinValue.
            get { return Entity?.UpdatedOn ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // Compares full timestamps, so any difference down to a single tick marks the
                    // wrapper dirty.
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string HMRShortCode
        {
            get { return Entity?.HMRShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMRShortCode, value))
                    {
                        Entity.HMRShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HMRShortCode);
                }
            }
        }

        /// <summary>
        /// Wraps a newly created HobReportMasterRuleDetails. The third base argument is true here
        /// and false in the existing-entity constructor.
        /// </summary>
        public HobReportMasterRuleDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HobReportMasterRuleDetails(), context, true, isStartMarkingDirty, true)
        {
            // The single-argument new-entity constructor chains here, so it also gets its rules
            // through this call.
            OnInitialised();
        }

        #region ValidationRules
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            #region Property Validations
            // Only null is rejected: an empty or whitespace-only name returns string.Empty. This
            // differs from the IsNullOrWhiteSpace checks in the report wrapper.
            this.AddPropertyValidation(() => this.HMRName, () =>
            {
                if (HMRName == null)
                {
                    return "Name cannot be blank.";
                }
                else
                {
                    return string.Empty;
                }
            });

            // Applies the same null-only test to the short code. The numeric value, minimum and
            // maximum have no rule registered here.
            this.AddPropertyValidation(() => this.HMRShortCode, () =>
            {
                if (HMRShortCode == null)
                {
                    return "Short code cannot be blank.";
                }
                else
                {
                    return string.Empty;
                }
            });


            #endregion
        }
        #endregion
    }
}
