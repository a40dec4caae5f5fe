/*
 * Wraps a CompanySettingDetails entity so a view can bind to its company id, name, correspondence
 * email and four flags. Each property reads through to the wrapped entity and writes back only
 * when one is present. A write marks the wrapper dirty only on a real change and notifies bindings
 * after the store. The entity constructors hand the entity to the base wrapper and then call
 * OnInitialised to register property validations, so those rules are added only after the base
 * setup has run.
 */
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Account settings for one company. Only CorrespondenceEmail is validated; the names and flags
    /// accept any value.
    /// </summary>
    public partial class CompanySettingDetailsViewModel : BaseEntityWrapper<CompanySettingDetails>
    {       
        /// <summary>
        /// Same pattern as the other wrappers. With no Entity, the getter returns the default and
        /// the setter does nothing. Only a changed value marks the model dirty, but PropertyChanged
        /// is raised on every set.
        /// </summary>
        public string CompanyId
        {
            get => Entity != null ? Entity.CompanyId : default;
            set
            {
                if (Entity != null)
                {
                    // Equals on strings compares content ordinally and case-sensitively, so
                    // assigning "abc" over "abc" leaves the dirty state alone, while "abc" to
                    // "ABC" or null to "" both count as changes.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        } 
        public string CompanyName
        {
            get => Entity != null ? Entity.CompanyName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// With no entity this flag reads false, which a binding cannot tell apart from a stored
        /// false.
        /// </summary>
        public bool IsRoundOff
        {
            get => Entity != null ? Entity.IsRoundOff : default;
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed for Equals but still compared by value, so writing true
                    // over true does not mark the wrapper dirty.
                    if (!Equals(Entity.IsRoundOff, value))
                    {
                        Entity.IsRoundOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRoundOff);
                }
            }
        }
        public string CorrespondenceEmail
        {
            get => Entity != null ? Entity.CorrespondenceEmail : default;
            set
            {
                if (Entity != null)
                {
                    // Any text is stored here, including text that fails validation; the
                    // validation registered at construction does not block this write.
                    if (!Equals(Entity.CorrespondenceEmail, value))
                    {
                        Entity.CorrespondenceEmail = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after the store so bindings read the new address, and raised on
                    // unchanged writes too.
                    RaisePropertyChanged(() => CorrespondenceEmail);
                }
            }
        }
        public bool IsIncludeDocuments
        {
            get => Entity != null ? Entity.IsIncludeDocuments : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIncludeDocuments, value))
                    {
                        Entity.IsIncludeDocuments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeDocuments);
                }
            }
        } 
        public bool IsSendCreditNotes
        {
            get => Entity != null ? Entity.IsSendCreditNotes : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSendCreditNotes, value))
                    {
                        Entity.IsSendCreditNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSendCreditNotes);
                }
            }
        }
        public bool IncludesPOInEmail
        {
            get => Entity != null ? Entity.IncludesPOInEmail : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncludesPOInEmail, value))
                    {
                        Entity.IncludesPOInEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludesPOInEmail);
                }
            }
        }

        /// <summary>
        /// Delegates with true for isStartMarkingDirty, so wrappers built this way track changes
        /// from the start.
        /// </summary>
        public CompanySettingDetailsViewModel(CompanySettingDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Wraps existing settings. The first constructor chains here with isStartMarkingDirty set
        /// to true.
        /// </summary>
        public CompanySettingDetailsViewModel(CompanySettingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the entity, so the validations are
            // registered against the wrapped settings.
            OnInitialised();
        }
        
        /// <summary>
        /// Chains to the two-argument context overload, passing true as its flag.
        /// </summary>
        public CompanySettingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Does not call OnInitialised, so CorrespondenceEmail is not validated on instances
        /// created this way.
        /// </summary>
        public CompanySettingDetailsViewModel()
        {

        }

        /// <summary>
        /// Called only from the three-argument entity constructor, which the two-argument entity
        /// constructor reaches by chaining.
        /// </summary>
        private void OnInitialised()
        {
            AddPropertyValidations();
        }
    }
}
