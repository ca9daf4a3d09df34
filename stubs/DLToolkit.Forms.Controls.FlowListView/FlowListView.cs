// Plain stand-in for DLToolkit.Forms.Controls.FlowListView: a ListView whose items stand in a grid of columns.
using System.Collections;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public IList FlowItemsSource { get; set; }
        public int FlowColumnCount { get; set; } = 1;
        public DataTemplate FlowColumnTemplate { get; set; }
    }
}
