/*
 * Holds one rank's default working day over a RankDefaultHours entity. Ids, rank text, the deleted
 * and on-watch flags and 48 byte slots read from and write to the entity. With an entity, setters
 * store and call AddConditionalIsDirty only on a real change; IsOnWatch also calls
 * OnIsOnWatchChanged. Every constructor except the parameterless one reaches OnInitialised, which
 * runs InitialiseHours after the base constructor. Selection, status, overwrite choice, totals and
 * the Hour00 to Hour23 cells are Set-backed screen state that never marks the record dirty. One
 * constructor also keeps an update callback.
 */
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model for one rank's default working day. The entity-backed properties forward to
    /// RankDefaultHours and mark it dirty on change. The 24 hour cells are screen state: they write
    /// their half-hour codes back into HourCount1 to HourCount48 and drive the running totals.
    /// </summary>
    public partial class RankDefaultHoursViewModel : BaseEntityWrapper<RankDefaultHours>
    {
        public string RdhId
        {
            // This reads null when there is no entity, the same as an entity whose id is unset, so
            // a null here does not prove the wrapper is empty.
            get => Entity?.RdhId;

            // Nothing happens without an entity. With one, the entity is marked dirty only when
            // the value differs, but PropertyChanged is raised on every assignment, even an equal
            // one. The other entity-backed setters follow the same rule.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content and treats two nulls as equal.
                    // Setting null over null, or a string over an equal string, leaves the record
                    // clean.
                    if (!Equals(Entity.RdhId, value))
                    {
                        Entity.RdhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RdhId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string RnkId
        {
            get => Entity?.RnkId;

            set
            {
                if (Entity != null)
                {
                    // Changing the rank id does not refresh RankShortCode or RankDescription,
                    // because each of the three is set on its own.
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;

            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive. Changing only the letter
                    // case counts as a change and marks the record dirty.
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public bool RdhDeleted
        {
            // Reads false when there is no entity.
            get => Entity?.RdhDeleted ?? default(bool);

            // Setting RdhDeleted only flags the entity. Nothing in this class hides or removes the
            // row when it becomes true.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RdhDeleted, value))
                    {
                        Entity.RdhDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RdhDeleted);
                }
            }
        }

        public bool IsOnWatch
        {
            // Without an entity this reads false, and because the setter then returns early,
            // OnIsOnWatchChanged cannot fire either.
            get => Entity?.IsOnWatch ?? default;

            set
            {
                if (Entity != null)
                {
                    // The owner is notified only for a real change, and only after the entity and
                    // the dirty flag are updated.
                    if (!Equals(Entity.IsOnWatch, value))
                    {
                        Entity.IsOnWatch = value;
                        AddConditionalIsDirty();

                        OnIsOnWatchChanged();
                    }

                    RaisePropertyChanged(() => IsOnWatch);
                }
            }
        }

        /// <summary>
        /// This class writes slot values of 0 for rest, 1 for normal and 2 for overtime. HourCount1
        /// is the first half of hour 00 and HourCount48 the second half of hour 23. Without an
        /// entity the getter returns 0, which reads as rest.
        /// </summary>
        public byte HourCount1
        {
            get => Entity?.HourCount1 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    // Both sides are bytes, so the boxed comparison is by value. Nothing here
                    // limits a slot to 0, 1 or 2, and any byte is stored as given.
                    if (!Equals(Entity.HourCount1, value))
                    {
                        Entity.HourCount1 = value;
                        AddConditionalIsDirty();
                    }

                    // Each slot raises only its own name. This setter does not refresh the Hour
                    // cells or the totals.
                    RaisePropertyChanged(() => HourCount1);
                }
            }
        }

        /// <summary>
        /// Slot n starts (n - 1) × 30 minutes into the day. This second slot therefore covers 00:30
        /// to 01:00 and, together with HourCount1, makes up hour 00.
        /// </summary>
        public byte HourCount2
        {
            get => Entity?.HourCount2 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount2, value))
                    {
                        Entity.HourCount2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount2);
                }
            }
        }

        /// <summary>
        /// (3 - 1) × 30 = 60 minutes, so this slot covers 01:00 to 01:30, the first half of hour
        /// 01.
        /// </summary>
        public byte HourCount3
        {
            get => Entity?.HourCount3 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount3, value))
                    {
                        Entity.HourCount3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount3);
                }
            }
        }

        /// <summary>
        /// This slot covers 01:30 to 02:00. A code of 2 here marks only that half hour as overtime.
        /// </summary>
        public byte HourCount4
        {
            get => Entity?.HourCount4 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount4, value))
                    {
                        Entity.HourCount4 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount4);
                }
            }
        }

        /// <summary>
        /// (5 - 1) × 30 = 120 minutes, so this slot covers 02:00 to 02:30.
        /// </summary>
        public byte HourCount5
        {
            get => Entity?.HourCount5 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount5, value))
                    {
                        Entity.HourCount5 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount5);
                }
            }
        }

        /// <summary>
        /// This slot covers 02:30 to 03:00, the second half of hour 02.
        /// </summary>
        public byte HourCount6
        {
            get => Entity?.HourCount6 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount6, value))
                    {
                        Entity.HourCount6 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount6);
                }
            }
        }

        /// <summary>
        /// This slot covers 03:00 to 03:30. An odd slot number always starts on the hour and an
        /// even one on the half hour.
        /// </summary>
        public byte HourCount7
        {
            get => Entity?.HourCount7 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount7, value))
                    {
                        Entity.HourCount7 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount7);
                }
            }
        }

        /// <summary>
        /// This slot covers 03:30 to 04:00, the second half of hour 03.
        /// </summary>
        public byte HourCount8
        {
            get => Entity?.HourCount8 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount8, value))
                    {
                        Entity.HourCount8 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount8);
                }
            }
        }

        /// <summary>
        /// (9 - 1) × 30 = 240 minutes, so this slot covers 04:00 to 04:30.
        /// </summary>
        public byte HourCount9
        {
            get => Entity?.HourCount9 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount9, value))
                    {
                        Entity.HourCount9 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount9);
                }
            }
        }

        /// <summary>
        /// This slot covers 04:30 to 05:00, the second half of hour 04.
        /// </summary>
        public byte HourCount10
        {
            get => Entity?.HourCount10 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount10, value))
                    {
                        Entity.HourCount10 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount10);
                }
            }
        }

        /// <summary>
        /// (11 - 1) × 30 = 300 minutes, so this slot covers 05:00 to 05:30.
        /// </summary>
        public byte HourCount11
        {
            get => Entity?.HourCount11 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount11, value))
                    {
                        Entity.HourCount11 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount11);
                }
            }
        }

        /// <summary>
        /// This slot covers 05:30 to 06:00. Slots 1 to 12 together span the first six hours of the
        /// day.
        /// </summary>
        public byte HourCount12
        {
            get => Entity?.HourCount12 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount12, value))
                    {
                        Entity.HourCount12 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount12);
                }
            }
        }

        /// <summary>
        /// (13 - 1) × 30 = 360 minutes, so this slot covers 06:00 to 06:30, the first half of hour
        /// 06.
        /// </summary>
        public byte HourCount13
        {
            get => Entity?.HourCount13 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount13, value))
                    {
                        Entity.HourCount13 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount13);
                }
            }
        }

        /// <summary>
        /// This slot covers 06:30 to 07:00, the second half of hour 06.
        /// </summary>
        public byte HourCount14
        {
            get => Entity?.HourCount14 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount14, value))
                    {
                        Entity.HourCount14 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount14);
                }
            }
        }

        /// <summary>
        /// (15 - 1) × 30 = 420 minutes, so this slot covers 07:00 to 07:30.
        /// </summary>
        public byte HourCount15
        {
            get => Entity?.HourCount15 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount15, value))
                    {
                        Entity.HourCount15 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount15);
                }
            }
        }

        /// <summary>
        /// This slot covers 07:30 to 08:00, the second half of hour 07.
        /// </summary>
        public byte HourCount16
        {
            get => Entity?.HourCount16 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount16, value))
                    {
                        Entity.HourCount16 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount16);
                }
            }
        }

        /// <summary>
        /// (17 - 1) × 30 = 480 minutes, so this slot covers 08:00 to 08:30.
        /// </summary>
        public byte HourCount17
        {
            get => Entity?.HourCount17 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount17, value))
                    {
                        Entity.HourCount17 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount17);
                }
            }
        }

        /// <summary>
        /// This slot covers 08:30 to 09:00, the second half of hour 08.
        /// </summary>
        public byte HourCount18
        {
            get => Entity?.HourCount18 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount18, value))
                    {
                        Entity.HourCount18 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount18);
                }
            }
        }

        /// <summary>
        /// (19 - 1) × 30 = 540 minutes, so this slot covers 09:00 to 09:30.
        /// </summary>
        public byte HourCount19
        {
            get => Entity?.HourCount19 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount19, value))
                    {
                        Entity.HourCount19 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount19);
                }
            }
        }

        /// <summary>
        /// This slot covers 09:30 to 10:00, the second half of hour 09.
        /// </summary>
        public byte HourCount20
        {
            get => Entity?.HourCount20 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount20, value))
                    {
                        Entity.HourCount20 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount20);
                }
            }
        }

        /// <summary>
        /// (21 - 1) × 30 = 600 minutes, so this slot covers 10:00 to 10:30.
        /// </summary>
        public byte HourCount21
        {
            get => Entity?.HourCount21 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount21, value))
                    {
                        Entity.HourCount21 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount21);
                }
            }
        }

        /// <summary>
        /// This slot covers 10:30 to 11:00, the second half of hour 10.
        /// </summary>
        public byte HourCount22
        {
            get => Entity?.HourCount22 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount22, value))
                    {
                        Entity.HourCount22 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount22);
                }
            }
        }

        /// <summary>
        /// (23 - 1) × 30 = 660 minutes, so this slot covers 11:00 to 11:30.
        /// </summary>
        public byte HourCount23
        {
            get => Entity?.HourCount23 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount23, value))
                    {
                        Entity.HourCount23 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount23);
                }
            }
        }

        /// <summary>
        /// This slot covers 11:30 to 12:00 and closes the first half of the day: slots 1 to 24 span
        /// 00:00 to 12:00.
        /// </summary>
        public byte HourCount24
        {
            get => Entity?.HourCount24 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount24, value))
                    {
                        Entity.HourCount24 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount24);
                }
            }
        }

        /// <summary>
        /// (25 - 1) × 30 = 720 minutes, so this slot covers 12:00 to 12:30, the first half of hour
        /// 12.
        /// </summary>
        public byte HourCount25
        {
            get => Entity?.HourCount25 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount25, value))
                    {
                        Entity.HourCount25 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount25);
                }
            }
        }

        /// <summary>
        /// This slot covers 12:30 to 13:00, the second half of hour 12.
        /// </summary>
        public byte HourCount26
        {
            get => Entity?.HourCount26 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount26, value))
                    {
                        Entity.HourCount26 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount26);
                }
            }
        }

        /// <summary>
        /// (27 - 1) × 30 = 780 minutes, so this slot covers 13:00 to 13:30.
        /// </summary>
        public byte HourCount27
        {
            get => Entity?.HourCount27 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount27, value))
                    {
                        Entity.HourCount27 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount27);
                }
            }
        }

        /// <summary>
        /// This slot covers 13:30 to 14:00, the second half of hour 13.
        /// </summary>
        public byte HourCount28
        {
            get => Entity?.HourCount28 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount28, value))
                    {
                        Entity.HourCount28 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount28);
                }
            }
        }

        /// <summary>
        /// (29 - 1) × 30 = 840 minutes, so this slot covers 14:00 to 14:30.
        /// </summary>
        public byte HourCount29
        {
            get => Entity?.HourCount29 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount29, value))
                    {
                        Entity.HourCount29 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount29);
                }
            }
        }

        /// <summary>
        /// This slot covers 14:30 to 15:00, the second half of hour 14.
        /// </summary>
        public byte HourCount30
        {
            get => Entity?.HourCount30 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount30, value))
                    {
                        Entity.HourCount30 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount30);
                }
            }
        }

        /// <summary>
        /// (31 - 1) × 30 = 900 minutes, so this slot covers 15:00 to 15:30.
        /// </summary>
        public byte HourCount31
        {
            get => Entity?.HourCount31 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount31, value))
                    {
                        Entity.HourCount31 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount31);
                }
            }
        }

        /// <summary>
        /// This slot covers 15:30 to 16:00. Slots 1 to 32 together span the first sixteen hours.
        /// </summary>
        public byte HourCount32
        {
            get => Entity?.HourCount32 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount32, value))
                    {
                        Entity.HourCount32 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount32);
                }
            }
        }

        /// <summary>
        /// (33 - 1) × 30 = 960 minutes, so this slot covers 16:00 to 16:30.
        /// </summary>
        public byte HourCount33
        {
            get => Entity?.HourCount33 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount33, value))
                    {
                        Entity.HourCount33 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount33);
                }
            }
        }

        /// <summary>
        /// This slot covers 16:30 to 17:00, the second half of hour 16.
        /// </summary>
        public byte HourCount34
        {
            get => Entity?.HourCount34 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount34, value))
                    {
                        Entity.HourCount34 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount34);
                }
            }
        }

        /// <summary>
        /// (35 - 1) × 30 = 1020 minutes, so this slot covers 17:00 to 17:30.
        /// </summary>
        public byte HourCount35
        {
            get => Entity?.HourCount35 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount35, value))
                    {
                        Entity.HourCount35 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount35);
                }
            }
        }

        /// <summary>
        /// This slot covers 17:30 to 18:00, the second half of hour 17.
        /// </summary>
        public byte HourCount36
        {
            get => Entity?.HourCount36 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount36, value))
                    {
                        Entity.HourCount36 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount36);
                }
            }
        }

        /// <summary>
        /// (37 - 1) × 30 = 1080 minutes, so this slot covers 18:00 to 18:30.
        /// </summary>
        public byte HourCount37
        {
            get => Entity?.HourCount37 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount37, value))
                    {
                        Entity.HourCount37 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount37);
                }
            }
        }

        /// <summary>
        /// This slot covers 18:30 to 19:00, the second half of hour 18.
        /// </summary>
        public byte HourCount38
        {
            get => Entity?.HourCount38 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount38, value))
                    {
                        Entity.HourCount38 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount38);
                }
            }
        }

        /// <summary>
        /// (39 - 1) × 30 = 1140 minutes, so this slot covers 19:00 to 19:30.
        /// </summary>
        public byte HourCount39
        {
            get => Entity?.HourCount39 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount39, value))
                    {
                        Entity.HourCount39 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount39);
                }
            }
        }

        /// <summary>
        /// This slot covers 19:30 to 20:00, the second half of hour 19.
        /// </summary>
        public byte HourCount40
        {
            get => Entity?.HourCount40 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount40, value))
                    {
                        Entity.HourCount40 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount40);
                }
            }
        }

        /// <summary>
        /// (41 - 1) × 30 = 1200 minutes, so this slot covers 20:00 to 20:30.
        /// </summary>
        public byte HourCount41
        {
            get => Entity?.HourCount41 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount41, value))
                    {
                        Entity.HourCount41 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount41);
                }
            }
        }

        /// <summary>
        /// This slot covers 20:30 to 21:00, the second half of hour 20.
        /// </summary>
        public byte HourCount42
        {
            get => Entity?.HourCount42 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount42, value))
                    {
                        Entity.HourCount42 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount42);
                }
            }
        }

        /// <summary>
        /// (43 - 1) × 30 = 1260 minutes, so this slot covers 21:00 to 21:30.
        /// </summary>
        public byte HourCount43
        {
            get => Entity?.HourCount43 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount43, value))
                    {
                        Entity.HourCount43 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount43);
                }
            }
        }

        /// <summary>
        /// This slot covers 21:30 to 22:00, the second half of hour 21.
        /// </summary>
        public byte HourCount44
        {
            get => Entity?.HourCount44 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount44, value))
                    {
                        Entity.HourCount44 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount44);
                }
            }
        }

        /// <summary>
        /// (45 - 1) × 30 = 1320 minutes, so this slot covers 22:00 to 22:30.
        /// </summary>
        public byte HourCount45
        {
            get => Entity?.HourCount45 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount45, value))
                    {
                        Entity.HourCount45 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount45);
                }
            }
        }

        /// <summary>
        /// This slot covers 22:30 to 23:00, the second half of hour 22.
        /// </summary>
        public byte HourCount46
        {
            get => Entity?.HourCount46 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount46, value))
                    {
                        Entity.HourCount46 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount46);
                }
            }
        }

        /// <summary>
        /// (47 - 1) × 30 = 1380 minutes, so this slot covers 23:00 to 23:30.
        /// </summary>
        public byte HourCount47
        {
            get => Entity?.HourCount47 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount47, value))
                    {
                        Entity.HourCount47 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount47);
                }
            }
        }

        /// <summary>
        /// This is the last slot: (48 - 1) × 30 = 1410 minutes, so it covers 23:30 to the end of
        /// the day, and no slot follows it.
        /// </summary>
        public byte HourCount48
        {
            get => Entity?.HourCount48 ?? default(byte);

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HourCount48, value))
                    {
                        Entity.HourCount48 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HourCount48);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public RankDefaultHoursViewModel(RankDefaultHours entity, INavigationContext context)
        : this(entity, context, true)
        {
            
        }

        /// <summary>
        /// Wraps an existing entity. isStartMarkingDirty is passed straight to the base.
        /// </summary>
        public RankDefaultHoursViewModel(RankDefaultHours entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so the hour setup works against the
            // supplied record.
            OnInitialised();
        }

        /// <summary>
        /// This chains to the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public RankDefaultHoursViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates a fresh RankDefaultHours, so Entity is not null on this path and the property
        /// setters take effect.
        /// </summary>
        public RankDefaultHoursViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RankDefaultHours(), context, true, isStartMarkingDirty, true)
        {
            // The order matches the wrapping constructor: the base constructor runs first with the
            // new entity, then the hour setup.
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so Hour00 to Hour23 stay null and no hour cell can
        /// report changes until something assigns them.
        /// </summary>
        public RankDefaultHoursViewModel()
        {

        }

        /// <summary>
        /// Called only by the two constructors that receive a context. The parameterless
        /// constructor bypasses it.
        /// </summary>
        private void OnInitialised()
        {
            // InitialiseHours is the whole of the setup. Any further construction work for the
            // context-based paths would go beside this call.
            InitialiseHours();
        }

        /// <summary>
        /// This is a selection flag held only in _isChecked. It is never written to the entity, and
        /// ticking it leaves the record clean.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => Set(() => IsChecked, ref _isChecked, value);
        }

        /// <summary>
        /// Status is nullable, so it can be left without a value. Like IsChecked, it lives only in
        /// the view model.
        /// </summary>
        public WorkAndRestStatus? Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

        /// <summary>
        /// This flag is stored only in the view model and is never copied into the entity or used
        /// to mark it dirty.
        /// </summary>
        public bool OverwritePlannedHours
        {
            get => _overwritePlannedHours;
            set => Set(() => OverwritePlannedHours, ref _overwritePlannedHours, value);
        }

        /// <summary>
        /// The totals are doubles held on the view model and assigned from outside these
        /// properties. The slot setters above do not recompute them when a code changes.
        /// </summary>
        public double TotalNormalHours
        {
            get => _totalNormalHours;
            set => Set(() => TotalNormalHours, ref _totalNormalHours, value);
        }

        public double TotalOverTimeHours
        {
            get => _totalOverTimeHours;
            set => Set(() => TotalOverTimeHours, ref _totalOverTimeHours, value);
        }

        /// <summary>
        /// TotalHours is a separate field, not derived on read from TotalNormalHours and
        /// TotalOverTimeHours, so it matches their sum only when it is assigned consistently.
        /// </summary>
        public double TotalHours
        {
            get => _totalHours;
            set => Set(() => TotalHours, ref _totalHours, value);
        }

        /// <summary>
        /// TotalRestHours is held separately from the other totals as well.
        /// </summary>
        public double TotalRestHours
        {
            get => _totalRestHours;
            set => Set(() => TotalRestHours, ref _totalRestHours, value);
        }
        /// <summary>
        /// Assigning a new cell only swaps the reference and raises PropertyChanged. The setter
        /// itself writes nothing into the entity slots and never marks the record dirty.
        /// </summary>
        public CrewHourStateViewModel Hour00
        {
            get => _hour00;
            set => Set(() => Hour00, ref _hour00, value);
        }
        public CrewHourStateViewModel Hour01
        {
            get => _hour01;
            set => Set(() => Hour01, ref _hour01, value);
        }
        public CrewHourStateViewModel Hour02
        {
            get => _hour02;
            set => Set(() => Hour02, ref _hour02, value);
        }
        public CrewHourStateViewModel Hour03
        {
            get => _hour03;
            set => Set(() => Hour03, ref _hour03, value);
        }
        public CrewHourStateViewModel Hour04
        {
            get => _hour04;
            set => Set(() => Hour04, ref _hour04, value);
        }
        public CrewHourStateViewModel Hour05
        {
            get => _hour05;
            set => Set(() => Hour05, ref _hour05, value);
        }
        public CrewHourStateViewModel Hour06
        {
            get => _hour06;
            set => Set(() => Hour06, ref _hour06, value);
        }
        public CrewHourStateViewModel Hour07
        {
            get => _hour07;
            set => Set(() => Hour07, ref _hour07, value);
        }
        public CrewHourStateViewModel Hour08
        {
            get => _hour08;
            set => Set(() => Hour08, ref _hour08, value);
        }
        public CrewHourStateViewModel Hour09
        {
            get => _hour09;
            set => Set(() => Hour09, ref _hour09, value);
        }
        public CrewHourStateViewModel Hour10
        {
            get => _hour10;
            set => Set(() => Hour10, ref _hour10, value);
        }
        public CrewHourStateViewModel Hour11
        {
            get => _hour11;
            set => Set(() => Hour11, ref _hour11, value);
        }
        /// <summary>
        /// The 24 cells are separate properties rather than a collection, so code that touches all
        /// of them has to name each one.
        /// </summary>
        public CrewHourStateViewModel Hour12
        {
            get => _hour12;
            set => Set(() => Hour12, ref _hour12, value);
        }
        public CrewHourStateViewModel Hour13
        {
            get => _hour13;
            set => Set(() => Hour13, ref _hour13, value);
        }
        public CrewHourStateViewModel Hour14
        {
            get => _hour14;
            set => Set(() => Hour14, ref _hour14, value);
        }
        public CrewHourStateViewModel Hour15
        {
            get => _hour15;
            set => Set(() => Hour15, ref _hour15, value);
        }
        public CrewHourStateViewModel Hour16
        {
            get => _hour16;
            set => Set(() => Hour16, ref _hour16, value);
        }
        public CrewHourStateViewModel Hour17
        {
            get => _hour17;
            set => Set(() => Hour17, ref _hour17, value);
        }
        public CrewHourStateViewModel Hour18
        {
            get => _hour18;
            set => Set(() => Hour18, ref _hour18, value);
        }
        public CrewHourStateViewModel Hour19
        {
            get => _hour19;
            set => Set(() => Hour19, ref _hour19, value);
        }
        public CrewHourStateViewModel Hour20
        {
            get => _hour20;
            set => Set(() => Hour20, ref _hour20, value);
        }
        public CrewHourStateViewModel Hour21
        {
            get => _hour21;
            set => Set(() => Hour21, ref _hour21, value);
        }
        public CrewHourStateViewModel Hour22
        {
            get => _hour22;
            set => Set(() => Hour22, ref _hour22, value);
        }
        /// <summary>
        /// Hour23 is the last of the 24 cells. Each cell stays null until InitialiseHours or a
        /// caller assigns it.
        /// </summary>
        public CrewHourStateViewModel Hour23
        {
            get => _hour23;
            set => Set(() => Hour23, ref _hour23, value);
        }

        /// <summary>
        /// The callback is stored after the chained constructor has built the 24 hour cells, so it
        /// is still null while they are created. Only this constructor sets it. Every other path
        /// leaves it null, which is why each call site uses ?.Invoke.
        /// </summary>
        public RankDefaultHoursViewModel(RankDefaultHours entity,
            INavigationContext context, System.Action onIsWorkAndRestRecordUpdated)
            : this(entity, context)
        {
            // Passing null is accepted here, and the instance then behaves as if the two-argument
            // constructor had been used.
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }

    }
}
