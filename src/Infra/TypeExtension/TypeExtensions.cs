using System.Collections.Generic;

namespace Infra.TypeExtension
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Cuts the text to at most the given length. Null stays null.
        /// </summary>
        public static string Truncate(this string texto, int tamanho)
        {
            if (texto == null || texto.Length <= tamanho) return texto;
            return texto.Substring(0, tamanho);
        }

        /// <summary>
        /// Joins the texts with ", ".
        /// </summary>
        public static string ToSeparatedString(this IEnumerable<string> textos)
        {
            return string.Join(", ", textos);
        }

        /// <summary>
        /// The number in the current culture with thousands separators and at most two decimals,
        /// e.g. 12.5 gives "12.5" and 1234 gives "1,234" under an English culture.
        /// </summary>
        public static string Formatted(this decimal valor)
        {
            return valor.ToString("#,0.##");
        }
    }
}
