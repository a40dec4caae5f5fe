/*
 * Tests what the property attributes on an entity wrapper make it do. OrderViewModel wraps an
 * Order and forwards each property to the entity: Name marks the wrapper dirty and raises its
 * change, Weight only raises its change, and Date only writes the entity. DependsOn and
 * PropertyDependency chain Caption and CaptionLength to Name, and the validation attributes give
 * Validate and the indexer their rules and messages. RevertChanges puts back the values the
 * wrapper was built with.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.AppUtils;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.Framework.Common.ViewModel;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// What the property attributes make the entity wrapper do: dependent change notices, attribute rules, and
    /// putting back the loaded values.
    /// </summary>
    public class WrapperAttributeTests
    {
        public sealed class Order
        {
            public string Name { get; set; }

            public decimal? Weight { get; set; }

            public System.DateTime? Date { get; set; }
        }

        private sealed class OrderViewModel : BaseEntityWrapper<Order>
        {
            /// <summary>
            /// The wrapper takes the entity as loaded, and those are the values the revert test
            /// expects back.
            /// </summary>
            public OrderViewModel(Order entity) : base(entity, null, false, true, true)
            {
            }

            /// <summary>
            /// A custom user-level rule on Name; the test expects "Name is required." while Name is
            /// null.
            /// </summary>
            [Validation(CustomValidationLevel.CustomUserLevel, "Name", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
            public string Name
            {
                get { return Entity?.Name; }
                set
                {
                    Entity.Name = value;
                    // Only Name marks the wrapper dirty, so the revert test edits Name.
                    AddConditionalIsDirty();
                    RaisePropertyChanged(() => Name);
                }
            }

            /// <summary>
            /// Weight must be positive with at most 2 decimal places: 1.234 has three and fails,
            /// while null passes.
            /// </summary>
            [NumberValidation(Destination = NumberValidationType.MustNotBeZeroOrNegative, AllowSpecialNumber = true,
                DecimalPlaceLimitType = NumberLimitType.Limited, DecimalPlace = 2)]
            public decimal? Weight
            {
                get { return Entity?.Weight; }
                set
                {
                    Entity.Weight = value;
                    RaisePropertyChanged(() => Weight);
                }
            }

            /// <summary>
            /// Two rules bound Date between 1 January 1900 and 31 December 3000; the test shows
            /// that 23:00 on the last day still passes.
            /// </summary>
            [DateValidation(Destination = DateValidationType.MinimumDate, YearLimitType = DateLimitType.Limited, YearLimit = 1900,
                MonthLimitType = DateLimitType.Limited, MonthLimit = 1, DayLimitType = DateLimitType.Limited, DayLimit = 1, SetTime = 0)]
            [DateValidation(Destination = DateValidationType.MaximumDate, YearLimitType = DateLimitType.Limited, YearLimit = 3000,
                MonthLimitType = DateLimitType.Limited, MonthLimit = 12, DayLimitType = DateLimitType.Limited, DayLimit = 31, SetTime = 24)]
            public System.DateTime? Date
            {
                get { return Entity?.Date; }
                // No change notice is raised here; the date tests only read the rule messages.
                set { Entity.Date = value; }
            }

            /// <summary>
            /// A change of Name raises Caption after it.
            /// </summary>
            [DependsOn(nameof(Name))]
            public string Caption
            {
                get { return "Order " + Name; }
            }

            /// <summary>
            /// Caption's change in turn raises CaptionLength, giving Name, Caption, CaptionLength.
            /// </summary>
            [PropertyDependency("Caption")]
            public int CaptionLength
            {
                // Caption always starts with "Order ", so it has a length even when Name is null.
                get { return Caption.Length; }
            }

            public void Revert()
            {
                RevertChanges();
            }
        }

        [Fact]
        public void AChangeIsFollowedByTheChangesOfItsDependents()
        {
            var model = new OrderViewModel(new Order());
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            model.Name = "A";

            // SkipWhile drops anything raised before Name; the three must then come in exactly
            // this order with nothing after.
            Assert.Equal(new[] { "Name", "Caption", "CaptionLength" }, raised.SkipWhile(n => n != "Name"));
        }

        [Fact]
        public void AttributeRulesCheckRequiredAndNumericValues()
        {
            var model = new OrderViewModel(new Order { Weight = 1.234m });

            // The null name and the 1.234 weight both fail.
            Assert.False(model.Validate());
            Assert.Equal("Name is required.", model["Name"]);
            Assert.Contains("decimal places", model["Weight"]);

            model.Name = "A";
            // A null weight passes, and with a name set the whole object validates.
            model.Weight = null;
            Assert.True(model.Validate());
        }

        [Fact]
        public void DateRulesCheckBothBounds()
        {
            // The day before the minimum date fails.
            var model = new OrderViewModel(new Order { Name = "A", Date = new System.DateTime(1899, 12, 31) });
            Assert.False(model.Validate());
            Assert.Contains("before", model["Date"]);

            model.Date = new System.DateTime(3000, 12, 31, 23, 0, 0);
            Assert.True(model.Validate());

            // One day past the maximum fails with a message about being after the limit.
            model.Date = new System.DateTime(3001, 1, 1);
            Assert.Contains("after", model["Date"]);
        }

        [Fact]
        public void RevertPutsBackTheLoadedValuesAndClearsDirty()
        {
            var model = new OrderViewModel(new Order { Name = "Loaded" });
            // Editing Name marks the wrapper dirty.
            model.Name = "Edited";
            Assert.True(model.IsDirty);

            // Revert restores "Loaded" and clears the dirty flag.
            model.Revert();

            Assert.Equal("Loaded", model.Name);
            Assert.False(model.IsDirty);
        }
    }
}
