/*
 * Attribute holding a wind angle, a wave angle and two wave flags for a wind direction graph.
 * Three of the settings are typed object, so a setting left unset stays null. The matching Value
 * properties turn those settings into typed nullable values, or null when no value of the exact
 * type was set.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public sealed class WindDirectionGraphParametersAttribute : Attribute
    {
        private object _windAngle;
        private double _waveAngle;
        private object _isDiagonalWave;
        private object _isEastWestWave;

        public object WindAngle
        {
            get { return _windAngle; }
            set { _windAngle = value; }
        }
        public double WaveAngle
        {
            get { return _waveAngle; }
            set { _waveAngle = value; }
        }
        public object IsDiagonalWave
        {
            get { return _isDiagonalWave; }
            set { _isDiagonalWave = value; }
        }
        public object IsEastWestWave
        {
            get { return _isEastWestWave; }
            set { _isEastWestWave = value; }
        }

        public double? WindAngleValue
        {
            // Only an exact boxed double gives a value. A wind angle given as the int 45 yields
            // null, because its type is int rather than double.
            get { return WindAngle?.GetType() == typeof(double) ? (double?)WindAngle : null; }
        }
        public bool? IsDiagonalWaveValue
        {
            // Likewise, only a boxed bool gives a value; null or any other type yields null.
            get { return IsDiagonalWave?.GetType() == typeof(bool) ? (bool?)IsDiagonalWave : null; }
        }
        public bool? IsEastWestWaveValue
        {
            get { return IsEastWestWave?.GetType() == typeof(bool) ? (bool?)IsEastWestWave : null; }
        }
    }
}
