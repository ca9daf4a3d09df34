// Plain stand-in for Xamarin.Forms.Xaml: builds a view's tree from its embedded .xaml, as Xamarin.Forms does.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2009/xaml";

        /// <summary>
        /// Returns nothing here; Xamarin.Forms' LoadFromXaml is generic and returns the view.
        /// </summary>
        public static void LoadFromXaml(this VisualElement view, Type callingType)
        {
            var assembly = callingType.Assembly;
            var name = assembly.GetManifestResourceNames().Single(n => n.EndsWith("." + callingType.Name + ".xaml"));
            Fill(view, XDocument.Load(assembly.GetManifestResourceStream(name)).Root, view);
        }

        internal static object To(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            var conversion = type.GetMethod("op_Implicit", new[] { value.GetType() });
            if (conversion != null)
                return conversion.Invoke(null, new[] { value });
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static object Build(XElement element, VisualElement page)
        {
            var ns = element.Name.NamespaceName;
            if (element.Name.LocalName == "DataTemplate")
                return new DataTemplate(() => Build(element.Elements().Single(), page));
            Type type;
            if (ns.StartsWith("clr-namespace:"))
            {
                var parts = ns.Substring(14).Split(";assembly=");
                var typeName = parts[0] + "." + element.Name.LocalName;
                type = parts.Length > 1 ? Type.GetType(typeName + ", " + parts[1]) : page.GetType().Assembly.GetType(typeName);
            }
            else
                type = typeof(Element).Assembly.GetType("Xamarin.Forms." + element.Name.LocalName);
            var item = Activator.CreateInstance(type);
            Fill(item, element, page);
            return item;
        }

        static void Fill(object item, XElement element, VisualElement page)
        {
            var type = item.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == x + "Name")
                    page.Names[attribute.Value] = item;
                if (attribute.Name.Namespace == x)
                    continue;
                var property = type.GetProperty(attribute.Name.LocalName);
                var value = attribute.Value;
                if (property == null)
                {
                    var handler = type.GetEvent(attribute.Name.LocalName);
                    handler.AddEventHandler(item, Delegate.CreateDelegate(handler.EventHandlerType, page, value));
                }
                else if (value.StartsWith("{Binding"))
                {
                    var path = value.Substring(8).TrimEnd('}').Split(',')[0].Trim();
                    // Keeps only the path and a Converter; other binding parts such as Mode are
                    // dropped, unlike Xamarin.Forms.
                    var converter = value.Contains("Converter=") ? StaticResource(value.Split("Converter=")[1], page) : null;
                    ((Element)item).SetBinding(property, path, (IValueConverter)converter);
                }
                else
                    property.SetValue(item, value.StartsWith("{StaticResource") ? StaticResource(value, page) : To(value, property.PropertyType));
            }
            foreach (var child in element.Elements())
            {
                var propertyName = child.Name.LocalName.Contains('.') ? child.Name.LocalName.Split('.')[1] : null;
                if (item is ResourceDictionary dictionary)
                {
                    dictionary.Add(child.Attribute(x + "Key").Value, Build(child, page));
                    continue;
                }
                // Child content goes to a property named Content or Children here; Xamarin.Forms
                // uses the type's ContentProperty attribute.
                var property = type.GetProperty(propertyName ?? "Content") ?? type.GetProperty("Children");
                var children = propertyName == null ? new[] { child } : child.Elements();
                foreach (var content in children)
                {
                    if (property.GetValue(item) is IList list)
                        list.Add(Build(content, page));
                    else
                        property.SetValue(item, Build(content, page));
                }
            }
        }

        static object StaticResource(string value, VisualElement page)
        {
            // Looks only in the page's own Resources; Xamarin.Forms also searches parent elements
            // and the application.
            return page.Resources[value.Split(' ', '}')[1]];
        }
    }
}
