/*
 * Binds a date, four decimal quantities and one flag of a detail record to the wrapped Entity, six
 * properties in all. Getters return null when there is no entity. All setters repeat the same
 * inline flow, so any change to the write-through rule has to be made in each property.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an RENTEVIA detail record; each property follows one pattern: skip when no entity, mark
    /// edited only on a real change, then notify.
    /// </summary>
    public partial class RENTEVIADetailViewModel : BaseEntityWrapper<RENTEVIADetail>
    {
        public DateTime? EstimatedEntryDate
        {
            // Null-conditional access returns null when Entity is null, so bound fields show empty
            // rather than throwing.
            get { return Entity?.EstimatedEntryDate; }
            set
            {
                if (Entity != null)
                {
                    // Equality is by ticks, so a date that differs only in Kind is ignored.
                    if (!Equals(Entity.EstimatedEntryDate, value))
                    {
                        Entity.EstimatedEntryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedEntryDate);
                }
            }
        }
        public decimal? ChangeOverHours
        {
            get { return Entity?.ChangeOverHours; }
            set
            {
                if (Entity != null)
                {
                    // Decimal comparison ignores trailing zeros: entering 1.50 over a stored 1.5
                    // is treated as no change, so the entity keeps the 1.5 representation.
                    if (!Equals(Entity.ChangeOverHours, value))
                    {
                        Entity.ChangeOverHours = value;
                        AddConditionalIsDirty();
                    }

                    // Notification fires on every set while an entity exists, so an unchanged edit
                    // still refreshes bindings.
                    RaisePropertyChanged(() => ChangeOverHours);
                }
            }
        }
        public decimal? RequiredSulphur
        {
            get { return Entity?.RequiredSulphur; }
            set
            {
                if (Entity != null)
                {
                    // A null value against a stored number counts as a change, so clearing the
                    // field stores null and calls AddConditionalIsDirty.
                    if (!Equals(Entity.RequiredSulphur, value))
                    {
                        Entity.RequiredSulphur = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequiredSulphur);
                }
            }
        }
        public decimal? HSFOSulphurContent
        {
            get { return Entity?.HSFOSulphurContent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HSFOSulphurContent, value))
                    {
                        Entity.HSFOSulphurContent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HSFOSulphurContent);
                }
            }
        }
        public decimal? LSFOSulphurContent
        {
            get { return Entity?.LSFOSulphurContent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LSFOSulphurContent, value))
                    {
                        Entity.LSFOSulphurContent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LSFOSulphurContent);
                }
            }
        }
        public bool? IsFromChangeOverHour
        {
            get { return Entity?.IsFromChangeOverHour; }
            set
            {
                if (Entity != null)
                {
                    // Null, false and true are three distinct states here, so moving from null to
                    // false counts as a change.
                    if (!Equals(Entity.IsFromChangeOverHour, value))
                    {
                        Entity.IsFromChangeOverHour = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFromChangeOverHour);
                }
            }
        }
    }
}
