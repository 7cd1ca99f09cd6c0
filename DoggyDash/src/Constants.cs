/*
 * Holds game-wide tuning values and switches: lives, respawn delay, golden pickup timing, lane
 * positions, player speed, debug display flags, telemetry and ad settings.
 */
namespace DoggyDash
{
    public static class Constants
    {
        public const int STARTING_LIVES = 1;

        public const int RESPAWN_MIN_WAIT_TIME = 1200; // ms

        public const int GOLDEN_PICKUP_DROPSPEED = 600;
        /// <summary>
        /// Golden pickups spawn somewhere in this range of milliseconds.
        /// </summary>
        public const int GOLDEN_PICKUP_MIN_SPAWN_TIME = 1000;
        /// <summary>
        /// Golden pickup spawn interval range, in milliseconds.
        /// </summary>
        public const int GOLDEN_PICKUP_MAX_SPAWN_TIME = 8000;

        public const float OBSTACLE_DROP_INCREASE_SPEED = 15f;

        /// <summary>
        /// These are three fixed horizontal lane positions, each 95 apart.
        /// </summary>
        public const int Lane1X = 55;
        public const int Lane2X = 150;
        public const int Lane3X = 245;

        public const int SUPER_DOG_SPEED = 300; // 300px per sec

        public const float SUPER_DOG_SNAP_DISTANCE = 1f;

        /// <summary>
        /// These three flags are compile-time switches for debug drawing and invulnerability.
        /// </summary>
        public const bool SHOW_SUPER_DOG_COLLISION_AREAS = false;
        public const bool SHOW_OBSTACLE_COLLISION_AREAS = false;
        public const bool GOD_MODE = false;

        public const float BACKGROUND_SPEED_CHANGE_PER_SECOND = 0.25f;

        public const bool CAPTURE_TELEMETRY = true;

        public const double MINIMUM_AD_PLAYTIME = 2000d;

        public const bool DISPLAY_ADS = false; 
    }
}
