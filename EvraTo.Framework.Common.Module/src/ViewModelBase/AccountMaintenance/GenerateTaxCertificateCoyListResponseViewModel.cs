/*
 * Wraps a GenerateTaxCertificateCoyListResponse so a view can bind to its selection flag and
 * accounting company id. Setters write through only when an entity exists, call
 * AddConditionalIsDirty only for a changed value and notify in both cases. The entity constructors
 * mark the wrapper as not new, while the context-only ones build a new entity flagged as new. The
 * two-argument forms default isStartMarkingDirty to true.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public class GenerateTaxCertificateCoyListResponseViewModel : BaseEntityWrapper<GenerateTaxCertificateCoyListResponse>
    {
        #region Entity Properties
        public bool IsSelected
        {
            // With no entity this reports false, the default for bool, so an unwrapped row reads
            // as unselected.
            get => Entity?.IsSelected ?? default;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on boxed bools compares values, so setting true on a row that
                    // is already selected does not mark it dirty.
                    if (!object.Equals(Entity.IsSelected, value))
                    {
                        Entity.IsSelected = value;
                        AddConditionalIsDirty();
                    }
                    // Notification goes out even for an unchanged value, as long as an entity is
                    // wrapped.
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public string AccountingCompanyId
        {
            // Null when no entity is wrapped.
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings compares contents, so an equal but distinct string
                    // is no change, while null and an empty string count as different values.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        #endregion Entity Properties

        #region Other Properties

        #endregion Other Properties

        #region Constructor
        public GenerateTaxCertificateCoyListResponseViewModel(GenerateTaxCertificateCoyListResponse entity, INavigationContext context)
          : this(entity, context, true)
        { }
        /// <summary>
        /// isStartMarkingDirty is forwarded unchanged; the two-argument overload above always
        /// passes true.
        /// </summary>
        public GenerateTaxCertificateCoyListResponseViewModel(GenerateTaxCertificateCoyListResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
        }

        public GenerateTaxCertificateCoyListResponseViewModel(INavigationContext context)
         : this(context, true)
        { }

        /// <summary>
        /// Builds a fresh entity and flags the wrapper as new.
        /// </summary>
        public GenerateTaxCertificateCoyListResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new GenerateTaxCertificateCoyListResponse(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

        }
        public GenerateTaxCertificateCoyListResponseViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }
        #endregion Constructor

        #region Cleanup
        /// <summary>
        /// Adds no teardown of its own and only defers to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
