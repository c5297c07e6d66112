// Small working replacement for the Telerik controls that sample_grid's page uses: a button, and a
// grid whose Items are the rows of ItemsSource that pass every column filter. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadButton : FrameworkElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        // What a click of the button raises.
        public void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class RadGridView : FrameworkElement
    {
        readonly GridViewScrollViewer scrollViewer = new GridViewScrollViewer();
        IEnumerable itemsSource;

        public RadGridView() => FilterDescriptors.CollectionChanged += (sender, e) => Refilter();

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set { itemsSource = value; Refilter(); }
        }

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        public ObservableCollection<ColumnFilterDescriptor> FilterDescriptors { get; } = new ObservableCollection<ColumnFilterDescriptor>();
        public IList<object> Items { get; private set; }

        internal override IEnumerable<FrameworkElement> VisualChildren => new[] { scrollViewer };

        // The rows are filtered again and the view goes back to the top.
        void Refilter()
        {
            Items = itemsSource?.Cast<object>().Where(row => FilterDescriptors.All(filter => filter.Passes(row))).ToList();
            scrollViewer.ScrollToVerticalOffset(0);
        }
    }

    public class GridViewColumnCollection : Collection<GridViewDataColumn>
    {
        /// <summary>
        /// This indexer uses First, so an unknown unique name throws InvalidOperationException.
        /// </summary>
        public GridViewDataColumn this[string uniqueName] => this.First(column => column.UniqueName == uniqueName);
    }

    public class GridViewDataColumn : IDataFieldDescriptor
    {
        public Binding DataMemberBinding { get; set; }
        public object Header { get; set; }
        public string UniqueName { get; set; }
        public bool IsFilterable { get; set; }
        public bool IsReadOnly { get; set; }
    }

    public abstract class ViewModelBase { }

    public static class ChildrenOfTypeExtensions
    {
        // Every element of type T below the element, depth first.
        public static IEnumerable<T> ChildrenOfType<T>(this FrameworkElement element)
        {
            foreach (var child in element.VisualChildren)
            {
                if (child is T match)
                    yield return match;
                foreach (var descendant in child.ChildrenOfType<T>())
                    yield return descendant;
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewScrollViewer : FrameworkElement
    {
        public double VerticalOffset { get; private set; }

        public void ScrollToVerticalOffset(double offset) => VerticalOffset = offset;
    }

    public class ColumnFilterDescriptor
    {
        readonly IDataFieldDescriptor column;

        public ColumnFilterDescriptor(IDataFieldDescriptor column) => this.column = column;

        public FieldFilterDescriptor FieldFilter { get; } = new FieldFilterDescriptor();

        internal bool Passes(object row) => FieldFilter.Filter1.Passes(column.DataMemberBinding.Evaluate(row));
    }

    public class FieldFilterDescriptor
    {
        public FilterDescriptor Filter1 { get; } = new FilterDescriptor();
    }
}

namespace Telerik.Windows.Data
{
    public interface IDataFieldDescriptor
    {
        Binding DataMemberBinding { get; }
    }

    public enum FilterOperator { IsEqualTo }

    public class FilterDescriptor
    {
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// Only IsEqualTo is handled, compared with object.Equals. Telerik's FilterOperator has
        /// many more operators, such as IsNotEqualTo and Contains.
        /// </summary>
        internal bool Passes(object value) => Operator == FilterOperator.IsEqualTo && Equals(value, Value);
    }
}
