// Stand-in for the browser plug-in's runtime: only what src/ and its .xaml files call. Nothing
// here draws or lays out; properties are plain, and attached or unknown values are kept by name.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Data;

    public class Application
    {
        public Application() => Current = this;

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static Application Current { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        public Dictionary<object, object> Resources { get; } = new();

        public static void LoadComponent(object component, Uri resourceLocator) => XamlReader.Load(component, resourceLocator);

        internal void OnStartup() => this.Startup?.Invoke(this, new StartupEventArgs());

        internal void OnExit() => this.Exit?.Invoke(this, EventArgs.Empty);

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => this.UnhandledException?.Invoke(this, e);
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception) => this.ExceptionObject = exception;

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();

        public Dispatcher Dispatcher { get; } = new();
    }

    // Runs queued work in order; an exception goes to the application.
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new();

        /// <summary>
        /// Returns nothing, unlike Silverlight's BeginInvoke, which returns a DispatcherOperation;
        /// the action only waits in the queue until Run.
        /// </summary>
        public void BeginInvoke(Action action) => this.queue.Enqueue(action);

        internal void Run()
        {
            while (this.queue.Count > 0)
            {
                try
                {
                    this.queue.Dequeue()();
                }
                catch (Exception exception)
                {
                    var e = new ApplicationUnhandledExceptionEventArgs(exception);
                    Application.Current.OnUnhandledException(e);
                    if (!e.Handled)
                    {
                        throw;
                    }
                }
            }
        }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<string, object> values = new();

        /// <summary>
        /// Values are keyed by name, where Silverlight takes a DependencyProperty; a name never set
        /// gives null.
        /// </summary>
        public object GetValue(string name) => this.values.GetValueOrDefault(name);

        public void SetValue(string name, object value) => this.values[name] = value;
    }

    public class FrameworkElement : DependencyObject
    {
        internal readonly Dictionary<string, object> Names = new();
        private readonly Dictionary<string, Binding> bindings = new();
        private object dataContext;

        public string Name { get; set; }

        public Dictionary<object, object> Resources { get; } = new();

        /// <summary>
        /// Unlike Silverlight, where child elements inherit DataContext, this value reaches only
        /// this element's own bindings.
        /// </summary>
        public object DataContext
        {
            get => this.dataContext;
            set
            {
                this.dataContext = value;
                (value as INotifyPropertyChanged)?.PropertyChanged += this.OnSourceChanged;
                this.OnSourceChanged(value, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Only the component given to LoadComponent gets names here, so FindName on any other
        /// element gives null, while Silverlight searches the element's name scope.
        /// </summary>
        public object FindName(string name) => this.Names.GetValueOrDefault(name);

        public void SetBinding(string property, Binding binding) => this.bindings[property] = binding;

        // Sends a changed value of this element back to the source of its TwoWay binding.
        protected void OnPropertyChanged(string property)
        {
            if (this.bindings.TryGetValue(property, out Binding binding) && binding.Mode == BindingMode.TwoWay)
            {
                PropertyInfo source = this.dataContext.GetType().GetProperty(binding.Path);
                object value = this.GetType().GetProperty(property).GetValue(this);
                source.SetValue(this.dataContext, binding.Converter == null ? value : binding.Converter.ConvertBack(value, source.PropertyType, null, CultureInfo.CurrentCulture));
            }
        }

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var pair in this.bindings.Where(b => e.PropertyName == null || e.PropertyName == b.Value.Path))
            {
                PropertyInfo target = this.GetType().GetProperty(pair.Key);
                object value = pair.Value.Read(this.dataContext);
                target.SetValue(this, pair.Value.Converter == null ? value : pair.Value.Converter.Convert(value, target.PropertyType, null, CultureInfo.CurrentCulture));
            }
        }
    }

    public class DataTemplate : DependencyObject
    {
        internal Func<FrameworkElement> Build;

        public FrameworkElement LoadContent() => this.Build();
    }
}

namespace System.Windows.Controls
{
    using System.Collections.Generic;

    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new();
    }

    public class Grid : Panel
    {
        public List<ColumnDefinition> ColumnDefinitions { get; } = new();
    }

    public class ColumnDefinition
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : FrameworkElement
    {
        public event EventHandler<RoutedEventArgs> Click;

        public object Content { get; set; }

        internal void OnClick() => this.Click?.Invoke(this, new RoutedEventArgs());
    }
}

namespace System.Windows.Data
{
    using System.Globalization;

    public enum BindingMode
    {
        OneWay,
        TwoWay,
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        public string Path { get; set; }

        public BindingMode Mode { get; set; }

        public IValueConverter Converter { get; set; }

        internal object Read(object source) => string.IsNullOrEmpty(this.Path) ? source : source.GetType().GetProperty(this.Path).GetValue(source);
    }
}

namespace System.Windows.Automation
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate,
    }
}

namespace System.Windows.Browser
{
    // The hosting page: each script it is given is written to standard error.
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// Writes the script to standard error instead of running it in the page, and returns
        /// nothing where Silverlight returns the script's result.
        /// </summary>
        public void Eval(string code) => Console.Error.WriteLine(code);
    }
}
