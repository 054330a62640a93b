// Stand-in for the maker's shared device types (UC.Common, UC.Common.Device).
namespace UC.Common
{
    public enum DeviceType
    {
        MICROSOFT_TEAMS
    }
}

namespace UC.Common.Device
{
    public interface IDevice
    {
    }

    public enum DeviceClass
    {
        TELEPHONY_CLASS,
        EXCHANGE_CLASS
    }

    public enum HookState
    {
        ON_HOOK,
        OFF_HOOK
    }

    public class DeviceLoadInfo
    {
        public string Id { get; set; }
        public DeviceType DeviceType { get; set; }
        public DeviceClass DeviceClass { get; set; }
        public string DeviceName { get; set; }
        public string Username { get; set; }
        public string ExternalTel { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
    }
}
