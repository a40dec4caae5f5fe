/*
 * Wraps an EmailTemplateDetail entity for binding through two string properties. They write
 * through to the Entity held by BaseEntityWrapper, call AddConditionalIsDirty only on a change
 * found by Object.Equals, and always raise PropertyChanged, doing nothing while Entity is null.
 * The alias resolves EmailTemplateDetail to the type in EvraTo.Framework.Common.Model, not to the
 * Crew namespace that is also imported.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    using System;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using Common.Model.Crew;
    using EmailTemplateDetail = EvraTo.Framework.Common.Model.EmailTemplateDetail;

	public class EmailTemplateDetailViewModel : BaseEntityWrapper<EmailTemplateDetail>
    {
        #region "Auto generated properties"

        public string EmtId
        {
            get { return this.Entity == null ? null : this.Entity.EmtId; }
            set
            {
                if (this.Entity != null)
                {
                    // Case-sensitive value comparison: re-assigning the same EmtId only raises
                    // PropertyChanged.
                    if (!Object.Equals(this.Entity.EmtId, value))
                    {
                        this.Entity.EmtId = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.EmtId);
                }
            }
        }
        public string Description
        {
            get { return this.Entity == null ? null : this.Entity.Description; }
            set
            {
                if (this.Entity != null)
                {
                    // A null Description over a stored null is no change, because
                    // Object.Equals(null, null) is true.
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.Description);
                }
            }
        }


        #endregion
        #region "Constructors"

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public EmailTemplateDetailViewModel(EmailTemplateDetail entity,
                                INavigationContext context)
            : this(entity, context, true)
        {
        }
        public EmailTemplateDetailViewModel(EmailTemplateDetail entity,
                                INavigationContext context,
                                bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public EmailTemplateDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new EmailTemplateDetail and passes true as the third base argument, unlike the
        /// entity-taking overloads, which pass false.
        /// </summary>
        public EmailTemplateDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EmailTemplateDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity; the accessors' null checks keep an unset Entity from throwing.
        /// </summary>
        public EmailTemplateDetailViewModel()
        {
        }
        #endregion
    }
    //end of class
}
