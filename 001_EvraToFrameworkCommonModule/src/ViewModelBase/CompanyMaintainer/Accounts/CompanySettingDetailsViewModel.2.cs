using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Service.ExceptionHandler;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Account settings for one company. Only CorrespondenceEmail is validated; the names and flags
    /// accept any value.
    /// </summary>
    public class CompanySettingDetailsViewModel : BaseEntityWrapper<CompanySettingDetails>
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
        public bool IsRoundOff
        {
            get => Entity != null ? Entity.IsRoundOff : default;
            set
            {
                if (Entity != null)
                {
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
                    if (!Equals(Entity.CorrespondenceEmail, value))
                    {
                        Entity.CorrespondenceEmail = value;
                        AddConditionalIsDirty();
                    }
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

        public CompanySettingDetailsViewModel(CompanySettingDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Instance field initialisers run before the base constructor, so the pattern is ready
        /// before OnInitialised registers the rule. The match is anchored at both ends and ignores
        /// case, so the whole address must fit the pattern, not just part of it.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Wraps existing settings. The first constructor chains here with isStartMarkingDirty set
        /// to true.
        /// </summary>
        public CompanySettingDetailsViewModel(CompanySettingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        
        public CompanySettingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public CompanySettingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanySettingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so CorrespondenceEmail is not validated on instances
        /// created this way.
        /// </summary>
        public CompanySettingDetailsViewModel()
        {

        }

        private void OnInitialised()
        {
            AddPropertyValidations();
        }

        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => CorrespondenceEmail, () =>
            {
                // An empty or whitespace-only address is accepted, so the field may be left blank.
                // Any other text must match _emailRegex. Null means valid here, whereas the
                // expense mapping rules return an empty string.
                if (!string.IsNullOrWhiteSpace(CorrespondenceEmail) && _emailRegex.IsMatch(CorrespondenceEmail) == false)
                { return "Entered email address is invalid."; }
                else
                    return null;
            });
        }
    }
}
