// Stand-in for the plug-in's XAML loading behind Application.LoadComponent: builds a .xaml file
// embedded in this assembly onto the component, finding each element's type by its name here.
namespace System.Windows
{
    using System.Collections;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Data;
    using System.Xml.Linq;

    internal class XamlReader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly object component;

        private XamlReader(object component) => this.component = component;

        public static void Load(object component, Uri resourceLocator)
        {
            string file = resourceLocator.OriginalString.Split('/').Last();
            using (var stream = typeof(XamlReader).Assembly.GetManifestResourceStream(file))
            {
                new XamlReader(component).Fill(component, XElement.Load(stream));
            }
        }

        private object Create(XElement element)
        {
            // Types are matched by class name within this assembly only, and the XML namespace is
            // ignored, unlike the platform's parser.
            object created = Activator.CreateInstance(typeof(XamlReader).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName));
            this.Fill(created, element);
            return created;
        }

        private void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                this.Set(target, attribute);
            }
            if (target is DataTemplate template)
            {
                XElement content = element.Elements().Single();
                template.Build = () => (FrameworkElement)this.Create(content);
                return;
            }
            foreach (XElement child in element.Elements())
            {
                // A property element such as UserControl.Resources fills that property's collection.
                string[] owner = child.Name.LocalName.Split('.');
                foreach (XElement item in owner.Length > 1 ? child.Elements() : new[] { child })
                {
                    this.Add(owner.Length > 1 ? target.GetType().GetProperty(owner[1]).GetValue(target) : target, item);
                }
            }
        }

        private void Add(object target, XElement child)
        {
            object created = this.Create(child);
            if (target is IDictionary resources)
            {
                resources[(string)child.Attribute(X + "Key")] = created;
            }
            else if ((target as IList ?? target.GetType().GetProperty("Children")?.GetValue(target)) is IList list)
            {
                list.Add(created);
            }
            else
            {
                target.GetType().GetProperty("Content").SetValue(target, created);
            }
        }

        private void Set(object target, XAttribute attribute)
        {
            string name = attribute.Name.LocalName;
            EventInfo handler = target.GetType().GetEvent(name);
            PropertyInfo property = target.GetType().GetProperty(name);
            object value = this.Value(attribute.Value, property?.PropertyType ?? typeof(object));
            if (attribute.Name == X + "Name")
            {
                ((FrameworkElement)this.component).Names[attribute.Value] = target;
                ((FrameworkElement)target).Name = attribute.Value;
            }
            else if (attribute.Name.Namespace == X)
            {
                // x:Key is read where the resource is added; x:Class names the component.
            }
            else if (handler != null)
            {
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, this.component, attribute.Value));
            }
            else if (property == null)
            {
                // An attached property such as Grid.Column, or one that nothing here uses.
                ((DependencyObject)target).SetValue(name, value);
            }
            else if (value is Binding binding && property.PropertyType != typeof(Binding))
            {
                ((FrameworkElement)target).SetBinding(name, binding);
            }
            else
            {
                property.SetValue(target, value);
            }
        }

        private object Value(string text, Type type)
        {
            if (!text.StartsWith("{"))
            {
                return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type);
            }
            string[] words = text.Substring(1, text.Length - 2).Split(' ', 2);
            if (words[0] == "StaticResource")
            {
                // StaticResource looks only in the component's own Resources, not in parent
                // elements or Application.Resources as Silverlight does.
                return ((FrameworkElement)this.component).Resources[words[1]];
            }
            // Any extension other than StaticResource is read as a Binding, whatever its name.
            var created = new Binding();
            foreach (string[] pair in words.Skip(1).SelectMany(w => w.Split(',', StringSplitOptions.TrimEntries)).Select(a => a.Split('=', 2)))
            {
                PropertyInfo property = typeof(Binding).GetProperty(pair.Length == 1 ? "Path" : pair[0]);
                property.SetValue(created, this.Value(pair.Last(), property.PropertyType));
            }
            return created;
        }
    }
}
