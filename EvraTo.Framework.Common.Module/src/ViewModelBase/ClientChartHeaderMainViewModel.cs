/*
 * Wraps a ClientChartHeaderMain entity, exposing company type, description, header id and a
 * deleted flag as bindable properties. The constructor always hands the base a new, empty
 * ClientChartHeaderMain and then calls OnInitialised. Setters skip everything while Entity is
 * null, call AddConditionalIsDirty only for a changed value, and otherwise always raise
 * PropertyChanged. Equality between wrappers uses ClhId, and AddValidationRules defines a rule
 * that the description must not be blank.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartHeaderMainViewModel : BaseEntityWrapper<ClientChartHeaderMain>
    {

        #region Properties

        public string AccountingCompanyType
        {
            get { return Entity?.AccountingCompanyType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyType, value))
                    {
                        Entity.AccountingCompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyType);
                }
            }
        }

        public string ChartDescription
        {
            get { return Entity?.ChartDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        public string ClhId
        {
            get { return Entity?.ClhId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClhId, value))
                    {
                        Entity.ClhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhId);
                }
            }
        }
       
        /// <summary>
        /// With no entity the getter reports false.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Callers cannot supply an existing entity, so each instance starts from a
        /// default-constructed ClientChartHeaderMain. isStartMarkingDirty is passed through
        /// unchanged, and the other two base flags are fixed to true.
        /// </summary>
        public ClientChartHeaderMainViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new ClientChartHeaderMain(), context, true, isStartMarkingDirty, true)
        {
            // Called only after the base constructor has run with the new entity.
            OnInitialised(); 
        }

        #endregion

        #region Methods


        /// <summary>
        /// Matches on ClhId alone, so two wrappers with ClhId "H1" are equal whatever their
        /// descriptions, and two null ids also match. vm must be non-null, since its ClhId is read
        /// directly.
        /// </summary>
        public bool Equals(ClientChartHeaderMainViewModel vm)
        {
            return Equals(vm.ClhId, ClhId);
        }

        private void AddValidationRules()
        {
            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => ChartDescription), () =>
            {
                // Null, empty and whitespace-only descriptions all produce the message, and any
                // other value returns null.
                if (string.IsNullOrWhiteSpace(ChartDescription))
                {
                    return  "Description is mandatory." ;
                }
                else
                {
                    return null;
                }
            });
        }

        #endregion
    }
}
