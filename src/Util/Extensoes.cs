using System;
using System.ComponentModel;
using System.Reflection;

namespace LogonWindows.Desktop.Util
{
    public static class Extensoes
    {
        /// <summary>
        /// The text of the value's Description attribute, shown to the user.
        /// </summary>
        public static string Descricao(this Enum valor)
        {
            return valor.GetType().GetField(valor.ToString()).GetCustomAttribute<DescriptionAttribute>().Description;
        }
    }
}
