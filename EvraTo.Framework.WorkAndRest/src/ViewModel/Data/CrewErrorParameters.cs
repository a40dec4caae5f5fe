/*
 * Splits one group of crew error records into twenty-four per-hour buckets for display and keeps
 * the group's key as the row's label. The normal constructor takes an IGrouping, stores its key in
 * ComplianceReport and then walks every record. Each record goes into the bucket whose index
 * equals the hour component of its TimeSpan. A bucket is created only when its first record
 * arrives, so hours with no records stay null. A parameterless constructor serves the designer and
 * fills one bucket with sample text, and Cleanup tears down each existing bucket before handing
 * off to the base class.
 */
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    /// <summary>
    /// View-model row for one compliance report: a label plus one optional collection for each hour
    /// of the day. Consumers must treat each HourNN as possibly null, because only hours that
    /// received at least one record get a collection.
    /// </summary>
    public class CrewErrorParameters : BaseViewModel
    {
        #region Property
        /// <summary>
        /// Backing fields for the hour buckets, numbered 00 to 23 to match the range of
        /// TimeSpan.Hours. Each stays null until HoursTransformation adds the first record for that
        /// hour, and Cleanup sets it back to null.
        /// </summary>
        private CrewErrorsCollectionViewModel _hour00;
        private CrewErrorsCollectionViewModel _hour01;
        private CrewErrorsCollectionViewModel _hour02;
        private CrewErrorsCollectionViewModel _hour03;
        private CrewErrorsCollectionViewModel _hour04;
        private CrewErrorsCollectionViewModel _hour05;
        private CrewErrorsCollectionViewModel _hour06;
        private CrewErrorsCollectionViewModel _hour07;
        private CrewErrorsCollectionViewModel _hour08;
        private CrewErrorsCollectionViewModel _hour09;
        private CrewErrorsCollectionViewModel _hour10;
        private CrewErrorsCollectionViewModel _hour11;
        private CrewErrorsCollectionViewModel _hour12;
        private CrewErrorsCollectionViewModel _hour13;
        private CrewErrorsCollectionViewModel _hour14;
        private CrewErrorsCollectionViewModel _hour15;
        private CrewErrorsCollectionViewModel _hour16;
        private CrewErrorsCollectionViewModel _hour17;
        private CrewErrorsCollectionViewModel _hour18;
        private CrewErrorsCollectionViewModel _hour19;
        private CrewErrorsCollectionViewModel _hour20;
        private CrewErrorsCollectionViewModel _hour21;
        private CrewErrorsCollectionViewModel _hour22;
        private CrewErrorsCollectionViewModel _hour23;

        /// <summary>
        /// All twenty-four HourNN properties share this shape. The getter returns the field, and
        /// the setter hands the property expression, the field by reference and the new value to
        /// the base Set helper. A bucket that is created or cleared to null therefore goes through
        /// the same path as any other property change, and code that assigns the field directly
        /// would bypass that helper.
        /// </summary>
        public CrewErrorsCollectionViewModel Hour00
        {
            get => _hour00;
            set => Set(() => Hour00, ref _hour00, value);
        }

        public CrewErrorsCollectionViewModel Hour01
        {
            get => _hour01;
            set => Set(() => Hour01, ref _hour01, value);
        }

        public CrewErrorsCollectionViewModel Hour02
        {
            get => _hour02;
            set => Set(() => Hour02, ref _hour02, value);
        }

        public CrewErrorsCollectionViewModel Hour03
        {
            get => _hour03;
            set => Set(() => Hour03, ref _hour03, value);
        }

        public CrewErrorsCollectionViewModel Hour04
        {
            get => _hour04;
            set => Set(() => Hour04, ref _hour04, value);
        }

        public CrewErrorsCollectionViewModel Hour05
        {
            get => _hour05;
            set => Set(() => Hour05, ref _hour05, value);
        }

        public CrewErrorsCollectionViewModel Hour06
        {
            get => _hour06;
            set => Set(() => Hour06, ref _hour06, value);
        }

        public CrewErrorsCollectionViewModel Hour07
        {
            get => _hour07;
            set => Set(() => Hour07, ref _hour07, value);
        }

        public CrewErrorsCollectionViewModel Hour08
        {
            get => _hour08;
            set => Set(() => Hour08, ref _hour08, value);
        }

        public CrewErrorsCollectionViewModel Hour09
        {
            get => _hour09;
            set => Set(() => Hour09, ref _hour09, value);
        }

        public CrewErrorsCollectionViewModel Hour10
        {
            get => _hour10;
            set => Set(() => Hour10, ref _hour10, value);
        }

        public CrewErrorsCollectionViewModel Hour11
        {
            get => _hour11;
            set => Set(() => Hour11, ref _hour11, value);
        }

        public CrewErrorsCollectionViewModel Hour12
        {
            get => _hour12;
            set => Set(() => Hour12, ref _hour12, value);
        }

        public CrewErrorsCollectionViewModel Hour13
        {
            get => _hour13;
            set => Set(() => Hour13, ref _hour13, value);
        }

        public CrewErrorsCollectionViewModel Hour14
        {
            get => _hour14;
            set => Set(() => Hour14, ref _hour14, value);
        }

        public CrewErrorsCollectionViewModel Hour15
        {
            get => _hour15;
            set => Set(() => Hour15, ref _hour15, value);
        }

        public CrewErrorsCollectionViewModel Hour16
        {
            get => _hour16;
            set => Set(() => Hour16, ref _hour16, value);
        }

        public CrewErrorsCollectionViewModel Hour17
        {
            get => _hour17;
            set => Set(() => Hour17, ref _hour17, value);
        }

        public CrewErrorsCollectionViewModel Hour18
        {
            get => _hour18;
            set => Set(() => Hour18, ref _hour18, value);
        }

        public CrewErrorsCollectionViewModel Hour19
        {
            get => _hour19;
            set => Set(() => Hour19, ref _hour19, value);
        }

        public CrewErrorsCollectionViewModel Hour20
        {
            get => _hour20;
            set => Set(() => Hour20, ref _hour20, value);
        }

        public CrewErrorsCollectionViewModel Hour21
        {
            get => _hour21;
            set => Set(() => Hour21, ref _hour21, value);
        }

        public CrewErrorsCollectionViewModel Hour22
        {
            get => _hour22;
            set => Set(() => Hour22, ref _hour22, value);
        }

        public CrewErrorsCollectionViewModel Hour23
        {
            get => _hour23;
            set => Set(() => Hour23, ref _hour23, value);
        }

        private string _complianceReport;
        /// <summary>
        /// Label of the group this row represents. The grouping constructor takes it from the
        /// grouping key, and design mode sets a fixed sample string.
        /// </summary>
        public string ComplianceReport
        {
            get => _complianceReport; 
            set => Set(() => ComplianceReport, ref _complianceReport, value);
        }

        #endregion
        /// <summary>
        /// Builds the row from one group of crew errors. The base constructor runs with the context
        /// before this body, and HoursTransformation passes NavigationContext to each bucket it
        /// creates.
        /// </summary>
        public CrewErrorParameters(INavigationContext context, IGrouping<string, CrewErrorsViewModel> record) : base(context)
        {
            // The key is stored before bucketing, so ComplianceReport is already set when the hour
            // properties start changing.
            ComplianceReport = record.Key;
            // An empty grouping leaves all twenty-four buckets null, with only ComplianceReport
            // set.
            HoursTransformation(record);
        }
        /// <summary>
        /// Designer-only constructor built on NavigationContext.DesignContext().
        /// </summary>
        public CrewErrorParameters()
         : base(NavigationContext.DesignContext())
        {
            // IsInDesignMode guards the sample data, so running this constructor outside a
            // designer gives a row whose buckets and ComplianceReport are all null.
            if (IsInDesignMode)
            {
                // Only Hour00 is created, with IsHourVisible switched on and a sample label, so
                // the designer has one visible cell to render. It uses the bucket's parameterless
                // constructor instead of passing a context.
                Hour00 = new CrewErrorsCollectionViewModel();
                Hour00.IsHourVisible = true;
                ComplianceReport = "Rest Min Break";
            }
        }

        /// <summary>
        /// Routes each record into the bucket for its hour. The test uses TimeSpan.Hours, which is
        /// the hour component and not the total hours. For example, a span of 1 day 3 hours 20
        /// minutes has Hours 3 and lands in Hour03. Records are added to each bucket in the order
        /// the grouping yields them.
        /// </summary>
        private void HoursTransformation(IGrouping<string,CrewErrorsViewModel> record)
        {
            // ToList copies the grouping into a list before the loop. Each element is then tested
            // against all twenty-four hour checks, but because Hours holds a single value, at most
            // one check matches.
            foreach (var item in record.ToList())
            {
                // Example: a record at 00:45 has Hours 0. If Hour00 is still null, a new bucket is
                // built with the context and the record goes in, and a later record at 00:10 is
                // simply added to that same bucket. A negative TimeSpan has a negative Hours value
                // and matches none of these checks, so that record ends up in no bucket.
                if (item.TimeSpan.Hours == 00)
                {
                    // The null test is what makes bucket creation lazy. Assigning through the
                    // Hour00 property rather than the field sends the new bucket through Set.
                    if (Hour00 == null)
                    {
                        Hour00 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour00.Add(item);
                    }
                    else
                    {
                        Hour00.Add(item);
                    }
                }
                // Each later hour repeats the pattern above with its own property. Adding or
                // changing a bucket means editing the field, the property, this check and the
                // matching block in Cleanup together.
                if (item.TimeSpan.Hours == 01)
                {
                    if (Hour01 == null)
                    {
                        Hour01 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour01.Add(item);
                    }
                    else
                    {
                        Hour01.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 02)
                {
                    if (Hour02 == null)
                    {
                        Hour02 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour02.Add(item);
                    }
                    else
                    {
                        Hour02.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 03)
                {
                    if (Hour03 == null)
                    {
                        Hour03 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour03.Add(item);
                    }
                    else
                    {
                        Hour03.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 04)
                {
                    if (Hour04 == null)
                    {
                        Hour04 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour04.Add(item);
                    }
                    else
                    {
                        Hour04.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 05)
                {
                    if (Hour05 == null)
                    {
                        Hour05 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour05.Add(item);
                    }
                    else
                    {
                        Hour05.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 06)
                {
                    if (Hour06 == null)
                    {
                        Hour06 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour06.Add(item);
                    }
                    else
                    {
                        Hour06.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 07)
                {
                    if (Hour07 == null)
                    {
                        Hour07 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour07.Add(item);
                    }
                    else
                    {
                        Hour07.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 08)
                {
                    if (Hour08 == null)
                    {
                        Hour08 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour08.Add(item);
                    }
                    else
                    {
                        Hour08.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 09)
                {
                    if (Hour09 == null)
                    {
                        Hour09 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour09.Add(item);
                    }
                    else
                    {
                        Hour09.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 10)
                {
                    if (Hour10 == null)
                    {
                        Hour10 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour10.Add(item);
                    }
                    else
                    {
                        Hour10.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 11)
                {
                    if (Hour11 == null)
                    {
                        Hour11 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour11.Add(item);
                    }
                    else
                    {
                        Hour11.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 12)
                {
                    if (Hour12 == null)
                    {
                        Hour12 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour12.Add(item);
                    }
                    else
                    {
                        Hour12.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 13)
                {
                    if (Hour13 == null)
                    {
                        Hour13 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour13.Add(item);
                    }
                    else
                    {
                        Hour13.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 14)
                {
                    if (Hour14 == null)
                    {
                        Hour14 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour14.Add(item);
                    }
                    else
                    {
                        Hour14.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 15)
                {
                    if (Hour15 == null)
                    {
                        Hour15 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour15.Add(item);
                    }
                    else
                    {
                        Hour15.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 16)
                {
                    if (Hour16 == null)
                    {
                        Hour16 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour16.Add(item);
                    }
                    else
                    {
                        Hour16.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 17)
                {
                    if (Hour17 == null)
                    {
                        Hour17 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour17.Add(item);
                    }
                    else
                    {
                        Hour17.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 18)
                {
                    if (Hour18 == null)
                    {
                        Hour18 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour18.Add(item);
                    }
                    else
                    {
                        Hour18.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 19)
                {
                    if (Hour19 == null)
                    {
                        Hour19 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour19.Add(item);
                    }
                    else
                    {
                        Hour19.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 20)
                {
                    if (Hour20 == null)
                    {
                        Hour20 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour20.Add(item);
                    }
                    else
                    {
                        Hour20.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 21)
                {
                    if (Hour21 == null)
                    {
                        Hour21 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour21.Add(item);
                    }
                    else
                    {
                        Hour21.Add(item);
                    }
                }
                if (item.TimeSpan.Hours == 22)
                {
                    if (Hour22 == null)
                    {
                        Hour22 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour22.Add(item);
                    }
                    else
                    {
                        Hour22.Add(item);
                    }
                }
                // Hours never exceeds 23 for a TimeSpan, so this check covers the top of the range
                // and no record falls past it.
                if (item.TimeSpan.Hours == 23)
                {
                    if (Hour23 == null)
                    {
                        Hour23 = new CrewErrorsCollectionViewModel(NavigationContext);
                        Hour23.Add(item);
                    }
                    else
                    {
                        Hour23.Add(item);
                    }
                }
            }
        }

        #region Override

        /// <summary>
        /// Releases every bucket that exists. Each non-null bucket gets its own Cleanup call and is
        /// then cleared through its property, so a second Cleanup call finds all buckets null and
        /// skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (Hour00 != null)
            {
                Hour00.Cleanup();
                // Cleanup is called on the bucket before the reference is dropped, because once
                // the property is null nothing in this class can reach that bucket.
                Hour00 = null;
            }
            if (Hour01 != null)
            {
                Hour01.Cleanup();
                Hour01 = null;
            }
            if (Hour02 != null)
            {
                Hour02.Cleanup();
                Hour02 = null;
            }
            if (Hour03 != null)
            {
                Hour03.Cleanup();
                Hour03 = null;
            }
            if (Hour04 != null)
            {
                Hour04.Cleanup();
                Hour04 = null;
            }
            if (Hour05 != null)
            {
                Hour05.Cleanup();
                Hour05 = null;
            }
            if (Hour06 != null)
            {
                Hour06.Cleanup();
                Hour06 = null;
            }
            if (Hour07 != null)
            {
                Hour07.Cleanup();
                Hour07 = null;
            }
            if (Hour08 != null)
            {
                Hour08.Cleanup();
                Hour08 = null;
            }
            if (Hour09 != null)
            {
                Hour09.Cleanup();
                Hour09 = null;
            }
            if (Hour10 != null)
            {
                Hour10.Cleanup();
                Hour10 = null;
            }
            if (Hour11 != null)
            {
                Hour11.Cleanup();
                Hour11 = null;
            }
            if (Hour12 != null)
            {
                Hour12.Cleanup();
                Hour12 = null;
            }
            if (Hour13 != null)
            {
                Hour13.Cleanup();
                Hour13 = null;
            }
            if (Hour14 != null)
            {
                Hour14.Cleanup();
                Hour14 = null;
            }
            if (Hour15 != null)
            {
                Hour15.Cleanup();
                Hour15 = null;
            }
            if (Hour16 != null)
            {
                Hour16.Cleanup();
                Hour16 = null;
            }
            if (Hour17 != null)
            {
                Hour17.Cleanup();
                Hour17 = null;
            }
            if (Hour18 != null)
            {
                Hour18.Cleanup();
                Hour18 = null;
            }
            if (Hour19 != null)
            {
                Hour19.Cleanup();
                Hour19 = null;
            }
            if (Hour20 != null)
            {
                Hour20.Cleanup();
                Hour20 = null;
            }
            if (Hour21 != null)
            {
                Hour21.Cleanup();
                Hour21 = null;
            }
            if (Hour22 != null)
            {
                Hour22.Cleanup();
                Hour22 = null;
            }
            if (Hour23 != null)
            {
                Hour23.Cleanup();
                Hour23 = null;
            }

            // The base class is cleaned up last, after the buckets are gone, and this runs whether
            // or not any bucket existed.
            base.Cleanup();
        }

        #endregion
    }
}
