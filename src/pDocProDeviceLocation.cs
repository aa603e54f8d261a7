/*
 * Starts a device location watcher and prints the latitude and longitude, or a failure message, to
 * the console before ending the process. Main subscribes to status changes, starts a one-second
 * timer, and then blocks on console input. The first status change sets a shared flag, and each
 * timer tick that finds the flag still unset ends the process. Exit code 1 follows a printed
 * position and 0 follows each failure.
 */
using System;
using System.Device.Location;
using System.Timers;

namespace pDocProDeviceLocation
{
    class pDocProDeviceLocation
    {
        static GeoCoordinateWatcher Watcher;
        static bool _isLocationFind;
        static Timer _timerLocationFind;
        static void Main(string[] args)
        {
            Watcher = new GeoCoordinateWatcher();
            Watcher.StatusChanged += new EventHandler<GeoPositionStatusChangedEventArgs>(Watcher_StatusChanged);
            Watcher.Start();
            _timerLocationFind = new Timer(1000);
            _timerLocationFind.Elapsed += new ElapsedEventHandler(_timerLocationFind_Elapsed);
            _timerLocationFind.AutoReset = true;
            // Start on the next line sets Enabled back to true, so the timer does run.
            _timerLocationFind.Enabled = false;
            _timerLocationFind.Start(); 
            // Keeps Main alive while the watcher and timer events run on other threads.
            Console.ReadLine();
        }

        private static void _timerLocationFind_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Once any status change has set the flag, later ticks do nothing.
            if (!_isLocationFind)
            {
                _timerLocationFind.Stop();
                Console.WriteLine("Locatin Denied");
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// When the status changes, write the location or the failure to the console
        /// </summary>
        static void Watcher_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            // Set before the checks, so a status such as Initializing still stops the timer from
            // ending the process.
            _isLocationFind = true;
            try
            {
                GetLocationLatitudeLongitude(e);
            }
            catch (Exception ex)
            {
                throw new Exception("pDoc Pro Client Device Location." + ex.Message);
            }
        } 

        /// <summary>
        /// Get Latitude and Longitude of location.
        /// </summary>
        /// <param name="e">Location Events</param>
        private static void GetLocationLatitudeLongitude(GeoPositionStatusChangedEventArgs e)
        {
           
            // Permission is checked before the status, so Denied or Unknown ends the process
            // whatever the status is.
            if (GeoPositionPermission.Denied == Watcher.Permission)
            {
                Console.WriteLine("Locatin Denied");
                System.Environment.Exit(0); 
            }
            else if (GeoPositionPermission.Unknown == Watcher.Permission)
            {
                Console.WriteLine("Locatin UnKnown");
                System.Environment.Exit(0); 
             }
            else if (e.Status == GeoPositionStatus.Ready) 
            {
                // Location data is available
                if (Watcher.Position.Location.IsUnknown)
                { 
                       // No Location Found
                    Console.WriteLine("Locatin UnKnown");
                      System.Environment.Exit(0);
                     return;
                 }
                Console.WriteLine(Watcher.Position.Location.Latitude.ToString() +":" + 
                    Watcher.Position.Location.Longitude.ToString());                 
                // Exit code 1 separates a printed position from the failure paths, which exit with
                // 0.
                System.Environment.Exit(1); 
            }
        }
    }
}
