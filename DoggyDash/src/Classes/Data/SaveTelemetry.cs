/*
 * Uploads one playthrough's statistics as a POST to api/telemetry, unless ContentKeys.Debug is
 * set. The call returns at once and the request runs on a new thread. The parameters sent are
 * every PlaythroughTelemetry property plus the player GUID from the save manager and the device OS
 * and model.
 */
using RestSharp;
using System;
using System.Threading;

namespace DoggyDash.Classes.Data
{
    public static class SaveTelemetry
    {
        public static void SaveTelemetryToDB(PlaythroughTelemetry telemetry)
        {
            if (!ContentKeys.Debug)
            {
                // The lambda reads the telemetry properties when the thread runs, not when this
                // method is called. Any change the caller makes to the object before then can end
                // up in the upload.
                var t = new Thread(() =>
                {
                    try
                    {
                        var client = new RestClient(ContentKeys.TelemetryUrl);

                        var request = new RestRequest($"api/telemetry", Method.POST);
                        request.AddParameter("pickups", telemetry.Pickups);
                        request.AddParameter("goldenPickups", telemetry.GoldenPickups);
                        request.AddParameter("killedBy", telemetry.KilledBy);
                        request.AddParameter("playTime", telemetry.ElapsedPlaytime);
                        request.AddParameter("deviceWidth", telemetry.DeviceWidth);
                        request.AddParameter("deviceHeight", telemetry.DeviceHeight);
                        request.AddParameter("score", telemetry.Score);
                        request.AddParameter("totalPickups", telemetry.TotalPickups);
                        request.AddParameter("totalGoldenPickups", telemetry.TotalGoldenPickups);
                        request.AddParameter("totalObstacles", telemetry.TotalObstacles);

                        request.AddParameter("playerGUID", DoggyDash._saveManager.PlayerGUID);

                        request.AddParameter("OS", ContentKeys.DeviceOS);
                        request.AddParameter("Model", ContentKeys.DeviceModel);

                        // The response is ignored, and any exception is swallowed. A failed upload
                        // is lost without a retry or a message.
                        client.Execute(request);
                    }
                    catch (Exception)
                    {

                    }
                });

                t.Start();
            }
        }
    }
}
