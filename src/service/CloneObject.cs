using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Domain.service
{
    /// <summary>
    /// Copies objects property by property. References held by the properties are shared, not
    /// copied.
    /// </summary>
    public static class CloneObject<T> where T : class, new()
    {
        private static readonly PropertyInfo[] propriedades = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
            .ToArray();

        /// <summary>
        /// Copies every public readable and writable property of origem onto destino, creating
        /// destino when it is null.
        /// </summary>
        public static void Clone(T origem, ref T destino)
        {
            if (destino == null) destino = new T();
            foreach (var propriedade in propriedades)
                propriedade.SetValue(destino, propriedade.GetValue(origem, null), null);
        }

        /// <summary>
        /// Returns a new list holding a fresh copy of each item, or null for a null list.
        /// </summary>
        public static BindingList<T> Clone(BindingList<T> origem)
        {
            if (origem == null) return null;
            var lista = new BindingList<T>();
            foreach (var item in origem)
            {
                T copia = null;
                Clone(item, ref copia);
                lista.Add(copia);
            }
            return lista;
        }
    }
}
