/*
 * Exposes the fields of a VesselPerformancePreview entity, held in the inherited Entity, as
 * bindable properties: a performance date, speed over ground, and start and end positions and
 * times. Every property reads through to Entity; when Entity is missing, reads give null and
 * writes are ignored. A setter copies the value into Entity, calls AddConditionalIsDirty only when
 * the stored value differs, and then raises a change notification. Three private helpers turn the
 * position and time fields into display strings. An override of ExecuteDelete removes the record
 * through the vessel service by its PerformanceId.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using System.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselPerformancePreviewViewModel : BaseEntityWrapper<VesselPerformancePreview>
    {
        private VesselPreviewViewModel _vesselHeaderEntity;
        private string _startDirection;
        private string _endDirection;
        private string _duration;

        /// <summary>
        /// Every property here follows this setter pattern. With no Entity the write is dropped and
        /// nothing is raised. Otherwise the value is stored, the dirty call runs only on a real
        /// change, and the notification is raised either way.
        /// </summary>
        public DateTime? PerformanceDate
        {
            get { return Entity?.PerformanceDate; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals boxes both nullable values, so null against null counts
                    // as equal and a repeated null write does not mark the record dirty.
                    if (!Equals(Entity.PerformanceDate, value))
                    {
                        Entity.PerformanceDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound views refresh after every
                    // write while Entity is set.
                    RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }

        public decimal? SpeedOverGround
        {
            get { return Entity?.SpeedOverGround; }
            set
            {
                if (Entity != null)
                {
                    // Decimals compare by value, so writing 12.50 over a stored 12.5 is not a
                    // change and skips AddConditionalIsDirty.
                    if (!Equals(Entity.SpeedOverGround, value))
                    {
                        Entity.SpeedOverGround = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpeedOverGround);
                }
            }
        }

        public string StartLatitudeDirection
        {
            // Written as an explicit null check rather than ?., but the result is the same: null
            // when there is no Entity.
            get { return Entity != null ? Entity.StartLatitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatitudeDirection, value))
                    {
                        Entity.StartLatitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatitudeDirection);
                }
            }
        }

        public string StartLongitudeDirection
        {
            get { return Entity != null ? Entity.StartLongitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongitudeDirection, value))
                    {
                        Entity.StartLongitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongitudeDirection);
                }
            }
        }

        public string EndLatitudeDirection
        {
            get { return Entity != null ? Entity.EndLatitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatitudeDirection, value))
                    {
                        Entity.EndLatitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatitudeDirection);
                }
            }
        }

        public string EndLongitudeDirection
        {
            get { return Entity != null ? Entity.EndLongitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongitudeDirection, value))
                    {
                        Entity.EndLongitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongitudeDirection);
                }
            }
        }

        /// <summary>
        /// Degrees and minutes are kept as separate nullable integers, and the direction text lives
        /// in the string properties above. GetStartDirection joins all three.
        /// </summary>
        public int? StartLatitudeDegrees
        {
            get { return Entity?.StartLatitudeDegrees; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatitudeDegrees, value))
                    {
                        Entity.StartLatitudeDegrees = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartLatitudeDegrees);
                }
            }
        }

        public int? StartLatitudeMinutes
        {
            get { return Entity?.StartLatitudeMinutes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatitudeMinutes, value))
                    {
                        Entity.StartLatitudeMinutes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartLatitudeMinutes);
                }
            }
        }

        public int? StartLongitudeDegrees
        {
            get { return Entity?.StartLongitudeDegrees; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongitudeDegrees, value))
                    {
                        Entity.StartLongitudeDegrees = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartLongitudeDegrees);
                }
            }
        }

        public int? StartLongitudeMinutes
        {
            get { return Entity?.StartLongitudeMinutes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongitudeMinutes, value))
                    {
                        Entity.StartLongitudeMinutes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartLongitudeMinutes);
                }
            }
        }
        /// <summary>
        /// GetDuration uses only the hour and minute of this value and ignores its date part.
        /// </summary>
        public DateTime? StartTime
        {
            get { return Entity?.StartTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartTime, value))
                    {
                        Entity.StartTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartTime);
                }
            }
        }


        public int? EndLatitudeDegrees
        {
            get { return Entity?.EndLatitudeDegrees; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatitudeDegrees, value))
                    {
                        Entity.EndLatitudeDegrees = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndLatitudeDegrees);
                }
            }
        }

        public int? EndLatitudeMinutes
        {
            get { return Entity?.EndLatitudeMinutes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatitudeMinutes, value))
                    {
                        Entity.EndLatitudeMinutes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndLatitudeMinutes);
                }
            }
        }

        public int? EndLongitudeDegrees
        {
            get { return Entity?.EndLongitudeDegrees; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongitudeDegrees, value))
                    {
                        Entity.EndLongitudeDegrees = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndLongitudeDegrees);
                }
            }
        }

        public int? EndLongitudeMinutes
        {
            get { return Entity?.EndLongitudeMinutes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongitudeMinutes, value))
                    {
                        Entity.EndLongitudeMinutes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndLongitudeMinutes);
                }
            }
        }
        public DateTime? EndTime
        {
            get { return Entity?.EndTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndTime, value))
                    {
                        Entity.EndTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndTime);
                }
            }
        }

        /// <summary>
        /// Builds the start position as degrees, minutes and direction for latitude, then
        /// longitude, joined by " / ". For 12, 30, "N", 45, 5, "W" the result is "12° 30' N / 45°
        /// 5' W"; minutes are not zero-padded.
        /// </summary>
        private string GetStartDirection()
        {
            // Nullable<int>.ToString yields an empty string for a missing value, and concatenating
            // a null direction adds nothing. Absent parts therefore leave only their degree and
            // minute marks and the separator.
            return StartLatitudeDegrees.ToString()
                + "° " + StartLatitudeMinutes.ToString()
                + "' " + StartLatitudeDirection
                + " / " + StartLongitudeDegrees.ToString()
                + "° " + StartLongitudeMinutes.ToString()
                + "' " + StartLongitudeDirection;
        }

        /// <summary>
        /// Same layout as GetStartDirection, built from the End* position fields.
        /// </summary>
        private string GetEndDirection()
        {
            return EndLatitudeDegrees.ToString()
                + "° " + EndLatitudeMinutes.ToString()
                + "' " + EndLatitudeDirection
                + " / " + EndLongitudeDegrees.ToString()
                + "° " + EndLongitudeMinutes.ToString()
                + "' " + EndLongitudeDirection;
        }

        /// <summary>
        /// Formats the time span as the hour:minute of StartTime, then " - " and the hour:minute of
        /// EndTime. A start at 14:30 and an end at 16:05 give "14:30 - 16:5", since neither part is
        /// zero-padded.
        /// </summary>
        private string GetDuration()
        {
            string result = "";
            // Each end is optional. With only an end time the result begins with " - ", and with
            // only a start time it has no dash. With neither, it stays the empty string set above.
            if (StartTime != null)
            {
                result = StartTime.Value.Hour.ToString() + ":" + StartTime.Value.Minute.ToString();
            }
            if (EndTime != null)
            {
                result += " - " + EndTime.Value.Hour.ToString() + ":" + EndTime.Value.Minute.ToString();
            }
            return result;
        }

        /// <summary>
        /// Supplies the delete step for the base class. Only the entity's PerformanceId is sent to
        /// the service, and the token is passed through so the request can be cancelled.
        /// </summary>
        protected override async Task<UpdateResponse<VesselPerformancePreview>> ExecuteDelete(
            VesselPerformancePreview entity,
            CancellationToken token)
        {
            var result = await VMService.DataService.VesselServiceCoreAPI.DeleteVesselPerformance(entity.PerformanceId, token);
            // A null service reply becomes a null response. Any other reply is used only for that
            // check, and the response carries the same entity instance that was passed in, not
            // data from the service.
            return result == null ? null : new UpdateResponse<VesselPerformancePreview> { Result = entity };
        }
    }
}
