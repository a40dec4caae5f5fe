/*
 * Adds a commit flag to the SEPA country view model. The constructor hands the entity and context
 * to the base wrapper, stores whether the row is committed, and only then calls AddValidation.
 */
using System.Reflection;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class SepaCountryEntityViewModel : SepaCountryResponseViewModel
    {
        public bool IsCommitted
        {
            get { return _isCommitted; }
            set { Set(() => IsCommitted, ref _isCommitted, value); }
        }
        public SepaCountryEntityViewModel() { }

        /// <summary>
        /// The base constructor runs first, so Entity is already set when IsCommitted and
        /// AddValidation run; it defaults isStartMarkingDirty to true.
        /// </summary>
        public SepaCountryEntityViewModel(SepaCountryResponse entity, bool isCommited, INavigationContext context) : base(entity, context)
        {
            IsCommitted = isCommited;
            AddValidation();
        }
    }
}
