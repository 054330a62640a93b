using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Device.Graph;
using UC.AddinHost;
using UC.AddinHost.Models;
using UC.Common.Addin.Graph;
using UC.Common.Branding;
using UC.Common.Storage;
using UC.Common.Windows.Controls;
using Xunit;

namespace Addin.Graph.Tests
{
    public class ConfigControlTests
    {
        private readonly AddinHostStandIn _host = new AddinHostStandIn { LoginCredentials = new LoginCredentials { Username = "bob" } };
        private readonly GraphAddin _addin;

        public ConfigControlTests()
        {
            // xUnit builds a new instance for each test, so every test gets a fresh random folder
            // and no stored keys carry over.
            _addin = new GraphAddin(_host, new FileKeyValueStorageFactory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
        }

        /// <summary>
        /// Find searches every descendant. A missing name gives an empty array, so indexing it
        /// throws, and a control of another type fails the cast; either way the test fails.
        /// </summary>
        private static T Find<T>(Control pane, string name) where T : Control => (T)pane.Controls.Find(name, true)[0];

        [Fact]
        public async Task Saved_settings_show_on_their_boxes_and_a_toggle_is_saved_for_Load()
        {
            var pane = _addin.CreateConfigControl();
            // The text comes from Configuration.Save, the same format the pane's SaveConfig
            // produces.
            pane.LoadConfig(new Configuration { FetchAvailability = true, AllowCalls = false, PublishOnACall = false }.Save());
            var publishBox = Find<CheckBox>((Control)pane, "pubOnACallCheckBox");
            // The assertions tie FetchAvailability to useForPresenceCheckBox, AllowCalls to
            // allowCallsCheckBox and PublishOnACall to pubOnACallCheckBox.
            Assert.True(Find<CheckBox>((Control)pane, "useForPresenceCheckBox").Checked);
            Assert.False(Find<CheckBox>((Control)pane, "allowCallsCheckBox").Checked);
            Assert.False(publishBox.Checked);

            // Setting Checked in code stands in for the user's click.
            publishBox.Checked = true;
            var saved = pane.SaveConfig();
            await _addin.Load(saved);

            // Assert.Single fails if the host holds no device or more than one, and otherwise
            // returns that device.
            var device = (GraphDevice)Assert.Single(_host.Devices);
            Assert.True(device.FetchAvailability);
            Assert.False(device.AllowCalls);
            // The device has no publish flag, so the toggled switch is checked in the saved text
            // itself.
            Assert.True(Configuration.Load(saved).PublishOnACall);
            await _addin.Unload();
        }

        /// <summary>
        /// Brand values are set before the pane is created. The form is shown because a WinForms
        /// control reports Visible as true only when all its parents are visible.
        /// </summary>
        private Control ShowPane(Form form, bool useBeta, bool callingOnly, params string[] exclude)
        {
            Brand.Values["GraphBetaBoolean"] = useBeta;
            Brand.Values["GraphCallingOnlyBoolean"] = callingOnly;
            // With no names passed, params gives an empty array, so nothing is excluded.
            Brand.Values["ExcludeTelephonyDevicesStringArray"] = exclude;
            var pane = (Control)_addin.CreateConfigControl();
            form.Controls.Add(pane);
            form.Show();
            return pane;
        }

        private static void AssertVisible(Control pane, bool visible, params string[] names)
        {
            // The control's name is the failure message, so a failing row is named.
            foreach (var name in names) Assert.True(visible == Find<Control>(pane, name).Visible, name);
        }

        [Fact]
        public void Brand_sets_fonts_and_colours_and_hides_the_rows_it_excludes()
        {
            var paneFont = new Font(FontFamily.GenericSerif, 11F);
            var subHeaderFont = new Font(FontFamily.GenericSansSerif, 13F, FontStyle.Bold);
            Brand.Values["ConfigPaneFont"] = paneFont;
            Brand.Values["ConfigPaneSubHeaderFont"] = subHeaderFont;
            Brand.Values["GeneralCheckboxSliderBackgroundColor"] = Color.Crimson;
            try
            {
                using (var form = new Form())
                {
                    // Calling-only with the Teams type excluded is expected to hide every
                    // presence, publishing and calls row, leaving only the heading. With beta off,
                    // both beta labels are hidden.
                    var pane = ShowPane(form, false, true, "MICROSOFT_TEAMS");
                    AssertVisible(pane, false, "betaLabel1", "betaLabel2", "useForPresFlowLayoutPanel", "useForPresenceCheckBox",
                        "pubStatFlowLayoutPanel", "pubOnACallCheckBox", "allowCallsLabel", "allowCallsCheckBox");
                    AssertVisible(pane, true, "headingLabel");
                    Assert.Equal(subHeaderFont, Find<Label>(pane, "headingLabel").Font);
                    Assert.Equal(paneFont, pane.Font);
                    Assert.Equal(Color.Crimson, Find<NewCheckBox>(pane, "useForPresenceCheckBox").BackColorChecked);
                }
                using (var form = new Form())
                {
                    // With nothing excluded and calling-only off, the presence, publishing and
                    // calls rows show, while the beta labels stay hidden because beta is off.
                    var pane = ShowPane(form, false, false);
                    AssertVisible(pane, false, "betaLabel1", "betaLabel2");
                    AssertVisible(pane, true, "useForPresenceLabel", "useForPresenceCheckBox", "publishStatLabel", "pubOnACallCheckBox", "allowCallsLabel", "allowCallsCheckBox");
                }
            }
            finally
            {
                // Clearing in finally keeps these fonts, the colour and the switches from reaching
                // other tests, even when an assertion fails.
                Brand.Values.Clear();
            }
        }
    }
}
