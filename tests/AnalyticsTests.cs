/*
 * Checks the game's analytics under two network settings by playing scenes through the Play base
 * class. With the network variables unset, each event is expected as an "Offline Analytics" line
 * in Output. With UNITY_NETWORK set to local and UNITY_WWW_ADDRESS pointing at an HttpListener on
 * a free loopback port, a background task collects each request URL into a BlockingCollection.
 * NextEvent takes those URLs in arrival order and returns the parsed query of the next tracking
 * request. The variables are set before Start and cleared in finally, so later tests start without
 * them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AnalyticsTests : Play
    {
        [Fact]
        public void WithNoNetworkEachEventIsLoggedOffline()
        {
            Start("DemoMenu");
            // With the network variables unset, the game reports that it cannot submit.
            Assert.False(GoogleAnalytics.Instance.CanSubmitData());
            Run("load DebugCheckmate", "wait 2", "key Escape", "wait 1", "tap OptionItem(Clone)#0", "wait 2");
            // The queen's move lets the enemy queen mate the king.
            Run("tap ChessPiece P1 Queen 4-1", "wait 0.5", "tap ChessPiece P1 Queen 4-1", "wait 0.5", "tap ChessPiece P1 Queen 4-1", "wait 0.5");
            Run("tap TouchHereIcon(Clone)", "wait 12", "quit");
            string level = "[DebugCheckmate] ";
            // The times in these lines follow from the waits in the scripts above, so changing a
            // wait changes the expected numbers.
            foreach (string line in new[] { "[game] start = 0", level + "restart = 0", level + "playtime lose = 8", level + "moves lose = 1", level + "lose = -1", "[game] playtime session = 18" })
                Assert.Contains("Offline Analytics: " + line, Output);
        }

        [Fact]
        public void OnALocalNetworkEachEventIsRequestedAsTheCodeBuildsIt()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped at once so the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var requests = new BlockingCollection<Uri>();
            // Answers every request and records its URL until finally closes the listener.
            // GetContext then throws, and the swallowed exception ends the loop.
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        requests.Add(context.Request.Url);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            });
            Environment.SetEnvironmentVariable("UNITY_NETWORK", "local");
            Environment.SetEnvironmentVariable("UNITY_WWW_ADDRESS", "http://127.0.0.1:" + port);
            try
            {
                Start("DemoMenu");
                Assert.True(GoogleAnalytics.Instance.CanSubmitData());
                NameValueCollection start = NextEvent(requests);
                Assert.Equal("4.6.5", start["utmwv"]);
                Assert.Equal("UA-XXXXXXXX-X", start["utmac"]);
                Assert.Equal("http://www.game-site.example", start["utmhn"]);
                Assert.Equal("800x600", start["utmsr"]);
                Assert.Equal(start["utmn"], start["utmhid"]);
                Assert.Equal(start["utmp"], start["utmdt"]);
                // The value after "__utma=" is split on dots, and its first and third fields are
                // reused to rebuild the whole expected cookie, so only those two may vary between
                // runs.
                string[] hash = start["utmcc"].Substring("__utma=".Length).Split('.');
                string random = hash[0], epoch = hash[2];
                Assert.Equal("__utma=" + random + "." + start["utmn"] + "." + epoch + "." + epoch + "." + epoch + ".2;+__utmz=" + random + "." + epoch
                    + "2.2.2.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none);", start["utmcc"]);
                Assert.Equal("event", start["utmt"]);
                Assert.Equal("5(Pre-Alpha Demo*game*start)(0)", start["utme"]);

                Metrics.Instance.StartGameplay();
                Metrics.Instance.EndGameplay(true);
                // The three events go into a set, so their arrival order does not matter.
                var sent = new HashSet<string> { NextEvent(requests)["utme"], NextEvent(requests)["utme"], NextEvent(requests)["utme"] };
                string level = Application.loadedLevelName;
                Assert.Equal(new HashSet<string> { "5(Pre-Alpha Demo*" + level + "*playtime win)(0)", "5(Pre-Alpha Demo*" + level + "*moves win)(0)", "5(Pre-Alpha Demo*" + level + "*win)(1)" }, sent);

                // Off the local network since the start, an event is dropped without a word.
                Environment.SetEnvironmentVariable("UNITY_NETWORK", null);
                Assert.DoesNotContain("Analytics", Run("wait 0.1", "quit"));
                Assert.Null(NextEvent(requests, 300));
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_NETWORK", null);
                Environment.SetEnvironmentVariable("UNITY_WWW_ADDRESS", null);
                listener.Close();
            }
        }

        /// <summary>The query of the next tracking request, past the profile's link checks.</summary>
        private static NameValueCollection NextEvent(BlockingCollection<Uri> requests, int waitMs = 5000)
        {
            // Requests to other paths are skipped. Each TryTake waits up to waitMs, so skipped
            // requests can stretch the total wait, and null means nothing arrived in time.
            Uri uri;
            while (requests.TryTake(out uri, waitMs))
                if (uri.AbsolutePath == "/__utm.gif") return HttpUtility.ParseQueryString(uri.Query);
            return null;
        }
    }
}
