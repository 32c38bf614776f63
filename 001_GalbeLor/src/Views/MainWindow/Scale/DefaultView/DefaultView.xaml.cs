using System.Windows.Controls;

namespace GalbeLor.Views.MainWindow.Scale.DefaultView
{
    /// <summary>
    /// The empty scale shown while no time switch is selected or no other scale can be drawn.
    /// </summary>
    public partial class DefaultView : UserControl
    {
        public DefaultView()
        {
            InitializeComponent();
        }
    }
}
