// Stand-ins for the maker's Windows Forms library: the settings pane base, the checkbox, and
// ApplyBranding, which sets a control's branded properties and calls its branded methods from
// the host's brand.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UC.Common.Addin;
using UC.Common.Branding;

namespace UC.Common.Windows.Addin
{
    public abstract class WindowsAddinConfigControl : UserControl, IAddinConfigControl
    {
        protected WindowsAddinConfigControl()
        {
        }

        protected WindowsAddinConfigControl(AddinBase addin)
        {
            Addin = addin;
        }

        protected AddinBase Addin { get; }

        public abstract string SaveConfig();

        public abstract void LoadConfig(string config);
    }
}

namespace UC.Common.Windows.Controls
{
    public class NewCheckBox : CheckBox
    {
        private Color _backColorChecked;

        public Color BackColorChecked
        {
            get => _backColorChecked;
            set
            {
                _backColorChecked = value;
                ShowState();
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ShowState();
        }

        private void ShowState() => BackColor = Checked ? BackColorChecked : Color.Empty;
    }
}

namespace UC.Common.Windows.Extensions
{
    public static class ControlExtensions
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void ApplyBranding(this Control control)
        {
            var type = control.GetType();
            foreach (var brandable in type.GetCustomAttributes<BrandablePropertyAttribute>().OrderBy(a => a.Ordinal))
            {
                if (!Brand.Values.TryGetValue(brandable.BrandKey, out var value)) continue;
                var targets = brandable is BrandableFieldAttribute field
                    ? field.FieldNames.Select(name => type.GetField(name, Members).GetValue(control))
                    : new object[] { control };
                foreach (var target in targets)
                    target.GetType().GetProperty(brandable.PropertyName).SetValue(target, value);
            }

            foreach (var method in type.GetMethods(Members).Where(m => m.IsDefined(typeof(BrandableMethodAttribute))))
            {
                var parameters = method.GetParameters();
                var keys = parameters.Select(p => p.GetCustomAttribute<BrandableAttribute>().BrandKey).ToArray();
                if (!keys.All(Brand.Values.ContainsKey)) continue;
                method.Invoke(control, parameters.Select((p, i) => ToParameterType(Brand.Values[keys[i]], p.ParameterType)).ToArray());
            }
        }

        // A brand holds string arrays where a parameter asks for an array of enum values.
        private static object ToParameterType(object value, Type parameterType)
        {
            var elementType = parameterType.GetElementType();
            if (!(value is string[] names) || elementType == null || !elementType.IsEnum) return value;
            var values = Array.CreateInstance(elementType, names.Length);
            for (var n = 0; n < names.Length; n++) values.SetValue(Enum.Parse(elementType, names[n]), n);
            return values;
        }
    }
}
