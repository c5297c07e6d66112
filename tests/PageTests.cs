/*
 * Tests of sample_grid's page, driven through Program and read back from its text output. They
 * check that start-up shows the button and all hundred rows, that each press of "Toggle rows"
 * hides and then restores rows 11 to 19 while the scroll offset stays put, and that an exception
 * in a click reaches the page and the program carries on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using sample_grid;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Xunit;

public class PageTests
{
    /// <summary>
    /// The expected text of one row: Row(7) gives "1 | 7 | 7 | 7 | 7 | 7".
    /// </summary>
    static string Row(int n) => "1 | " + string.Join(" | ", Enumerable.Repeat(n, 5));

    /// <summary>
    /// RemoveEmptyEntries drops the empty piece after the final newline.
    /// </summary>
    static List<string> Lines(StringWriter output) =>
        output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).ToList();

    [Fact]
    public void StartShowsTheButtonAndAllHundredRows()
    {
        var output = new StringWriter();
        Program.Start(output);

        var expected = new[] { "[Toggle rows]", "IsVisible | Column 1 | Column 2 | Column 3 | Column 4 | Column 5" }
            .Concat(Enumerable.Range(1, 100).Select(Row));
        Assert.Equal(expected, Lines(output));
    }

    [Fact]
    public void ToggleRowsHidesElevenToNineteenThenShowsThemKeepingTheOffset()
    {
        var app = Program.Start(TextWriter.Null);
        var grid = app.RootVisual.ChildrenOfType<RadGridView>().Single();
        var scrollViewer = grid.ChildrenOfType<GridViewScrollViewer>().Single();
        // The stub grid's Refilter scrolls to 0, so reading 40 after each press shows the offset
        // was put back.
        scrollViewer.ScrollToVerticalOffset(40);

        var output = new StringWriter();
        Program.Type(app, "Toggle rows", output);
        Assert.Equal(Enumerable.Range(1, 100).Where(n => n < 11 || n > 19).Select(Row), Lines(output).Skip(2));
        Assert.Equal(40, scrollViewer.VerticalOffset);

        output = new StringWriter();
        Program.Type(app, "Toggle rows", output);
        Assert.Equal(Enumerable.Range(1, 100).Select(Row), Lines(output).Skip(2));
        Assert.Equal(40, scrollViewer.VerticalOffset);
    }

    [Fact]
    public void AnErrorInAClickIsReportedToThePageAndTheProgramGoesOn()
    {
        var app = Program.Start(TextWriter.Null);
        var rows = (IEnumerable<SampleRowData>)app.RootVisual.ChildrenOfType<RadGridView>().Single().ItemsSource;
        rows.First().strID = "\"one\"";
        var page = new StringWriter();
        var error = Console.Error;
        // The stub HtmlWindow.Eval writes the page's script to standard error. It is restored in
        // finally so later tests write to the real stream.
        Console.SetError(page);
        var output = new StringWriter();
        try
        {
            Program.Type(app, "Toggle rows", output);
        }
        finally
        {
            Console.SetError(error);
        }

        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application The input string ''one'' was not in a correct format.", page.ToString());
        Assert.EndsWith("\");" + Environment.NewLine, page.ToString());
        // 102 lines are the button, the header and all 100 rows, so the page was shown again and
        // no row was hidden.
        Assert.Equal(102, Lines(output).Count);
    }
}
