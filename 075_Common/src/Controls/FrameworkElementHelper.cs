using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Common.Controls
{
    /// <summary>
    /// Releases a WPF element a closed chip view leaves behind: its bindings, data context,
    /// content and children, so the view model and the view can be collected.
    /// </summary>
    public static class FrameworkElementHelper
    {
        public static void ReleseElement(FrameworkElement element)
        {
            if (element == null)
            {
                return;
            }
            BindingOperations.ClearAllBindings(element);
            element.DataContext = null;
            element.Resources = new ResourceDictionary();
            switch (element)
            {
                case ItemsControl items:
                    if (items.ItemsSource != null)
                    {
                        items.ItemsSource = null;
                    }
                    else
                    {
                        items.Items.Clear();
                    }
                    break;
                case ContentControl content:
                    content.Content = null;
                    break;
                case Panel panel:
                    panel.Children.Clear();
                    break;
                case Decorator decorator:
                    decorator.Child = null;
                    break;
            }
        }
    }
}
