// Plain stand-in for the Windows location device (System.Device.Location), which .NET on Linux
// lacks. Start() takes the device's answer from GEO_PERMISSION and GEO_LOCATION.
using System.Globalization;

namespace System.Device.Location
{
    public enum GeoPositionStatus
    {
        Ready,
        Disabled
    }

    public enum GeoPositionPermission
    {
        Unknown,
        Granted,
        Denied
    }

    public class GeoCoordinate
    {
        public double Latitude { get; }
        public double Longitude { get; }
        public bool IsUnknown { get; }

        /// <summary>
        /// An unknown coordinate.
        /// </summary>
        public GeoCoordinate()
        {
            // Latitude and Longitude stay 0 in this stub, whereas the .NET Framework unknown
            // coordinate reports NaN for both.
            IsUnknown = true;
        }

        /// <summary>
        /// This stub does no range check, unlike the .NET Framework, which throws
        /// ArgumentOutOfRangeException for a latitude outside -90 to 90 or a longitude outside -180
        /// to 180.
        /// </summary>
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }

    public class GeoPosition<T>
    {
        public T Location { get; }

        public GeoPosition(T location)
        {
            Location = location;
        }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatus Status { get; }

        public GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }
    }

    public class GeoCoordinateWatcher
    {
        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;
        public GeoPositionPermission Permission { get; private set; }
        public GeoPosition<GeoCoordinate> Position { get; private set; } = new GeoPosition<GeoCoordinate>(new GeoCoordinate());

        /// <summary>
        /// Reads the device's answer: GEO_LOCATION as "latitude,longitude" in the invariant culture,
        /// and GEO_PERMISSION; with no permission set the device never answers.
        /// </summary>
        public void Start()
        {
            string location = Environment.GetEnvironmentVariable("GEO_LOCATION");
            if (!string.IsNullOrEmpty(location))
            {
                string[] parts = location.Split(',');
                Position = new GeoPosition<GeoCoordinate>(new GeoCoordinate(
                    double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)));
            }
            string permission = Environment.GetEnvironmentVariable("GEO_PERMISSION");
            if (string.IsNullOrEmpty(permission))
            {
                return;
            }
            Permission = Enum.Parse<GeoPositionPermission>(permission);
            StatusChanged?.Invoke(this, new GeoPositionStatusChangedEventArgs(
                Permission == GeoPositionPermission.Granted ? GeoPositionStatus.Ready : GeoPositionStatus.Disabled));
        }
    }
}
