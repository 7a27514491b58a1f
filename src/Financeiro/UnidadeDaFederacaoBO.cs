/*
 * Stores two string values whose setters assign and raise KeyPropertyChanged only when the new
 * value differs by ordinal comparison.
 */
using Constants;
using System;

namespace Domain.Financeiro
{
    public class UnidadeDaFederacaoBO : BasicBO
    {
        private string sigla;
        private string nome;

        public string Sigla
        {
            get { return sigla; }
            set
            {
                // This comparison is case-sensitive, so "sp" replacing "SP" notifies, while
                // setting an equal value, or null over null, raises nothing.
                if (!String.Equals(sigla, value, StringComparison.Ordinal))
                {
                    sigla = value;
                    KeyPropertyChanged(PropertyChangedArgs.Sigla);
                }
            }
        }

        public string Nome
        {
            get { return nome; }
            set
            {
                if (!String.Equals(nome, value, StringComparison.Ordinal))
                {
                    nome = value;
                    KeyPropertyChanged(PropertyChangedArgs.Nome);
                }
            }
        }
    }
}
