// Stand-in for Visual Studio: the Properties of a project or project item (FullPath, FileName), read-only.
// Only the members the library calls do work; every other member throws NotImplementedException.
using System;
using System.Collections.Generic;

namespace VisualStudio
{
    internal class PropertiesImpl : Served, EnvDTE.Properties
    {
        private readonly List<PropertyImpl> list = new List<PropertyImpl>();

        // name, value, name, value...
        public PropertiesImpl(params string[] namesAndValues)
        {
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                list.Add(new PropertyImpl(namesAndValues[i], namesAndValues[i + 1]));
            }
        }

        // by name
        EnvDTE.Property EnvDTE.Properties.Item(object index)
        {
            foreach (PropertyImpl p in list)
            {
                // Only a name works. An int index, which Visual Studio also accepts as a 1-based
                // position, fails this string cast with InvalidCastException.
                if (p.PropertyName == (string)index)
                {
                    return p;
                }
            }
            throw new ArgumentException("no property " + index);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { throw new NotImplementedException(); }
        System.Collections.IEnumerator EnvDTE.Properties.GetEnumerator() { throw new NotImplementedException(); }
        object EnvDTE.Properties.Application { get { throw new NotImplementedException(); } }
        object EnvDTE.Properties.Parent { get { throw new NotImplementedException(); } }
        int EnvDTE.Properties.Count { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Properties.DTE { get { throw new NotImplementedException(); } }
    }

    internal class PropertyImpl : Served, EnvDTE.Property
    {
        private readonly string name;
        private readonly object value;

        public PropertyImpl(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        internal string PropertyName { get { return name; } }

        object EnvDTE.Property.Value { get { return value; } set { throw new NotImplementedException(); } }
        string EnvDTE.Property.Name { get { return name; } }

        void EnvDTE.Property.let_Value(object lppvReturn) { throw new NotImplementedException(); }
        object EnvDTE.Property.get_IndexedValue(object Index1, object Index2, object Index3, object Index4) { throw new NotImplementedException(); }
        void EnvDTE.Property.set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object Val) { throw new NotImplementedException(); }
        short EnvDTE.Property.NumIndices { get { throw new NotImplementedException(); } }
        object EnvDTE.Property.Application { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE.Property.Parent { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE.Property.Collection { get { throw new NotImplementedException(); } }
        object EnvDTE.Property.Object { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Property.DTE { get { throw new NotImplementedException(); } }
    }
}
