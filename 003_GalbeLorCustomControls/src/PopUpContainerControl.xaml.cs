/*
 * Frames pop-up content with a header label and Save, Delete and Cancel buttons. Each setter
 * writes its value straight to a named element from the XAML and also keeps it in a backing field,
 * which is what the getter returns. A getter therefore reports only the last value set through it,
 * not changes made to the element some other way. The three button clicks are passed on as this
 * control's own events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for PopUpContainerControl.xaml
    /// </summary>
    public partial class PopUpContainerControl : UserControl
    {
        #region Fields

        private string header;
        /// <summary>
        /// Until a setter runs, these hold Visibility.Visible (the enum's default value), whatever
        /// the buttons actually show.
        /// </summary>
        private Visibility btnDeleteVisible;
        private Visibility btnSaveVisible;
        private Visibility btnCancelVisible;
        private Object ppContent;
        #endregion

        #region Constructor

        public PopUpContainerControl()
        {
            // Must run first, because every setter below uses the named elements that this call
            // creates.
            InitializeComponent();
        }
        #endregion

        #region Properties

        public String Header
        {
            get { return header; }

            set
            {
                lblHeader.Content = value;
                header = value;
            }
        }

        public Visibility BtnDeleteVisible
        {
            get { return btnDeleteVisible; }

            set
            {
                btnDelete.Visibility = value;
                btnDeleteVisible = value;
            }
        }

        public Visibility BtnSaveVisible
        {
            get { return btnSaveVisible; }

            set
            {
                btnSave.Visibility = value;
                btnSaveVisible = value;
            }
        }

        public Visibility BtnCancelVisible
        {
            get { return btnCancelVisible; }

            set
            {
                btnCancel.Visibility = value;
                btnCancelVisible = value;
            }
        }

        public Object PpContent
        {
            get { return ppContent; }

            set
            {
                ppContent = value;
                // The content control renders whatever object is given, whether an element or
                // plain data.
                ccContent.Content = ppContent;
            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Raised by the Save, Delete and Cancel buttons; the sender is this container.
        /// </summary>
        public event EventHandler SaveClick;
        public event EventHandler DeleteClick;
        public event EventHandler CancelClick;

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers the click does nothing, and EventArgs.Empty carries no data.
            SaveClick?.Invoke(this, EventArgs.Empty);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            DeleteClick?.Invoke(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CancelClick?.Invoke(this, EventArgs.Empty);
        }

        #endregion Events
    }
}
