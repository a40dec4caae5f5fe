//Module : EnvironmentalManagement

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public partial class RENTEVIALatitudeLongitudeDetailViewModel : BaseEntityWrapper<RENTEVIALatitudeLongitudeDetail>
    {
	    /// <summary>
	    /// Wraps the entity's full start timestamp; the view edits it through StartDateOnly and
	    /// StartTime, which OnInitialised splits out of this value.
	    /// </summary>
	    public DateTime? StartDate
        {
            // Reads null while no entity is wrapped. The setter then ignores the value and raises
            // no notification, so nothing is stored until an entity exists.
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        // Dirty is flagged only on a real change, but the notification below is
                        // raised either way so the bound control re-reads the entity value.
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => StartDate); 
                }
            }
        }
        
        
        /// <summary>
        /// Wraps the entity's end timestamp with the same rules as StartDate. OnInitialised splits
        /// it into EndDateOnly and EndTime, which are what the end validators check.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => EndDate); 
                }
            }
        }
        
        /// <summary>
        /// Split date and time parts bound separately in the view; validation works on these rather
        /// than on StartDate and EndDate.
        /// </summary>
        private DateTime? _startDateOnly;
        /// <summary>
        /// Holds a value on today's date whose TimeOfDay alone carries meaning. The date part is
        /// never compared.
        /// </summary>
        private DateTime? _startTime;
        /// <summary>
        /// Date part of the end timestamp at midnight. It is compared with DateToValidate.Date for
        /// the end-date and end-time ordering checks.
        /// </summary>
        private DateTime? _endDateOnly;
        private DateTime? _endTime;
        /// <summary>
        /// Timestamp of the previous stage; stage dates and times must not fall before it.
        /// </summary>
        private DateTime? _dateToValidate;

        /// <summary>
        /// Used only to build the change-over message text. While it is null, string concatenation
        /// renders it as nothing, giving "max calculated  Hrs.".
        /// </summary>
        private decimal? _maxHours = null;
        
        /// <summary>
        /// Whole or fractional degrees are stored as given; the setter does no range check. A value
        /// above 90 reaches the entity and is flagged only by the validator registered in
        /// OnInitialised.
        /// </summary>
        public decimal? LatitudeDegree
        {
            get { return Entity == null ? default(decimal?) : Entity.LatitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegree, value))
                    {
                        Entity.LatitudeDegree = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => LatitudeDegree); 
                }
            }
        }
        
        
        /// <summary>
        /// Decimal minutes, so seconds are expressed as a fraction. For example, 30 seconds is 0.5.
        /// </summary>
        public decimal? LatitudeMinute
        {
            get { return Entity == null ? default(decimal?) : Entity.LatitudeMinute; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMinute, value))
                    {
                        Entity.LatitudeMinute = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => LatitudeMinute); 
                }
            }
        }
        
        
        /// <summary>
        /// Like LatitudeDegree, the setter accepts any value. The 0 to 180 range is enforced only
        /// by validation.
        /// </summary>
        public decimal? LongitudeDegree
        {
            get { return Entity == null ? default(decimal?) : Entity.LongitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeDegree, value))
                    {
                        Entity.LongitudeDegree = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => LongitudeDegree); 
                }
            }
        }
        
        
        /// <summary>
        /// The setter does not range-check minutes either. The OnInitialised validator applies the
        /// same rounding rule as for latitude minutes.
        /// </summary>
        public decimal? LongitudeMinute
        {
            get { return Entity == null ? default(decimal?) : Entity.LongitudeMinute; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeMinute, value))
                    {
                        Entity.LongitudeMinute = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => LongitudeMinute); 
                }
            }
        }
        
        /// <summary>
        /// Splits loaded timestamps into date and time parts, then registers the field validators.
        /// Run once after the entity is set; calling it again would register every validator a
        /// second time.
        /// </summary>
        public void OnInitialised()
        {
            // When no start timestamp is loaded, StartDateOnly and StartTime stay null, so for a
            // start-applicable stage the start validators report the fields as blank.
            if(StartDate.HasValue && StartDate != null)
            {
                // Date drops the time of day. For example, a start at 14:30 gives midnight of that
                // day here, and today's date at 14:30 in StartTime.
                StartDateOnly = StartDate.Value.Date;
                // The time part is carried on today's date so a time picker can show it; only
                // TimeOfDay is read back from it.
                StartTime = DateTime.Today + StartDate.Value.TimeOfDay;
            }

            // The same split as the start timestamp. An absent EndDate leaves both end parts null.
            if (EndDate.HasValue && EndDate != null)
            {
                EndDateOnly = EndDate.Value.Date;
                EndTime = DateTime.Today + EndDate.Value.TimeOfDay;
            }

            // Stage keys for which a start date and time are required; for any other stage the
            // start validators return no error.
            List<string> lstStartDateApplicableStages = new List<string>();
            // Keys are compared with StageId by plain string equality. The lists are captured by
            // the validator closures, so StageId is read each time a validator runs, not when it
            // is registered.
            lstStartDateApplicableStages.Add(RENTEVIAChangeOverStage.CalculatedConversionTime.GetKeyValue());

            // Stage keys for which an end date and time are required.
            List<string> lstEndDateApplicableStages = new List<string>();
            // Both end stages require an end date and time. Only the switching stage gets the
            // change-over hours message.
            lstEndDateApplicableStages.Add(RENTEVIAChangeOverStage.EvidencingSwitchingOverToLSFO.GetKeyValue());
            lstEndDateApplicableStages.Add(RENTEVIAChangeOverStage.EntryInLogBookForDeviationFromPlanInCaseOfLSFO.GetKeyValue());

            // Each validator returns an error message, or null when the value passes. Because they
            // are closures, they see the property values current at the time they run.
            AddPropertyValidation(() => LatitudeDegree, () =>
            {
                // The empty check comes first, so a missing value never reaches the range
                // comparison that reads Value.
                if (!LatitudeDegree.HasValue)
                {
                    return "Latitude Degrees cannot be empty";
                }

                // Degrees and hemisphere are kept apart, so degrees are never negative and the
                // sign lives in LatitudeIndicator.
                if (LatitudeDegree.Value < 0 || LatitudeDegree.Value > 90)
                {
                    // Both bounds are inclusive, so 0 and 90 pass and 90.1 fails.
                    return "Degree value should be between 0 to 90.";
                }

                return null;
            });

            // Negative minutes fail before rounding is considered. For example, -0.04 is rejected
            // even though it would round to 0.0.
            AddPropertyValidation(() => LatitudeMinute, () =>
            {
                if (!LatitudeMinute.HasValue)
                {
                    return "Latitude Minutes cannot be empty";
                }

                // Rounding to one decimal first rejects values that would show as 60.0, such as
                // 59.96, while 59.94 passes as 59.9.
                if (LatitudeMinute.Value < 0 || Math.Round(LatitudeMinute.Value, 1) >= 60)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });

            // Any non-blank text passes. The direction is not checked against a fixed set of
            // letters here, and whitespace-only text counts as empty.
            AddPropertyValidation(() => LatitudeIndicator, () =>
            {
                if (string.IsNullOrWhiteSpace(LatitudeIndicator))
                {
                    return "Latitude Direction cannot be empty";
                }

                return null;
            });

            AddPropertyValidation(() => LongitudeIndicator, () =>
            {
                if (string.IsNullOrWhiteSpace(LongitudeIndicator))
                {
                    return "Longitude Direction cannot be empty";
                }

                return null;
            });

            // Same shape as the latitude degree check, with the upper bound raised to 180.
            AddPropertyValidation(() => LongitudeDegree, () =>
            {
                if (!LongitudeDegree.HasValue)
                {
                    return "Longitude Degrees cannot be empty";
                }

                // Inclusive bounds: 180 passes, 180.01 fails.
                if (LongitudeDegree.Value < 0 || LongitudeDegree.Value > 180)
                {
                    return "Degree value should be between 0 to 180.";
                }

                return null;
            });

            AddPropertyValidation(() => LongitudeMinute, () =>
            {
                if (!LongitudeMinute.HasValue)
                {
                    return "Longitude Minutes cannot be empty";
                }

                // The same rounding rule as latitude minutes: 59.94 passes and 59.95 fails,
                // because it rounds to 60.0.
                if (LongitudeMinute.Value < 0 || Math.Round(LongitudeMinute.Value, 1) >= 60)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });

            //Start Date Validations
            AddPropertyValidation(() => StartDateOnly, () =>
            {
                // A null or unlisted StageId matches nothing, so the start date is not required
                // and no error is returned.
                if (lstStartDateApplicableStages.Any(x => x == StageId))
                {
                    if (!StartDateOnly.HasValue)
                    {
                        return "Date cannot be blank.";
                    }
                    // The calculated conversion stage is exempt from the previous-stage check, so
                    // its start date may lie before DateToValidate.
                    if (StageId != RENTEVIAChangeOverStage.CalculatedConversionTime.GetKeyValue() && DateToValidate.HasValue && StartDateOnly.HasValue && StartDateOnly.Value.Date < DateToValidate.Value.Date)
                    {
                        // Only calendar dates are compared here. A start later on the same day as
                        // the previous stage passes this check whatever the time.
                        return "Date cannot be less than previous stage date fields.";
                    }
                }
                return null;
            });

            AddPropertyValidation(() => EndDateOnly, () =>
            {
                // For stages outside the end list, including the calculated conversion stage, the
                // end date may be blank or early without error.
                if (lstEndDateApplicableStages.Any(x => x == StageId))
                {
                    if (!EndDateOnly.HasValue)
                    {
                        return "Date cannot be blank.";
                    }
                    // Checked before the general ordering rule, so for this stage an early date
                    // gets the change-over hours message instead. The check compares only against
                    // DateToValidate; MaxHours appears only in the message text.
                    if (StageId == RENTEVIAChangeOverStage.EvidencingSwitchingOverToLSFO.GetKeyValue()
                        && DateToValidate.HasValue && EndDateOnly.HasValue && EndDateOnly.Value.Date < DateToValidate.Value.Date)
                    {
                        // For example, with a previous stage on day 5 and an end date on day 4,
                        // this returns the hours message even if the times would otherwise be
                        // fine.
                        return "Complete change over hours cannot be less than max calculated " + MaxHours + " Hrs.";
                    }

                    // For the switching stage this same condition already returned above. In
                    // practice this message is reached only by the log-book stage.
                    if (DateToValidate.HasValue && EndDateOnly.HasValue && EndDateOnly.Value.Date < DateToValidate.Value.Date)
                    {
                        return "Date cannot be less than previous stage date fields.";
                    }
                }
                return null;
            });

            // Only presence is checked. Unlike the end time, the start time is never compared with
            // DateToValidate.
            AddPropertyValidation(() => StartTime, () =>
            {
                if (lstStartDateApplicableStages.Any(x => x == StageId))
                {
                    if (!StartTime.HasValue)
                    {
                        return "Time cannot be blank.";
                    }
                }
                return null;
            });

            AddPropertyValidation(() => EndTime, () =>
            {
                // Worked case with the previous stage at 10:00 and an end on the same date. On the
                // switching stage, 09:30 gets the hours message, 10:00 gets the general message
                // and 10:30 passes. On the log-book stage, both 09:30 and 10:00 get the general
                // message.
                if (lstEndDateApplicableStages.Any(x => x == StageId))
                {
                    if (!EndTime.HasValue)
                    {
                        return "Time cannot be blank.";
                    }
                    // Time is compared only when the end date falls on the previous stage's date;
                    // a later date passes whatever the time.
                    if (StageId == RENTEVIAChangeOverStage.EvidencingSwitchingOverToLSFO.GetKeyValue()
                        && DateToValidate.HasValue && EndDateOnly.HasValue && EndTime.HasValue
                        //date is the same
                        && EndDateOnly.Value.Date == DateToValidate.Value.Date
                        && EndTime.Value.TimeOfDay < DateToValidate.Value.TimeOfDay)
                    {
                        return "Complete change over hours cannot be less than max calculated " + MaxHours + " Hrs.";
                    }

                    // An equal time is rejected here, unlike the stage-specific check above, which
                    // rejects only an earlier time. So at equal times this stage still fails, but
                    // with this message.
                    if (DateToValidate.HasValue && EndDateOnly.HasValue && EndTime.HasValue
                        && EndDateOnly.Value.Date == DateToValidate.Value.Date
                        && EndTime.Value.TimeOfDay <= DateToValidate.Value.TimeOfDay)
                    {
                        return "Time cannot be less than or equal to previous stage time fields.";
                    }
                }
                return null;
            });

        }


        /// <summary>
        /// The split fields live only on the view model. Setting one marks nothing dirty and does
        /// not write back to the entity's StartDate or EndDate. It always raises a notification,
        /// even when the value is unchanged.
        /// </summary>
        public DateTime? StartDateOnly
        {
            get { return _startDateOnly; }
            set
            {
                _startDateOnly = value;
                RaisePropertyChanged(() => StartDateOnly);
            }
        }

        /// <summary>
        /// Expected to carry today's date plus a time, as OnInitialised sets it. Validators read
        /// only its presence.
        /// </summary>
        public DateTime? StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                RaisePropertyChanged(() => StartTime);
            }
        }

        /// <summary>
        /// Stored as given; validators compare only its Date part.
        /// </summary>
        public DateTime? EndDateOnly
        {
            get { return _endDateOnly; }
            set
            {
                _endDateOnly = value;
                RaisePropertyChanged(() => EndDateOnly);
            }
        }

        /// <summary>
        /// Only TimeOfDay is compared, against DateToValidate.TimeOfDay. This happens only when the
        /// end date equals the previous stage's date.
        /// </summary>
        public DateTime? EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                RaisePropertyChanged(() => EndTime);
            }
        }

        /// <summary>
        /// Supplied from outside for the stage being edited. While it is null, every ordering check
        /// is skipped and only the blank checks apply.
        /// </summary>
        public DateTime? DateToValidate
        {
            get { return _dateToValidate; }
            set
            {
                _dateToValidate = value;
                RaisePropertyChanged(() => DateToValidate);
            }
        }

        /// <summary>
        /// Shown in the change-over messages but never compared with any date or time.
        /// </summary>
        public decimal? MaxHours
        {
            get { return _maxHours; }
            set
            {
                _maxHours = value;
                RaisePropertyChanged(() => MaxHours);
            }
        }
        /// <summary>
        /// Reads null without an entity. Changes are compared by string value, so assigning the
        /// same text does not mark the entity dirty.
        /// </summary>
        public string LatitudeIndicator
        {
            get { return Entity != null ? Entity.LatitudeIndicator : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeIndicator, value))
                    {
                        Entity.LatitudeIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LatitudeIndicator);
                }
            }
        }

        /// <summary>
        /// Same rules as LatitudeIndicator; blank text is rejected only by the OnInitialised
        /// validator.
        /// </summary>
        public string LongitudeIndicator
        {
            get { return Entity != null ? Entity.LongitudeIndicator : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeIndicator, value))
                    {
                        Entity.LongitudeIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LongitudeIndicator);
                }
            }
        }

        /// <summary>
        /// Selects which date and time validators apply. Changing it after OnInitialised takes
        /// effect at the next validation run, because the rules read it each time.
        /// </summary>
        public string StageId
        {
            get { return Entity != null ? Entity.StageId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StageId, value))
                    {
                        Entity.StageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StageId);
                }
            }
        }
        /// <summary>
        /// Plain pass-through to the entity, dirty only on a changed value. No validator is
        /// registered for it.
        /// </summary>
        public string EquipmentDetailId
        {
            get { return Entity == null ? default(string) : Entity.EquipmentDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentDetailId, value))
                    {
                        Entity.EquipmentDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentDetailId);
                }
            }
        }

        /// <summary>
        /// Pass-through to the entity, with the same change and notification rules as the other
        /// string identifiers.
        /// </summary>
        public string EquipmentTypeId
        {
            get { return Entity == null ? default(string) : Entity.EquipmentTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentTypeId, value))
                    {
                        Entity.EquipmentTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentTypeId);
                }
            }
        }

        /// <summary>
        /// Pass-through to the entity. An unchanged value still raises a notification but leaves
        /// dirty state untouched.
        /// </summary>
        public string LatitudeLongitudeId
        {
            get { return Entity == null ? default(string) : Entity.LatitudeLongitudeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeLongitudeId, value))
                    {
                        Entity.LatitudeLongitudeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeLongitudeId);
                }
            }
        }

        /// <summary>
        /// Wraps a freshly created entity, so every entity-backed property starts null.
        /// OnInitialised therefore leaves the split date and time fields null.
        /// </summary>
        public RENTEVIALatitudeLongitudeDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new RENTEVIALatitudeLongitudeDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and leaves the remaining base options to the base defaults.
        /// OnInitialised must still be called once to split its timestamps and register validation.
        /// </summary>
        public RENTEVIALatitudeLongitudeDetailViewModel(RENTEVIALatitudeLongitudeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Like the two-argument constructor, but forwards isFromNavigation to the base class. The
        /// split fields and validators still wait for OnInitialised.
        /// </summary>
        public RENTEVIALatitudeLongitudeDetailViewModel(RENTEVIALatitudeLongitudeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isFromNavigation)
            : base(entity, context, isFromNavigation)
        {
        }
    }
}
