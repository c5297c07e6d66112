// Stand-in for the Silverlight build's XAML step, run time half: builds a component's tree from its
// embedded XAML, wires events, binds "{Binding}" to DataContext and fills the x:Name fields.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The CLR namespace of each XAML namespace's types, as in Xaml.targets.
        static readonly Dictionary<XNamespace, string> ClrNamespaces = new Dictionary<XNamespace, string>
        {
            ["http://schemas.microsoft.com/winfx/2006/xaml/presentation"] = "System.Windows.Controls",
            ["http://schemas.telerik.com/2008/xaml/presentation"] = "Telerik.Windows.Controls",
        };

        public static void Load(object component, string resourceName)
        {
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(resourceName))
                Fill(component, XElement.Load(stream), component);
        }

        static object Fill(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                if (attribute.Name == X + "Name")
                    component.GetType().GetField(value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, target);
                else if (attribute.Name.Namespace == X)
                    continue;
                else if (name.Contains('.'))
                {
                    // An attached property such as Grid.Row: the owner's static Set method.
                    var parts = name.Split('.');
                    var set = TypeOf(element.GetDefaultNamespace() + parts[0]).GetMethod("Set" + parts[1]);
                    set.Invoke(null, new[] { target, Convert.ChangeType(value, set.GetParameters()[1].ParameterType) });
                }
                else if (value.StartsWith("{Binding"))
                    ((FrameworkElement)target).Bindings[name] = new Binding(value.Substring(8).Trim(' ', '}'));
                else if (type.GetEvent(name) is EventInfo e)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, value));
                else
                {
                    var property = type.GetProperty(name);
                    // Values go through Convert.ChangeType only, so an enum-typed property would
                    // fail here, unlike Silverlight's XAML parser, which converts enum names.
                    property.SetValue(target, Convert.ChangeType(value, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    // A property element such as Grid.RowDefinitions: its items join that collection.
                    var property = type.GetProperty(child.Name.LocalName.Split('.')[1]);
                    foreach (var item in child.Elements())
                        ((IList)property.GetValue(target)).Add(Create(item, component));
                }
                else if (target is Grid grid)
                    grid.Children.Add((FrameworkElement)Create(child, component));
                else
                    ((UserControl)target).Content = (FrameworkElement)Create(child, component);
            }
            return target;
        }

        static object Create(XElement element, object component) =>
            Fill(Activator.CreateInstance(TypeOf(element.Name)), element, component);

        /// <summary>
        /// Types are looked up only in this assembly and only for the two mapped XAML namespaces.
        /// Silverlight also resolves types from referenced assemblies and clr-namespace mappings.
        /// </summary>
        static Type TypeOf(XName name) =>
            typeof(XamlLoader).Assembly.GetType(ClrNamespaces[name.Namespace] + "." + name.LocalName, true);
    }
}
