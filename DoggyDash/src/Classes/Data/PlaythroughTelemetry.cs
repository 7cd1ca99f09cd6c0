/*
 * Plain data holder for one run's statistics. SaveTelemetry turns each property into one parameter
 * of its upload, renaming ElapsedPlaytime to playTime.
 */
namespace DoggyDash.Classes.Data
{
    public class PlaythroughTelemetry
    {
        public int Pickups { get; set; }
        public int GoldenPickups { get; set; }
        public string KilledBy { get; set; }
        public double ElapsedPlaytime { get; set; }
        public int DeviceWidth { get; set; }
        public int DeviceHeight { get; set; }
        public int Score { get; set; }
        public int TotalPickups { get; set; }
        public int TotalGoldenPickups { get; set; }
        public int TotalObstacles { get; set; }
    }
}
