/*
 * Shows a Telerik grid of rows and hides or shows some of them by changing an integer RowVisible
 * field on each row instead of removing rows from the collection. An IsVisible column is bound to
 * that field, and a column filter keeps only rows where it equals 1. The constructor adds the
 * IsVisible column before building the filter that looks it up by unique name, then adds the
 * display columns. Each button click flips rows 11 to 19 between 0 and 1, rebuilds the filter so
 * the grid applies it again, and restores the earlier vertical scroll position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;

 using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;


namespace sample_grid
{
    /// <summary>
    /// Read only by the MainPage and SampleViewData constructors, so changing them afterwards does
    /// not alter a grid that is already built.
    /// </summary>
    public static class Value
        {
            public static int colCount = 5;
            public static int rowCount = 100;

        }

		public partial class MainPage : UserControl
		{

            /// <summary>
            /// Starts false, so the first click hides rows and the next one shows them again.
            /// </summary>
            bool rowsHidden = false;
            
            SampleViewData viewData;
            /// <summary>
            /// Kept so AddDescriptors can remove the same instance it added earlier.
            /// </summary>
            ColumnFilterDescriptor columnDescriptor;




			public MainPage()
			{
				InitializeComponent();
                viewData = new SampleViewData();
                radSampleGridView.DataContext = viewData.RowData;

                var vColumn = new GridViewDataColumn();
                vColumn.DataMemberBinding = new System.Windows.Data.Binding("RowVisible");
                vColumn.Header = "IsVisible";
                vColumn.UniqueName = "IsVisibleColumn";
                vColumn.IsFilterable = true;

                radSampleGridView.Columns.Add(vColumn);

                // The lookup by UniqueName needs the column added at the line above; the filter
                // then reads RowVisible through that column.
                columnDescriptor = new ColumnFilterDescriptor((IDataFieldDescriptor)radSampleGridView.Columns["IsVisibleColumn"]);
                columnDescriptor.FieldFilter.Filter1.Operator = Telerik.Windows.Data.FilterOperator.IsEqualTo;
                // Matches the initial RowVisible of 1 that each row gets, so every row is visible
                // at start.
                columnDescriptor.FieldFilter.Filter1.Value = 1;
                radSampleGridView.FilterDescriptors.Add(columnDescriptor);

                for (int i = 0; i < Value.colCount; i++)
                {
                    GridViewDataColumn column = new GridViewDataColumn();
                    column.Header = "Column " + (i + 1).ToString();
                    column.IsReadOnly = true;
                    // Every display column binds to strID, so all five show the same row number.
                    column.DataMemberBinding = new System.Windows.Data.Binding("strID");
                    radSampleGridView.Columns.Add(column);
                }

			}

            private void RadButton_Click(object sender, RoutedEventArgs e)
            {
                // The offset is read before the filter changes so it can be restored afterwards;
                // First throws if the grid's visual tree has no scroll viewer yet.
                GridViewScrollViewer scrollViewer = radSampleGridView.ChildrenOfType<GridViewScrollViewer>().First();
                double offset = scrollViewer.VerticalOffset;

                if (rowsHidden == false)
                {
                    rowsHidden = true;
                    foreach (SampleRowData rowData in viewData.RowData)
                    {
                        // strID holds the zero-based index plus one, so the strict bounds pick IDs
                        // 11 to 19, which are indices 10 to 18; for example, index 10 becomes "11"
                        // and is affected.
                        if (Convert.ToInt32(rowData.strID) > 10 && Convert.ToInt32(rowData.strID) < 20 )
                        {
                            if (rowData.RowVisible != 0)
                            {
                                rowData.RowVisible = 0;
                            }
                        }
                    }
                }
                else
                {
                    rowsHidden = false;
                    foreach (SampleRowData rowData in viewData.RowData)
                    {
                        if (Convert.ToInt32(rowData.strID) > 10 && Convert.ToInt32(rowData.strID) < 20 )
                        {
                            rowData.RowVisible = 1;
                        }
                    }
                }
                // Swapping in a fresh descriptor makes the grid re-evaluate the filter against the
                // changed RowVisible values.
                AddDescriptors();
                // The measure is invalidated before scrolling, so the scroll extent reflects the
                // new row count; this runs only when some rows remain.
                if (null != radSampleGridView.Items && radSampleGridView.Items.Count > 0)
                {
                    scrollViewer.InvalidateMeasure();
                    scrollViewer.ScrollToVerticalOffset(offset);
                }
            }

            void AddDescriptors()
            {
                // Removing before adding leaves exactly one IsVisible filter in the collection.
                radSampleGridView.FilterDescriptors.Remove(columnDescriptor);

                columnDescriptor = new ColumnFilterDescriptor((IDataFieldDescriptor)radSampleGridView.Columns["IsVisibleColumn"]);
                columnDescriptor.FieldFilter.Filter1.Operator = Telerik.Windows.Data.FilterOperator.IsEqualTo;
                columnDescriptor.FieldFilter.Filter1.Value = 1;
                radSampleGridView.FilterDescriptors.Add(columnDescriptor);
            }
   


        
	}


    

    public class SampleViewData : ViewModelBase
    {

        private ObservableCollection<SampleRowData> rows;

        public SampleViewData()
        {

            RowData = new ObservableCollection<SampleRowData>();

            for (int i = 0; i < Value.rowCount; i++)
            {

                this.RowData.Add(new SampleRowData(i));

            }

        }
        
        public ObservableCollection<SampleRowData> RowData
        {
            get
            {
                return rows;
            }
            set
            {

                this.rows = value;

            }
        }

    }

    public class SampleRowData : INotifyPropertyChanged
    {

        private string strid;
        private int _rowVisible;

        /// <summary>
        /// The index is zero-based, while the label and ID are one-based: index 0 gives "Row 1" and
        /// "1".
        /// </summary>
        public SampleRowData(int rowNumber)
        {
            rowLabel = "Row " + (rowNumber + 1).ToString();
            strid = (rowNumber + 1).ToString();
            _rowVisible = 1;
        }

        string _rowLabel;
        public string rowLabel
        {
            get
            {
                return _rowLabel;
            }
            set
            {
                this._rowLabel = value;
            }
        }

        public string strID
        {
            get
            {
                return strid;
            }
            set
            {
                this.strid = value;
            }
        }

        public int RowVisible
        {
            get
            {
                return _rowVisible;
            }
            set
            {
                // Notifies only on an actual change, so setting the same value again does not
                // refilter.
                if (_rowVisible != value)
                {
                    _rowVisible = value;
                    this.NotifyPropertyChanged("RowVisible");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
