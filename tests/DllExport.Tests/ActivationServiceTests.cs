/*
 * Each test starts its own ActivationServer on a free loopback port and points the
 * ActivationService client at it, so every call is real SOAP over HTTP. xUnit builds a new
 * instance for each test, so the constructor and Dispose bracket every test. The server refuses
 * whatever it is sent and echoes the licences it read, so each test checks Refused and looks for
 * its own numbers in the message. The async tests wait on the Completed event, once with a server
 * answering and once with nothing listening.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using DllExport.ActivationService;
using Stubs;
using Xunit;

namespace DllExport.Tests
{
    public class ActivationServiceTests : IDisposable
    {
        readonly ActivationServer server;
        readonly ActivationService.ActivationService client = new ActivationService.ActivationService();

        public ActivationServiceTests()
        {
            // FreePort only reserves the number for a moment; the prefix must end in a slash for
            // HttpListener to accept it.
            string prefix = "http://localhost:" + FreePort() + "/";
            server = new ActivationServer(prefix);
            // HttpListener hands the server every path under the prefix, so any path here reaches
            // it as long as it starts with the prefix.
            client.Url = prefix + "PRIVIVANActivation/ActivationService.asmx";
        }

        public void Dispose()
        {
            // Closing the listener makes GetContext throw in the server's thread, which ends its
            // Serve loop.
            server.Dispose();
        }

        static int FreePort()
        {
            // Port 0 asks the system for any unused port; the listener is stopped again so the
            // number can be bound by someone else.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static License[] Licences(params int[] numbers)
        {
            // For example, 1001 gives Number 1001 and WebKey "WK1001"; the V2 server reads only
            // Number, so only the numbers show up in the message.
            return Array.ConvertAll(numbers, n => new License { Number = n, WebKey = "WK" + n });
        }

        [Fact]
        public void CheckActivationV2IsRefusedNamingEveryLicence()
        {
            ActivationResult result = client.CheckActivationV2(Licences(1001, 2002), new ApplicationInfo { ShortName = "Test" });

            Assert.Equal(ActivationAction.Refused, result.Action);
            Assert.Contains("1001", result.Message);
            Assert.Contains("2002", result.Message);
        }

        [Fact]
        public void CheckActivationIsRefused()
        {
            // Version 1 sends the licences as one string, which the server echoes unchanged, so
            // the message contains "3003;4004" as given.
            ActivationResult result = client.CheckActivation("3003;4004", new ApplicationInfo());

            Assert.Equal(ActivationAction.Refused, result.Action);
            Assert.Contains("3003;4004", result.Message);
        }

        [Fact]
        public void CheckActivationV2AsyncRaisesCompletedWithTheRefusal()
        {
            CheckActivationV2CompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            // The handler is attached before the call so an early answer is not missed; the event
            // may arrive on another thread, so done hands it back to the test thread.
            client.CheckActivationV2Completed += (sender, e) => { completed = e; done.Set(); };

            client.CheckActivationV2Async(Licences(5005), new ApplicationInfo());

            Assert.True(done.Wait(10000));
            Assert.Null(completed.Error);
            Assert.Equal(ActivationAction.Refused, completed.Result.Action);
            Assert.Contains("5005", completed.Result.Message);
        }

        [Fact]
        public void AsyncCallWithNoServerCarriesTheError()
        {
            CheckActivationV2CompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            // A port that was free a moment ago has nothing listening, so the connection fails;
            // the server from the constructor keeps running on its own port.
            client.Url = "http://localhost:" + FreePort() + "/ActivationService.asmx";
            client.CheckActivationV2Completed += (sender, e) => { completed = e; done.Set(); };

            client.CheckActivationV2Async(Licences(6006), new ApplicationInfo());

            Assert.True(done.Wait(10000));
            Assert.NotNull(completed.Error);
            // Reading Result of AsyncCompletedEventArgs when Error is set throws
            // TargetInvocationException wrapping that error.
            Assert.Throws<TargetInvocationException>(() => completed.Result);
        }
    }
}
