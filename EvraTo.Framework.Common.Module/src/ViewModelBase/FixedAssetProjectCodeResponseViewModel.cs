using System.Windows;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Account;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel class used for all scenarios in relation to FixedAssetProjectCodeResponse
    /// </summary>
    public partial class FixedAssetProjectCodeResponseViewModel : BaseEntityWrapper<FixedAssetProjectCodeResponse>
    {
        #region  Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FixedAssetProjectCodeResponseViewModel" /> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public FixedAssetProjectCodeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FixedAssetProjectCodeResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the new empty entity is already wrapped when
            // initialisation reads or binds any property.
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Performs Add Validation rules.
        /// </summary>
        /// 
        private void AddValidationRules()
        {
            // Each rule returns a message when its field is invalid and null when it passes;
            // whitespace-only input counts as missing, the same as null or empty.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => CoyId), () =>
            {
                var message = string.IsNullOrWhiteSpace(CoyId) ? "Coy id is missing." : null;
                return message;
            });
            // Short Code and Description are checked the same way, so a record is not valid until
            // all three text fields hold non-blank text.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ShortCode), () =>
            {
                var message = string.IsNullOrWhiteSpace(ShortCode) ? "Short Code is missing." : null;
                return message;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => Description), () =>
            {
                var message = string.IsNullOrWhiteSpace(Description) ? "Description is missing." : null;
                return message;
            });
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets fixed asset project code: Id.
        /// </summary>
        public string FapId
        {
            // The getter returns null when no entity is wrapped; writes made at that time are
            // dropped and never mark the record dirty.
            get => Entity?.FapId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FapId, value))
                    {
                        Entity.FapId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FapId);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset project code: Company.
        /// </summary>
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset project code: Company Name.
        /// </summary>
        public string CoyName
        {
            get => Entity?.CoyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset project code: Short Code.
        /// </summary>
        public string ShortCode
        {
            get => Entity?.ShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset project code: Description.
        /// </summary>
        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset project code: Active.
        /// </summary>
        public bool Active
        {
            // A missing entity reads as inactive.
            get => Entity?.Active ?? false;
            set
            {
                if (Entity != null)
                {
                    // Equals on the boolean marks the record dirty only when the flag really
                    // flips; setting it to its current value leaves the dirty state alone.
                    if (!Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Active);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset project code: Notes.
        /// </summary>
        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Notes);
                }
            }
        }
        #endregion
    }
}
