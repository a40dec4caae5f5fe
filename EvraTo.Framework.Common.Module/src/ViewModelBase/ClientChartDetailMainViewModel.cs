/*
 * Wraps a ClientChartDetailMain entity for binding, exposing eight of its fields as properties
 * that read from the wrapped Entity and write back into it. Every setter follows the same
 * sequence. While Entity is null it does nothing at all. Otherwise it copies the value only when
 * it differs, calls AddConditionalIsDirty after that copy, and raises PropertyChanged in either
 * case. Two wrappers count as equal when their CldId values match, and AddValidationRules
 * registers checks that the description and account code are not blank.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartDetailMainViewModel : BaseEntityWrapper<ClientChartDetailMain>
    {

       
        #region Properties

        /// <summary>
        /// Reads give null while Entity is null, and writes in that state are dropped without any
        /// notification.
        /// </summary>
        public string AccountDescription
        {
            get { return Entity?.AccountDescription; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals handles null on either side, so writing an identical
                    // string, or null over null, skips the dirty call.
                    if (!Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so bindings refresh after every write
                    // while an entity is present.
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }

        public int? ChartLevel
        {
            get { return Entity?.ChartLevel; }
            set
            {
                if (Entity != null)
                {
                    // For int? the boxed values are compared, so writing 3 over 3 leaves the dirty
                    // state alone, while writing 3 over null counts as a change.
                    if (!Equals(Entity.ChartLevel, value))
                    {
                        Entity.ChartLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartLevel);
                }
            }
        }

        public string CldClientAccNo
        {
            get { return Entity?.CldClientAccNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CldClientAccNo, value))
                    {
                        Entity.CldClientAccNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CldClientAccNo);
                }
            }
        }

        /// <summary>
        /// CldId is also the key that Equals below compares.
        /// </summary>
        public string CldId
        {
            get { return Entity?.CldId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CldId, value))
                    {
                        Entity.CldId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CldId);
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

        public string ParentAccountNumber
        {
            get { return Entity?.ParentAccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentAccountNumber, value))
                    {
                        Entity.ParentAccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentAccountNumber);
                }
            }
        }

        public string Posting
        {
            get { return Entity?.Posting; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Posting, value))
                    {
                        Entity.Posting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Posting);
                }
            }
        }

        public int? SequenceNumber
        {
            get { return Entity?.SequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

       #endregion

        #region Methods

        /// <summary>
        /// Two wrappers match when their CldId values match. For example, "A1" against "A1" gives
        /// true, and two null CldIds also give true because static Equals treats two nulls as
        /// equal. vm must not be null, since vm.CldId is read directly.
        /// </summary>
        public bool Equals(ClientChartDetailMainViewModel vm)
        {
            return Equals(vm.CldId, CldId);
        }

        /// <summary>
        /// Each rule is keyed by the property name taken from the lambda. It returns an error text
        /// when the value is null, empty or whitespace, and null otherwise, so a value of "  "
        /// fails.
        /// </summary>
        private void AddValidationRules()
        {
            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => AccountDescription), () => string.IsNullOrWhiteSpace(AccountDescription) ? "Description is missing." : null);
            base.ValidationRules.Add(ObservableObject.GetPropertyName(() => CldClientAccNo), () => string.IsNullOrWhiteSpace(CldClientAccNo) ? "Account code is missing." : null);
        }
        #endregion
    }
}
