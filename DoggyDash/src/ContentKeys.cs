using System;

namespace DoggyDash
{
    /// <summary>
    /// Settings read by the telemetry code, filled in by the platform's start.
    /// </summary>
    public static class ContentKeys
    {
        /// <summary>
        /// When set, no telemetry is sent.
        /// </summary>
        public static bool Debug { get; set; }
        public static string DeviceOS { get; set; }
        public static string DeviceModel { get; set; }

        /// <summary>
        /// The telemetry web service: DOGGYDASH_TELEMETRY_URL when it is set.
        /// </summary>
        public static string TelemetryUrl { get; set; } =
            Environment.GetEnvironmentVariable("DOGGYDASH_TELEMETRY_URL") ?? "http://www.game-telemetry.example/";
    }
}
