/*
 * Exposes TemplateId, TemplateName and IsCore of a wrapped ComplianceTemplateSummary as bindable
 * properties. Each setter ignores the call when no entity is wrapped, writes the value and calls
 * AddConditionalIsDirty only when it actually changes, and raises a change notification either
 * way. No validation rules are registered by any constructor.
 */
using System;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class ComplianceTemplateSummaryViewModel : BaseEntityWrapper<ComplianceTemplateSummary>
    {
        public System.Action<string> OnSaveRefresh;
        public string TemplateId
        {
            get { return Entity?.TemplateId; }
            // A repeated assignment of the same value still raises PropertyChanged but does not
            // call AddConditionalIsDirty.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateId);

                }
            }
        }


        public string TemplateName
        {
            get { return Entity?.TemplateName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateName);

                }
            }
        }


        public bool IsCore
        {
            // Reads as false when no entity is wrapped.
            get { return Entity == null ? false : Entity.IsCore; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCore, value))
                    {
                        Entity.IsCore = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCore);

                }
            }
        }

        #region constructor

        /// <summary>
        /// The overloads without the flag pass true for isStartMarkingDirty.
        /// </summary>
        public ComplianceTemplateSummaryViewModel(Common.Model.CrewCompliance.ComplianceTemplateSummary entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// The third base argument is false here, where the caller supplies the summary, and true
        /// when a new one is created below.
        /// </summary>
        public ComplianceTemplateSummaryViewModel(Common.Model.CrewCompliance.ComplianceTemplateSummary entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public ComplianceTemplateSummaryViewModel(INavigationContext context) : this(context, true)
        {

        }

        public ComplianceTemplateSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Common.Model.CrewCompliance.ComplianceTemplateSummary(), context, true, isStartMarkingDirty, true)
        {

        }
        /// <summary>
        /// This constructor hands no entity to the base, so every getter above returns null or
        /// false until an entity is present.
        /// </summary>
        public ComplianceTemplateSummaryViewModel()
        {
        }
        #endregion
    }
}
