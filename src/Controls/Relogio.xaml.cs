/*
 * Clock control that exposes the current time as the HoraAtual dependency property for binding,
 * refreshed by a one-second System.Timers.Timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LogonWindows.Desktop.Controls
{
    public partial class Relogio : UserControl
    {
        System.Timers.Timer _timerRelogio;

        public DateTime HoraAtual
        {
            get { return (DateTime)GetValue(HoraAtualProperty); }
            set { SetValue(HoraAtualProperty, value); }
        }

        public static readonly DependencyProperty HoraAtualProperty =
            DependencyProperty.Register("HoraAtual", typeof(DateTime), typeof(Relogio), new PropertyMetadata(new DateTime()));
        

        public Relogio()
        {
            InitializeComponent();
            // Set at once so the clock does not show the metadata default until the first tick.
            this.HoraAtual = DateTime.Now;

            _timerRelogio = new System.Timers.Timer(1000);
            _timerRelogio.Elapsed += _timerRelogio_Elapsed;
            _timerRelogio.Start();

            // Stopped while the control is unloaded, so it neither keeps firing nor keeps the
            // control alive; started again when it is loaded back.
            Loaded += (s, e) => _timerRelogio.Start();
            Unloaded += (s, e) => _timerRelogio.Stop();
        }

        private void _timerRelogio_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, but a dependency property may only be set on
            // the control's own thread, so the update goes through its Dispatcher.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                HoraAtual = DateTime.Now;
            }));
        }
    }
}
