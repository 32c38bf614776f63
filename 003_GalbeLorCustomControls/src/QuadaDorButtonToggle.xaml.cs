/*
 * A WPF user control that shows a circuit's selection state as two coloured rectangles and lets a
 * click ask the bound circuit to switch its selection. Changes to the State, IsInUse and
 * CircuitState dependency properties run static callbacks that call UpdateButtonState. That method
 * picks up a TelnoniaCircuit from DataContext, turns the cached selection into the
 * selected/unselected flags, and has UpdateCircuitState repaint rectSelect and rectUnselect from
 * them. A disabled circuit, or one whose connection selection is None, ends in the all-dark look.
 * Mouse handlers swap the toggle image, and on release they write the opposite selection into
 * Circuit.Request rather than changing State directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalbeLor.Models.Enums;
using GalbeLor.Models;
using GalbeLor.BL;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for QuadaDorButtonToggle.xaml
    /// </summary>
    public partial class QuadaDorButtonToggle : UserControl
    {
        private TelnoniaCircuit _circuit;
        /// <summary>
        /// Copy of State taken in OnStateChanged. The other two callbacks repaint from this copy,
        /// so it only tracks State after State has changed at least once.
        /// </summary>
        private enmSelection _state;

        // Using a DependencyProperty as the backing store for State.  This enables animation, styling, binding, etc...
        private static FrameworkPropertyMetadata _stateMd = new FrameworkPropertyMetadata(enmSelection.None, OnStateChanged);
        public static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(enmSelection), typeof(QuadaDorButtonToggle), _stateMd);

        public enmSelection State
        {
            get { return (enmSelection)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsInUse.  This enables animation, styling, binding, etc...
        private static FrameworkPropertyMetadata _isInUseMd = new FrameworkPropertyMetadata(false, OnIsInUseChanged);
        public static DependencyProperty IsInUseProperty = DependencyProperty.Register("IsInUse", typeof(bool), typeof(QuadaDorButtonToggle), _isInUseMd);

        public bool IsInUse
        {
            get { return (bool)GetValue(IsInUseProperty); }
            set { SetValue(IsInUseProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CircuitState.  This enables animation, styling, binding, etc...
        private static FrameworkPropertyMetadata _circuitStateMd = new FrameworkPropertyMetadata(enmEnableDisable.Disable, OnCircuitStateChanged);
        public static DependencyProperty CircuitStateProperty = DependencyProperty.Register("CircuitState", typeof(enmEnableDisable), typeof(QuadaDorButtonToggle), _circuitStateMd);

        public enmEnableDisable CircuitState
        {
            get { return (enmEnableDisable)GetValue(CircuitStateProperty); }
            set { SetValue(CircuitStateProperty, value); }
        }

        /// <summary>
        /// Circuit has no change callback, so assigning it repaints nothing by itself;
        /// UpdateButtonState fills it from DataContext.
        /// </summary>
        private static FrameworkPropertyMetadata _circuitMd = new FrameworkPropertyMetadata(null); 
        public static DependencyProperty CircuitProperty = DependencyProperty.Register("Circuit", typeof(TelnoniaCircuit), typeof(QuadaDorButtonToggle), _circuitMd);

        public TelnoniaCircuit Circuit
        {
            get { return (TelnoniaCircuit)GetValue(CircuitProperty); }
            set { SetValue(CircuitProperty, value); }
        }

        #region OnChanges Methods
        
        private static void OnStateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The callback is registered only for this type, so obj is always a
            // QuadaDorButtonToggle here.
            QuadaDorButtonToggle button = obj as QuadaDorButtonToggle;
            
            DataLog.Trace("toggle state:(event)--------> ");
            
            // Cache first, because UpdateButtonState reads _state rather than the State property.
            button._state = (enmSelection)args.NewValue;
            button.UpdateButtonState();
        }

        private static void OnIsInUseChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            QuadaDorButtonToggle button = obj as QuadaDorButtonToggle;
            button.UpdateButtonState();
            // The control is repainted before its visibility changes; Hidden, unlike Collapsed,
            // keeps the control's layout space while it is not in use.
            button.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Hidden;
        }

        private static void OnCircuitStateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            QuadaDorButtonToggle button = obj as QuadaDorButtonToggle;
            button.UpdateButtonState();
            // CircuitState already holds the new value when this callback runs, so the disabled
            // check in UpdateButtonState sees it; IsEnabled then simply follows Enable or Disable.
            button.IsEnabled = ((enmEnableDisable)args.NewValue == enmEnableDisable.Enable) ? true : false;

        }
        #endregion

        #region Private Function
        /// <summary>
        /// Flag pair that UpdateCircuitState reads to choose colours: Unselected sets (false,
        /// true), Selected (true, false), Both (true, true) and None (false, false).
        /// </summary>
        public bool selected = false;
        public bool unselected = false;

        /// <summary>
        /// Default Control Constructor
        /// </summary>
        public QuadaDorButtonToggle()
        {
            InitializeComponent();
            // Both flags are still false here, so the control starts with both rectangles dark and
            // imgToggle not focusable.
            UpdateCircuitState();
        }

        private void UpdateButtonState()
        {
            // for WF group case
            if (this.DataContext is TelnoniaCircuit && this.DataContext != Circuit)
            {
                // DataContext then equals Circuit by reference, so the recursive call takes the
                // else branch and the recursion stops after one level. When DataContext is not a
                // TelnoniaCircuit, Circuit keeps whatever value was bound to it.
                Circuit = this.DataContext as TelnoniaCircuit;
                // Paints the state now that Circuit is the data context.
                UpdateButtonState();
            }
            else
            {
                // If _state matches none of the cases, the flags keep their previous values and
                // nothing is repainted in this switch.
                switch (_state)
                {
                    case enmSelection.Unselected:
                        selected = false;
                        unselected = true;
                        UpdateCircuitState();
                        break;
                    case enmSelection.Selected:
                        unselected = false;
                        selected = true;
                        UpdateCircuitState();
                        break;
                    case enmSelection.Both:
                        selected = true;
                        unselected = true;
                        UpdateCircuitState();
                        break;
                    case enmSelection.None:
                        selected = false;
                        unselected = false;
                        UpdateCircuitState();
                        break;
                }
                //if circuit is disabled or its
                //connection selection state is none
                if ((CircuitState == enmEnableDisable.Disable)||(Circuit!=null && Circuit.ConnectionSelectionState == enmSelection.None))
                {
                    // Overrides the switch result: even with State set to Selected, the control
                    // paints as None when, for example, CircuitState is Disable. A null Circuit
                    // does not trigger this on its own.
                    selected = false;
                    unselected = false;
                    UpdateCircuitState();
                }
            }
        }

        private void UpdateCircuitState()
        {
            // All brushes are rebuilt on every call. Each branch below picks from them for the
            // fill and stroke of rectSelect and rectUnselect.
            LinearGradientBrush enabledon = new LinearGradientBrush();
            enabledon.StartPoint = new Point(0.5, 0);
            enabledon.EndPoint = new Point(0.5, 1);
            enabledon.GradientStops.Add(new GradientStop(Colors.Black, 0));
            enabledon.GradientStops.Add(new GradientStop(Color.FromArgb(255, 31, 43, 43), 1));
            enabledon.GradientStops.Add(new GradientStop(Color.FromArgb(255, 127, 127, 127), 0.64));

            RadialGradientBrush enabledoff = new RadialGradientBrush();
            enabledoff.GradientStops.Add(new GradientStop(Color.FromArgb(255, 229, 182, 78), 0.506));
            enabledoff.GradientStops.Add(new GradientStop(Color.FromArgb(255, 242, 154, 12), 0.988));

            SolidColorBrush strokeon = new SolidColorBrush(Colors.OrangeRed);
            SolidColorBrush strokeoff = new SolidColorBrush(Colors.Black);

            LinearGradientBrush enabledonhold = new LinearGradientBrush();
            enabledonhold.StartPoint = new Point(0.5, 0);
            enabledonhold.EndPoint = new Point(0.5, 1);
            enabledonhold.GradientStops.Add(new GradientStop(Color.FromArgb(255, 42, 186, 14), 0.151));
            enabledonhold.GradientStops.Add(new GradientStop(Color.FromArgb(255, 55, 199, 13), 0.93));
            enabledonhold.GradientStops.Add(new GradientStop(Color.FromArgb(255, 61, 215, 21), 0.436));
           

          

            SolidColorBrush strokelvon = new SolidColorBrush(Colors.Green);

           
            // Unselected flags: rectSelect gets the green gradient with a green stroke, and
            // rectUnselect the dark gradient with a black stroke.
            if (!selected && unselected)
            {
                rectSelect.Fill = enabledonhold;
                rectSelect.Stroke = strokelvon;
                rectUnselect.Fill = enabledon;
                rectUnselect.Stroke = strokeoff;
                selected = true;
                unselected = false;
            }
            else if (selected && !unselected)
            {
                // Selected flags: rectSelect goes dark with a black stroke, and rectUnselect gets
                // the orange radial fill with an orange-red stroke.
                rectSelect.Fill = enabledon;
                rectSelect.Stroke = strokeoff;
                rectUnselect.Fill = enabledoff;
                rectUnselect.Stroke = strokeon;
                selected = false;
                unselected = true;
            }
            else if (selected && unselected)
            {
                // Both flags: each rectangle takes its highlighted look, green and orange at once,
                // and imgToggle is made non-focusable.
                rectSelect.Fill = enabledonhold;
                rectSelect.Stroke = strokelvon;
                rectUnselect.Fill = enabledoff;
                rectUnselect.Stroke = strokeon;
                imgToggle.Focusable = false;
            }
            else if (!selected && !unselected)
            {
                // Neither flag set: both rectangles are dark with black strokes, the same look the
                // constructor produces.
                rectSelect.Fill = enabledon;
                rectSelect.Stroke = strokeoff;
                rectUnselect.Fill = enabledon;
                rectUnselect.Stroke = strokeoff;
                imgToggle.Focusable = false;
            }
        }
        #endregion

        #region imageEvents       
        private void imgToggle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click on a disabled control leaves the image unchanged.
            if (!this.IsEnabled)
                return;

            // Image shown while the mouse button is held down; MouseUp puts the normal image back.
            imgToggle.Source = new BitmapImage(new Uri(@"/GalbeLor.CustomControls;component/Images/DayViewBgCircuitOnOff1.png", UriKind.Relative));
        }

        private void imgToggle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsEnabled)
                return;

            imgToggle.Source = new BitmapImage(new Uri(@"/GalbeLor.CustomControls;component/Images/DayViewBgCircuitOnOff.png", UriKind.Relative));

            // Reads the circuit's own State, not the CircuitState property, so the two can
            // disagree.
            if (Circuit != null && Circuit.State == enmEnableDisable.Enable)
            {
                // Only Unselected becomes a Selected request; Selected, Both and None all request
                // Unselected. Nothing is repainted here; the new look appears once State or
                // CircuitState changes.
                Circuit.Request = (Circuit.ConnectionSelectionState == enmSelection.Unselected) ? enmSelection.Selected : enmSelection.Unselected;
            }

        }

        private void imgToggle_MouseEnter(object sender, MouseEventArgs e)
        {
            // Checks CircuitState, where the other image handlers check IsEnabled.
            if (CircuitState == enmEnableDisable.Disable)
                return;

            imgToggle.Source = new BitmapImage(new Uri(@"/GalbeLor.CustomControls;component/Images/DayViewBgCircuitOnOff2.png", UriKind.Relative));
        }

        private void imgToggle_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.IsEnabled)
                return;

            // Restores the same normal image that MouseUp sets.
            imgToggle.Source = new BitmapImage(new Uri(@"/GalbeLor.CustomControls;component/Images/DayViewBgCircuitOnOff.png", UriKind.Relative));
        }

        #endregion
    }
}
