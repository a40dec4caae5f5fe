/*
 * Wraps a vessel's optimisation settings for editing. These are an on/off switch, a
 * forward-planning switch and three template or type ids. Each setter writes through to the
 * entity, marks it dirty only when the value differs, and raises a change notification.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Crew;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The entity type is written with its full namespace.
    /// </summary>
    public class VesselOptimisationDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.VesselOptimisationDetail>
    {
        #region properties

        /// <summary>
        /// With no entity, the getter returns null and the setter is ignored. With one,
        /// PropertyChanged is raised even when the same id is assigned again.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// Reads false when there is no entity, so a view bound to it shows the switch off until an
        /// entity is present.
        /// </summary>
        public bool IsOptimsationEnabled
        {
            get { return this.Entity != null ? this.Entity.IsOptimsationEnabled : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOptimsationEnabled, value))
                    {
                        this.Entity.IsOptimsationEnabled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsOptimsationEnabled);
                }
            }
        }
        /// <summary>
        /// Stored as a plain id string; nothing in this class checks that it refers to an existing
        /// template.
        /// </summary>
        public string ReliefRuleTemplateId
        {
            get { return this.Entity != null ? this.Entity.ReliefRuleTemplateId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReliefRuleTemplateId, value))
                    {
                        this.Entity.ReliefRuleTemplateId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReliefRuleTemplateId);
                }
            }
        }

        /// <summary>
        /// Same write-through rule: the record is marked dirty only when the new id differs from
        /// the stored one.
        /// </summary>
        public string CombinedExperienceTemplateId
        {
            get { return this.Entity != null ? this.Entity.CombinedExperienceTemplateId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CombinedExperienceTemplateId, value))
                    {
                        this.Entity.CombinedExperienceTemplateId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CombinedExperienceTemplateId);
                }
            }
        }
        /// <summary>
        /// Tracked independently of the two template ids; changing one id does not touch the
        /// others.
        /// </summary>
        public string ExperienceMatrixTypeId
        {
            get { return this.Entity != null ? this.Entity.ExperienceMatrixTypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExperienceMatrixTypeId, value))
                    {
                        this.Entity.ExperienceMatrixTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExperienceMatrixTypeId);
                }
            }
        }

        /// <summary>
        /// Reads false with no entity. Setting the same value again notifies the view but does not
        /// mark the record dirty.
        /// </summary>
        public bool IsForwardPlanningEnabled
        {
            get { return this.Entity != null ? this.Entity.IsForwardPlanningEnabled : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsForwardPlanningEnabled, value))
                    {
                        this.Entity.IsForwardPlanningEnabled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsForwardPlanningEnabled);
                }
            }
        }
        #endregion
    }
}
