// Stand-in for the maker's branding attributes (UC.Common.Branding) and for the host's brand:
// the store of brand values by key that the host fills.
using System;
using System.Collections.Generic;

namespace UC.Common.Branding
{
    public static class Brand
    {
        public static IDictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BrandablePropertyAttribute : Attribute
    {
        public BrandablePropertyAttribute(string propertyName, string brandKey)
        {
            PropertyName = propertyName;
            BrandKey = brandKey;
        }

        public string PropertyName { get; }
        public string BrandKey { get; }
        public int Ordinal { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BrandableFieldAttribute : BrandablePropertyAttribute
    {
        public BrandableFieldAttribute(string propertyName, string brandKey, params string[] fieldNames)
            : base(propertyName, brandKey)
        {
            FieldNames = fieldNames;
        }

        public string[] FieldNames { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class BrandableMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class BrandableAttribute : Attribute
    {
        public BrandableAttribute(string brandKey)
        {
            BrandKey = brandKey;
        }

        public string BrandKey { get; }
    }
}
