using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Device.Graph;
using UC.AddinHost;
using UC.AddinHost.Models;
using UC.Common;
using UC.Common.Addin.Graph;
using UC.Common.Device;
using UC.Common.Storage;
using Xunit;

namespace Addin.Graph.Tests
{
    public class GraphAddinTests
    {
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly AddinHostStandIn _host = new AddinHostStandIn
        {
            LoginCredentials = new LoginCredentials { Username = "alice" },
            UserProfile = new UserProfile { ExternalTel = "+1 555 0100", Department = "Sales", Email = "alice@example.com" }
        };
        private readonly GraphAddin _addin;

        public GraphAddinTests()
        {
            _addin = new GraphAddin(_host, new FileKeyValueStorageFactory(_dataFolder));
        }

        /// <summary>
        /// The arguments follow the Configuration properties in order.
        /// </summary>
        private static string Settings(bool fetchAvailability, bool allowCalls, bool publishOnACall) =>
            new Configuration { FetchAvailability = fetchAvailability, AllowCalls = allowCalls, PublishOnACall = publishOnACall }.Save();

        /// <summary>
        /// SpinUntil waits up to 2000 ms for a first presence and returns false on timeout without
        /// failing. The extra 200 ms lets a duplicate publish arrive so that callers counting
        /// entries can catch it.
        /// </summary>
        private void RaiseOffHookAndWait(GraphDevice device)
        {
            _host.Raise(new HookStateChangedEventModel { HookState = HookState.OFF_HOOK });
            SpinWait.SpinUntil(() => device.PublishedPresence.Count > 0, 2000);
            Thread.Sleep(200);
        }

        [Fact]
        public async Task Load_registers_a_Teams_device_that_publishes_a_call_until_Unload()
        {
            // The switches are availability on, calls off and publishing on.
            await _addin.Load(Settings(true, false, true));

            var device = Assert.IsType<GraphDevice>(Assert.Single(_host.Devices));
            Assert.True(device.FetchAvailability);
            Assert.False(device.AllowCalls);
            Assert.True(device.UseBetaApi);
            Assert.Equal(DeviceType.MICROSOFT_TEAMS, device.Profile.DeviceType);
            Assert.Equal(DeviceClass.TELEPHONY_CLASS, device.Profile.DeviceClass);
            Assert.Equal("alice", device.Profile.Username);
            Assert.Equal("Sales", device.Profile.Department);
            // The storage root, then the user folder, then the key file: the root from the
            // constructor, the login name, and graph_addin.bin.
            Assert.True(File.Exists(Path.Combine(_dataFolder, "alice", "graph_addin.bin")));

            RaiseOffHookAndWait(device);
            // Off-hook is expected to give exactly one "InACall" entry.
            Assert.Equal(new[] { "InACall" }, device.PublishedPresence);

            await _addin.Unload();
            Assert.Empty(_host.Devices);
        }

        [Fact]
        public async Task Load_builds_the_profile_without_a_user_profile_and_takes_an_exchange_device_instead()
        {
            // Without a profile, the username comes from the login and Email stays null.
            _host.UserProfile = null;
            await _addin.Load(Settings(false, true, false));
            var device = (GraphDevice)_host.Devices.Single();
            Assert.Equal("alice", device.Profile.Username);
            Assert.Null(device.Profile.Email);

            // Assert.Same below checks that this exact object becomes the device's profile, not a
            // copy of it.
            var exchange = new DeviceLoadInfo { Id = "Exchange", DeviceClass = DeviceClass.EXCHANGE_CLASS, Username = "alice" };
            _host.AvailableDevices = new[] { exchange };
            // Loading again with the same settings still leaves exactly one device registered.
            await _addin.Load(Settings(false, true, false));
            Assert.Same(exchange, ((GraphDevice)_host.Devices.Single()).Profile);
        }

        [Fact]
        public async Task Hook_events_reach_one_device_once_after_reloading_and_none_when_publishing_is_off()
        {
            // With publishing off, the wait runs its full two seconds and no presence may be
            // recorded.
            await _addin.Load(Settings(true, false, false));
            var device = (GraphDevice)_host.Devices.Single();
            RaiseOffHookAndWait(device);
            Assert.Empty(device.PublishedPresence);

            // After two reloads, the off-hook event must reach the current device exactly once. A
            // second entry, caught by the 200 ms wait, would fail Assert.Single.
            await _addin.Load(Settings(false, false, true));
            await _addin.Load(Settings(false, false, true));
            device = (GraphDevice)_host.Devices.Single();
            RaiseOffHookAndWait(device);
            Assert.Single(device.PublishedPresence);
        }

        [Fact]
        public async Task Load_with_every_feature_off_deletes_the_stored_key_and_an_empty_string_loads_nothing()
        {
            await _addin.Load(Settings(false, true, false));
            // An empty string leaves the device from the previous load registered.
            await _addin.Load("");
            Assert.Single(_host.Devices);

            // With every switch off, the device is expected to be removed and the stored account
            // file deleted.
            await _addin.Load(Settings(false, false, false));
            Assert.Empty(_host.Devices);
            Assert.False(File.Exists(Path.Combine(_dataFolder, "alice", "graph_addin.bin")));
        }
    }
}
