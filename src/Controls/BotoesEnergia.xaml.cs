/*
 * Two-step power control: the first shutdown click plays the ExibirItens storyboard, which arms
 * the control when it completes; later shutdown clicks call Maquina.Desligar, and restart calls
 * Maquina.Reiniciar only once armed.
 */
using LogonWindows.Desktop.SO;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LogonWindows.Desktop.Controls
{
    public partial class BotoesEnergia : UserControl
    {
        /// <summary>
        /// Turns true only when the storyboard completes and is never reset to false.
        /// </summary>
        private Boolean _menuAberto;

        public BotoesEnergia()
        {
            this.InitializeComponent();
            _menuAberto = false;
        }

        private void BtnDesligar_Click(object sender, RoutedEventArgs e)
        {
            if (!_menuAberto)
            {
                Storyboard exibirItens = (Storyboard)FindResource("ExibirItens");
                exibirItens.Completed += (s, a) => { _menuAberto = true; };
                exibirItens.Begin();
            }
            else
                Maquina.Desligar();
        }

        private void BtnReiniciar_Click(object sender, RoutedEventArgs e)
        {
            if (_menuAberto)
            {
                Maquina.Reiniciar();
            }
        }
    }
}
