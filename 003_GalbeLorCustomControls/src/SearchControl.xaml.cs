/*
 * Wraps a search text box and raises Search, with the text box as sender, on every text change,
 * whether typed, set through Caption or cleared by clicking the search image; only ClearCaption
 * empties the text without raising it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.CustomControls
{
    public partial class SearchControl : UserControl
    {
        public SearchControl()
        {
            InitializeComponent();
            this.tbxSearch.TextChanged += tbxSearch_TextChanged;
        }

        public event EventHandler Search;

        /// <summary>
        /// Gets or Sets the Caption
        /// </summary>
        public string Caption {
            get
            {
                return this.tbxSearch.Text;

            }
            set
            {
                this.tbxSearch.Text = value;
            }
        }

        /// <summary>
        /// Clear Caption
        /// </summary>
        public void ClearCaption()
        {
            // Unhooking the handler first keeps this reset silent, so the emptied text raises no
            // Search, unlike the image click below.
            this.tbxSearch.TextChanged -= tbxSearch_TextChanged;
            this.tbxSearch.Text = string.Empty;
            this.tbxSearch.TextChanged += tbxSearch_TextChanged;
        }

        private void imgSearch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.tbxSearch.Text = string.Empty;
        }

        private void tbxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.OnSearch(sender, e);
        }

        /// <summary>
        /// The sender passed on is the text box, not this control.
        /// </summary>
        protected virtual void OnSearch(object sender, EventArgs e)
        {
            if (this.Search != null)
                this.Search(sender, e);
        }
    }
}
