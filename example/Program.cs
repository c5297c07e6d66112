// The start: does the Silverlight plug-in's part. It starts sample_grid's App and shows its page
// as text, then clicks the button that each line typed names and shows the page again; the end of
// input ends the application.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

public static class Program
{
    public static void Main()
    {
        var app = Start(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
            Type(app, line, Console.Out);
        app.RaiseExit();
    }

    public static sample_grid.App Start(TextWriter output)
    {
        var app = new sample_grid.App();
        Run(app, app.RaiseStartup);
        Show(app, output);
        return app;
    }

    public static void Type(Application app, string line, TextWriter output)
    {
        var button = app.RootVisual.ChildrenOfType<RadButton>().FirstOrDefault(b => Equals(b.Content, line));
        if (button == null)
        {
            output.WriteLine("No button \"" + line + "\" on the page.");
            return;
        }
        Run(app, button.OnClick);
        Show(app, output);
    }

    // What escapes the application's code goes to its UnhandledException; unhandled, it stops the
    // program. Work posted to the dispatcher runs after that.
    static void Run(Application app, Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception);
            app.RaiseUnhandledException(args);
            if (!args.Handled)
                throw;
        }
        finally
        {
            Deployment.Current.Dispatcher.RunPending();
        }
    }

    static void Show(Application app, TextWriter output)
    {
        foreach (var element in app.RootVisual.ChildrenOfType<FrameworkElement>())
        {
            if (element is RadButton button)
                output.WriteLine("[" + button.Content + "]");
            else if (element is RadGridView grid)
            {
                output.WriteLine(string.Join(" | ", grid.Columns.Select(column => column.Header)));
                foreach (var row in grid.Items)
                    output.WriteLine(string.Join(" | ", grid.Columns.Select(column => column.DataMemberBinding.Evaluate(row))));
            }
        }
    }
}
