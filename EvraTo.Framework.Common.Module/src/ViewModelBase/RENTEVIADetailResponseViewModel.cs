/*
 * Wraps a RENTEVIADetailResponse for binding. Each property reads through to Entity and gives the
 * type's default when Entity is null. Each setter writes back and calls AddConditionalIsDirty only
 * when the value really changes, but still raises PropertyChanged. OnInitialised turns the
 * record's status description into a KPI colour held in SECAStatusColor: red while a change-over
 * is starting or the status is In, green once the change-over is completed, and Default otherwise.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RENTEVIADetailResponseViewModel : BaseEntityWrapper<RENTEVIADetailResponse>
    {
        /// <summary>
        /// Backing store for SECAStatusColor, the KPI colour that OnInitialised derives from the
        /// status.
        /// </summary>
        private KPI _SECAStatusColor;
        private bool _isChangeOverVisible;
        private UserMenuItem _selectedVessel;

        public DateTime EntryDate
        {
            // With no Entity this reads as DateTime.MinValue, the default for the non-nullable
            // type.
            get { return Entity == null ? default(DateTime) : Entity.EntryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntryDate, value))
                    {
                        Entity.EntryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntryDate);
                }
            }
        }

        public decimal? Hours
        {
            get { return Entity == null ? default(decimal?) : Entity.Hours; }
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed decimals compares numeric value, so setting 2.50 over 2.5
                    // counts as no change and leaves the dirty state alone; null to null is also
                    // equal.
                    if (!Equals(Entity.Hours, value))
                    {
                        Entity.Hours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hours);
                }
            }
        }

        public bool? IsFromChangeOverHour
        {
            // The type is nullable, so null stays distinct from false in both the getter and the
            // change test.
            get { return Entity == null ? default(bool?) : Entity.IsFromChangeOverHour; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFromChangeOverHour, value))
                    {
                        Entity.IsFromChangeOverHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromChangeOverHour);
                }
            }
        }

        public DateTime? CurrentStageStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.CurrentStageStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares the full date and time, so changing only the time
                    // of day still marks the record dirty.
                    if (!Equals(Entity.CurrentStageStartDate, value))
                    {
                        Entity.CurrentStageStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageStartDate);
                }
            }
        }

        public DateTime? CurrentStageEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.CurrentStageEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStageEndDate, value))
                    {
                        Entity.CurrentStageEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageEndDate);
                }
            }
        }

        public decimal? CurrentStageFromTankQuantity
        {
            get { return Entity == null ? default(decimal?) : Entity.CurrentStageFromTankQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStageFromTankQuantity, value))
                    {
                        Entity.CurrentStageFromTankQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageFromTankQuantity);
                }
            }
        }

        public decimal? CurrentStageToTankQuantity
        {
            get { return Entity == null ? default(decimal?) : Entity.CurrentStageToTankQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStageToTankQuantity, value))
                    {
                        Entity.CurrentStageToTankQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageToTankQuantity);
                }
            }
        }


        /// <summary>
        /// Status is matched by its description text, so a renamed RENTEVIAStatus description falls
        /// through and leaves the Default colour.
        /// </summary>
        private void OnInitialised()
        {
            // Set first, so a status that matches none of the four descriptions ends up Default.
            SECAStatusColor = KPI.Default;
            // The == comparison is ordinal and case-sensitive, so a description that differs only
            // in letter case does not match.
            if (StatusDescription == RENTEVIAStatus.StartChangeOver.GetDescription())
            {
                SECAStatusColor = KPI.Red;
            }
            else if (StatusDescription == RENTEVIAStatus.In.GetDescription())
            {
                // In also shows red, the same as StartChangeOver; for example, a status whose
                // description equals In's gives KPI.Red.
                SECAStatusColor = KPI.Red;
            }
            else if (StatusDescription == RENTEVIAStatus.Out.GetDescription())
            {
                // Out is set to Default explicitly, which is the same result as no match at all.
                SECAStatusColor = KPI.Default;
            }
            else if (StatusDescription == RENTEVIAStatus.CompletedChangeOver.GetDescription())
            {
                // Only a completed change-over gives green.
                SECAStatusColor = KPI.Green;
            }
        }

    }
}
