// Plain stand-in for the Silverlight runtime and browser plug-in: only the members that
// sample_grid's code and XAML use. Nothing is drawn; the host program shows the tree as text.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public FrameworkElement RootVisual { get; set; }

        // The plug-in's calls: it starts and ends the application and hands it what escapes.
        public void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());
        public void RaiseExit() => Exit?.Invoke(this, EventArgs.Empty);
        public void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);

        public static void LoadComponent(object component, string resourceName) => XamlLoader.Load(component, resourceName);
    }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject) => ExceptionObject = exceptionObject;

        public Exception ExceptionObject { get; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class FrameworkElement
    {
        object dataContext;

        // Bindings set in XAML, by target property, worked out each time DataContext is set.
        internal readonly Dictionary<string, Binding> Bindings = new Dictionary<string, Binding>();

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                foreach (var binding in Bindings)
                    GetType().GetProperty(binding.Key).SetValue(this, binding.Value.Evaluate(value));
            }
        }

        public string HorizontalAlignment { get; set; }

        internal int Row;

        internal virtual IEnumerable<FrameworkElement> VisualChildren => Enumerable.Empty<FrameworkElement>();

        // Nothing is laid out without a renderer.
        public void InvalidateMeasure() { }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }

        internal override IEnumerable<FrameworkElement> VisualChildren => new[] { Content };
    }

    public class Grid : FrameworkElement
    {
        public string Background { get; set; }
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        public static void SetRow(FrameworkElement element, int row) => element.Row = row;

        internal override IEnumerable<FrameworkElement> VisualChildren => Children.OrderBy(child => child.Row);
    }

    public class RowDefinition
    {
        public string Height { get; set; }
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        public Binding(string path) => Path = path;

        public string Path { get; }

        // The bound value: the named member of the source, or the source itself for no path.
        public object Evaluate(object source) =>
            string.IsNullOrEmpty(Path) ? source : source.GetType().GetProperty(Path).GetValue(source);
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action) => queue.Enqueue(action);

        // The plug-in's call, once the current event handler has returned.
        public void RunPending()
        {
            while (queue.Count > 0)
                queue.Dequeue()();
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    // The browser page: the script it is given is written to standard error.
    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
