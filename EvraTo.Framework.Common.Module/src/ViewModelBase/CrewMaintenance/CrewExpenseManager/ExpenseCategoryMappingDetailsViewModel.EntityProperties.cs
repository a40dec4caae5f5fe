/*
 * Exposes an ExpenseCategoryMappingDetails as bindable properties that read through to the wrapped
 * Entity, covering vessel, company, account, activity, category and recharge-type fields. A write
 * that changes a value marks the model dirty through AddConditionalIsDirty. SelectedCompanyType is
 * a text front for the numeric RechargeType: setting it parses the text and assigns RechargeType,
 * so its change reaches the entity and the dirty state through that property's setter. The
 * constructors that take a navigation context end by calling OnInitialised, and the
 * single-argument forms fix isStartMarkingDirty to true.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.CrewExpenses;



namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager
{
    /// <summary>
    /// Editable view model for one expense category mapping. Each property reads from and writes to
    /// the wrapped Entity. SelectedCompanyType and RechargeTypeShortCode exist only on this view
    /// model.
    /// </summary>
    public partial class ExpenseCategoryMappingDetailsViewModel : BaseEntityWrapper<ExpenseCategoryMappingDetails>
    {

	/// <summary>
	/// All entity-backed properties follow this pattern. With no Entity, the getter returns the
	/// type default and the setter does nothing. A changed value is written and marks the model
	/// dirty, and PropertyChanged is raised even when the value is unchanged.
	/// </summary>
	public int EacId
        {
            // For int, default is 0, so EacId reads 0 with no Entity, the same as an entity whose
            // id is 0.
            get => Entity != null ? Entity.EacId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EacId, value))
                    {
                        Entity.EacId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised inside the Entity check, so with no Entity no listener is notified
                    // for this property.
                    RaisePropertyChanged(() => EacId);
                }
            }
        }

        public string VesId
        {
            // For string properties, default is null, so a missing Entity and a null field read
            // the same.
            get => Entity != null ? Entity.VesId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesName
        {
            get => Entity != null ? Entity.VesName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        public int RechargeType
        {
            // SelectedCompanyType also writes this property, so a selector change lands here and
            // is dirty-tracked by this setter. Setting RechargeType directly does not update
            // SelectedCompanyType.
            get => Entity != null ? Entity.RechargeType : default;
            set
            {
                if (Entity != null)
                {
                    // Example: SelectedCompanyType going from "12" to "012" passes Set and parses
                    // to 12. It arrives here equal to the stored 12, so no dirty mark is added,
                    // though PropertyChanged below still fires.
                    if (!Equals(Entity.RechargeType, value))
                    {
                        Entity.RechargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeType);
                }
            }
        }


        public string Coyid
        {
            get => Entity != null ? Entity.Coyid : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Coyid, value))
                    {
                        Entity.Coyid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Coyid);
                }
            }
        }
        public string CoyName
        {
            get => Entity != null ? Entity.CoyName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }
        public string ChhId
        {
            get => Entity != null ? Entity.ChhId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChhId);
                }
            }
        }

        public string AccId
        {
            get => Entity != null ? Entity.AccId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        public string AccDescription
        {
            get => Entity != null ? Entity.AccDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccDescription, value))
                    {
                        Entity.AccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccDescription);
                }
            }
        }
        /// <summary>
        /// For bool, default is false, so with no Entity IsCancelled reads false.
        /// </summary>
        public bool IsCancelled
        {
            get => Entity != null ? Entity.IsCancelled : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public string ActivityDescription
        {
            get => Entity != null ? Entity.ActivityDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }

        public string RechargeTypeDescription
        {
            get => Entity != null ? Entity.RechargeTypeDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RechargeTypeDescription, value))
                    {
                        Entity.RechargeTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeTypeDescription);
                }
            }
        }

        public string CategoryDescription
        {
            get => Entity != null ? Entity.CategoryDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryDescription, value))
                    {
                        Entity.CategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryDescription);
                }
            }
        }

        public string ActivityShortCode
        {
            get => Entity != null ? Entity.ActivityShortCode : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityShortCode, value))
                    {
                        Entity.ActivityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityShortCode);
                }
            }
        }

        /// <summary>
        /// Wraps an existing mapping with isStartMarkingDirty set to true.
        /// </summary>
        public ExpenseCategoryMappingDetailsViewModel(ExpenseCategoryMappingDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true;
        /// both pass true as the last one. OnInitialised runs only after base construction has
        /// taken the entity.
        /// </summary>
        public ExpenseCategoryMappingDetailsViewModel(ExpenseCategoryMappingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty ExpenseCategoryMappingDetails with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public ExpenseCategoryMappingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Each call builds a fresh ExpenseCategoryMappingDetails, so two view models created this
        /// way never share an entity.
        /// </summary>
        public ExpenseCategoryMappingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExpenseCategoryMappingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so no validations are registered and
        /// SelectedCompanyType stays null.
        /// </summary>
        public ExpenseCategoryMappingDetailsViewModel()
        {

        }
        /// <summary>
        /// Text form of RechargeType for the screen's selector. Setting it pushes the parsed number
        /// into RechargeType, which is where dirty tracking happens.
        /// </summary>
        public string SelectedCompanyType
        {
            get => _selectedCompanyType;
            set
            {
                // Set returns true only when the new text differs from the stored text, so
                // re-selecting the same entry leaves RechargeType alone. For example, "12" sets
                // RechargeType to 12. Because the text is stored before parsing, text that fails
                // to parse stays in SelectedCompanyType while RechargeType keeps its old value.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    // Runs only when the text actually changed. Null or whitespace becomes 0. Any
                    // other text must parse as a 16-bit integer, so "abc" throws FormatException
                    // and "40000" throws OverflowException.
                    this.RechargeType = string.IsNullOrWhiteSpace(value) ? default(int) : Convert.ToInt16(value);
                }
            }
        }
        /// <summary>
        /// This property has no link to Entity or RechargeType. Set raises PropertyChanged only on
        /// a real change, and setting it never adds a dirty mark.
        /// </summary>
        public string RechargeTypeShortCode
        {
            get => _rechargeTypeShortCode;
            set => Set(() => RechargeTypeShortCode, ref _rechargeTypeShortCode, value);
        }



    }
}
