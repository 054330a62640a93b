/*
 * Adds a Teams device to the add-in host according to a saved Configuration. Load first unloads
 * any previous device. If any of the three flags is set, it creates a GraphDevice and adds it to
 * the host. If none is set, it deletes this user's stored key instead. When in-call publishing is
 * on, host hook-state events are forwarded to the device. UnloadDevice detaches that handler,
 * removes the device and clears the field.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Device.Graph;
using UC.AddinHost;
using UC.AddinHost.Models;
using UC.Common;
using UC.Common.Addin;
using UC.Common.Addin.Graph;
using UC.Common.Analytics;
using UC.Common.Device;
using UC.Common.Extensions;
using UC.Common.Logging;
using UC.Common.Storage;

namespace Addin.Graph
{
    [AddinDescription(nameof(GraphAddin), Description = AddinDescription)]
    public class GraphAddin : AddinBase
    {
        private const string AddinDescription = "Addin for Teams (Graph)";
        private const string StorageKey = "graph_addin.bin";
        private readonly IAddinHost _addinHost;
        private readonly IKeyValueStorageFactory _keyValueStorageFactory;
        private GraphDevice _device;

        public GraphAddin(IAddinHost addinHost, IKeyValueStorageFactory keyValueStorageFactory)
            : base(nameof(GraphAddin), AddinDescription)
        {
            _addinHost = addinHost;
            _keyValueStorageFactory = keyValueStorageFactory;
        }

        public override async Task Load(string strCfg)
        {
            // A null or empty config returns before UnloadDevice, so any device that is already
            // loaded stays in place.
            if (strCfg.IsNullOrEmpty()) return;

            var cfg = Configuration.Load(strCfg);
            // Unloading also detaches AddinHostOnEvent, so the subscription below is never added
            // twice by repeated loads.
            await UnloadDevice();

            if (cfg.PublishOnACall) _addinHost.Event += AddinHostOnEvent;

            if (cfg.FetchAvailability || cfg.AllowCalls || cfg.PublishOnACall)
            {
                Analyst.Current.TrackEvent("Addin.Graph");

                // The last argument is true when availability fetching or in-call publishing is
                // on. For example, AllowCalls alone passes false.
                _device = new GraphDevice(_keyValueStorageFactory, StorageKey,
                    cfg.FetchAvailability, cfg.AllowCalls, true,
                    cfg.FetchAvailability || cfg.PublishOnACall);

                // An existing Exchange-class profile is reused when one is available. Otherwise a
                // Teams telephony profile is built from the login, and a null user profile leaves
                // ExternalTel, Department and Email null.
                var initialProfile = _addinHost.AvailableDevices
                    .FirstOrDefault(f => f.DeviceClass == DeviceClass.EXCHANGE_CLASS);
                if (initialProfile == null)
                    initialProfile = new DeviceLoadInfo
                    {
                        Id = "Graph",
                        DeviceType = DeviceType.MICROSOFT_TEAMS,
                        DeviceClass = DeviceClass.TELEPHONY_CLASS,
                        DeviceName = "Teams",
                        Username = _addinHost.LoginCredentials.Username,
                        ExternalTel = _addinHost.UserProfile?.ExternalTel,
                        Department = _addinHost.UserProfile?.Department,
                        Email = _addinHost.UserProfile?.Email
                    };
                await _device.Load(initialProfile);
                _addinHost.AddDevice(_device);
            }
            else
            {
                // With every flag off, this user's stored data under StorageKey is removed.
                var userStorage = _keyValueStorageFactory.GetUserStorage(_addinHost.LoginCredentials.Username);
                await userStorage.RemoveKey(StorageKey);
            }
        }

        private void AddinHostOnEvent(object sender, AddinHostEventEventArgs e)
        {
            if (e.Event is HookStateChangedEventModel hookStateEvent)
            {
                // _device can be null if an event arrives after UnloadDevice has cleared it.
                if (_device == null) return;

                // The update runs on the thread pool, and the handler returns without waiting for
                // it.
                Task.Run(() => _device.UpdateHookState(hookStateEvent.HookState));
            }
        }

        private async Task UnloadDevice()
        {
            // Detaching runs even when no device is loaded. Removing a handler that was never
            // added has no effect.
            _addinHost.Event -= AddinHostOnEvent;
            if (_device == null) return;

            _addinHost.RemoveDevice(_device);
            // Unload failures are logged, not rethrown. The finally block always clears _device,
            // so a later Load starts from nothing.
            try
            {
                await _device.Unload(false);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                _device = null;
            }
        }

        public override Task Unload()
        {
            return UnloadDevice();
        }

        public override IAddinConfigControl CreateConfigControl()
        {
            return new ConfigControl(this);
        }
    }
}
