/*
 * Fetches the worldwide high score on a background thread and stores it in a static property that
 * the score screen reads every frame. The request is a GET to api/telemetry/GetHighScore on the
 * telemetry host.
 */
using RestSharp;
using System;
using System.Threading;

namespace DoggyDash.Classes.Data
{
    public static class HighScoreData
    {
        public static int AllTimeHighScore { get; set; }

        public static void RefreshHighScore()
        {
            var t = new Thread(() =>
            {
                try
                {
                    var client = new RestClient(ContentKeys.TelemetryUrl);

                    var request = new RestRequest($"api/telemetry/GetHighScore", Method.GET);
                    var result = client.Execute(request);

                    // Any failure, including a body that is not a whole number, is swallowed, so
                    // the previous value stays (0 before any success).
                    AllTimeHighScore = Convert.ToInt32(result.Content);
                }
                catch (Exception)
                {

                }
            });

            t.Start();
        }
    }
}
