// Plain stand-in for Telerik's RadGridView, which no package registry here serves. It is WPF's own
// DataGrid (ItemsSource, SelectedItem, CurrentItem) plus the one call the program makes beyond it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        /// <summary>
        /// Scrolls the item into view, then hands the row that shows it to the callback, if any.
        /// </summary>
        public void ScrollIntoViewAsync(object dataItem, Action<FrameworkElement> scrollFinishedCallback)
        {
            this.ScrollIntoView(dataItem);
            if (scrollFinishedCallback != null)
            {
                this.UpdateLayout();
                scrollFinishedCallback((FrameworkElement)this.ItemContainerGenerator.ContainerFromItem(dataItem));
            }
        }
    }
}
