/*
 * Exposes the nullable decimal limit fields of a wrapped AcccompanyextraInfoResponse as bindable
 * properties, and defines ordering and no-gap rules over them. Each getter reads straight from
 * Entity and yields null when there is none. Each setter writes to Entity, calls
 * AddConditionalIsDirty only when the value actually differs, then raises a change notification.
 * The limits form five independent chains: invoice, credit note, sales invoice and sales credit
 * note with levels 1 to 5, and journal with levels 1 to 6. CreateValidations registers one rule
 * per level through AddPropertyValidation, and each rule reads the neighbouring levels of the same
 * chain.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated
{
    /// <summary>
    /// Holds no state of its own: every property is a view over the Entity supplied by the base
    /// wrapper, so a change made here is written straight onto that response object, and reading a
    /// property never raises a notification or touches the dirty state.
    /// </summary>
    public class AcccompanyextraInfoDetailViewModel :
        EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<
            EvraTo.Framework.Common.Model.Finance.AcccompanyextraInfoResponse>
    {
        /// <summary>
        /// First credit note level; every property in this class repeats this exact get/set shape
        /// and differs only in the entity field it maps to, so a change to the pattern has to be
        /// made in all of them.
        /// </summary>
        public decimal? AceCreditNoteLimit1
        {
            get
            {
                // Null-conditional access lets the property be read before an entity is assigned,
                // giving null instead of a NullReferenceException.
                return Entity
                    ?.AceCreditNoteLimit1;
            }
            set
            {
                // With no entity the assignment is dropped: nothing is stored,
                // AddConditionalIsDirty is not called and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and null against a number as
                    // different, and compares decimals by numeric value, so setting 10.00 over a
                    // stored 10 counts as no change; the entity keeps 10 and the dirty call is
                    // skipped.
                    if (!object.Equals(Entity.AceCreditNoteLimit1, value))
                    {
                        Entity.AceCreditNoteLimit1 = value;
                        // Reached only when the stored value really changed, so re-entering the
                        // same value leaves the dirty state alone.
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even if the value was unchanged; the
                    // lambda refers to the property itself rather than to a string name.
                    RaisePropertyChanged(
                        () => AceCreditNoteLimit1);
                }
            }
        }
        public decimal? AceCreditNoteLimit2
        {
            get
            {
                return Entity
                    ?.AceCreditNoteLimit2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceCreditNoteLimit2, value))
                    {
                        Entity.AceCreditNoteLimit2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceCreditNoteLimit2);
                }
            }
        }
        public decimal? AceCreditNoteLimit3
        {
            get
            {
                return Entity
                    ?.AceCreditNoteLimit3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceCreditNoteLimit3, value))
                    {
                        Entity.AceCreditNoteLimit3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceCreditNoteLimit3);
                }
            }
        }
        public decimal? AceCreditNoteLimit4
        {
            get
            {
                return Entity
                    ?.AceCreditNoteLimit4;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceCreditNoteLimit4, value))
                    {
                        Entity.AceCreditNoteLimit4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceCreditNoteLimit4);
                }
            }
        }
        /// <summary>
        /// Highest credit note level; its validator only compares it with level 4, so leaving it
        /// blank is accepted by that validator.
        /// </summary>
        public decimal? AceCreditNoteLimit5
        {
            get
            {
                return Entity
                    ?.AceCreditNoteLimit5;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceCreditNoteLimit5, value))
                    {
                        Entity.AceCreditNoteLimit5 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceCreditNoteLimit5);
                }
            }
        }
        /// <summary>
        /// Invoice limits, levels 1 to 5, with the same pass-through pattern; their rules in
        /// CreateValidations form an ordered chain that never looks at the other groups.
        /// </summary>
        public decimal? AceInvoiceLimit1
        {
            get
            {
                return Entity
                    ?.AceInvoiceLimit1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceInvoiceLimit1, value))
                    {
                        Entity.AceInvoiceLimit1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceInvoiceLimit1);
                }
            }
        }
        public decimal? AceInvoiceLimit2
        {
            get
            {
                return Entity
                    ?.AceInvoiceLimit2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceInvoiceLimit2, value))
                    {
                        Entity.AceInvoiceLimit2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceInvoiceLimit2);
                }
            }
        }
        public decimal? AceInvoiceLimit3
        {
            get
            {
                return Entity
                    ?.AceInvoiceLimit3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceInvoiceLimit3, value))
                    {
                        Entity.AceInvoiceLimit3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceInvoiceLimit3);
                }
            }
        }
        public decimal? AceInvoiceLimit4
        {
            get
            {
                return Entity
                    ?.AceInvoiceLimit4;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceInvoiceLimit4, value))
                    {
                        Entity.AceInvoiceLimit4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceInvoiceLimit4);
                }
            }
        }
        /// <summary>
        /// Top invoice level; no level above it exists, so no rule ever requires it to be filled.
        /// </summary>
        public decimal? AceInvoiceLimit5
        {
            get
            {
                return Entity
                    ?.AceInvoiceLimit5;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceInvoiceLimit5, value))
                    {
                        Entity.AceInvoiceLimit5 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceInvoiceLimit5);
                }
            }
        }
        /// <summary>
        /// Journal limits are the only chain with a sixth level, so their rules include a blank
        /// check on level 5 and an ordering check on level 6 that the other chains lack.
        /// </summary>
        public decimal? AceJournalLimit1
        {
            get
            {
                return Entity
                    ?.AceJournalLimit1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceJournalLimit1, value))
                    {
                        Entity.AceJournalLimit1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceJournalLimit1);
                }
            }
        }
        public decimal? AceJournalLimit2
        {
            get
            {
                return Entity
                    ?.AceJournalLimit2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceJournalLimit2, value))
                    {
                        Entity.AceJournalLimit2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceJournalLimit2);
                }
            }
        }
        public decimal? AceJournalLimit3
        {
            get
            {
                return Entity
                    ?.AceJournalLimit3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceJournalLimit3, value))
                    {
                        Entity.AceJournalLimit3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceJournalLimit3);
                }
            }
        }
        public decimal? AceJournalLimit4
        {
            get
            {
                return Entity
                    ?.AceJournalLimit4;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceJournalLimit4, value))
                    {
                        Entity.AceJournalLimit4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceJournalLimit4);
                }
            }
        }
        public decimal? AceJournalLimit5
        {
            get
            {
                return Entity
                    ?.AceJournalLimit5;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceJournalLimit5, value))
                    {
                        Entity.AceJournalLimit5 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceJournalLimit5);
                }
            }
        }
        /// <summary>
        /// Highest journal level; its validator only checks that it is strictly greater than level
        /// 5.
        /// </summary>
        public decimal? AceJournalLimit6
        {
            get
            {
                return Entity
                    ?.AceJournalLimit6;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceJournalLimit6, value))
                    {
                        Entity.AceJournalLimit6 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceJournalLimit6);
                }
            }
        }
        /// <summary>
        /// Sales credit note limits, levels 1 to 5; no rule compares them with the
        /// AceCreditNoteLimit values, so the two chains can hold unrelated numbers.
        /// </summary>
        public decimal? AceSalesCreditNoteLimit1
        {
            get
            {
                return Entity
                    ?.AceSalesCreditNoteLimit1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesCreditNoteLimit1, value))
                    {
                        Entity.AceSalesCreditNoteLimit1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesCreditNoteLimit1);
                }
            }
        }
        public decimal? AceSalesCreditNoteLimit2
        {
            get
            {
                return Entity
                    ?.AceSalesCreditNoteLimit2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesCreditNoteLimit2, value))
                    {
                        Entity.AceSalesCreditNoteLimit2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesCreditNoteLimit2);
                }
            }
        }
        public decimal? AceSalesCreditNoteLimit3
        {
            get
            {
                return Entity
                    ?.AceSalesCreditNoteLimit3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesCreditNoteLimit3, value))
                    {
                        Entity.AceSalesCreditNoteLimit3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesCreditNoteLimit3);
                }
            }
        }
        public decimal? AceSalesCreditNoteLimit4
        {
            get
            {
                return Entity
                    ?.AceSalesCreditNoteLimit4;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesCreditNoteLimit4, value))
                    {
                        Entity.AceSalesCreditNoteLimit4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesCreditNoteLimit4);
                }
            }
        }
        public decimal? AceSalesCreditNoteLimit5
        {
            get
            {
                return Entity
                    ?.AceSalesCreditNoteLimit5;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesCreditNoteLimit5, value))
                    {
                        Entity.AceSalesCreditNoteLimit5 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesCreditNoteLimit5);
                }
            }
        }
        /// <summary>
        /// Sales invoice limits, levels 1 to 5; likewise validated only against each other.
        /// </summary>
        public decimal? AceSalesInvoiceLimit1
        {
            get
            {
                return Entity
                    ?.AceSalesInvoiceLimit1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesInvoiceLimit1, value))
                    {
                        Entity.AceSalesInvoiceLimit1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesInvoiceLimit1);
                }
            }
        }
        public decimal? AceSalesInvoiceLimit2
        {
            get
            {
                return Entity
                    ?.AceSalesInvoiceLimit2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesInvoiceLimit2, value))
                    {
                        Entity.AceSalesInvoiceLimit2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesInvoiceLimit2);
                }
            }
        }
        public decimal? AceSalesInvoiceLimit3
        {
            get
            {
                return Entity
                    ?.AceSalesInvoiceLimit3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesInvoiceLimit3, value))
                    {
                        Entity.AceSalesInvoiceLimit3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesInvoiceLimit3);
                }
            }
        }
        public decimal? AceSalesInvoiceLimit4
        {
            get
            {
                return Entity
                    ?.AceSalesInvoiceLimit4;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesInvoiceLimit4, value))
                    {
                        Entity.AceSalesInvoiceLimit4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesInvoiceLimit4);
                }
            }
        }
        public decimal? AceSalesInvoiceLimit5
        {
            get
            {
                return Entity
                    ?.AceSalesInvoiceLimit5;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AceSalesInvoiceLimit5, value))
                    {
                        Entity.AceSalesInvoiceLimit5 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(
                        () => AceSalesInvoiceLimit5);
                }
            }
        }

        /// <summary>
        /// Pairs each limit property with a function that returns an error message, or string.Empty
        /// when the rule holds. Within a chain, level n must be strictly greater than level n-1
        /// when both are set, and level n must be filled when level n+1 is set. The messages name
        /// only the level number, so the same text is shared by all five chains.
        /// </summary>
        private void CreateValidations()
        {
            // Level 1 has no lower neighbour, so only the gap rule applies: (null, 100) fails,
            // while (null, null) and (50, null) pass.
            AddPropertyValidation(() => AceInvoiceLimit1, () =>
            {
                if (!AceInvoiceLimit1.HasValue
                    && AceInvoiceLimit2.HasValue)
                {
                    return "Level 1 limit cannot be blank.";
                }
                return string.Empty;
            });
            // Each blank rule looks only one level up, so for (100, null, null, 400) level 3
            // reports blank but level 2 does not, because level 3 is empty; once level 3 is
            // filled, level 2 reports instead.
            AddPropertyValidation(() => AceInvoiceLimit2, () =>
            {
                // Lifted comparison on decimal? is false when either side is null, so ordering is
                // enforced only when both levels are filled: (100, 100) and (200, 100) fail, (100,
                // 200) passes, and (100, null) or (null, 200) pass this check.
                if (AceInvoiceLimit1 >= AceInvoiceLimit2)
                {
                    return "Level 2 limit cannot be less than or equal to level 1 limit.";
                }
                // Both alternatives of the OR require level 3, and the outer AND requires level 2
                // blank, so the test reduces to level 3 set with level 2 blank; level 1 does not
                // change the outcome. (50, null, 300) and (null, null, 300) fail, and (50, null,
                // null) passes.
                if (((((AceInvoiceLimit3.HasValue && !AceInvoiceLimit2.HasValue)
                    || (AceInvoiceLimit1.HasValue && AceInvoiceLimit3.HasValue))
                    && (AceInvoiceLimit2.HasValue == false))))
                {
                    return "Level 2 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceInvoiceLimit3, () =>
            {
                // Adjacent ordering one level up; with level 2 blank it cannot fire, so (500,
                // null, 100) produces no ordering error at all, only the level 2 blank message.
                if (AceInvoiceLimit2 >= AceInvoiceLimit3)
                {
                    return "Level 3 limit cannot be less than or equal to level 2 limit.";
                }
                // Because == binds tighter than &&, the last term reads as level 4 set and level 3
                // not set. The second alternative repeats that and adds levels 1 and 2, so the
                // whole test is level 4 set with level 3 blank.
                if (((((AceInvoiceLimit4.HasValue && !AceInvoiceLimit3.HasValue)
                    || ((AceInvoiceLimit1.HasValue && AceInvoiceLimit2.HasValue)
                    && (AceInvoiceLimit4.HasValue && AceInvoiceLimit3.HasValue == false))))))
                {
                    return "Level 3 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceInvoiceLimit4, () =>
            {
                // Same strict check: level 3 at 300 and level 4 at 300 fails; level 4 at 301
                // passes.
                if (AceInvoiceLimit3 >= AceInvoiceLimit4)
                {
                    return "Level 4 limit cannot be less than or equal to level 3 limit.";
                }
                // Here && binds tighter than ||, so the condition is (level 5 set and level 4
                // blank) OR (levels 1 to 3 set AND level 5 set and level 4 blank). The second term
                // implies the first, so the result depends only on levels 4 and 5.
                if (((((AceInvoiceLimit5.HasValue && !AceInvoiceLimit4.HasValue)
                    || ((AceInvoiceLimit1.HasValue && AceInvoiceLimit2.HasValue)
                    && AceInvoiceLimit3.HasValue) && (AceInvoiceLimit5.HasValue && AceInvoiceLimit4.HasValue
                    == false)))))
                {
                    return "Level 4 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceInvoiceLimit5, () =>
            {
                // Top of the invoice chain: only the ordering rule applies, and a blank level 5
                // always passes it.
                if (AceInvoiceLimit4 >= AceInvoiceLimit5)
                {
                    return "Level 5 limit cannot be less than or equal to level 4 limit.";
                }
                return string.Empty;
            });
            // Credit note chain: the same five rules as the invoice chain, applied to the
            // AceCreditNoteLimit fields with identical messages.
            AddPropertyValidation(() => AceCreditNoteLimit1, () =>
            {
                if (!AceCreditNoteLimit1.HasValue
                    && AceCreditNoteLimit2.HasValue)
                {
                    return "Level 1 limit cannot be blank.";
                }
                return string.Empty;
            });
            // As with invoices, equal adjacent values fail, so level 2 must be strictly above
            // level 1.
            AddPropertyValidation(() => AceCreditNoteLimit2, () =>
            {
                if (AceCreditNoteLimit1 >= AceCreditNoteLimit2)
                {
                    return "Level 2 limit cannot be less than or equal to level 1 limit.";
                }
                // Reduces to credit note level 3 set with level 2 blank; the level 1 term does not
                // affect the result.
                if (((((AceCreditNoteLimit3.HasValue && !AceCreditNoteLimit2.HasValue)
                    || (AceCreditNoteLimit1.HasValue && AceCreditNoteLimit3.HasValue))
                    && (AceCreditNoteLimit2.HasValue == false))))
                {
                    return "Level 2 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceCreditNoteLimit3, () =>
            {
                if (AceCreditNoteLimit2 >= AceCreditNoteLimit3)
                {
                    return "Level 3 limit cannot be less than or equal to level 2 limit.";
                }
                // Reduces to credit note level 4 set with level 3 blank, for the same precedence
                // reason as the invoice level 3 rule.
                if (((((AceCreditNoteLimit4.HasValue && !AceCreditNoteLimit3.HasValue)
                    || ((AceCreditNoteLimit1.HasValue && AceCreditNoteLimit2.HasValue)
                    && (AceCreditNoteLimit4.HasValue && AceCreditNoteLimit3.HasValue == false))))))
                {
                    return "Level 3 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceCreditNoteLimit4, () =>
            {
                if (AceCreditNoteLimit3 >= AceCreditNoteLimit4)
                {
                    return "Level 4 limit cannot be less than or equal to level 3 limit.";
                }
                // The alternative over levels 1 to 3 repeats the first condition, so only levels 4
                // and 5 decide this rule.
                if (((((AceCreditNoteLimit5.HasValue && !AceCreditNoteLimit4.HasValue)
                    || ((AceCreditNoteLimit1.HasValue && AceCreditNoteLimit2.HasValue)
                    && AceCreditNoteLimit3.HasValue) && (AceCreditNoteLimit5.HasValue
                    && AceCreditNoteLimit4.HasValue == false)))))
                {
                    return "Level 4 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceCreditNoteLimit5, () =>
            {
                // Only ordering; credit note level 5 may stay blank.
                if (AceCreditNoteLimit4 >= AceCreditNoteLimit5)
                {
                    return "Level 5 limit cannot be less than or equal to level 4 limit.";
                }
                return string.Empty;
            });
            // Sales invoice chain, the same rule shape again, over the AceSalesInvoiceLimit
            // fields.
            AddPropertyValidation(() => AceSalesInvoiceLimit1, () =>
            {
                if (!AceSalesInvoiceLimit1.HasValue
                    && AceSalesInvoiceLimit2.HasValue)
                {
                    return "Level 1 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesInvoiceLimit2, () =>
            {
                // The comparison is split over two lines but is the same strict adjacent check;
                // null on either side skips it.
                if (AceSalesInvoiceLimit1
                    >= AceSalesInvoiceLimit2)
                {
                    return "Level 2 limit cannot be less than or equal to level 1 limit.";
                }
                // Reduces to sales invoice level 3 set with level 2 blank; (null, null, 800) fails
                // here.
                if (((((AceSalesInvoiceLimit3.HasValue
                    && !AceSalesInvoiceLimit2.HasValue) || (AceSalesInvoiceLimit1.HasValue
                    && AceSalesInvoiceLimit3.HasValue)) && (AceSalesInvoiceLimit2.HasValue
                    == false))))
                {
                    return "Level 2 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesInvoiceLimit3, () =>
            {
                if (AceSalesInvoiceLimit2
                    >= AceSalesInvoiceLimit3)
                {
                    return "Level 3 limit cannot be less than or equal to level 2 limit.";
                }
                // Reduces to sales invoice level 4 set with level 3 blank, whatever levels 1 and 2
                // hold.
                if (((((AceSalesInvoiceLimit4.HasValue
                    && !AceSalesInvoiceLimit3.HasValue) || ((AceSalesInvoiceLimit1.HasValue
                    && AceSalesInvoiceLimit2.HasValue) && (AceSalesInvoiceLimit4.HasValue
                    && AceSalesInvoiceLimit3.HasValue == false))))))
                {
                    return "Level 3 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesInvoiceLimit4, () =>
            {
                if (AceSalesInvoiceLimit3
                    >= AceSalesInvoiceLimit4)
                {
                    return "Level 4 limit cannot be less than or equal to level 3 limit.";
                }
                // Reduces to sales invoice level 5 set with level 4 blank; levels 1 to 3 only add
                // a redundant copy of that condition.
                if (((((AceSalesInvoiceLimit5.HasValue
                    && !AceSalesInvoiceLimit4.HasValue) || ((AceSalesInvoiceLimit1.HasValue
                    && AceSalesInvoiceLimit2.HasValue)
                    && AceSalesInvoiceLimit3.HasValue) && (AceSalesInvoiceLimit5.HasValue
                    && AceSalesInvoiceLimit4.HasValue == false)))))
                {
                    return "Level 4 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesInvoiceLimit5, () =>
            {
                // Top sales invoice level: only the ordering check, so (…, 900, 900) fails and a
                // blank level 5 passes.
                if (AceSalesInvoiceLimit4
                    >= AceSalesInvoiceLimit5)
                {
                    return "Level 5 limit cannot be less than or equal to level 4 limit.";
                }
                return string.Empty;
            });
            // Sales credit note chain, the last of the five-level chains, with the same rules over
            // the AceSalesCreditNoteLimit fields.
            AddPropertyValidation(() => AceSalesCreditNoteLimit1, () =>
            {
                if (!AceSalesCreditNoteLimit1.HasValue
                    && AceSalesCreditNoteLimit2.HasValue)
                {
                    return "Level 1 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesCreditNoteLimit2, () =>
            {
                if (AceSalesCreditNoteLimit1
                    >= AceSalesCreditNoteLimit2)
                {
                    return "Level 2 limit cannot be less than or equal to level 1 limit.";
                }
                // Reduces to sales credit note level 3 set with level 2 blank.
                if (((((AceSalesCreditNoteLimit3.HasValue
                    && !AceSalesCreditNoteLimit2.HasValue) || (AceSalesCreditNoteLimit1.HasValue
                    && AceSalesCreditNoteLimit3.HasValue)) && (AceSalesCreditNoteLimit2.HasValue
                    == false))))
                {
                    return "Level 2 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesCreditNoteLimit3, () =>
            {
                if (AceSalesCreditNoteLimit2
                    >= AceSalesCreditNoteLimit3)
                {
                    return "Level 3 limit cannot be less than or equal to level 2 limit.";
                }
                // Reduces to sales credit note level 4 set with level 3 blank.
                if (((((AceSalesCreditNoteLimit4.HasValue
                    && !AceSalesCreditNoteLimit3.HasValue) || ((AceSalesCreditNoteLimit1.HasValue
                    && AceSalesCreditNoteLimit2.HasValue) && (AceSalesCreditNoteLimit4.HasValue
                    && AceSalesCreditNoteLimit3.HasValue == false))))))
                {
                    return "Level 3 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesCreditNoteLimit4, () =>
            {
                if (AceSalesCreditNoteLimit3
                    >= AceSalesCreditNoteLimit4)
                {
                    return "Level 4 limit cannot be less than or equal to level 3 limit.";
                }
                // Reduces to sales credit note level 5 set with level 4 blank.
                if (((((AceSalesCreditNoteLimit5.HasValue
                    && !AceSalesCreditNoteLimit4.HasValue) || ((AceSalesCreditNoteLimit1.HasValue
                    && AceSalesCreditNoteLimit2.HasValue)
                    && AceSalesCreditNoteLimit3.HasValue) && (AceSalesCreditNoteLimit5.HasValue
                    && AceSalesCreditNoteLimit4.HasValue == false)))))
                {
                    return "Level 4 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceSalesCreditNoteLimit5, () =>
            {
                // Only ordering; sales credit note level 5 may stay blank.
                if (AceSalesCreditNoteLimit4
                    >= AceSalesCreditNoteLimit5)
                {
                    return "Level 5 limit cannot be less than or equal to level 4 limit.";
                }
                return string.Empty;
            });
            // Journal chain: the same rules extended to six levels, so level 5 gets a blank rule
            // and level 6 only an ordering rule.
            AddPropertyValidation(() => AceJournalLimit1, () =>
            {
                if (!AceJournalLimit1.HasValue
                    && AceJournalLimit2.HasValue)
                {
                    return "Level 1 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceJournalLimit2, () =>
            {
                if (AceJournalLimit1 >= AceJournalLimit2)
                {
                    return "Level 2 limit cannot be less than or equal to level 1 limit.";
                }
                // Reduces to journal level 3 set with level 2 blank.
                if (((((AceJournalLimit3.HasValue && !AceJournalLimit2.HasValue)
                    || (AceJournalLimit1.HasValue && AceJournalLimit3.HasValue))
                    && (AceJournalLimit2.HasValue == false))))
                {
                    return "Level 2 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceJournalLimit3, () =>
            {
                if (AceJournalLimit2 >= AceJournalLimit3)
                {
                    return "Level 3 limit cannot be less than or equal to level 2 limit.";
                }
                // Reduces to journal level 4 set with level 3 blank.
                if (((((AceJournalLimit4.HasValue && !AceJournalLimit3.HasValue)
                    || ((AceJournalLimit1.HasValue && AceJournalLimit2.HasValue)
                    && (AceJournalLimit4.HasValue && AceJournalLimit3.HasValue == false))))))
                {
                    return "Level 3 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceJournalLimit4, () =>
            {
                if (AceJournalLimit3 >= AceJournalLimit4)
                {
                    return "Level 4 limit cannot be less than or equal to level 3 limit.";
                }
                // Reduces to journal level 5 set with level 4 blank.
                if (((((AceJournalLimit5.HasValue && !AceJournalLimit4.HasValue)
                    || ((AceJournalLimit1.HasValue && AceJournalLimit2.HasValue)
                    && AceJournalLimit3.HasValue) && (AceJournalLimit5.HasValue
                    && AceJournalLimit4.HasValue == false)))))
                {
                    return "Level 4 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceJournalLimit5, () =>
            {
                if (AceJournalLimit4 >= AceJournalLimit5)
                {
                    return "Level 5 limit cannot be less than or equal to level 4 limit.";
                }
                // Unlike the other chains, level 5 here has a blank rule because level 6 exists.
                // The second OR term needs levels 1 to 4 plus the first term's condition, so the
                // test is level 6 set with level 5 blank. (10, 20, 30, 40, null, 60) fails with
                // the level 5 message.
                if (((((AceJournalLimit6.HasValue && !AceJournalLimit5.HasValue)
                    || (((AceJournalLimit1.HasValue && AceJournalLimit2.HasValue)
                    && AceJournalLimit3.HasValue) && AceJournalLimit4.HasValue)
                    && (AceJournalLimit6.HasValue && AceJournalLimit5.HasValue == false)))))
                {
                    return "Level 5 limit cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AceJournalLimit6, () =>
            {
                // Top journal level: it only has to exceed level 5, so level 5 at 40 and level 6
                // at 40 fails, and 41 passes.
                if (AceJournalLimit5 >= AceJournalLimit6)
                {
                    return "Level 6 limit cannot be less than or equal to level 5 limit.";
                }
                return string.Empty;
            });
        }
    }
}
