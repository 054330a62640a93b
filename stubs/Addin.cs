// Stand-in for the maker's add-in base types (UC.Common.Addin) that the host loads add-ins through.
using System;
using System.Threading.Tasks;

namespace UC.Common.Addin
{
    public abstract class AddinBase
    {
        protected AddinBase(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }
        public string Description { get; }

        public abstract Task Load(string strCfg);

        public abstract Task Unload();

        public abstract IAddinConfigControl CreateConfigControl();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddinDescriptionAttribute : Attribute
    {
        public AddinDescriptionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Description { get; set; }
    }

    public interface IAddinConfigControl
    {
        string SaveConfig();

        void LoadConfig(string config);
    }
}
