// Stand-in for the maker's Teams device, which signs in to Microsoft Graph and talks to it;
// neither is reachable here, so it makes no Graph calls. It keeps its flags and profile, stores
// the signed-in account, and keeps and prints the presence it would publish.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UC.Common.Device;
using UC.Common.Storage;

namespace Device.Graph
{
    public class GraphDevice : IDevice
    {
        private readonly IKeyValueStorageFactory _storageFactory;
        private readonly string _storageKey;

        public GraphDevice(IKeyValueStorageFactory storageFactory, string storageKey,
            bool fetchAvailability, bool allowCalls, bool enabled, bool useBetaApi)
        {
            _storageFactory = storageFactory;
            _storageKey = storageKey;
            FetchAvailability = fetchAvailability;
            AllowCalls = allowCalls;
            Enabled = enabled;
            UseBetaApi = useBetaApi;
        }

        public bool FetchAvailability { get; }
        public bool AllowCalls { get; }
        public bool Enabled { get; }
        public bool UseBetaApi { get; }
        public DeviceLoadInfo Profile { get; private set; }
        public List<string> PublishedPresence { get; } = new List<string>();

        public Task Load(DeviceLoadInfo profile)
        {
            Profile = profile;
            var account = Encoding.UTF8.GetBytes(profile.Email ?? profile.Username);
            return _storageFactory.GetUserStorage(profile.Username).Set(_storageKey, account);
        }

        public Task Unload(bool signOut) => Task.CompletedTask;

        public void UpdateHookState(HookState hookState)
        {
            var presence = hookState == HookState.OFF_HOOK ? "InACall" : "Available";
            PublishedPresence.Add(presence);
            Console.WriteLine($"Teams presence published: {presence}");
        }

        public override string ToString() =>
            $"GraphDevice {Profile.DeviceName} ({Profile.DeviceType}, {Profile.DeviceClass}) user={Profile.Username} " +
            $"email={Profile.Email} tel={Profile.ExternalTel} department={Profile.Department} " +
            $"fetchAvailability={FetchAvailability} allowCalls={AllowCalls} enabled={Enabled} betaApi={UseBetaApi}";
    }
}
