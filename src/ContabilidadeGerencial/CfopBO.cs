/*
 * Holds a name, a Natureza string and six boolean flags, each stored in a private field behind a
 * public property. Every setter compares the incoming value with the stored one and returns when
 * they match; otherwise it stores the value and then calls KeyPropertyChanged with the
 * PropertyChangedArgs member named after the property. No setter validates or normalizes its
 * input, so any string, including null, is kept as given. KeyPropertyChanged is therefore called
 * once per actual change, after the field already holds the new value.
 */
namespace Domain.ContabilidadeGerencial
{
    /// <summary>
    /// KeyPropertyChanged is not declared in this class; it is inherited through BasicBO, and each
    /// of the eight setters passes it a distinct PropertyChangedArgs member.
    /// </summary>
    public class CfopBO : BasicBO
    {
        /// <summary>
        /// DebuggerBrowsableState.Never hides each backing field from debugger variable views, so
        /// an instance shows only its properties instead of every value twice.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nome;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _foraDoEstado;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _utilizavelEmNFSe;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _utilizavelEmCTe;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _creditoIcms;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _creditoIcmsST;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _creditoIpi;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _natureza;

        #region Propriedades

        public string Nome
        {
            get => _nome;
            set
            {
                // Strings compare ordinally, so case matters: with "Venda" stored, assigning
                // "venda" counts as a change and notifies, while assigning null over null returns
                // at the first test.
                if (_nome == value || string.Equals(_nome, value, System.StringComparison.Ordinal))
                    return;

                // The field is assigned before KeyPropertyChanged runs, so anything it reaches through this getter
                // sees the new name.
                _nome = value;
                // KeyPropertyChanged runs only after a real change, never on a repeated assignment of the same
                // value.
                KeyPropertyChanged(PropertyChangedArgs.Nome);
            }
        }

        public bool ForaDoEstado
        {
            get => _foraDoEstado;
            set
            {
                // Assigning the current value returns early without calling KeyPropertyChanged. The other flag
                // setters follow the same pattern.
                if (_foraDoEstado == value) return;
                _foraDoEstado = value;
                KeyPropertyChanged(PropertyChangedArgs.ForaDoEstado);
            }
        }

        public bool UtilizavelEmNFSe
        {
            get => _utilizavelEmNFSe;
            set
            {
                if (_utilizavelEmNFSe == value) return;
                _utilizavelEmNFSe = value;
                KeyPropertyChanged(PropertyChangedArgs.UtilizavelEmNFSe);
            }
        }

        public bool UtilizavelEmCTe
        {
            get => _utilizavelEmCTe;
            set
            {
                if (_utilizavelEmCTe == value) return;
                _utilizavelEmCTe = value;
                KeyPropertyChanged(PropertyChangedArgs.UtilizavelEmCTe);
            }
        }

        public bool CreditoIcms
        {
            get => _creditoIcms;
            set
            {
                if (_creditoIcms == value) return;
                _creditoIcms = value;
                KeyPropertyChanged(PropertyChangedArgs.CreditoIcms);
            }
        }

        public bool CreditoIcmsST
        {
            get => _creditoIcmsST;
            set
            {
                if (_creditoIcmsST == value) return;
                _creditoIcmsST = value;
                KeyPropertyChanged(PropertyChangedArgs.CreditoIcmsST);
            }
        }

        public bool CreditoIpi
        {
            get => _creditoIpi;
            set
            {
                if (_creditoIpi == value) return;
                _creditoIpi = value;
                KeyPropertyChanged(PropertyChangedArgs.CreditoIpi);
            }
        }

        public string Natureza
        {
            get => _natureza;
            set
            {
                // Same test as Nome: storing null over a non-null value fails both checks and is
                // treated as a change, so clearing the field also calls KeyPropertyChanged.
                if (_natureza == value || string.Equals(_natureza, value, System.StringComparison.Ordinal))
                    return;

                _natureza = value;
                KeyPropertyChanged(PropertyChangedArgs.Natureza);
            }
        }

        #endregion

        /// <summary>
        /// Every field starts at its default: both strings null and all six flags false. The
        /// constructor never calls KeyPropertyChanged.
        /// </summary>
        public CfopBO()
        {
        }
    }
}
