/*
 * Three named units with the fixed values 1, 2 and 4.
 */
using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.Util;
using MvvmFoundation.Wpf;

namespace LogonWindows.Desktop.ViewModels
{
    internal enum Unidade
    {
        Nortero = 1,
        Quatador = 2,
        Copi = 4
    }
}
