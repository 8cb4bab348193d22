/*
 * Holds a latitude and longitude pair as a serializable value with no range checks, so any double,
 * including NaN, is kept.
 */
using System;

namespace Magnet.SurveyServicesModel
{
    [Serializable]
    public class Wgs84Position
    {
        private double _Latitude;
        private double _Longitude;

        /// <summary>
        /// Both coordinates start at 0.0.
        /// </summary>
        public Wgs84Position()
        {
        }

        public Wgs84Position(double latitude, double longitude)
        {
            _Latitude = latitude;
            _Longitude = longitude;
        }

        public double Latitude
        {
            get { return _Latitude; }
            set { _Latitude = value; }
        }

        public double Longitude
        {
            get { return _Longitude; }
            set { _Longitude = value; }
        }
    }
}
