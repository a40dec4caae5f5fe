/*
 * Wraps a TesterContract for binding, exposing Identifier, Description and DescriptionNumber2 as
 * write-through properties on the wrapped entity. Setters ignore writes while no entity is
 * wrapped, and call AddConditionalIsDirty only on an actual change. They notify on every accepted
 * write. As in the other wrappers, the constructors take a supplied entity or create a new one,
 * and start dirty marking unless false is passed.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TesterContractViewModel : BaseEntityWrapper<TesterContract>
    {
        public int Identifier
        { 
            // Returns 0 with no entity, which a binding cannot tell apart from a real Identifier
            // of 0.
            get => this.Entity?.Identifier ?? 0;
            set
            {
                if (this.Entity != null)
                {
                    // Example: with Identifier 7, setting 7 skips the dirty mark but still raises
                    // the notification below; setting 8 stores 8, marks dirty, then notifies.
                    if (!Equals(this.Entity.Identifier, value))
                    {
                       this.Entity.Identifier = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Identifier);                   
                }
            }
        }

        public string Description
        { 
            get => this.Entity?.Description;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Description, value))
                    {
                       this.Entity.Description = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);                   
                }
            }
        }

        public string DescriptionNumber2
        { 
            get => this.Entity?.DescriptionNumber2;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DescriptionNumber2, value))
                    {
                       this.Entity.DescriptionNumber2 = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DescriptionNumber2);                   
                }
            }
        }

        #region Constructors
        public TesterContractViewModel(TesterContract entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, unlike the overload that creates a new
        /// TesterContract, which passes true.
        /// </summary>
        public TesterContractViewModel(TesterContract entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public TesterContractViewModel(INavigationContext context) : this(context, true)
        {
        }

        public TesterContractViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TesterContract(), context, true, isStartMarkingDirty, true)
        {
        }

        public TesterContractViewModel()
        {
        }
        #endregion
    }
}
