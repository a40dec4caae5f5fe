/*
 * Wraps a FixedAssetSubclassResponse for editing, exposing the class and subclass identity, the
 * active and vessel flags and a set of ledger account codes as bindable properties backed by the
 * entity. The constructor always creates a fresh response and then runs OnInitialised, so each
 * property starts from the new entity's default values. Setters share one pattern: no effect while
 * no entity is attached, a write and a conditional dirty mark only on a real change, and a
 * PropertyChanged for the property itself after every accepted set. AddValidationRules registers
 * rules keyed by property name that return an error message or null; only the class id and the
 * subclass name have one.
 */
using System.Windows;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Account;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel class used for all scenarios in relation to FixedAssetSubclassResponse
    /// </summary>
    public partial class FixedAssetSubclassResponseViewModel : BaseEntityWrapper<FixedAssetSubclassResponse>
    {
        #region  Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FixedAssetSubclassResponseViewModel" /> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public FixedAssetSubclassResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FixedAssetSubclassResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the new entity and context, so
            // initialisation can read and set the wrapped properties.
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
            // The key is the property name taken from the lambda, so renaming FaClassId updates
            // the key at compile time rather than leaving a stale string.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => FaClassId), () =>
            {
                // Whitespace counts as missing: null, empty and all-space text all yield the
                // message, and any other text returns null, meaning valid.
                var message = string.IsNullOrWhiteSpace(FaClassId) ? "FA Class is mandatory" : null;
                return message;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => FaSubclassName), () =>
            {
                // Only the subclass name is checked here; the subclass id and every account code
                // carry no rule, so a subclass passes these rules with all accounts blank.
                var message = string.IsNullOrWhiteSpace(FaSubclassName) ? "FA Subclass is mandatory" : null;
                return message;
            });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets fixed asset subclass class: Id.
        /// </summary>
        public string FaClassId
        {
            // Null-conditional read returns null while no entity is attached instead of throwing.
            get => Entity?.FaClassId;
            set
            {
                if (Entity != null)
                {
                    // Value comparison means assigning the same class id again leaves the dirty
                    // state untouched.
                    if (!Equals(Entity.FaClassId, value))
                    {
                        Entity.FaClassId = value;
                        AddConditionalIsDirty();
                    }
                    // Fires even for an unchanged value, and names only this property, so
                    // FaClassName is not refreshed when the class id changes.
                    this.RaisePropertyChanged(() => this.FaClassId);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass class: Name.
        /// </summary>
        public string FaClassName
        {
            get => Entity?.FaClassName;
            set
            {
                if (Entity != null)
                {
                    // FaClassName is stored on its own: changing it marks the wrapper dirty like
                    // an id, and nothing here keeps it in step with FaClassId.
                    if (!Equals(Entity.FaClassName, value))
                    {
                        Entity.FaClassName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FaClassName);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Id.
        /// </summary>
        public string FaSubclassId
        {
            get => Entity?.FaSubclassId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FaSubclassId, value))
                    {
                        Entity.FaSubclassId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FaSubclassId);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Name.
        /// </summary>
        public string FaSubclassName
        {
            get => Entity?.FaSubclassName;
            set
            {
                if (Entity != null)
                {
                    // The FaSubclassName rule reads this getter, so blank text set here is what
                    // produces the "FA Subclass is mandatory" message.
                    if (!Equals(Entity.FaSubclassName, value))
                    {
                        Entity.FaSubclassName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FaSubclassName);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Active.
        /// </summary>
        public bool Active
        {
            // Falls back to false while no entity is attached, so this property never yields null.
            get => Entity?.Active ?? false;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both flags and compares their values, so setting false
                    // on an already inactive subclass skips the dirty mark.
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
        /// Gets or sets fixed asset subclass: Additions Account.
        /// </summary>
        public string AdditionsAccount
        {
            get => Entity?.AdditionsAccount;
            set
            {
                if (Entity != null)
                {
                    // Each account property below follows the same guard: a repeated code is
                    // ignored for dirtiness but still raises a notification.
                    if (!Equals(Entity.AdditionsAccount, value))
                    {
                        Entity.AdditionsAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AdditionsAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Disposals Account.
        /// </summary>
        public string DisposalsAccount
        {
            get => Entity?.DisposalsAccount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisposalsAccount, value))
                    {
                        Entity.DisposalsAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DisposalsAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Interco Trans Account.
        /// </summary>
        public string IntercoTransAccount
        {
            get => Entity?.IntercoTransAccount;
            set
            {
                if (Entity != null)
                {
                    // An empty string and null are different values here, so clearing a code from
                    // null to empty text marks the wrapper dirty.
                    if (!Equals(Entity.IntercoTransAccount, value))
                    {
                        Entity.IntercoTransAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntercoTransAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Release On Disp Account.
        /// </summary>
        public string ReleaseOnDispAccount
        {
            get => Entity?.ReleaseOnDispAccount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReleaseOnDispAccount, value))
                    {
                        Entity.ReleaseOnDispAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReleaseOnDispAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Depn Interco Trans Account.
        /// </summary>
        public string DepnIntercoTransAccount
        {
            get => Entity?.DepnIntercoTransAccount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepnIntercoTransAccount, value))
                    {
                        Entity.DepnIntercoTransAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepnIntercoTransAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Loss Or Profit Account.
        /// </summary>
        public string LossOrProfitAccount
        {
            get => Entity?.LossOrProfitAccount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LossOrProfitAccount, value))
                    {
                        Entity.LossOrProfitAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LossOrProfitAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Impairment Account.
        /// </summary>
        public string ImpairmentAccount
        {
            get => Entity?.ImpairmentAccount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImpairmentAccount, value))
                    {
                        Entity.ImpairmentAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ImpairmentAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Accumulated Impairment Account.
        /// </summary>
        public string AccumulatedImpairmentAccount
        {
            get => Entity?.AccumulatedImpairmentAccount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccumulatedImpairmentAccount, value))
                    {
                        Entity.AccumulatedImpairmentAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccumulatedImpairmentAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Intercompany Loss Or Profit Account.
        /// </summary>
        public string ICLossOrProfitAccount
        {
            get => Entity?.ICLossOrProfitAccount;
            set
            {
                if (Entity != null)
                {
                    // Same comparison as the other account codes; no code is checked against
                    // another, so two accounts can hold the same code.
                    if (!Equals(Entity.ICLossOrProfitAccount, value))
                    {
                        Entity.ICLossOrProfitAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ICLossOrProfitAccount);
                }
            }
        }

        /// <summary>
        /// Gets or sets fixed asset subclass: Is For Vessel.
        /// </summary>
        public bool IsForVessel
        {
            // Same false fallback as Active when no entity is attached.
            get => Entity?.IsForVessel ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsForVessel, value))
                    {
                        Entity.IsForVessel = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsForVessel);
                }
            }
        }
        #endregion
    }
}
