using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Addin.Graph;
using UC.AddinHost;
using UC.AddinHost.Models;
using UC.Common.Branding;
using UC.Common.Device;
using UC.Common.Storage;

namespace Example
{
    /// <summary>
    /// Plays the host client's part: loads the add-in with the settings saved in the data folder,
    /// shows its settings pane, then loads it with what the pane saved and raises hook events.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // With no arguments, indexing args throws IndexOutOfRangeException before anything is
            // created.
            var dataFolder = args[0];
            var settingsFile = Path.Combine(dataFolder, "settings.xml");
            // CreateDirectory does nothing if the folder exists, and it makes sure settings.xml
            // can be written at the end.
            Directory.CreateDirectory(dataFolder);
            var host = new AddinHostStandIn
            {
                LoginCredentials = new LoginCredentials { Username = "alice" },
                UserProfile = new UserProfile { ExternalTel = "+44 20 7946 0123", Department = "Sales", Email = "alice@example.com" }
            };
            var addin = new GraphAddin(host, new FileKeyValueStorageFactory(dataFolder));
            // On a first run there is no file, so Load gets null and the pane below is given no
            // settings.
            var saved = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
            // Wait blocks the STA main thread until Load finishes, so the pane is built only after
            // the add-in has loaded.
            addin.Load(saved).Wait();

            Brand.Values["ConfigPaneFont"] = new Font(FontFamily.GenericSansSerif, 10F);
            Brand.Values["ConfigPaneSubHeaderFont"] = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Bold);
            Brand.Values["GeneralCheckboxSliderBackgroundColor"] = Color.SeaGreen;
            Brand.Values["GraphBetaBoolean"] = true;
            Brand.Values["GraphCallingOnlyBoolean"] = false;
            Brand.Values["ExcludeTelephonyDevicesStringArray"] = new string[0];

            var pane = addin.CreateConfigControl();
            if (saved != null) pane.LoadConfig(saved);
            using (var form = new Form { Text = "Teams add-in settings", AutoSize = true })
            {
                // The cast throws InvalidCastException if the pane is not a Windows Forms control.
                form.Controls.Add((Control)pane);
                // Run blocks until the form is closed, so SaveConfig below reads whatever the
                // boxes were left at.
                Application.Run(form);
            }

            var config = pane.SaveConfig();
            File.WriteAllText(settingsFile, config);
            Console.WriteLine(config);
            addin.Load(config).Wait();
            foreach (var device in host.Devices) Console.WriteLine($"Registered: {device}");

            // The pauses give the add-in time to handle each hook event before the next one and
            // before Unload.
            host.Raise(new HookStateChangedEventModel { HookState = HookState.OFF_HOOK });
            Thread.Sleep(500);
            host.Raise(new HookStateChangedEventModel { HookState = HookState.ON_HOOK });
            Thread.Sleep(500);
            addin.Unload().Wait();
            Console.WriteLine($"Devices registered after Unload: {host.Devices.Count}");
        }
    }
}
