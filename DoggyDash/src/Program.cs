using System;
using System.Runtime.InteropServices;
using DoggyDash.Stubs;

namespace DoggyDash
{
    public static class Program
    {
        /// <summary>
        /// The desktop start: fills the device details, and lets the mouse stand in for touch.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ContentKeys.DeviceOS = RuntimeInformation.OSDescription;
            ContentKeys.DeviceModel = Environment.MachineName;

            using (var game = new DoggyDash())
            {
                game.Components.Add(new MouseTouchPanel(game));
                game.Run();
            }
        }
    }
}
