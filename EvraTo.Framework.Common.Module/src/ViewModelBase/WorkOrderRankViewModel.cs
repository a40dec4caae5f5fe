/*
 * Wraps a work order rank entity for editing the man-hours and cost assigned to a rank or
 * third-party position. Setters write to the entity only on change, mark the wrapper dirty, and
 * raise change notification while an entity exists. OnInitialised sets up the rank lookup and
 * makes the row read-only when TmrId is present. It then labels the row as staff or third-party
 * crew and registers validation rules last.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Lang;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderRankViewModel : BaseEntityWrapper<WorkOrderRank>
    {
        private MarineRankLookupControlViewModel _rankLookup;
        private bool _isReadOnly;
        private bool _isDuplicate;
        private bool _isFromRwd;

        private string _type;

        public float? ManHours
        {
            get { return Entity != null ? Entity.ManHours : default(float?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.ManHours, value ))
                    {
                        Entity.ManHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => ManHours );
                }
            }
        }

        public decimal Cost
        {
            // With no entity, Cost reads as zero rather than null.
            get { return Entity != null ? Entity.Cost : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.Cost, value ))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => Cost );
                }
            }
        }

        private void OnInitialised()
        {
            InitialiseRankLookup();
            IsReadOnly = !string.IsNullOrWhiteSpace( TmrId );

            // RnkId is tested first, so a row with TmrId, RnkId and ThirdPartyPosition all set is
            // labelled "Staff". Without a TmrId, Type keeps whatever value it already had.
            if (!string.IsNullOrWhiteSpace( TmrId ) && !string.IsNullOrWhiteSpace( RnkId ))
            {
                Type = "Staff";
            }
            else if (!string.IsNullOrWhiteSpace( TmrId ) && !string.IsNullOrWhiteSpace( ThirdPartyPosition ))
            {
                Type = "Third Party Crew";
            }

            CreateValidations();
        }

        private void CreateValidations()
        {
            // A rank is required only when ThirdPartyPosition is also blank, so a third-party row
            // passes without one.
            AddPropertyValidation( () => RnkId, () =>
                string.IsNullOrWhiteSpace( RnkId ) && string.IsNullOrWhiteSpace( ThirdPartyPosition )
                    ? $"Please enter rank; this field cannot be left blank."
                    : string.Empty );
            
            // The duplicate message appears only when a description is entered, so a blank
            // description never reports a duplicate.
            AddPropertyValidation( () => RankDescription, () => !string.IsNullOrWhiteSpace(RankDescription) && IsDuplicate ? "Rank already exists." : string.Empty);

            // Hours are not checked when _isFromRwd is set. Otherwise null gives the blank message
            // and zero or negatives give the second, so 0.5 passes and 0 fails.
            AddPropertyValidation( () => ManHours, () => !_isFromRwd && ManHours == null
                ? $"Hours cannot be blank."
                : !_isFromRwd && ManHours <= 0
                    ? $"Hours should be greater than 0."
                    : string.Empty );
        }
    }
}
