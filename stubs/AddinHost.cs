// Stand-in for the host client's add-in interface (UC.AddinHost) and for the host program itself:
// the caller sets the login, the user profile and the available devices, reads the registered
// devices, and raises event models to the add-in.
using System;
using System.Collections.Generic;
using UC.AddinHost.Models;
using UC.Common.Device;

namespace UC.AddinHost
{
    public interface IAddinHost
    {
        event EventHandler<AddinHostEventEventArgs> Event;
        IEnumerable<DeviceLoadInfo> AvailableDevices { get; }
        LoginCredentials LoginCredentials { get; }
        UserProfile UserProfile { get; }
        void AddDevice(IDevice device);
        void RemoveDevice(IDevice device);
    }

    public class AddinHostStandIn : IAddinHost
    {
        public event EventHandler<AddinHostEventEventArgs> Event;
        public IEnumerable<DeviceLoadInfo> AvailableDevices { get; set; } = new DeviceLoadInfo[0];
        public LoginCredentials LoginCredentials { get; set; }
        public UserProfile UserProfile { get; set; }
        public List<IDevice> Devices { get; } = new List<IDevice>();

        public void AddDevice(IDevice device) => Devices.Add(device);

        public void RemoveDevice(IDevice device) => Devices.Remove(device);

        public void Raise(object eventModel) => Event?.Invoke(this, new AddinHostEventEventArgs { Event = eventModel });
    }
}

namespace UC.AddinHost.Models
{
    public class AddinHostEventEventArgs : EventArgs
    {
        public object Event { get; set; }
    }

    public class HookStateChangedEventModel
    {
        public HookState HookState { get; set; }
    }

    public class LoginCredentials
    {
        public string Username { get; set; }
    }

    public class UserProfile
    {
        public string ExternalTel { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
    }
}
