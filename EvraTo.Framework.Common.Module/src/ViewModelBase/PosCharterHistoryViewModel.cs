/*
 * Wraps a charter order history record for editing. Each property forwards reads and writes to the
 * wrapped entity, marks the wrapper dirty only on a real change, and raises a change notification.
 * Validation is split between per-property rules (speed, RPM, order dates, type and six daily fuel
 * figures) and record-level checks in Validate and CheckAnyValueFilled, which also show an error
 * alert when they fail. The date rules rely on three events the owner subscribes to: two report
 * whether this record's start or end date is a duplicate, and one supplies the charter's delivery
 * date. Cleanup detaches the two duplicate-check handlers before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PosCharterHistoryViewModel : BaseEntityWrapper<PosCharterHistory>
    {
        #region Public Properties

        public decimal? HchAvgSpeed
        {
            get { return Entity?.HchAvgSpeed; }
            // With no entity, the assignment is dropped and no notification is raised. An
            // unchanged value still raises PropertyChanged but leaves the dirty flag alone. Every
            // other setter in this class follows the same pattern.
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchAvgSpeed, value))
                {
                    Entity.HchAvgSpeed = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchAvgSpeed);
            }
        }

        public decimal? HchDo
        {
            get { return Entity?.HchDo; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchDo, value))
                {
                    Entity.HchDo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchDo);
            }
        }

        public decimal? HchFo
        {
            get { return Entity?.HchFo; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchFo, value))
                {
                    Entity.HchFo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchFo);
            }
        }

        public decimal? HchGo
        {
            get { return Entity?.HchGo; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchGo, value))
                {
                    Entity.HchGo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchGo);
            }
        }

        public decimal? HchLng
        {
            get { return Entity?.HchLng; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchLng, value))
                {
                    Entity.HchLng = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchLng);
            }
        }

        public decimal? HchLsfo
        {
            get { return Entity?.HchLsfo; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchLsfo, value))
                {
                    Entity.HchLsfo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchLsfo);
            }
        }

        public decimal? HchCargoBoilOff
        {
            get { return Entity?.HchCargoBoilOff; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchCargoBoilOff, value))
                {
                    Entity.HchCargoBoilOff = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchCargoBoilOff);
            }
        }

        private bool _isReadOnly;

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false and alerts when the record is entirely empty: no type, neither order date,
        /// and no numeric field above zero. Zero or a negative number counts as not filled. For
        /// example, a record with only HchRpm = 0 fails, while HchRpm = 5 alone passes.
        /// </summary>
        public bool CheckAnyValueFilled()
        {
            bool valid = true;
            if (string.IsNullOrWhiteSpace(PlkId) && !HchOrderUpdatedDate.HasValue && !HchOrderUpdatedToDate.HasValue &&
                !(HchAvgSpeed.GetValueOrDefault() > 0) && !(HchRpm.GetValueOrDefault() > 0) &&
                !(HchFo.GetValueOrDefault() > 0) && !(HchLsfo.GetValueOrDefault() > 0) &&
                !(HchDo.GetValueOrDefault() > 0) &&
                !(HchGo.GetValueOrDefault() > 0) && !(HchLng.GetValueOrDefault() > 0) &&
                !(HchCargoBoilOff.GetValueOrDefault() > 0))
            {
                valid = false;
            }
            else valid = true; 
                // The alert is raised here rather than by the caller, so every call that finds an
                // empty record shows the dialog.
                if (!valid)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                        "At least one property value is required for order record entered.");
                }

                return valid;
            }

        #region Public Events

        /// <summary>
        /// Each handler receives this record and returns true when its date is a duplicate; the
        /// start-date and end-date rules consume the result.
        /// </summary>
        public event Func<PosCharterHistoryViewModel, bool> CheckHchOrderUpdatedDateForDuplicate;

        public event Func<PosCharterHistoryViewModel, bool> CheckHchOrderUpdatedToDateForDuplicate;

        /// <summary>
        /// Supplies the lower bound used by the start-date rule.
        /// </summary>
        public event Func<DateTime?> GetCharterDeliveryDate;

        #endregion

        #endregion

        #region Private Properties

        public DateTime? HchOrderUpdatedDate
        {
            get { return Entity?.HchOrderUpdatedDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchOrderUpdatedDate, value))
                {
                    Entity.HchOrderUpdatedDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchOrderUpdatedDate);
            }
        }

        public decimal? HchRpm
        {
            get { return Entity?.HchRpm; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchRpm, value))
                {
                    Entity.HchRpm = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchRpm);
            }
        }

        public DateTime? HchOrderUpdatedToDate
        {
            get { return Entity?.HchOrderUpdatedToDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HchOrderUpdatedToDate, value))
                {
                    Entity.HchOrderUpdatedToDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HchOrderUpdatedToDate);
            }
        }

        /// <summary>
        /// With no subscriber the date is never treated as a duplicate. With several subscribers, a
        /// multicast Func returns only the last handler's result.
        /// </summary>
        private bool IsHchOrderUpdatedDateDuplicate => CheckHchOrderUpdatedDateForDuplicate != null && CheckHchOrderUpdatedDateForDuplicate(this);

        private bool IsHchOrderUpdatedToDateDuplicate => CheckHchOrderUpdatedToDateForDuplicate != null && CheckHchOrderUpdatedToDateForDuplicate(this);

        /// <summary>
        /// Null when no handler is attached or the handler returns null, and in either case the
        /// delivery-date check in the start-date rule is skipped.
        /// </summary>
        private DateTime? CharterDeliveryDate => GetCharterDeliveryDate?.Invoke();

        #endregion

        #region Overrides

        /// <summary>
        /// base.Validate runs first on every call, so its side effects happen even when the fuel
        /// check fails. The record passes only if both succeed. Null fuel fields are read as zero,
        /// so HchFo = null with all other fuels at 0 gives noFuelConsumption = true and an error
        /// alert.
        /// </summary>
        public override bool Validate()
        {
            var result = base.Validate();
            var noFuelConsumption = HchFo.GetValueOrDefault() == 0 && HchDo.GetValueOrDefault() == 0 && HchGo.GetValueOrDefault() == 0 && HchLng.GetValueOrDefault() == 0 && HchCargoBoilOff.GetValueOrDefault() == 0 && HchLsfo.GetValueOrDefault() == 0;
            if (noFuelConsumption)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one fuel consumption is required");
            }

            return !noFuelConsumption && result;
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns the message for the first condition
        /// that fails, or null when the value is acceptable.
        /// </summary>
        private void AddPropertyValidations()
        {
            //Ordered Speed
            AddPropertyValidation(() => HchAvgSpeed, () =>
            {
                // Checked in the order blank, zero, then above 60.00. So 0 reports the zero
                // message, 60.01 reports the limit, and 60.00 passes.
                if (!HchAvgSpeed.HasValue)
                {
                    return "Ordered speed cannot be blank.";
                }
                else if (HchAvgSpeed.HasValue && HchAvgSpeed.Value == 0.0m)
                {
                    return "Ordered speed cannot be zero.";
                }
                else if (HchAvgSpeed.HasValue && HchAvgSpeed.Value > 60.00m)
                {
                    return "Ordered speed cannot be greater than 60.00.";
                }

                return null;
            });

            AddPropertyValidation(() => HchRpm, () =>
            {
                // Same ordering as the speed rule, with an upper limit of 999.0, so 999 passes and
                // 999.5 fails.
                if (!HchRpm.HasValue)
                {
                    return "RPM cannot be blank.";
                }
                else if (HchRpm.HasValue && HchRpm.Value == 0.0m)
                {
                    return "RPM cannot be zero.";
                }
                else if (HchRpm.HasValue && HchRpm.Value > 999.0m)
                {
                    return "RPM cannot be greater than 999.00";
                }

                return null;
            });

            //Ordered Start Date
            AddPropertyValidation(() => HchOrderUpdatedDate, () =>
            {
                // Only the first failing rule is reported, in this order: blank, earlier than the
                // delivery date, not strictly before the end date, then duplicate. Equal start and
                // end values fail the third rule here and are also rejected by the end-date rule
                // below.
                if (!HchOrderUpdatedDate.HasValue)
                {
                    return "Ordered start date cannot be blank.";
                }
                else if (HchOrderUpdatedDate.HasValue && CharterDeliveryDate.HasValue && HchOrderUpdatedDate.Value < CharterDeliveryDate.GetValueOrDefault())
                {
                    return "Ordered start date cannot be less than charter's delivery date.";
                }
                else if (HchOrderUpdatedDate.HasValue && HchOrderUpdatedToDate.HasValue && HchOrderUpdatedDate.Value >= HchOrderUpdatedToDate.Value)
                {
                    return "Ordered start date cannot be greater than or equal ordered end date.";
                }
                else if (HchOrderUpdatedDate.HasValue && IsHchOrderUpdatedDateDuplicate)
                {
                    // The type wording comes from mapping PlkId to a CharterOrderType through
                    // GetEnum and taking its description.
                    return $"This ordered start date already exist for {EnumsHelper.GetDescription(GetEnum<CharterOrderType>(PlkId))}.";
                }

                return null;
            });

            //Ordered End Date
            AddPropertyValidation(() => HchOrderUpdatedToDate, () =>
            {
                // A blank end date is allowed, because the ordering rule applies only when both
                // dates exist.
                if (HchOrderUpdatedToDate.HasValue && HchOrderUpdatedDate.HasValue && HchOrderUpdatedToDate.Value <= HchOrderUpdatedDate.Value)
                {
                    return "Ordered end date cannot be less than or equal ordered start date.";
                }
                else if (HchOrderUpdatedToDate.HasValue && IsHchOrderUpdatedToDateDuplicate)
                {
                    return $"This ordered end date already exist for {EnumsHelper.GetDescription(GetEnum<CharterOrderType>(PlkId))}.";
                }

                return null;
            });

            //Ordered Type
            AddPropertyValidation(() => PlkId, () =>
            {
                // Whitespace-only ids count as blank.
                if (string.IsNullOrWhiteSpace(PlkId))
                {
                    return "Type cannot be blank.";
                }

                return null;
            });


            // Fuel Consumptuion 

            AddPropertyValidation(() => HchFo, () => HorFo());
            AddPropertyValidation(() => HchDo, () => HorDo());
            AddPropertyValidation(() => HchGo, () => HorGo());
            AddPropertyValidation(() => HchLng, () => HorLNG());
            AddPropertyValidation(() => HchCargoBoilOff, () => HorCargoBoilOff());
            AddPropertyValidation(() => HchLsfo, () => HorLSFO());


        }

        /// <summary>
        /// Looks up the name of the enum member whose key value matches id, then parses that name.
        /// Enum.Parse throws if the name matches no member of T.
        /// </summary>
        private T GetEnum<T>(string id) where T : struct, IConvertible
        {
            var enumName = EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id);
            return (T)Enum.Parse(typeof(T), enumName);
        }

        /// <summary>
        /// Each subscribed handler is removed individually before the field is set to null, so this
        /// view model no longer references the owner's duplicate checks. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (CheckHchOrderUpdatedDateForDuplicate != null)
            {
                foreach (var d in CheckHchOrderUpdatedDateForDuplicate.GetInvocationList())
                {
                    CheckHchOrderUpdatedDateForDuplicate -= (Func<PosCharterHistoryViewModel, bool>)d;
                }

                CheckHchOrderUpdatedDateForDuplicate = null;
            }

            if (CheckHchOrderUpdatedToDateForDuplicate != null)
            {
                foreach (var d in CheckHchOrderUpdatedToDateForDuplicate.GetInvocationList())
                {
                    CheckHchOrderUpdatedToDateForDuplicate -= (Func<PosCharterHistoryViewModel, bool>)d;
                }

                CheckHchOrderUpdatedToDateForDuplicate = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// All six fuel rules share one limit. Null or any value up to 999.0 passes, while anything
        /// larger, such as 999.01, fails. The N2 format prints the limit as 999.00 using the
        /// current culture's separators. Blank and zero are not rejected here; Validate instead
        /// requires at least one non-zero fuel.
        /// </summary>
        private string HorFo()
        {
            if (HchFo != null && HchFo > 999.0m)
            {
                return $"Daily FO consumption cannot be greater than {999.0m:N2} (mt)";
            }

            return null;
        }

        private string HorDo()
        {
            if (HchDo != null && HchDo > 999.0m)
            {
                return $"Daily DO consumption cannot be greater than {999.0m:N2} (mt)";
            }

            return null;
        }

        private string HorGo()
        {
            if (HchGo != null && HchGo > 999.0m)
            {
                return $"Daily GO consumption cannot be greater than {999.0m:N2} (mt)";
            }

            return null;
        }

        private string HorLNG()
        {
            if (HchLng != null && HchLng > 999.0m)
            {
                return $"Daily LNG consumption cannot be greater than {999.0m:N2} (mt)";
            }

            return null;
        }

        private string HorCargoBoilOff()
        {
            if (HchCargoBoilOff != null && HchCargoBoilOff > 999.0m)
            {
                return $"Daily Cargo Boil Off consumption cannot be greater than {999.0m:N2} (mt)";
            }

            return null;
        }
        /// <summary>
        /// Same 999.0 cap and message pattern as the other fuel checks.
        /// </summary>
        private string HorLSFO()
        {
            if (HchLsfo != null && HchLsfo > 999.0m)
            {
                return $"Daily LSFO consumption cannot be greater than {999.0m:N2} (mt)";
            }

            return null;
        }


        /// <summary>
        /// Reads null when there is no entity. The setter skips both the write and the notification
        /// in that case.
        /// </summary>
        public string PlkId
        {
            get { return Entity != null ? Entity.PlkId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkId, value))
                    {
                        Entity.PlkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkId);
                }
            }
        }
    }
}
