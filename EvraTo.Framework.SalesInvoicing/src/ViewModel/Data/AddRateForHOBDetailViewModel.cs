/*
 * Edit view model for one HOB schedule rate detail row, built on the rate-details wrapper. The
 * unit of measure, category and calculation type selections copy their picked item's description
 * or identifier into the wrapper's string fields, and the validations read those fields rather
 * than the lookups. The calculation type also controls the day-count fields: any type other than
 * daily average clears IsActualMonDays and NoOfDays. The constructor registers all validation
 * rules once.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;

#endregion Using Directives

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class AddRateForHOBDetailViewModel : InvoiceSchRateDetailsWrapperViewModel
    {
        private AttributeManager<InvoiceScheduleRateDetailsAttribute> _attributeManager;
        private UnitOfMeasureMain _invUomSelected;
        private Lookup _categorySelected;
        private Lookup _calTypeSelected;
        private HOBCalculationType _calTypeEnum;

        public UnitOfMeasureMain InvUomSelected
        {
            get { return _invUomSelected; }
            set
            {
                // LineItemUom is synced only when Set reports a real change, so assigning the same
                // unit again leaves it untouched. A null unit clears it.
                if (Set(() => InvUomSelected, ref _invUomSelected, value))
                {
                    if (_invUomSelected != null)
                    {
                        LineItemUom = _invUomSelected.UnitOfMeasureDesciption;
                    }
                    else
                    {
                        LineItemUom = null;
                    }
                }
            }
        }

        public Lookup CategorySelected
        {
            get { return _categorySelected; }
            set
            {
                // Unlike InvUomSelected, the identifier copy below runs even when Set finds the
                // value unchanged.
                Set(() => CategorySelected, ref _categorySelected, value);
                // Copies the selected identifier, or clears it when the selection is cleared.
                CcaId = value != null ? value.Identifier : null;
            }
        }

        public Lookup CalTypeSelected
        {
            get { return _calTypeSelected; }
            set
            {
                Set(() => CalTypeSelected, ref _calTypeSelected, value);
                // The identifier is copied before the checks below; a null selection clears it.
                CalculationType = value != null ? value.Identifier : null;
                // A blank identifier leaves CalTypeEnum at its previous value rather than
                // resetting it.
                if (CalTypeSelected != null && !string.IsNullOrWhiteSpace(CalTypeSelected.Identifier))
                {
                    CalTypeEnum = CalTypeSelected.Identifier.GetEnumById<HOBCalculationType>();
                }
                // Any type other than daily average turns off actual month days and clears the day
                // count. A null selection skips this step, so those fields keep their values.
                if(CalTypeSelected != null && CalTypeSelected.Identifier != HOBCalculationType.DailyAverage.GetKeyValue())
                {
                    IsActualMonDays = false;
                    NoOfDays = null;
                }
            }
        }
        public bool IsActualMonDays
        {
            // The value is stored in the wrapper's nullable IsActMonDays, and a stored null reads
            // as false.
            get { return IsActMonDays.HasValue ? IsActMonDays.Value : false; }
            set
            {
                IsActMonDays = value;
                // The change notice is raised by hand because the value lives in the wrapper
                // rather than in a field passed to Set.
                RaisePropertyChanged(() => IsActualMonDays);

                // Turning the flag on clears any entered day count. Turning it off leaves NoOfDays
                // as it is.
                if (IsActualMonDays)
                {
                    NoOfDays = null;
                }
            }
        }

        public HOBCalculationType CalTypeEnum
        {
            get { return _calTypeEnum; }
            set { Set(() => CalTypeEnum, ref _calTypeEnum, value); }
        }

        public AddRateForHOBDetailViewModel(INavigationContext context, InvoiceScheduleRateDetailsMain entity, List<TableAttribute> attributeDefinitionsForInvSRDetails, bool startDirtyMark)
            : base(entity, context, attributeDefinitionsForInvSRDetails, startDirtyMark)
        {
            AddValidation();
        }

        /// <summary>
        /// Adds the property validations
        /// </summary>
        public void AddValidation()
        {
            // The receivable account is required only once FcsId has a value. While FcsId is
            // blank, any ArAccId passes.
            AddPropertyValidation(() => ArAccId, () =>
            {
                return !string.IsNullOrWhiteSpace(FcsId) && string.IsNullOrWhiteSpace(ArAccId) ? "Receivable account is missing." : string.Empty;
            });
            AddPropertyValidation(() => CurId, () => { return string.IsNullOrWhiteSpace(CurId) ? "Currency is missing." : string.Empty; });
            AddPropertyValidation(() => Rate, () =>
            {
                // The manager is rebuilt on every evaluation so the check reads the current
                // Attribute flags, and the rate is enforced only when the Rate attribute is set.
                // For example, with that flag a null rate gives the missing message, 0 or -5 gives
                // the greater-than-0 message, and 12.5 passes. Without the flag, any value passes.
                _attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);

                if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && !Rate.HasValue)
                    return "Item rate is missing.";
                else if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && Rate.HasValue && Rate.Value <= decimal.Zero)
                    return "Rate should be greater than 0.";

                return string.Empty;
            });
            AddPropertyValidation(() => NatId, () => { return string.IsNullOrWhiteSpace(NatId) ? "Nationality is missing." : string.Empty; });
            AddPropertyValidation(() => CalculationType, () => { return string.IsNullOrWhiteSpace(CalculationType) ? "Calculation Type is missing." : string.Empty; });
            // The rule checks the selected unit's id, not LineItemUom, so a selected unit with a
            // blank UnitOfMeasureId still fails.
            AddPropertyValidation(() => InvUomSelected, () => { return InvUomSelected != null && !string.IsNullOrWhiteSpace(InvUomSelected.UnitOfMeasureId) ? string.Empty : "Unit of Measure is Missing."; });

            // Rank and category are each required only when FnlCalBy holds the matching
            // calculate-by key. When FnlCalBy holds neither key, both stay optional.
            AddPropertyValidation(() => RnkId, () => { return FnlCalBy == EvraTo.Framework.SalesInvoicing.ViewModel.Data.HOBCalculateBy.HOBRank.GetKeyValue() && string.IsNullOrWhiteSpace(RnkId) ? "Rank is missing." : string.Empty; });
            AddPropertyValidation(() => CcaId, () => { return FnlCalBy == EvraTo.Framework.SalesInvoicing.ViewModel.Data.HOBCalculateBy.HOBCategory.GetKeyValue() && string.IsNullOrWhiteSpace(CcaId) ? "Category is missing." : string.Empty; });
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The manager built by the Rate rule is dropped before the base cleanup runs.
            if (_attributeManager != null)
                _attributeManager = null;

            base.Cleanup();
        }
    }
}
