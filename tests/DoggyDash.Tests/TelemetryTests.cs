/*
 * Checks that the game's run telemetry and world-best requests reach an HTTP service, with a local
 * HttpListener answering them. The constructor boots the shared game first, then picks a free
 * loopback port, points ContentKeys.TelemetryUrl at it and starts listening. Dispose closes the
 * listener and puts back the URL and the debug flag, because the same game and static keys carry
 * over into later tests. Answer handles one request per call, so each test answers the requests it
 * expects in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using DoggyDash.Classes.Data;
using DoggyDash.Classes.Obstacles;
using Xunit;

namespace DoggyDash.Tests
{
    public class TelemetryTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own listener.
        /// </summary>
        private HttpListener _listener = new HttpListener();

        public TelemetryTests()
        {
            // Booting the game points telemetry at a closed port; boot it before pointing it here.
            TestGame.Run(game => { });
            // Port 0 lets the system choose a free port. The probe is stopped at once so that the
            // HttpListener can take that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            ContentKeys.TelemetryUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(ContentKeys.TelemetryUrl);
            _listener.Start();
        }

        public void Dispose()
        {
            _listener.Close();
            // This is the closed-port URL the game booted with, so later tests post nowhere that
            // answers.
            ContentKeys.TelemetryUrl = "http://127.0.0.1:9/";
            ContentKeys.Debug = false;
        }

        [Fact]
        public void AFinishedRunPostsItsTelemetry()
        {
            ContentKeys.DeviceOS = "TestOS";
            ContentKeys.DeviceModel = "TestModel";
            string guid = null;
            TestGame.Run(game =>
            {
                // One 1000 ms frame runs, then the world is cleared and a single pickup is placed
                // on the dog for a 16 ms frame, giving a score of 1 with one pickup. Of the
                // asserted 1032 ms of playTime, 1016 are stepped here, so the remaining 16 must
                // come from the crate ending.
                game.StartRun();
                game.Step(1000);
                game._world.WorldObjects.Clear();
                var pickup = new Pickup();
                pickup.LoadContent(game.Content);
                pickup.Position = game._superDog.Position;
                game._world.WorldObjects.Add(pickup);
                game.Step(16);
                GameTests.EndRunWithACrate(game);
                guid = DoggyDash._saveManager.PlayerGUID;
            });

            // The run end also asks for the world best; the post is the one with a body.
            var posted = new Dictionary<string, string>();
            // Both requests are answered with "0" in whatever order they arrive. Only the
            // telemetry path's body is parsed as form data and copied into posted.
            for (int i = 0; i < 2; i++)
            {
                var (path, body) = Answer("0");
                if (path == "/api/telemetry")
                {
                    var form = HttpUtility.ParseQueryString(body);
                    foreach (string key in form)
                    {
                        posted[key] = form[key];
                    }
                }
            }
            Assert.Equal("1", posted["score"]);
            Assert.Equal("1", posted["pickups"]);
            Assert.Equal("Crate", posted["killedBy"]);
            Assert.Equal(1032, double.Parse(posted["playTime"]));
            Assert.Equal("480", posted["deviceWidth"]);
            Assert.Equal("800", posted["deviceHeight"]);
            Assert.Equal(guid, posted["playerGUID"]);
            Assert.Equal("TestOS", posted["OS"]);
            Assert.Equal("TestModel", posted["Model"]);
        }

        [Fact]
        public void NothingIsPostedInDebug()
        {
            ContentKeys.Debug = true;
            SaveTelemetry.SaveTelemetryToDB(new PlaythroughTelemetry());
            // The test waits 1.5 s for any request; none arriving means debug mode skipped the
            // post.
            Assert.False(_listener.GetContextAsync().Wait(1500));
        }

        [Fact]
        public void TheWorldBestTakesOnlyAnInteger()
        {
            // The first request must be on the high-score path. The value of 42 is applied off
            // this thread, so the test spins for up to 5 s until it appears.
            HighScoreData.RefreshHighScore();
            Assert.Equal("/api/telemetry/GetHighScore", Answer("42").Path);
            Assert.True(SpinWait.SpinUntil(() => HighScoreData.AllTimeHighScore == 42, 5000));

            HighScoreData.RefreshHighScore();
            // A non-numeric reply, and then a refresh that fails because the listener is closed,
            // must each leave 42 in place. The one-second sleep gives both requests time to finish
            // before the check.
            Answer("not a number");
            _listener.Close();
            HighScoreData.RefreshHighScore();
            Thread.Sleep(1000);
            Assert.Equal(42, HighScoreData.AllTimeHighScore);
        }

        private (string Path, string Body) Answer(string reply)
        {
            // Waits up to 10 s for the next request, reads its whole body, writes the reply as
            // UTF-8 and closes the response. It returns the path and body so that callers can tell
            // which endpoint was called.
            var request = _listener.GetContextAsync();
            Assert.True(request.Wait(10000), "nothing was asked of the service");
            var context = request.Result;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return (context.Request.Url.AbsolutePath, body);
        }
    }
}
