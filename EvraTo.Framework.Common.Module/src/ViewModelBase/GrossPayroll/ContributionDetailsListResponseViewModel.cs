/*
 * Wraps a contribution details list response, exposing ContributionValue and PcrIsCancelled as
 * bindable properties over Entity. Unlike the hooked setters in the other wrappers, these write
 * straight through. They compare, store and mark the wrapper dirty on a difference, then raise
 * PropertyChanged. The private fields hold state kept on the view model rather than on Entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class ContributionDetailsListResponseViewModel : BaseEntityWrapper<ContributionDetailsListResponse>
    {
        private Lookup _selectedNationality;
        private bool _isUniqueCombination;
        private string _payscaleDescription;
        private ContributionTypeResponse _contributionTypeSelectedItem;


        /// <summary>
        /// Get and set ContributionValue.
        /// </summary>
        public decimal? ContributionValue
        {
            get
            {
                // With no Entity this returns 0, not null, so a missing entity reads as 0 while an
                // unset value on a present entity reads as null.
                return this.Entity != null ? this.Entity.ContributionValue : decimal.Zero;
            }

            set
            {
                if (this.Entity != null)
                {
                    // No changing or changed hooks run here, so only the dirty flag and the
                    // notification react to a new value.
                    if (!object.Equals(this.Entity.ContributionValue, value))
                    {
                        this.Entity.ContributionValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContributionValue);
                }
            }

        }

        /// <summary>
        /// Get and set PcrIsCancelled.
        /// </summary>
        public bool? PcrIsCancelled
        {
            get
            {
                return this.Entity?.PcrIsCancelled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PcrIsCancelled, value))
                    {
                        this.Entity.PcrIsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PcrIsCancelled);
                }
            }

        }

    }
}
