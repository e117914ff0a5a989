// Stand-in for the Xceed WPF toolkit's BusyIndicator, which the package registry does not serve.
// It holds only what this program uses: a ContentControl with IsBusy. While busy, its content
// takes no input and the wait cursor shows.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false, OnIsBusyChanged));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var indicator = (BusyIndicator)d;
            bool busy = (bool)e.NewValue;
            // Disabling the indicator disables its content, so nothing inside takes input.
            indicator.IsEnabled = !busy;
            // A disabled element gets no cursor queries, so the wait cursor is set for the whole
            // application while the indicator is busy.
            Mouse.OverrideCursor = busy ? Cursors.Wait : null;
        }
    }
}
