/*
 * A user control that keeps a caption string and a brush in fields and copies each new value
 * straight onto the lblContent label and the rctBackground element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for ColorSelectControl.xaml
    /// </summary>
    public partial class ColorSelectControl : UserControl
    {
        private string controlContent;
        private Brush controlBackGround;

        public ColorSelectControl()
        {
            // This builds lblContent and rctBackground, which both property setters write to, so
            // it has to run before either setter.
            InitializeComponent();
        }

        public string ControlContent
        {
            get { return controlContent; }
            set
            {
                controlContent = value;
                lblContent.Content = controlContent;
            }
        }

        public Brush ControlBackGround
        {
            get { return controlBackGround; }
            set
            {
                controlBackGround = value;
                // The getter returns only the stored field, so changing rctBackground directly
                // leaves it out of sync.
                rctBackground.Background = controlBackGround;
            }
        }
    }
}
