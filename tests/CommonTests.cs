/*
 * Tests the common layer piece by piece: the IoC container, the web request maker, XML
 * serialization, the dispatcher and timer helpers, the guide and message box helpers, the visual
 * tree queries and the logger. Network tests run their own HttpListener on a free port. It records
 * each request as method, raw URL, X-Test header and body, and answers every path with the same
 * Note XML, using 404 only for /missing. Dispatcher and guide tests push work onto the UI
 * dispatcher and block on ManualResetEventSlim gates with timeouts, polling in 50 ms sleeps where
 * they wait for a side effect. GuideTests resets the static Guide and Kinect state in its
 * constructor because the helpers read it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Xbox.Input;
using Microsoft.Xna.Framework.GamerServices;
using Torvalio.XBOX.Common;
using Torvalio.XBOX.Common.Helpers;
using Torvalio.XBOX.Common.Logging;
using Torvalio.XBOX.Common.Network;
using Torvalio.XBOX.Common.Serialization;
using Xunit;

namespace Torvalio.XBOX.Tests
{
    /// <summary>
    /// The smallest XML shape shared by the serializer and network tests. The listener's fixed
    /// reply deserializes into a Note whose Text is answered.
    /// </summary>
    [XmlRoot]
    public class Note
    {
        [XmlElement]
        public string Text { get; set; }
    }

    public class IoCTests
    {
        [Fact]
        public void RegistersResolvesBuildsUpAndForgets()
        {
            // The container is static and other tests register into it, so it is emptied first.
            IoC.Clear();
            IoC.Register<ISerialization, XmlSerialization>();
            var maker = new NetworkWebRequestMaker();
            // Buildup must fill the maker's XmlSerialization property from the type registration
            // made just before it.
            IoC.Buildup(maker);
            Assert.IsType<XmlSerialization>(maker.XmlSerialization);

            // After an instance registration, Get returns that same object. The type registration
            // still yields a new XmlSerialization.
            IoC.Register(typeof(INetworkWebRequestMaker), maker);
            Assert.IsType<XmlSerialization>(IoC.Get<ISerialization>());
            Assert.Same(maker, IoC.Get<INetworkWebRequestMaker>());

            Assert.True(IoC.IsRegistered(typeof(INetworkWebRequestMaker)));
            IoC.Unregister(typeof(INetworkWebRequestMaker));
            Assert.False(IoC.IsRegistered(typeof(INetworkWebRequestMaker)));
            // Clear removes every registration, including type mappings, not only instances.
            IoC.Clear();
            Assert.False(IoC.IsRegistered(typeof(ISerialization)));
        }

        [Fact]
        public void UnboundMessengerFallsBackToTheDefault()
        {
            IoC.Clear();
            // With no IMessenger registered, Get falls back to the MvvmLight default messenger
            // instead of failing.
            Assert.Same(Messenger.Default, IoC.Get<IMessenger>());
        }
    }

    public class NetworkTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;
        private readonly List<string> seen = new List<string>();

        public NetworkTests()
        {
            // Each test gets its own instance and so its own port and listener, which keeps seen
            // to the requests of one test.
            url = "http://127.0.0.1:" + Wait.FreePort() + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            // Serves requests one at a time until Stop in Dispose makes GetContext throw
            // HttpListenerException, which ends the loop. The thread is marked background so it
            // cannot keep the test process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        // Locked because the test thread reads seen while this thread appends to
                        // it.
                        lock (seen)
                        {
                            seen.Add(context.Request.HttpMethod + " " + context.Request.RawUrl + " " + context.Request.Headers["X-Test"] + " " + body);
                        }
                        // A 404 still carries the Note body. This lets FailedFetchHandsNull show
                        // that a failed status gives null even when the body would deserialize.
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                        var reply = System.Text.Encoding.UTF8.GetBytes("<Note><Text>answered</Text></Note>");
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
            // Registers the services that the tests then resolve through IoC.Get.
            ServerFixture.RegisterServices();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        [Fact]
        public void FetchSendsMethodAndHeadersAndDeserializesTheBody()
        {
            var maker = IoC.Get<INetworkWebRequestMaker>();
            // The escaped %26 in the query, the X-Test header and the DELETE method must all reach
            // the server unchanged. Wait.For blocks until done receives the Note.
            var note = Wait.For<Note>(done => maker.FetchUrlAndDeserializeTo(new Uri(url + "notes?title=rock%26roll"), done,
                new[] { new KeyValuePair<string, string>("X-Test", "yes") }, "DELETE"));

            Assert.Equal("answered", note.Text);
            // The trailing space is where the empty request body is recorded.
            Assert.Equal("DELETE /notes?title=rock%26roll yes ", seen.Single());
        }

        [Fact]
        public void AThrowingCallbackIsCalledOnce()
        {
            var calls = 0;
            var called = new ManualResetEventSlim();
            // The callback throws on purpose. The maker must not treat that as a failed fetch and
            // call the callback a second time.
            IoC.Get<INetworkWebRequestMaker>().FetchUrlAndDeserializeTo<Note>(new Uri(url + "notes"), note =>
            {
                Interlocked.Increment(ref calls);
                called.Set();
                throw new InvalidOperationException("handler failed");
            });

            Assert.True(called.Wait(10000));
            // Gives a second call time to arrive before the count is checked.
            Thread.Sleep(300);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void FailedFetchHandsNull()
        {
            var maker = IoC.Get<INetworkWebRequestMaker>();
            // The listener answers /missing with 404, and the maker must hand null to the callback
            // instead of the body.
            Assert.Null(Wait.For<Note>(done => maker.FetchUrlAndDeserializeTo(new Uri(url + "missing"), done)));
        }

        [Fact]
        public void PutSendsTheXmlAndAFailedPutThrowsNothing()
        {
            Exception unhandled = null;
            // Only unobserved exceptions whose inner exception is a WebException are kept. A
            // failure of the PUT to /missing surfacing through a task would be caught here.
            EventHandler<UnobservedTaskExceptionEventArgs> watch = (sender, e) => unhandled = e.Exception.InnerException as WebException ?? unhandled;
            TaskScheduler.UnobservedTaskException += watch;
            try
            {
                IoC.Get<INetworkWebRequestMaker>().PutXmlToUrl("<Note />", new Uri(url + "missing"));
                IoC.Get<INetworkWebRequestMaker>().PutXmlToUrl("<Note />", new Uri(url + "notes"));
                // Polls for up to about 5 seconds (100 × 50 ms) until both PUTs have been
                // recorded.
                for (var i = 0; i < 100 && seen.Count < 2; i++)
                {
                    Thread.Sleep(50);
                }
                // A callback that throws leaves its task faulted, which the collector reports.
                Thread.Sleep(300);
                // Collecting and running finalizers makes any faulted task that nobody observed
                // raise UnobservedTaskException now, while the handler is still attached.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            finally
            {
                TaskScheduler.UnobservedTaskException -= watch;
            }
            Assert.Null(unhandled);
            lock (seen)
            {
                // Sorted because the two PUTs may arrive in either order. The double space is the
                // empty X-Test header.
                Assert.Equal(new[] { "PUT /missing  <Note />", "PUT /notes  <Note />" }, seen.OrderBy(s => s));
            }
        }
    }

    public class XmlSerializationTests
    {
        [Fact]
        public void RoundTripsAndGivesNullForBadXml()
        {
            var serialization = new XmlSerialization();
            var xml = serialization.Serialize(new Note { Text = "hello" });
            Assert.Equal("hello", serialization.Deserialize<Note>(xml).Text);
            // Truncated XML must give null instead of an exception.
            Assert.Null(serialization.Deserialize<Note>("<Note><Text>"));
        }
    }

    public class DispatcherTests
    {
        private static void RunOnUiThread(Action action)
        {
            // Queues the action on the UI dispatcher and blocks the test thread until it has run,
            // for at most 5 seconds.
            var done = new ManualResetEventSlim();
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                action();
                done.Set();
            });
            Assert.True(done.Wait(5000));
        }

        [Fact]
        public void BeginInvokeRunsOnTheUiThread()
        {
            var onUi = new ManualResetEventSlim();
            DispatcherHelper.BeginInvoke(() =>
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    onUi.Set();
                }
            });
            // The test thread is not the UI thread, so the gate can only open if BeginInvoke
            // marshalled the action.
            Assert.False(Deployment.Current.Dispatcher.CheckAccess());
            Assert.True(onUi.Wait(5000));
        }

        [Fact]
        public void OnTheUiThreadBeginInvokeRunsAtOnceAndEndOfQueueWaits()
        {
            var order = new List<string>();
            RunOnUiThread(() =>
            {
                // Called from the UI thread, this must be deferred, while both BeginInvoke
                // overloads below run inline. That gives the expected order: at once, delegate at
                // once, caller, queued.
                DispatcherHelper.BeginInvokeAtEndOfUiQueue(() => order.Add("queued"));
                DispatcherHelper.BeginInvoke(() => order.Add("at once"));
                DispatcherHelper.BeginInvoke(new Action<string>(order.Add), new object[] { "delegate at once" });
                order.Add("caller");
            });
            // An empty action queued afterwards gives the deferred item its turn before order is
            // checked.
            RunOnUiThread(() => { });
            Assert.Equal(new[] { "at once", "delegate at once", "caller", "queued" }, order);
        }

        [Fact]
        public void OnFiresOnceAndRepeatEveryUntilStopped()
        {
            var once = 0;
            var repeated = 0;
            // On must run its action once after the delay. RepeatEvery returns its timer so the
            // test can stop it.
            DispatcherTimerHelper.On(TimeSpan.FromMilliseconds(50), () => once++);
            var timer = DispatcherTimerHelper.RepeatEvery(TimeSpan.FromMilliseconds(50), () => repeated++);
            for (var i = 0; i < 100 && repeated < 3; i++)
            {
                Thread.Sleep(50);
            }
            // The timer is stopped through the UI dispatcher, then the count is taken. Over the
            // next 300 ms it must not grow, and the one-shot must still have run exactly once.
            RunOnUiThread(timer.Stop);
            var stoppedAt = repeated;
            Thread.Sleep(300);

            Assert.Equal(1, once);
            Assert.True(stoppedAt >= 3);
            Assert.Equal(stoppedAt, repeated);
        }
    }

    public class GuideTests
    {
        public GuideTests()
        {
            // Guide and Kinect state is static, so each test starts with the guide hidden,
            // controller input and no engaged user.
            Guide.IsVisible = false;
            Kinect.CurrentInputModality = InputModality.Controller;
            Kinect.EngagedUserInformation = null;
        }

        private static string OpenedBy(Action open)
        {
            // Polls by reference for up to about 5 seconds until LastOpened changes. If nothing
            // opens, the old value comes back and the assertion fails.
            var before = Guide.LastOpened;
            open();
            for (var i = 0; i < 100 && ReferenceEquals(Guide.LastOpened, before); i++)
            {
                Thread.Sleep(50);
            }
            return Guide.LastOpened;
        }

        [Fact]
        public void ShowTroubleshootingReachesTheGuide()
        {
            Assert.Equal("Troubleshooter", OpenedBy(NuiGuideHelper.ShowTroubleshooting));
        }

        [Fact]
        public void ActionWaitsWhileTheGuideIsVisible()
        {
            var ran = new ManualResetEventSlim();
            Guide.IsVisible = true;
            NuiGuideHelper.BeginInvokeWhenGuideNotVisible(new Action(() =>
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    ran.Set();
                }
            }), new object[0]);

            // While the guide is visible, the action must not run within 1.2 seconds. Once the
            // guide is hidden, it must run within 3 seconds on the UI thread.
            Assert.False(ran.Wait(1200));
            Guide.IsVisible = false;
            Assert.True(ran.Wait(3000));
        }

        [Fact]
        public void MessageBoxNeedsTitleTextAndAButton()
        {
            // Leaving out any one of title, text or buttons makes Show throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new MessageBoxHelper { Text = "t", ButtonStrings = { "OK" } }.Show());
            Assert.Throws<InvalidOperationException>(() => new MessageBoxHelper { Title = "t", ButtonStrings = { "OK" } }.Show());
            Assert.Throws<InvalidOperationException>(() => new MessageBoxHelper { Title = "t", Text = "t" }.Show());
        }

        [Fact]
        public void MessageBoxOpensForThePlayerGiven()
        {
            var box = new MessageBoxHelper { Title = "Sign in", Text = "Sign in to go on.", ButtonStrings = { "OK", "Cancel" } };
            // With controller input, the box opens for the player index passed to Show, and the
            // text lists the buttons in order.
            Assert.Equal("MessageBox \"Sign in\": Sign in to go on. [OK | Cancel] (None) for player 2", OpenedBy(() => box.Show(2)));
        }

        [Fact]
        public void MessageBoxOpensForTheEngagedKinectUser()
        {
            var box = new MessageBoxHelper { Title = "Hi", Text = "Hello", ButtonStrings = { "OK" } };
            // With Mode1 input and an engaged user, that user's PlayerIndex 1 replaces the
            // requested 3, and the tracking id is added.
            Kinect.CurrentInputModality = InputModality.Mode1;
            Kinect.EngagedUserInformation = new EngagedUser { TrackingId = 77, PlayerIndex = 1 };
            Assert.EndsWith("for player 1 tracked as 77", OpenedBy(() => box.Show(3)));

            // With PlayerIndex 254 the requested player 3 is kept, but the tracking id 77 still
            // follows.
            Kinect.EngagedUserInformation.PlayerIndex = 254;
            Assert.EndsWith("for player 3 tracked as 77", OpenedBy(() => box.Show(3)));
        }
    }

    public class VisualTreeQueryHelperTests
    {
        private readonly FrameworkElement root = new FrameworkElement { Name = "root" };
        private readonly Page outer, inner;
        private readonly Control first, nested, deep;
        private readonly FrameworkElement panel;

        public VisualTreeQueryHelperTests()
        {
            // Add returns the child it attaches, giving root > outer(Page) > [panel > nested,
            // first > inner(Page) > deep].
            outer = root.Add(new Page { Name = "outer" });
            panel = outer.Add(new FrameworkElement { Name = "panel" });
            nested = panel.Add(new Control { Name = "nested" });
            first = outer.Add(new Control { Name = "first" });
            inner = first.Add(new Page { Name = "inner" });
            deep = inner.Add(new Control { Name = "deep" });
        }

        [Fact]
        public void FindsChildrenAndParents()
        {
            // From outer, the direct child first wins over nested, which sits one level deeper
            // under panel.
            Assert.Same(first, outer.FindFirstChild<Control>());
            Assert.Same(nested, panel.FindFirstChild<Control>());
            // All descendants of the type are returned in depth-first pre-order. inner counts
            // because Page derives from Control.
            Assert.Equal(new[] { nested, first, inner, deep }, VisualTreeQueryHelper.FindChildrenOfType<Control>(outer));
            Assert.Same(inner, VisualTreeQueryHelper.FindParentOfType<Page>(deep));
            // root has no Page above it, so the upward search ends with null.
            Assert.Null(VisualTreeQueryHelper.FindParentOfType<Page>(root));
        }

        [Fact]
        public void FindsByName()
        {
            Assert.Same(deep, outer.FindName("deep"));
            // The helper's FindName must give null for panel from outer, while the framework's own
            // FindName above does reach deep.
            Assert.Null(VisualTreeQueryHelper.FindName(outer, "panel"));
            // Walking upward from deep does reach panel.
            Assert.Same(panel, deep.FindNameFromParent("panel"));
            Assert.Null(deep.FindNameFromParent("missing"));
        }

        [Fact]
        public void GetTopPageGivesTheOutermostPageOrNull()
        {
            // The outermost Page wins: outer, not the nearer inner. A tree with no Page gives
            // null, and a Page at the root is its own top page.
            Assert.Same(outer, VisualTreeQueryHelper.GetTopPage(deep));
            Assert.Null(VisualTreeQueryHelper.GetTopPage(root));
            var rootPage = new Page();
            Assert.Same(rootPage, VisualTreeQueryHelper.GetTopPage(rootPage.Add(new Control())));
        }
    }

    public class LoggerTests
    {
        /// <summary>
        /// Only WriteLine is captured, one entry per logged message. Write is ignored.
        /// </summary>
        private class Capture : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Lines.Add(message); }
        }

        [Fact]
        public void LogWritesToTheDebugOutput()
        {
            var capture = new Capture();
            // The listener is removed in finally so it cannot capture output from other tests
            // after a failure.
            Trace.Listeners.Add(capture);
            try
            {
                Logger.Log("played {0} of {1}", 2, 3);
                // A message with braces and no arguments must come through unformatted.
                Logger.Log("kept {as is}");
            }
            finally
            {
                Trace.Listeners.Remove(capture);
            }
            Assert.Equal(new[] { "played 2 of 3", "kept {as is}" }, capture.Lines);
        }
    }
}
