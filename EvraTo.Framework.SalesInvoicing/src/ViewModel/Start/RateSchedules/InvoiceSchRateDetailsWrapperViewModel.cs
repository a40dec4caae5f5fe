/*
 * Adapts one invoice schedule-rate detail record for display and editing. The rate and multiplier
 * setters round to two decimals, turn null into zero and write through to the base's LineItemRate
 * and LineItemRateMx. ActionToPerform reads the record's Attribute against the definitions given
 * at construction and returns the description of the first of four known attributes it finds. The
 * two day properties express the same day rule, once as full tooltip text and once as short cell
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class InvoiceSchRateDetailsWrapperViewModel : InvoiceScheduleRateDetailsMainViewModel
    {
        private decimal? _rate;
        public List<TableAttribute> AttributeDefinitionsForInvSRDetails;

        /// <summary>
        /// Math.Round with no mode rounds halves to even, so 2.345 is stored as 2.34 and 2.355 as
        /// 2.36; setting null stores 0.00, so it reads back as 0.00, not null.
        /// </summary>
        public decimal? LineItemRateMultiplier
        {
            get => LineItemRateMx;
            set
            {
                if (value != null)
                {
                    LineItemRateMx = Math.Round(value.Value, 2);
                }
                else
                {
                    LineItemRateMx = 0.00m;
                }
            }
        }

        /// <summary>
        /// Uses the same rounding and null handling as the multiplier, applied to LineItemRate; for
        /// example, 10.125 is stored as 10.12.
        /// </summary>
        public decimal? Rate
        {
            get => LineItemRate;
            set
            {
                if (value != null)
                {
                    LineItemRate = Math.Round(value.Value, 2);
                }
                else
                {
                    LineItemRate = 0.00m;
                }
            }
        }

        /// <summary>
        /// The attributes are checked in a fixed order, so a record that has both IncFrt and
        /// DaysInTransits reports only IncFrt. The result is null when no definitions were supplied
        /// or none of the four attributes is present.
        /// </summary>
        public string ActionToPerform
        {
            get
            {
                if (AttributeDefinitionsForInvSRDetails != null && AttributeDefinitionsForInvSRDetails.Any())
                {
                    // A new manager is built on every read from the current Attribute, so a change
                    // to Attribute shows on the next read.
                    AttributeManager<InvoiceScheduleRateDetailsAttribute> invoiceScheduleRateDetailsManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);

                    if (invoiceScheduleRateDetailsManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.IncFrt))
                    {
                        return InvoiceScheduleRateDetailsAttribute.IncFrt.GetDescription();
                    }
                    else if (invoiceScheduleRateDetailsManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.DaysInTransits))
                    {
                        return InvoiceScheduleRateDetailsAttribute.DaysInTransits.GetDescription();
                    }
                    else if (invoiceScheduleRateDetailsManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.DisInFreeTime))
                    {
                        return InvoiceScheduleRateDetailsAttribute.DisInFreeTime.GetDescription();
                    }
                    else if (invoiceScheduleRateDetailsManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.FullContainerizedSailing))
                    {
                        return InvoiceScheduleRateDetailsAttribute.FullContainerizedSailing.GetDescription();
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Always returns the DaysInTransits description, whatever attributes the record has.
        /// </summary>
        public string Type
        {
            get => InvoiceScheduleRateDetailsAttribute.DaysInTransits.GetDescription();
        }

        /// <summary>
        /// The actual-days flag outranks a stored count: with the flag true and NoOfDays 30 this
        /// returns the full label, with the flag not true it returns "30", and with neither it
        /// returns null.
        /// </summary>
        public string ActualDaysTooltip

        {
            get
            {
                // Only a true flag selects the label; any other value falls through to the day
                // count.
                if (IsActMonDays == true)
                {
                    return "Actual Days";
                }
                else if (NoOfDays != null)
                {
                    return NoOfDays.Value.ToString();
                }
                else return null;
            }
        }

        /// <summary>
        /// Follows the same rule as ActualDaysTooltip but returns an abbreviated label.
        /// </summary>
        public string ActualDays
        {
            get
            {
                if (IsActMonDays == true)
                {
                    return "Act. Days";
                }
                else if (NoOfDays != null)
                {
                    return NoOfDays.Value.ToString();
                }
                else return null;
            }
        }

        public InvoiceSchRateDetailsWrapperViewModel(InvoiceScheduleRateDetailsMain entity, INavigationContext context, List<TableAttribute> attributeDefinitionsForInvSRDetails, bool startDirtyMark) : base(entity, context, startDirtyMark)
        {
            AttributeDefinitionsForInvSRDetails = attributeDefinitionsForInvSRDetails;
        }
        public override void Cleanup()
        {
            // Only the reference is dropped; the list itself is left unchanged.
            if(AttributeDefinitionsForInvSRDetails != null)
            {
                AttributeDefinitionsForInvSRDetails = null;
            }
            base.Cleanup();
        }
    }
}
