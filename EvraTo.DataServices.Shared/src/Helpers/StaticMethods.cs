/*
 * Holds stateless helpers used across the data services: currency and unit conversions, voyage and
 * engine formulas (mid draft, distance between coordinates, slip, temperature-corrected pressures,
 * fuel and cylinder oil consumption), wind, risk-factor banding, emission totals per fuel,
 * vibration velocity, purchase-order status groups, and XML, JSON and Base64 text handling. Most
 * methods are plain arithmetic on their arguments; the emission methods also read constants from
 * SettingsHelper and look up factor keys through EnumsHelper. Several formulas are meant to be
 * chained: measuring period and revolutions feed engine distance, engine distance feeds slip, and
 * true wind speed feeds true wind direction. The only shared state is a thread-safe cache of
 * XmlSerializer instances keyed by list type and root element name, which the list serializer and
 * GetObjectFromXML both use, so a list written under a root element can be read back under the
 * same name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using EvraTo.DataServices.Shared.Constants.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Helpers
{
    /// <summary>
    /// Static class with no instance state apart from the serializer cache below;
    /// GetActualValueFromBinaryValues and ChunkBy are extension methods on List types.
    /// </summary>
    public static class StaticMethods
    {
        /// <summary>
        /// Returns rate times amount, for example rate 1.25 and amount 80 give 100.00.
        /// </summary>
        public static Decimal ConvertCurrencyAmount(Decimal? rate, Decimal? amount)
        {
            // A missing rate or amount yields zero rather than null, so callers always get a
            // number and cannot tell a missing value from a real zero result.
            if(!rate.HasValue || !amount.HasValue)
            {
                return Decimal.Zero;
            }

            return (rate.Value * amount.Value);
        }

        /// <summary>
        /// To deserialize JSON string to respective model
        /// </summary>
        /// <typeparam name="T">model type</typeparam>
        /// <param name="data">JSON string</param>
        /// <returns>model</returns>
        public static T DeserializeJSONData<T>(String data)
        {
            // Newtonsoft throws on malformed JSON; a null input throws ArgumentNullException, and
            // JSON text "null" yields the default of T.
            return JsonConvert.DeserializeObject<T>(data);
        }

        /// <summary>
        /// Builds a flat XML fragment with a Values root and one Value element per item, in list
        /// order. An empty list gives just an empty Values element; a null list throws when the
        /// loop starts.
        /// </summary>
        public static String ConvertToValueList(List<String> items)
        {
            var valueList = new StringBuilder();

            valueList.Append("<Values>");

            foreach (var item in items)
            {
                // Items are escaped for XML, and the result is read back by
                // ConvertXmlValueListToList.
                valueList.Append("<Value>" + System.Security.SecurityElement.Escape(item) + "</Value>");
            }

            valueList.Append("</Values>");

            return valueList.ToString();
        }

        /// <summary>
        /// Reads back text in the shape ConvertToValueList writes, returning the inner text of each
        /// Value element in document order.
        /// </summary>
        public static List<String> ConvertXmlValueListToList(String valuesString)
        {
            var values = new List<String>();

            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws an XmlException on malformed or empty text, and that exception
            // reaches the caller unchanged.
            xmlDoc.LoadXml(valuesString);

            // The path is evaluated from the document node, so only Value elements directly under
            // a root element named Values are found; any other root yields an empty list.
            var xPath = "Values/Value";
            var nodeList = xmlDoc.SelectNodes(xPath);

            if (nodeList != null)
                foreach (XmlNode node in nodeList)
                {
                    values.Add(node.InnerText);
                }

            return values;
        }

        /// <summary>
        /// Splits a positive number into the powers of two of its set bits, lowest first. Example:
        /// 13 is "1101", the loop reads from the last character, giving 1, then skipping the 0,
        /// then 4 and 8, so the result is [1, 4, 8]. Zero and negative values return an empty list.
        /// </summary>
        public static List<Int64> GetBinaryValuesFromActualValue(Int64 attributeValue)
        {
            var attributeList = new List<Int64>();

            if (attributeValue > 0)
            {
                var binaryValue = Convert.ToString(attributeValue, 2);
                char[] charArray = binaryValue.ToCharArray();

                // Walking from the last character means the exponent charArray.Length - i - 1
                // starts at 0, so results come out in ascending order.
                for (int i = charArray.Length - 1; i >= 0; i--)
                {
                    if (charArray[i] == '1')
                        attributeList.Add((Int64)Math.Pow(2, charArray.Length - i - 1));
                }
            }

            return attributeList;
        }

        /// <summary>
        /// Inverse of GetBinaryValuesFromActualValue by plain addition, not bitwise OR, so a
        /// repeated value counts twice: [4, 4] gives 8, while [1, 4, 8] gives 13. A null or empty
        /// list gives 0.
        /// </summary>
        public static Int64 GetActualValueFromBinaryValues(this List<Int64> attributeList)
        {
            Int64 actualValue = 0;

            if (attributeList != null && attributeList.Any())
            {
                for (int i = 0; i < attributeList.Count; i++)
                {
                    actualValue += attributeList[i];
                }
            }

            return actualValue;
        }
        /// <summary>
        /// Plain average of the two drafts, for example 8.4 and 9.0 give 8.7.
        /// </summary>
        public static Decimal Calculate_MidDraft(Decimal afterDraft, Decimal fwdDraft)
        {
            return ((afterDraft + fwdDraft) / 2);
        }

        /// <summary>
        /// Degrees plus minutes divided by 60, for example 45 and 30 give 45.5. The minutes are
        /// always added, so -45 and 30 give -44.5.
        /// </summary>
        public static Double CoordinatesInDecimalDegrees(Int32 coordinateDegrees, Int32 coordinateMinutes)
        {
            var degreesInDecimal = Double.Parse(coordinateDegrees.ToString()) + (Double.Parse(coordinateMinutes.ToString()) / 60);
            return degreesInDecimal;
        }

        /// <summary>
        /// Returns a distance between two points given in decimal degrees. The central angle is
        /// found in radians, turned back into degrees and multiplied by 60, 1.1515 and then 0.8684.
        /// Example: two points one degree apart on the same meridian give about 60 × 1.1515 ×
        /// 0.8684 ≈ 59.998.
        /// </summary>
        public static Double CoordinateDistanceInNauticleMiles(Double startLatitude, Double startLongitude, Double endLatitude, Double endLongitude)
        {
            var theta = startLongitude - endLongitude;
            // This is the spherical law of cosines on the unit sphere. When the two points
            // coincide, rounding can push the value just above 1, so it is kept within [-1, 1]
            // before Math.Acos.
            var dist = Math.Sin(DecimalDegreesToRadians(startLatitude)) * Math.Sin(DecimalDegreesToRadians(endLatitude)) + Math.Cos(DecimalDegreesToRadians(startLatitude)) * Math.Cos(DecimalDegreesToRadians(endLatitude)) * Math.Cos(DecimalDegreesToRadians(theta));
            dist = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dist)));
            dist = RadiansToDecimalDegrees(dist);
            dist = dist * 60 * 1.1515;
            dist = dist * 0.8684;

            return dist;
        }
        /// <summary>
        /// Consumption is the simple difference of two counter readings; a counter read lower at
        /// the end gives a negative result.
        /// </summary>
        public static Decimal Calculate_FuelConsumption_CounterReading(Decimal startCounter, Decimal endCounter)
        {
            return endCounter - startCounter;
        }
        /// <summary>
        /// Divides the mass-flow difference by density, then scales by a temperature factor that is
        /// 1 at 15 degrees. Example: a difference of 1000 at density 0.98 and 15 degrees gives
        /// about 1020.4; at 50 degrees the factor is 1 - 35 × 0.00064 = 0.9776. A density of zero
        /// throws DivideByZeroException.
        /// </summary>
        public static Decimal Calculate_FuelConsumption_MassFlowMeter(Decimal startMassFlowReading, Decimal endMassFlowReading, Decimal densityOfFuelOil, Decimal fuelOilTemperature)
        {
            var fuelOilConsumption = ((endMassFlowReading - startMassFlowReading) / densityOfFuelOil) * (1 - ((fuelOilTemperature - 15) * 0.00064M));
            return fuelOilConsumption;
        }
        /// <summary>
        /// The result is consumption × 0.001 × 0.9 × 1,000,000 / (measuring period × mean effective
        /// power). Example: 100, a period of 24 and power 5000 give 0.09 × 1,000,000 / 120000 =
        /// 0.75. A zero period or power throws DivideByZeroException.
        /// </summary>
        public static Decimal Calculate_SpecificCylinderOilConsumption(Decimal cylinderOilConsumptionOverPeriod, Decimal measuringPeriod, Decimal meanEffectivePower)
        {
            var value1 = cylinderOilConsumptionOverPeriod * 0.001m;
            // The Decimal.Parse of Math.Pow turns the double 10^6 into the decimal 1000000 through
            // its string form.
            var value2 = value1 * 0.9m * ((Decimal.Parse(Math.Pow(10.00, 6).ToString())) / (measuringPeriod * meanEffectivePower));
            return value2;
        }
        /// <summary>
        /// Same spherical law of cosines as CoordinateDistanceInNauticleMiles, written with
        /// colatitudes (90 minus latitude), whose cosines and sines equal the sines and cosines of
        /// the latitudes. The clamp keeps Acos defined when the points coincide. The angle in
        /// radians is multiplied by 3440.0665, so one degree of arc gives about 60.04.
        /// </summary>
        public static Double CoordinateDistanceInKnots(Double startLatitude, Double startLongitude, Double endLatitude, Double endLongitude)
        {
            var distance = Math.Acos(Math.Max(-1.0, Math.Min(1.0, Math.Cos(DecimalDegreesToRadians(90 - startLatitude)) * Math.Cos(DecimalDegreesToRadians(90 - endLatitude)) + Math.Sin(DecimalDegreesToRadians(90 - startLatitude)) * Math.Sin(DecimalDegreesToRadians(90 - endLatitude)) * Math.Cos(DecimalDegreesToRadians(startLongitude - endLongitude))))) * 3440.0665;
            return distance;
        }
        /// <summary>
        /// Degrees times pi over 180; RadiansToDecimalDegrees below is its exact inverse.
        /// </summary>
        public static Double DecimalDegreesToRadians(Double decimalDegrees)
        {
            return (decimalDegrees * Math.PI) / 180;
        }
        public static Double RadiansToDecimalDegrees(Double radians)
        {
            return (radians / Math.PI) * 180;
        }
        /// <summary>
        /// Distance divided by time, in whatever units the caller passes; a zero time throws
        /// DivideByZeroException.
        /// </summary>
        public static Decimal Calculate_SpeedOverGround(Decimal distanceBetweenCoordinates, Decimal time)
        {
            var SpeedOverGround = distanceBetweenCoordinates / time;
            return SpeedOverGround;
        }
        /// <summary>
        /// Hours plus minutes over 60, for example 5 and 45 give 5.75.
        /// </summary>
        public static Decimal Calculate_TimeHours(Decimal hours, Decimal minutes)
        {
            var TimeInHours = hours + (minutes / 60);
            return TimeInHours;
        }
        /// <summary>
        /// Both times are placed on today's date, so the result is end minus start within one day:
        /// 08:30 to 14:15 gives 5.75, while 22:00 to 02:00 gives -20 rather than 4. Hours outside 0
        /// to 23 or minutes outside 0 to 59 throw ArgumentOutOfRangeException from the DateTime
        /// constructor.
        /// </summary>
        public static Double Calculate_MeasuringPeriod(Int32 startHours, Int32 startMinutes, Int32 endHours, Int32 endMinutes)
        {
            var endTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, endHours, endMinutes, 0);
            var startTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, startHours, startMinutes, 0);

            var timeSpan = endTime.Subtract(startTime);

            return timeSpan.TotalHours;
        }
        /// <summary>
        /// Turns a per-minute rate and a period in hours into a total count, for example 90 × 60 ×
        /// 24 = 129600.
        /// </summary>
        public static Decimal Calculate_RevolutionsPerMinutOfEngine(Decimal revolutionsPerMinute, Decimal measuringPeriod)
        {
            var revolutions = revolutionsPerMinute * 60 * measuringPeriod;
            return revolutions;
        }
        /// <summary>
        /// Multiplies pitch by the revolution count and divides by 1800. Example: pitch 6 and
        /// 129600 revolutions give 777600 / 1800 = 432.
        /// </summary>
        public static Decimal Calculate_DistanceByEngine(Decimal pitch, Decimal revolutionsPerMinuteOfEngine)
        {
            var distanceBetweenCoordinates = (pitch * revolutionsPerMinuteOfEngine) / 1800;
            return distanceBetweenCoordinates;
        }
        /// <summary>
        /// Used by the power formulas below to turn bore and stroke from millimetres into metres.
        /// </summary>
        public static Decimal ConvertMilimeterToMeter(Decimal valueInMilimeter)
        {
            return valueInMilimeter * 0.001M;
        }
        public static Decimal ConvertMilimeterSquareToMeterSquare(Decimal valueInMilimeterSquare)
        {
            return valueInMilimeterSquare / 1000000;
        }
        /// <summary>
        /// Percentage by which the engine distance exceeds the distance made good. Example: engine
        /// distance 432, speed 17 and time 24 give (432 - 408) / 432 × 100 ≈ 5.56. An engine
        /// distance of zero throws DivideByZeroException, and a negative result means the distance
        /// over ground was larger.
        /// </summary>
        public static Decimal Calculate_Slip(Decimal distanceByEngine, Decimal speedOverGround, Decimal timeInterval)
        {
            var slip = ((distanceByEngine - (speedOverGround * timeInterval)) / (distanceByEngine)) * 100;
            return slip;
        }
        /// <summary>
        /// Both correction terms vanish at a scavenge air temperature of 24 and a sea water
        /// temperature of 15, where the input comes back unchanged. Example: pMax 140, scavenge 34,
        /// sea 25 give 10 × 0.002198 × 141 = 3.09918 and 10 × -0.000810 × 141 = -1.1421, so the
        /// result is about 141.957.
        /// </summary>
        public static Decimal Calculate_PMaxCorrected(Decimal pMax, Decimal scavAirTemp, Decimal seaWaterTemp)
        {
            var value1 = (scavAirTemp - 24) * (0.002198M * (1 + pMax));
            var value2 = (seaWaterTemp - 15) * (-0.000810M * (1 + pMax));
            var finalValue = pMax + (value1 + value2);
            return finalValue;
        }
        /// <summary>
        /// Same shape as Calculate_PMaxCorrected with different coefficients; at 24 and 15 degrees
        /// the input is returned unchanged.
        /// </summary>
        public static Decimal Calculate_PCompCorrected(Decimal pComp, Decimal scavAirTemp, Decimal seaWaterTemp)
        {
            var value1 = (scavAirTemp - 24) * (0.002954M * (1 + pComp));
            var value2 = (seaWaterTemp - 15) * (-0.001530M * (1 + pComp));
            var finalValue = pComp + (value1 + value2);
            return finalValue;
        }
        /// <summary>
        /// Same correction shape again, scaled by (1 + exhaustGasTemp) and added to the exhaust gas
        /// temperature itself.
        /// </summary>
        public static Decimal Calculate_TCExhaustCorrected(Decimal exhaustGasTemp, Decimal scavAirTemp, Decimal seaWaterTemp)
        {
            var value1 = (scavAirTemp - 24) * (0.002446M * (1 + exhaustGasTemp));
            var value2 = (seaWaterTemp - 15) * (-0.000590M * (1 + exhaustGasTemp));
            var finalValue = exhaustGasTemp + (value1 + value2);
            return finalValue;
        }
        /// <summary>
        /// The two temperature terms are scaled by (1 + exhaustGasTemp), and their sum is added to
        /// scavAirPressure, which is the value returned when the temperatures are 24 and 15.
        /// </summary>
        public static Decimal Calculate_TCScavCorrected(Decimal exhaustGasTemp, Decimal scavAirTemp, Decimal seaWaterTemp, Decimal scavAirPressure)
        {
            var value1 = (scavAirTemp - 24) * (0.002856M * (1 + exhaustGasTemp));
            var value2 = (seaWaterTemp - 15) * (-0.002220M * (1 + exhaustGasTemp));
            var finalValue = scavAirPressure + (value1 + value2);
            return finalValue;
        }
        /// <summary>
        /// Diagram area over its length gives the mean height, which the cylinder constant scales
        /// into a pressure; a zero length throws DivideByZeroException.
        /// </summary>
        public static Decimal Calculate_IndicativePressure(Decimal areaOfDiagram, Decimal lengthOfDiagram, Decimal cylinderConstant)
        {
            var indicativePressure = (areaOfDiagram / lengthOfDiagram) * cylinderConstant;
            return indicativePressure;
        }
        /// <summary>
        /// Converts bore and stroke from millimetres to metres, then multiplies 1.309 × bore² ×
        /// stroke × rpm × pressure. Example: bore 500 and stroke 2000 give 0.25 × 2 × 1.309 =
        /// 0.6545, times 100 rpm and pressure 18 gives 1178.1.
        /// </summary>
        public static Decimal Calculate_IndicativePower(Decimal bore, Decimal strokeLength, Decimal engineRPM, Decimal indicativePressure)
        {
            var boreValue = ConvertMilimeterToMeter(bore);
            var strokeLengthValue = ConvertMilimeterToMeter(strokeLength);
            var value1 = (1.309M) * (boreValue * boreValue) * (strokeLengthValue);
            var value2 = value1 * engineRPM;
            var finalValue = value2 * indicativePressure;
            return finalValue;
        }
        /// <summary>
        /// Mean effective pressure is taken as the indicated pressure less one unit, and it feeds
        /// Calculate_MeanEffectivePower.
        /// </summary>
        public static Decimal Calculate_MeanEffectivePressure(Decimal indicativePressure)
        {
            return (indicativePressure - 1);
        }
        /// <summary>
        /// Same formula as Calculate_IndicativePower with mean effective pressure in place of
        /// indicated pressure, so the two results differ only by that factor. This value feeds the
        /// specific consumption and load percentage methods.
        /// </summary>
        public static Decimal Calculate_MeanEffectivePower(Decimal bore, Decimal strokeLength, Decimal engineRPM, Decimal meanEffectivePressure)
        {
            var boreValue = ConvertMilimeterToMeter(bore);
            var strokeLengthValue = ConvertMilimeterToMeter(strokeLength);
            var value1 = (1.309M) * (boreValue * boreValue) * (strokeLengthValue);
            var value2 = value1 * engineRPM;
            var finalValue = value2 * meanEffectivePressure;
            return finalValue;
        }
        /// <summary>
        /// Applies the same temperature factor as Calculate_FuelConsumption_MassFlowMeter to a
        /// density. Example: 0.991 at 50 degrees gives 0.991 × 0.9776 ≈ 0.9688.
        /// </summary>
        public static Decimal Calculate_CorrectedGravity(Decimal densityOfFuelOil, Decimal fuelOilTemperature)
        {
            var correctedGravity = densityOfFuelOil * (1 - ((fuelOilTemperature - 15) * 0.00064M));
            return correctedGravity;
        }
        /// <summary>
        /// Consumption × corrected gravity × 1,000,000 / (period × mean effective power); takes its
        /// gravity from Calculate_CorrectedGravity and its power from Calculate_MeanEffectivePower.
        /// A zero period or power throws DivideByZeroException.
        /// </summary>
        public static Decimal Calculate_SpecificFuelOilConsumption(Decimal fuelOilConsumptionOverPeriod, Decimal correctedGravity, Decimal measuringPeriod, Decimal meanEffectivePower)
        {
            var value1 = fuelOilConsumptionOverPeriod * correctedGravity;
            var value2 = value1 * Decimal.Parse(Math.Pow(10.00, 6).ToString());
            var finalValue = value2 / (measuringPeriod * meanEffectivePower);
            return finalValue;
        }
        /// <summary>
        /// Scales the result by the ratio of the given calorific value to 42707, so an input of
        /// exactly 42707 leaves the value unchanged.
        /// </summary>
        public static Decimal Calculate_SpecificFuelOilConsumption_Corrected(Decimal specificFuelOilConsumption, Decimal lowerCalorificValueOfFuel)
        {
            var value1 = lowerCalorificValueOfFuel / 42707;
            var finalValue = value1 * specificFuelOilConsumption;
            return finalValue;
        }
        /// <summary>
        /// Ratio of power to MCR as a percentage, for example 12000 of 15000 gives 80; an MCR of
        /// zero throws DivideByZeroException.
        /// </summary>
        public static Decimal Calculate_LoadIndicatorPercentage(Decimal meanEffectivePower, Decimal MCR)
        {
            return (meanEffectivePower / MCR) * 100;
        }
        /// <summary>
        /// Example: 10 m/s gives about 19.44 knots. Convert_KnotsToMeterPerSec divides by the same
        /// factor, so the two round-trip.
        /// </summary>
        public static Double Convert_MeterPerSecToKnots(Double valueInMeterPerSec)
        {
            return valueInMeterPerSec * 1.94384449245740000;
        }
        public static Double Convert_KnotsToMeterPerSec(Double valueInKnots)
        {
            return valueInKnots / 1.94384449245740000;
        }
        /// <summary>
        /// Expects trueWindSpeed from Calculate_TrueWindSpeed with the same inputs, because it
        /// divides by that value. The angle is found with Acos and converted to degrees by
        /// 57.2957…, which is 180 / pi; Acos alone only gives 0 to 180, so directions above 180 are
        /// mirrored as 360 minus the angle. Example: wind 10 at 90 with speed over ground 0 gives a
        /// true speed of 10 and Acos(≈0) = 90.
        /// </summary>
        public static Double Calculate_TrueWindDirection(Double speedOverGround, Double windSpeed, Double windDirection, Double trueWindSpeed)
        {
            Double trueWindDirection = 0.0;

            // A direction of exactly 180 returns 180 directly without using trueWindSpeed at all.
            if (windDirection == 180)
            {
                trueWindDirection = 180;
                return trueWindDirection;
            }
            else if (windDirection < 180)
            {
                // Works in doubles, so a true wind speed of zero or a ratio outside [-1, 1] yields
                // NaN instead of throwing.
                trueWindDirection = (Math.Acos((windSpeed * Math.Cos((windDirection * Math.PI) / 180) + (speedOverGround * 0.5144)) / trueWindSpeed) * 57.29577951308232);
            }
            else
            {
                trueWindDirection = 360 - ((Math.Acos((windSpeed * Math.Cos((windDirection * Math.PI) / 180) + (speedOverGround * 0.5144)) / trueWindSpeed) * 57.29577951308232));
            }

            return trueWindDirection;
        }
        /// <summary>
        /// Adds the wind vector and the vessel's own motion with the law of cosines: sqrt(w² + s² +
        /// 2ws cos θ). Speed over ground is multiplied by 0.5144, about the reciprocal of the
        /// factor in Convert_MeterPerSecToKnots, so windSpeed must be in the same unit as that
        /// product. Example: wind 10, direction 0, speed 0 gives 10.
        /// </summary>
        public static Double Calculate_TrueWindSpeed(Double windSpeed, Double windDirection, Double speedOverGround)
        {
            Double trueWindSpeed = (Math.Sqrt((Math.Pow(windSpeed, 2)) + (Math.Pow(speedOverGround * 0.5144, 2)) + (2 * windSpeed * (speedOverGround * 0.5144) * (Math.Cos((windDirection * Math.PI) / 180)))));

            return trueWindSpeed;
        }
        /// <summary>
        /// Works on nullable floats, so a null in any argument makes the result null through lifted
        /// arithmetic.
        /// </summary>
        public static float? Calculate_SlipForVaoyage(float? revolutions, float? distance, float? vesselPropPitch)
        {
            var distanceTravelledPerRevolution = (revolutions * vesselPropPitch);
            var nauticalMile = (float)1852;
            // Revolutions × pitch divided by 1852 gives the distance by propeller in nautical
            // miles, which is compared with the distance sailed.
            var distancePerrenvolutionInNauticalMile = distanceTravelledPerRevolution / nauticalMile;

            var recalulatedDistance = (distancePerrenvolutionInNauticalMile - distance);

            var recalulatedMile = (revolutions * vesselPropPitch);
            var newReCalulatedMile = recalulatedMile / nauticalMile;

            // Both divisor and first term equal revolutions × pitch / 1852, so the result is
            // (propeller distance - distance) / propeller distance × 100. Example: 100000
            // revolutions and pitch 5 give about 269.98; with distance 250 the result is about
            // 7.40. Zero revolutions or pitch give NaN, not an exception.
            var percentage = ((recalulatedDistance / newReCalulatedMile) * 100);

            return percentage;
        }
        /// <summary>
        /// Formats a duration as hours:minutes where hours come from TotalHours, so a span of one
        /// day, two hours and five minutes gives "26:05" and hours may exceed two digits. A null
        /// value gives "00:00".
        /// </summary>
        public static String GetFormattedTimeString(TimeSpan? time)
        {
            if (time.HasValue)
            {
                return (((int)(time.Value.TotalHours)).ToString("0#") + ":" + time.Value.Minutes.ToString("0#"));
            }
            else
            {
                return "00:00";
            }
        }
        /// <summary>
        /// Parses text in the hours:minutes shape written by GetFormattedTimeString, so "26:05"
        /// becomes 26 hours and 5 minutes. Null, empty or text without exactly one colon gives
        /// TimeSpan.Zero.
        /// </summary>
        public static TimeSpan GetTimeSpanFromString(String time)
        {
            if (!String.IsNullOrEmpty(time))
            {
                var arrayStartTime = time.Split(':');

                if (arrayStartTime.Length == 2)
                {
                    // Each part is parsed as a double in the current culture, so "1.5:30" gives
                    // two hours where the decimal separator is a dot; non-numeric parts throw
                    // FormatException.
                    return TimeSpan.FromHours(Convert.ToDouble(arrayStartTime[0])).Add(TimeSpan.FromMinutes(Convert.ToDouble(arrayStartTime[1])));
                }
            }

            return TimeSpan.Zero;
        }
        /// <summary>
        /// Maps the sum of likelihood and severity onto a band from 1 to 6, with a few named pairs
        /// moved one band up or down. A sum of 0 or less gives 0, and above 10 gives 6. Example: 1
        /// and 4 sum to 5 but give 2, while 2 and 3 give 3.
        /// </summary>
        public static Int32 CalculateRiskFactor(Int32 Likelihood, Int32 Severity)
        {
            Int32 DisplayRiskFactor = 0;
            Int32 temp = Likelihood + Severity;

            // Each test checks a different sum, so at most one block runs, and the pair checks
            // inside it override that block's default.
            if ((temp > 0) && (temp < 4))
            {
                DisplayRiskFactor = 1;
            }

            if (temp == 4)
            {
                DisplayRiskFactor = 2;
            }

            if (temp == 5)
            {
                DisplayRiskFactor = 3;
                if (Likelihood == 1)
                {
                    if (Severity == 4)
                    {
                        DisplayRiskFactor = 2;
                    }
                }
                if (Likelihood == 5)
                {
                    if (Severity == 1)
                    {
                        DisplayRiskFactor = 2;
                    }
                }
            }

            if (temp == 6)
            {
                DisplayRiskFactor = 3;
                if (Likelihood == 1)
                {
                    if (Severity == 5)
                    {
                        DisplayRiskFactor = 2;
                    }
                }
            }

            if (temp == 7)
            {
                // For a sum of 7 the band is 3, except the pairs 4 and 3 or 3 and 4, which give 4.
                DisplayRiskFactor = 3;
                if (Likelihood == 4)
                {
                    if (Severity == 3)
                    {
                        DisplayRiskFactor = 4;
                    }
                }
                if (Likelihood == 3)
                {
                    if (Severity == 4)
                    {
                        DisplayRiskFactor = 4;
                    }
                }
            }

            if (temp == 8)
            {
                // For a sum of 8 the band is 4, except the pairs 6 and 2 or 2 and 6, which give 3.
                DisplayRiskFactor = 4;
                if (Likelihood == 6)
                {
                    if (Severity == 2)
                    {
                        DisplayRiskFactor = 3;
                    }
                }
                if (Likelihood == 2)
                {
                    if (Severity == 6)
                    {
                        DisplayRiskFactor = 3;
                    }
                }
            }

            if (temp == 9)
            {
                // For a sum of 9 the band is 4, except the pairs 5 and 4 or 4 and 5, which give 5.
                DisplayRiskFactor = 4;
                if (Likelihood == 5)
                {
                    if (Severity == 4)
                    {
                        DisplayRiskFactor = 5;
                    }
                }
                if (Likelihood == 4)
                {
                    if (Severity == 5)
                    {
                        DisplayRiskFactor = 5;
                    }
                }
            }

            if (temp == 10)
            {
                DisplayRiskFactor = 5;
            }

            if (temp > 10)
            {
                DisplayRiskFactor = 6;
            }

            return DisplayRiskFactor;
        }
        #region Emission Calculations

        /// <summary>
        /// This method converts tons to gallon.
        /// </summary>
        /// <param name="valueInTons">Value in tons.</param>
        /// <returns>Value in gallons.</returns>
        public static float TonsToGallon(float valueinTons)
        {
            // The factor comes from SettingsHelper, so the result depends on its configured value.
            return SettingsHelper.TonsToGallonConversionFactor * valueinTons;
        }

        /// <summary>
        /// Calculates PM (particle mass) emissions for given parameters.Fuel * Fuel Consumption / Total Distance
        /// </summary>
        /// <param name="fuelQty">Fuel quantity.</param>
        /// <param name="calorificValue">Calorific value.</param>
        /// <param name="totalDistance">Total Distance.</param>
        /// <returns>Pm value in grams.</returns>
        public static float CalculatePmEmission(float fuelQty, float calorificValue, float totalDistance)
        {
            // Converts fuel quantity by the calorific value in millions, scales by the PM portion
            // and divides by distance. The values are floats, so a zero distance gives infinity or
            // NaN rather than an exception.
            return SettingsHelper.PortionOfPM * (fuelQty * (calorificValue / 1000000)) / totalDistance;
        }

        /// <summary>
        /// Calculates Co (Carbon) emissions for given parameters.Fuel * Fuel Consumption / Total Distance
        /// </summary>
        /// <param name="fuelQty">Fuel quantity.</param>
        /// <param name="calorificValue">Calorific value.</param>
        /// <param name="totalDistance">Total Distance.</param>
        /// <returns>Co value in grams.</returns>
        public static float CalculateCoEmission(float fuelQty, float calorificValue, float totalDistance)
        {
            // Same shape as CalculatePmEmission with the CO portion from SettingsHelper.
            return SettingsHelper.PortionOfCo * (fuelQty * (calorificValue / 1000000)) / totalDistance;
        }

        /// <summary>
        /// Calculates NOx (Nitrogen) emissions for given parameters.Fuel * Fuel Consumption / Total Distance
        /// </summary>
        /// <param name="fuelQty">Fuel quantity.</param>
        /// <param name="calorificValue">Calorific value.</param>
        /// <param name="totalDistance">Total Distance.</param>
        /// <returns>NOx value in grams.</returns>
        public static float CalculateNoxEmission(float fuelQty, float calorificValue, float totalDistance)
        {
            // Same shape as CalculatePmEmission with the NOx portion from SettingsHelper.
            return SettingsHelper.PortionOfNox * (fuelQty * (calorificValue / 1000000)) / totalDistance;
        }

        /// <summary>
        /// Calculates SOx (Sulphur) emissions for given parameters.Fuel * Fuel Consumption / Total Distance
        /// </summary>
        /// <param name="fuelQty">Fuel quantity.</param>
        /// <param name="sulphurValue">sulphur value.</param>
        /// <param name="calorificValue">Calorific value.</param>
        /// <param name="totalDistance">Total Distance.</param>
        /// <returns>SOx value in grams.</returns>
        public static float CalculateSoxEmission(float fuelQty, float sulphurValue, float calorificValue, float totalDistance)
        {
            // Same shape as CalculatePmEmission with an extra sulphur value factor from the
            // caller.
            return SettingsHelper.PortionOfSOx * sulphurValue * (fuelQty * (calorificValue / 1000000)) / totalDistance;
        }

        /// <summary>
        /// Calculates PM (particle mass) emissions for fuels.Fuel * Fuel Consumption
        /// </summary>
        /// <param name="foFuelQty">HFO fuel quantity.</param>
        /// <param name="doFuelQty">MDO fuel quantity.</param>
        /// <param name="goFuelQty">MGO fuel quantity.</param>
        /// <returns>PM value in grams.</returns>
        public static float CalculateTotalPmEmission(float foFuelQty, float doFuelQty, float goFuelQty, float lsfoFuelQty, float totalDistance)
        {
            // Sums the per-fuel PM results for four fuels, each with its own calorific value from
            // SettingsHelper and the same distance.
            return StaticMethods.CalculatePmEmission(foFuelQty, SettingsHelper.HFOCalorificValue, totalDistance) +
                   StaticMethods.CalculatePmEmission(doFuelQty, SettingsHelper.MDOCalorificValue, totalDistance) +
                   StaticMethods.CalculatePmEmission(goFuelQty, SettingsHelper.MGOCalorificValue, totalDistance) +
                   StaticMethods.CalculatePmEmission(lsfoFuelQty, SettingsHelper.LSFOCalorificValue, totalDistance);
        }

        /// <summary>
        /// Calculates Co (Carbon) emissions for fuels.Fuel * Fuel Consumption
        /// </summary>
        /// <param name="foFuelQty">HFO fuel quantity.</param>
        /// <param name="doFuelQty">MDO fuel quantity.</param>
        /// <param name="goFuelQty">MGO fuel quantity.</param>
        /// <returns>Co value in grams.</returns>
        public static float CalculateTotalCoEmission(float foFuelQty, float doFuelQty, float goFuelQty, float lsfoFuelQty, float totalDistance)
        {
            // Same four-fuel sum as CalculateTotalPmEmission using CalculateCoEmission.
            return StaticMethods.CalculateCoEmission(foFuelQty, SettingsHelper.HFOCalorificValue, totalDistance) +
                   StaticMethods.CalculateCoEmission(doFuelQty, SettingsHelper.MDOCalorificValue, totalDistance) +
                   StaticMethods.CalculateCoEmission(goFuelQty, SettingsHelper.MGOCalorificValue, totalDistance) +
                   StaticMethods.CalculateCoEmission(lsfoFuelQty, SettingsHelper.LSFOCalorificValue, totalDistance);
        }
        /// <summary>
        /// This overload, chosen by its six arguments, returns only the sum of the five fuel
        /// quantities.
        /// </summary>
        public static float CalculateTotalCoEmission(float foFuelQty, float doFuelQty, float goFuelQty, float lsfoFuelQty, float lngFuelQty, float transportWork)
        {
            return foFuelQty + doFuelQty + goFuelQty + lsfoFuelQty + lngFuelQty;
        }


        /// <summary>
        /// Calculates Sox (Sulphur) emissions for fuels.Fuel * Fuel Consumption
        /// </summary>
        /// <param name="foFuelQty">HFO fuel quantity.</param>
        /// <param name="doFuelQty">MDO fuel quantity.</param>
        /// <param name="goFuelQty">MGO fuel quantity.</param>
        /// <param name="emissionFactorList">HFO sulphur factor value.</param>
        /// <returns>SOx value in grams.</returns>
        public static float CalculateTotalSoxEmission(float foFuelQty, float doFuelQty, float goFuelQty, float lsfoFuelQty, float totalDistance, List<Tuple<String, Single>> emissionFactorList)
        {
            // Each factor is the first tuple whose key equals the enum's key text; a missing key
            // gives 0 through FirstOrDefault, so that fuel then adds nothing, and with duplicate
            // keys the first one wins.
            float soxFactorfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(SOxEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            float soxFactorlso = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(SOxEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            float soxFactorDo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(SOxEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            float soxFactorGo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(SOxEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            // Each fuel term is quantity × factor × 2. Example: 100 of HFO with a factor of 0.035
            // adds 7.
            return (foFuelQty * soxFactorfo * 2) + (lsfoFuelQty * soxFactorlso * 2) + (doFuelQty * soxFactorDo * 2) + (goFuelQty * soxFactorGo * 2);
        }

        /// <summary>
        /// Calculates NOx (Nitrogen) emissions for fuels.Fuel * Fuel Consumption
        /// </summary>
        /// <param name="foFuelQty">HFO fuel quantity.</param>
        /// <param name="doFuelQty">MDO fuel quantity.</param>
        /// <param name="goFuelQty">MGO fuel quantity.</param>
        /// <returns>NOx value in grams.</returns>
        public static float CalculateTotalNoxEmission(float foFuelQty, float doFuelQty, float goFuelQty, float lsfoFuelQty, float totalDistance)
        {
            // Same four-fuel sum as CalculateTotalPmEmission using CalculateNoxEmission.
            return StaticMethods.CalculateNoxEmission(foFuelQty, SettingsHelper.HFOCalorificValue, totalDistance) +
                   StaticMethods.CalculateNoxEmission(doFuelQty, SettingsHelper.MDOCalorificValue, totalDistance) +
                   StaticMethods.CalculateNoxEmission(goFuelQty, SettingsHelper.MGOCalorificValue, totalDistance) +
                   StaticMethods.CalculateNoxEmission(lsfoFuelQty, SettingsHelper.LSFOCalorificValue, totalDistance);
        }

        /// <summary>
        /// Calculates SOx (Sulphur) emissions for fuels.Fuel * Fuel Consumption
        /// </summary>
        /// <param name="foFuelQty">HFO fuel quantity.</param>
        /// <param name="doFuelQty">MDO fuel quantity.</param>
        /// <param name="goFuelQty">MGO fuel quantity.</param>
        /// <returns>SOx value in grams.</returns>
        public static float CalculateTotalSoxEmission(float foFuelQty, float doFuelQty, float goFuelQty, float lsfoFuelQty, float totalDistance)
        {
            // Same four-fuel sum using CalculateSoxEmission, each fuel with its own sulphur and
            // calorific values from SettingsHelper.
            return StaticMethods.CalculateSoxEmission(foFuelQty, SettingsHelper.HFOSulphurValue, SettingsHelper.HFOCalorificValue, totalDistance) +
                   StaticMethods.CalculateSoxEmission(doFuelQty, SettingsHelper.MDOSulphurValue, SettingsHelper.MDOCalorificValue, totalDistance) +
                   StaticMethods.CalculateSoxEmission(goFuelQty, SettingsHelper.MGOSuplhurValue, SettingsHelper.MGOCalorificValue, totalDistance) +
                   StaticMethods.CalculateSoxEmission(lsfoFuelQty, SettingsHelper.LSFOSulphurValue, SettingsHelper.LSFOCalorificValue, totalDistance);
        }

        /// <summary>
        /// Looks up one factor per fuel from the list by key, as in the factor-list SOx overload,
        /// and returns the sum of quantity × factor without the doubling.
        /// </summary>
        public static float CalculateTotalMENoxEmission(float foMEFuelQty, float doMEFuelQty, float goMEFuelQty,float lsfoMEFuelQty, float loadFactor, List<Tuple<String,Single>> emissionFactorList)
        {
            var MENoxfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MeNOxEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            var MENoxlfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MeNOxEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            var MENoxdo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MeNOxEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            var MENoxgo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MeNOxEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            return (foMEFuelQty * MENoxfo) + (lsfoMEFuelQty * MENoxlfo) + (doMEFuelQty * MENoxdo) + (goMEFuelQty * MENoxgo);
        }

        /// <summary>
        /// Same lookup and sum as CalculateTotalMENoxEmission with the boiler NOx keys.
        /// </summary>
        public static float CalculateTotalBOILERNoxEmission(float foBoilerFuelQty, float doBoilerFuelQty, float goBoilerFuelQty, float lsfoBoilerFuelQty, float loadFactor, List<Tuple<String, Single>> emissionFactorList)
        {
            var boilerNoxfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerNOxEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            var boilerNoxlfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerNOxEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            var boilerNoxdo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerNOxEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            var boilerNoxgo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerNOxEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            return (foBoilerFuelQty * boilerNoxfo) + (lsfoBoilerFuelQty * boilerNoxlfo) + (doBoilerFuelQty * boilerNoxdo) + (goBoilerFuelQty * boilerNoxgo);
        }

        /// <summary>
        /// Same lookup and sum as CalculateTotalMENoxEmission with the DG NOx keys.
        /// </summary>
        public static float CalculateTotalDGNoxEmission(float foDgFuelQty, float doDgFuelQty, float goDgFuelQty, float lsfoDgFuelQty, float loadFactor, List<Tuple<String, Single>> emissionFactorList)
        {
            var dgNoxfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgNOxEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            var dgNoxlfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgNOxEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            var dgNoxdo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgNOxEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            var dgNoxgo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgNOxEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            return (foDgFuelQty * dgNoxfo) + (lsfoDgFuelQty * dgNoxlfo) + (doDgFuelQty * dgNoxdo) + (goDgFuelQty * dgNoxgo);
        }

        /// <summary>
        /// Same lookup and sum pattern with the ME PM keys; a missing key contributes 0.
        /// </summary>
        public static float CalculateTotalMEPMEmission(float foMEFuelQty, float doMEFuelQty, float goMEFuelQty, float lsfoMEFuelQty, List<Tuple<String, Single>> emissionFactorList)
        {
            var MEPMfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MePMEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            var MEPMlfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MePMEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            var MEPMdo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MePMEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            var MEPMgo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(MePMEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            return (foMEFuelQty * MEPMfo) + (lsfoMEFuelQty * MEPMlfo) + (doMEFuelQty * MEPMdo) + (goMEFuelQty * MEPMgo);
        }

        /// <summary>
        /// Same lookup and sum pattern with the boiler PM keys.
        /// </summary>
        public static float CalculateTotalBOILERPMEmission(float foBoilerFuelQty, float doBoilerFuelQty, float goBoilerFuelQty, float lsfoBoilerFuelQty, List<Tuple<String, Single>> emissionFactorList)
        {
            var boilerPMfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerPMEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            var boilerPMlfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerPMEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            var boilerPMdo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerPMEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            var boilerPMgo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(BoilerPMEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            return (foBoilerFuelQty * boilerPMfo) + (lsfoBoilerFuelQty * boilerPMlfo) + (doBoilerFuelQty * boilerPMdo) + (goBoilerFuelQty * boilerPMgo);
        }

        /// <summary>
        /// Same lookup and sum pattern with the DG PM keys.
        /// </summary>
        public static float CalculateTotalDGPMEmission(float foDgFuelQty, float doDgFuelQty, float goDgFuelQty, float lsfoDgFuelQty, List<Tuple<String, Single>> emissionFactorList)
        {
            var dgPMfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgPMEmissionFactor.HFO)).Select(y => y.Item2).FirstOrDefault();
            var dgPMlfo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgPMEmissionFactor.LFO)).Select(y => y.Item2).FirstOrDefault();
            var dgPMdo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgPMEmissionFactor.MDO)).Select(y => y.Item2).FirstOrDefault();
            var dgPMgo = emissionFactorList.Where(x => x.Item1 == EnumsHelper.GetKeyValue(DgPMEmissionFactor.MGO)).Select(y => y.Item2).FirstOrDefault();

            return (foDgFuelQty * dgPMfo) + (lsfoDgFuelQty * dgPMlfo) + (doDgFuelQty * dgPMdo) + (goDgFuelQty * dgPMgo);
        }
        #endregion

        #region Axial Compressor

        /// <summary>
        /// Method to check if the one of more parameters are missing.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static Boolean IsMissingStr(params String[] args)
        {
            // Returns true if any argument is null, empty or whitespace; no arguments give false,
            // and an explicit null array throws ArgumentNullException from Array.ConvertAll.
            Boolean[] anyMissingValue = Array.ConvertAll(args, x => String.IsNullOrWhiteSpace(x));
            return anyMissingValue.Count(t => t) > 0;
        }


        /// <summary>
        /// Method to check if the one of more parameters are missing.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static Boolean IsMissingDt(params DateTime?[] args)
        {
            // Returns true if any argument has no value, with the same empty and null-array
            // behaviour as IsMissingStr.
            Boolean[] anyMissingValue = Array.ConvertAll(args, x => !x.HasValue);
            return anyMissingValue.Count(t => t) > 0;
        }

        /// <summary>
        /// Method to check if the one of more parameters are missing.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static Boolean IsMissingDec(params decimal?[] args)
        {
            // Equals(null) on a nullable decimal is true only when it has no value, so this
            // matches IsMissingDt for decimals.
            Boolean[] anyMissingValue = Array.ConvertAll(args, x => x.Equals(null));
            return anyMissingValue.Count(t => t) > 0;
        }

        /// <summary>
        /// Method to check if the one of more parameters are missing.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static Boolean IsMissingBool(params Boolean?[] args)
        {
            // Counts arguments without a value directly; no arguments give false.
            return args.Count(t => !t.HasValue) > 0;
        }
        /// <summary>
        /// Calculates velocity from displacement
        /// </summary>
        /// <param name="displacement"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        public static Decimal CalculateVelocityFromDisplacement(Decimal displacement, Decimal frequency)
        {
            // Multiplies by 2 pi f. Example: displacement 0.01 at 50 gives about 3.1416.
            var Velocity_From_Displacement = (displacement) * (6.28318530717958M * frequency);
            return Velocity_From_Displacement;
        }

        /// <summary>
        /// Calculates velocity from acceleration
        /// </summary>
        /// <param name="acceleration"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        public static Decimal CalculateVelocityFromAcceleration(Decimal acceleration, Decimal frequency)
        {
            // Divides by 2 pi f, the inverse of CalculateVelocityFromDisplacement; a frequency of
            // zero throws DivideByZeroException.
            var Velocity_From_Acceleration = (acceleration) / (6.28318530717958M * frequency);
            return Velocity_From_Acceleration;
        }

        /// <summary>
        /// Calculates OverallRMSVelocity
        /// </summary>
        /// <param name="axialVelocity"></param>
        /// <param name="horizontalVelocity"></param>
        /// <param name="verticalVelocity"></param>
        /// <returns></returns>
        public static Decimal CalculateRMSVelocity(Decimal axialVelocity, Decimal horizontalVelocity, Decimal verticalVelocity, Int32 divideByValue)
        {
            // Sums the squared components in decimal, divides as a double by divideByValue and
            // takes the root. Example: 3, 4, 0 with divisor 1 give 5, with divisor 3 about 2.887.
            // A divisor of zero makes the root infinite, and the cast to Decimal then throws
            // OverflowException.
            var overallRMSVelocity = (Decimal)Math.Sqrt(Convert.ToDouble((axialVelocity * axialVelocity) + (horizontalVelocity * horizontalVelocity) + (verticalVelocity * verticalVelocity)) / divideByValue);
            return overallRMSVelocity;
        }
        #endregion

        #region Yard Landing order Status

        /// <summary>
        /// This method convert the PMS landing order type to the respective order status list
        /// </summary>
        /// <param name="orderCountType"></param>
        /// <returns></returns>
        public static List<PurchaseOrderStatus> PMSLandingOrderStatus(int orderCountType)
        {
            // Maps a landing count type to the order statuses it covers: 1, 2 and 3 each return a
            // fixed group, and any other value returns an empty list. Each call builds a new list,
            // so callers may change it freely.
            List<PurchaseOrderStatus> res = new List<PurchaseOrderStatus>();

            switch (orderCountType)
            {
                case 1:
                    //Pending Quotation order list
                    return new List<PurchaseOrderStatus>() { PurchaseOrderStatus.Requisition, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.EnquiryOutstanding, PurchaseOrderStatus.EnquiryInProgress, PurchaseOrderStatus.TenderAwaitingAuthorisation, PurchaseOrderStatus.TenderReadyForOrder };

                case 2:
                    //OOI order list
                    return new List<PurchaseOrderStatus>() { PurchaseOrderStatus.OrderIssued, PurchaseOrderStatus.OrderReadyEx_Works, PurchaseOrderStatus.DeliveryToWarehouse, PurchaseOrderStatus.StoredAtWarehouse };

                case 3:
                    //Not Arrived order list
                    return new List<PurchaseOrderStatus>() { PurchaseOrderStatus.DeliveryToAgent, PurchaseOrderStatus.DeliveryToVessel, PurchaseOrderStatus.ReceivedInTransit, PurchaseOrderStatus.ReceivedByAgent };

                default:
                    return new List<PurchaseOrderStatus>();

            }

        }
        #endregion

        /// <summary>
        /// Serializes an object of type T in to an XML string
        /// </summary>
        /// <typeparam name="T">Any class type with serializable attributes set</typeparam>
        /// <param name="requestObject">Object that should be serialized to string</param>
        /// <returns>XML string</returns>
        public static string GetXMLFromObject<T>(T requestObject)
        {
            // Instanciate an XmlSerializer object to serialize the data

            // Serialize the packet to XML

            var settings = new XmlWriterSettings();
            // No indentation, no XML declaration and UTF-8 without a byte order mark keep the
            // returned string free of a leading BOM character or prolog.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            settings.Encoding = new UTF8Encoding(false);

            MemoryStream memoryStream = new MemoryStream();
            // Any serialization error is passed on to the caller.
            try
            {
                // Disposing the writer at the end of the using block flushes all output into the
                // stream before it is read.
                using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, settings))
                {

                    // Mapping the empty prefix to the empty namespace stops the serializer from
                    // adding its default xsi and xsd namespace declarations.
                    XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();

                    //Add a default namespace and prefix (empty string). 
                    namespaces.Add(string.Empty, string.Empty);
                    // The runtime type is used, so a derived object is written with its own
                    // members. A null requestObject throws inside the try and the error is
                    // passed on to the caller.
                    XmlSerializer xmlSerializer = new XmlSerializer(requestObject.GetType(), "");

                    xmlSerializer.Serialize(xmlWriter, requestObject, namespaces);
                }
            }
            catch (Exception exp)
            {
                throw;
                
            }
            finally
            {
                // Closing first is harmless here because MemoryStream.ToArray still returns the
                // buffer after the stream is closed.
                memoryStream.Close();
            }

            // Turn the request into a string
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }


        /// <summary>
        /// Serializes a generic list object to an XML string
        /// </summary>
        /// <typeparam name="T">Any class type with serializable attributes set</typeparam>
        /// <param name="requestObject">List of objects that should be serialized to string</param>
        /// <returns>XML string</returns>
        public static string GetXMLFromObject<T>(List<T> requestObject)
        {
            // Instanciate an XmlSerializer object to serialize the data

            // Serialize the packet to XML

            var settings = new XmlWriterSettings();
            // Same writer settings as the single-object overload, for the same reason.
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            settings.Encoding = new UTF8Encoding(false);

            MemoryStream memoryStream = new MemoryStream();
            try
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, settings))
                {

                    XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();

                    //Add a default namespace and prefix (empty string). 
                    namespaces.Add(string.Empty, string.Empty);
                    // Uses the cached serializer with root element "Response", the same default
                    // GetObjectFromXML reads, so a list written here can be read back there
                    // without naming a root.
                    XmlSerializer xmlSerializer = GetListSerializer(typeof(List<T>), "Response");

                    xmlSerializer.Serialize(xmlWriter, requestObject, namespaces);
                }
            }
            catch (Exception exp)
            {
                throw;
                
            }
            finally
            {
                // As in the overload above, ToArray below still works after Close.
                memoryStream.Close();
            }

            // Turn the request into a string
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }
        /// <summary>
        /// Method to Deserialize the object
        /// </summary>
        /// <typeparam name="T">Return Type</typeparam>
        /// <param name="xmlData">Xml string used for deserialize</param>
        /// <param name="rootNode">Root Node Path</param>
        /// <returns></returns>
        public static IList<T> GetObjectFromXML<T>(String xmlData, String rootNode = "Response")
        {
            // Deserializes a list whose root element is named rootNode; each item element is named
            // as XmlSerializer names T by default. Blank input, a root name that does not match,
            // or any other failure returns null instead of throwing, so callers must check for
            // null.
            StringReader stringReader = null;
            XmlSerializer serializer = null;
            XmlTextReader xmlTextReader = null;
            List<T> element = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(xmlData))
                {
                    // Strips the literal "&#x1A;" reference first, since XML 1.0 does not allow
                    // that character and the reader would reject the whole text.
                    xmlData = RemoveInvalidXMLCharacters(xmlData);
                    stringReader = new StringReader(xmlData);
                    // The serializer comes from the shared cache, keyed by the list type and this
                    // root name.
                    serializer = GetListSerializer(typeof(List<T>), rootNode);
                    xmlTextReader = new XmlTextReader(stringReader);
                    element = serializer.Deserialize(xmlTextReader) as List<T>;
                }
            }
            catch (Exception exp)
            {
                
            }
            finally
            {
                // The readers are closed in the finally block whether or not deserialization
                // succeeded.
                if (xmlTextReader != null)
                    xmlTextReader.Close();

                if (stringReader != null)
                    stringReader.Close();
            }
            return element;
        }

        /// <summary>
        /// Removes only the exact text "&amp;#x1A;"; other invalid characters pass through. A null
        /// input throws NullReferenceException, which GetObjectFromXML avoids by checking for blank
        /// text first.
        /// </summary>
        public static String RemoveInvalidXMLCharacters(String textIn)
        {
            var result = textIn.Replace("&#x1A;", "");
            return result;
        }

        /// <summary>
        /// Shared across threads; a constructor that takes an XmlRootAttribute builds a new
        /// serializer assembly each time, so caching one instance per list type and root name
        /// avoids repeating that work.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, String>, XmlSerializer> listSerializers = new ConcurrentDictionary<Tuple<Type, String>, XmlSerializer>();

        private static XmlSerializer GetListSerializer(Type listType, String rootNode)
        {
            // GetOrAdd may run the factory more than once under contention, but only one
            // serializer is stored and returned to every caller.
            return listSerializers.GetOrAdd(Tuple.Create(listType, rootNode), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2)));
        }

        /// <summary>
        /// Splits a list into consecutive chunks of chunkSize items in original order, with a
        /// shorter last chunk: five items with size 2 give [2, 2, 1]. An empty list gives an empty
        /// result, and a size of zero throws DivideByZeroException once there is an item.
        /// </summary>
        public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize)
        {
            return source
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / chunkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }



        /// <summary>
        /// To receive string value from xml
        /// </summary>
        /// <param name="xmlString"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public static String ConvertXmlToString(String xmlString,String node)
        {
            // Returns the text of the root's direct child elements named node: one match gives its
            // value, several are joined with commas, so <R><A>x</A><A>y</A></R> with "A" gives
            // "x,y". Blank input, a parse failure or no match give null.
            String strValue = null;

            if (!String.IsNullOrWhiteSpace(xmlString))
            {
                XDocument xmlDoc = null;

                try
                {
                    // A parse failure is swallowed here, leaving xmlDoc null so the method returns
                    // null.
                    xmlDoc = XDocument.Parse(xmlString);
                }
                catch (Exception exp)
                {
                }

                if (xmlDoc != null)
                {
                    // Elements looks only one level below the root, so deeper elements with the
                    // same name are not found.
                    var value = xmlDoc.Root.Elements(node).Select(element => element.Value);

                    if (value != null && value.Any())
                    {
                        if (value.Count() > 1)
                        {
                            strValue = String.Join(",", value);
                        }
                        else
                        {
                            strValue = value.FirstOrDefault();
                        }
                    }
                }
            }

            return strValue;
        }


        /// <summary>
        /// To receive list of value from xml
        /// </summary>
        /// <param name="xmlString"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public static List<String> ConvertXmlToList(String xmlString, String node)
        {
            // Differs from ConvertXmlToString in its empty cases: blank or unparseable input gives
            // null, while valid XML without a matching child under the root gives an empty list.
            List<String> nodeValues = null;
            if(!String.IsNullOrWhiteSpace(xmlString))
            {
                XDocument xmlDoc = null;
                try
                {
                    xmlDoc = XDocument.Parse(xmlString);
                }
                catch (Exception exp)
                {
                }
                
                if (xmlDoc != null)
                {
                    // Values keep document order, and only direct children of the root are
                    // included.
                    nodeValues = xmlDoc.Root.Elements(node).Select(element => element.Value).ToList();
                }
            }

            return nodeValues;
        }




        /// <summary>
        /// Encodes the text as ISO-8859-1 bytes and returns them as Base64, so each character takes
        /// one byte; characters outside that set are replaced by the encoding's fallback. A null
        /// item throws ArgumentNullException from GetBytes.
        /// </summary>
        public static String EncodeString(String item)
        {
            var utf8 = Encoding.GetEncoding("iso-8859-1");

            byte[] utfBytes = utf8.GetBytes(item);

            return Convert.ToBase64String(utfBytes);
        }
    }
}
