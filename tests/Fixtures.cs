using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Torvalio.XBOX.Common;
using Torvalio.XBOX.Common.Network;
using Torvalio.XBOX.Common.Serialization;
using Torvalio.XBOX.Data;
using TorvalioServer;
using Xunit;

// IoC, Guide, Kinect and the signed-in user are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvalio.XBOX.Tests
{
    public static class Wait
    {
        /// <summary>
        /// Starts a call that answers through a callback and gives what the callback got.
        /// </summary>
        public static T For<T>(Action<Action<T>> call, int milliseconds = 10000)
        {
            var answer = new TaskCompletionSource<T>();
            call(result => answer.TrySetResult(result));
            Assert.True(answer.Task.Wait(milliseconds), "no callback");
            return answer.Task.Result;
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>
    /// Starts the stand-in server on a free port and points the API templates at it; each test
    /// class registers the services in IoC as the program does.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        private readonly ApiServer server = new ApiServer(Path.Combine(AppContext.BaseDirectory, "catalogue.xml"));

        public string BaseUrl { get; }

        public ServerFixture()
        {
            var port = Wait.FreePort();
            server.Start(port);
            BaseUrl = "http://127.0.0.1:" + port;
            ApiQueryData.ApiBaseUrlTemplate = BaseUrl + "/mobile/v{0}/{1}.{2}";
            AccountsApiQueryData.AccountsBaseUrlTemplate = BaseUrl + "/xbox/{0}";
        }

        public static void RegisterServices()
        {
            IoC.Clear();
            IoC.Register<ISerialization, XmlSerialization>();
            IoC.Register<INetworkWebRequestMaker, NetworkWebRequestMaker>();
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
