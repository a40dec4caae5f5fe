/*
 * Shared helpers for the start screens: a date range check that alerts the user, degree and radian
 * conversion, apparent wind angle and speed worked out from true wind direction, wind speed and
 * speed over ground, a unit conversion, and a compartment weight calculation. The wind methods
 * build on the two angle conversions, and CalculateApparentSpeed calls CalculateApparentAngle.
 * None of the methods keep state between calls. The only dependency is the dialog service that
 * BaseViewModel supplies, which the date check uses.
 */
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class CommonFunctions: BaseViewModel
    {
        public bool CheckIsValidDate(DateTime? date)
        {
            // A null date passes, because lifted comparisons with null are false, so both tests
            // fail and the method returns true.
            if (date < Constant.MinDateValue || date > Constant.MaxDateValue)
            {
                this.VMService.DialogService.Alert("Please enter the date between 01-01-1753 to 12-12-9999");
                return false;
            }
            return true;
        }

        public double ConvertDegreeToRadian(double degreeValue)
        {
            double result = (degreeValue * Math.PI) / 180;
            return result;
        }

        public double ConvertRadianToDegree(double radianValue)
        {
            double result = (radianValue / Math.PI) * 180;
            return result;
        }
        public double CalculateApparentAngle(int windDirection, double windSpeed, int speedOverGround)
        {
            double result;
            // added logic to check and handle  -ve direction.
            int val = 1;
            // A negative direction is mirrored to a positive one for the trigonometry, and the
            // sign is put back on the result at the end.
            if (windDirection < 0)
            {
                val = -1;
                windDirection = windDirection * -1;
            }
            result = ConvertRadianToDegree(Math.Atan((windSpeed * Math.Sin(ConvertDegreeToRadian(windDirection)) / (speedOverGround + windSpeed * Math.Cos(ConvertDegreeToRadian(windDirection))))));
            // Atan returns values from -90 to 90, so a negative result is moved into the 90 to 180
            // half. Example: direction 120, wind 10, SOG 0 gives atan(8.66 / -5) = -60, and -60 +
            // 180 = 120. A zero denominator gives an infinite ratio and atan returns 90.
            if (result < 0)
            {
                result += 180;
            }
            return result = result * val;
        }

        public double CalculateApparentSpeed(int windDirection, double windSpeed, int speedOverGround)
        {
            double apparentAngle = CalculateApparentAngle(windDirection, windSpeed, speedOverGround);
            // Law of cosines. Example: direction 90, wind 10, SOG 10 gives sqrt(10² + 10²),
            // about 14.14. Defined for every direction, including head wind and zero wind.
            double result = Math.Sqrt(windSpeed * windSpeed + (double)speedOverGround * speedOverGround + 2 * windSpeed * speedOverGround * Math.Cos(ConvertDegreeToRadian(windDirection)));
            return result;
        }

        public double ConvertMeterPerSecondToKnots(int meterPerSecond)
        {
            // Example: 10 becomes 19.43844. The input is an int, so fractional values can't be
            // passed.
            return meterPerSecond * 1.943844;
        }

        public decimal? CalculateCompartmentWeight(decimal? volume, decimal? sG)
        {
            // If either input is null the method returns 0 rather than null. Example: volume 100
            // and sG 0.85 give 100 × 0.85 × 0.98 = 83.3.
            if (volume != null && sG != null)
            {
                return volume * sG * .98M;
            }
            else
            {
                return 0.0M;
            }
        }

    }
}
