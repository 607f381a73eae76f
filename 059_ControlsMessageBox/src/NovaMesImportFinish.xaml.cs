/*
 * A window that reports how many items were imported successfully and how many failed. The
 * constructor loads the markup, sets the view model as DataContext, then assigns the two counts.
 * Their dependency property callbacks copy the counts into NovaMesImportFinishViewModel for
 * binding. Both handlers just close the window.
 */
using LangStrResource;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Controls.MessageBox
{
    /// <summary>
    /// NovaMesImportFinish.xaml 的交互逻辑
    /// </summary>
    public partial class NovaMesImportFinish : Window
    {
        private NovaMesImportFinishViewModel viewModel = new NovaMesImportFinishViewModel();
        public NovaMesImportFinish(int sucCount,int failCount)
        {
            // Markup must exist before DataContext is set so bindings attach to this view model.
            InitializeComponent();
            this.DataContext = viewModel;
            // An int property defaults to 0, so passing 0 raises no callback; the view model is
            // already 0 in that case.
            SuccessValue = sucCount;
            FailValue = failCount;
        }

        public static readonly DependencyProperty SuccessValueProperty = DependencyProperty.Register(
            "SuccessValue", typeof(int), typeof(NovaMesImportFinish), new PropertyMetadata(SuccessValuePropertyChangedCallback));

        public int SuccessValue
        {
            get
            {
                return (int)GetValue(SuccessValueProperty);
            }
            set
            {
                SetValue(SuccessValueProperty, value);
            }
        }

        private static void SuccessValuePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesImportFinish;
            if (feedback != null)
            {
                // Copies the new count into the view model that the markup binds to.
                feedback.viewModel.SuccessNum = (int)e.NewValue;
            }
        }
        public static readonly DependencyProperty FailValueProperty = DependencyProperty.Register(
            "FailValue", typeof(int), typeof(NovaMesImportFinish), new PropertyMetadata(FailValuePropertyChangedCallback));

        public int FailValue
        {
            get
            {
                return (int)GetValue(FailValueProperty);
            }
            set
            {
                SetValue(FailValueProperty, value);
            }
        }

        private static void FailValuePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var feedback = sender as NovaMesImportFinish;
            if (feedback != null)
            {
                feedback.viewModel.FailNum = (int)e.NewValue;
            }
        }

        private void btn_canel_Click(object sender, RoutedEventArgs e)
        {
            // Neither handler sets DialogResult, so a caller of ShowDialog cannot tell which one
            // was used.
            this.Close();
        }

        private void ClickOK(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
