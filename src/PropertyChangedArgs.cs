/*
 * Shared, preallocated change args, one per property name, so raising a notification allocates
 * nothing. BasicBO.KeyPropertyChanged passes these, while BasicBO.notify creates a new args object
 * on every call. PropertyChangedEventArgs exposes PropertyName read-only, so one instance can
 * serve every raise from every object. Each string must equal the property's exact name, because
 * listeners compare the name.
 */
using System.ComponentModel;

namespace Domain
{
    /// <summary>
    /// Cached change args for the business objects, one per property name they raise.
    /// </summary>
    public static class PropertyChangedArgs
    {
        /// <summary>
        /// Field name and string are kept identical throughout, so renaming a property means
        /// changing both here.
        /// </summary>
        public static readonly PropertyChangedEventArgs ClienteFornecedor = new PropertyChangedEventArgs("ClienteFornecedor");
        public static readonly PropertyChangedEventArgs CodigoDoTipoDeDocumento = new PropertyChangedEventArgs("CodigoDoTipoDeDocumento");
        public static readonly PropertyChangedEventArgs ContaCorrente = new PropertyChangedEventArgs("ContaCorrente");
        /// <summary>
        /// CreditoIcms and CreditoIcmsST are separate names. The string != comparison in
        /// OrigemChanged is ordinal and case-sensitive, so spelling and case must match exactly.
        /// </summary>
        public static readonly PropertyChangedEventArgs CreditoIcms = new PropertyChangedEventArgs("CreditoIcms");
        public static readonly PropertyChangedEventArgs CreditoIcmsST = new PropertyChangedEventArgs("CreditoIcmsST");
        public static readonly PropertyChangedEventArgs CreditoIpi = new PropertyChangedEventArgs("CreditoIpi");
        public static readonly PropertyChangedEventArgs Data = new PropertyChangedEventArgs("Data");
        public static readonly PropertyChangedEventArgs DataVencimento = new PropertyChangedEventArgs("DataVencimento");
        public static readonly PropertyChangedEventArgs Descricao = new PropertyChangedEventArgs("Descricao");
        public static readonly PropertyChangedEventArgs ForaDoEstado = new PropertyChangedEventArgs("ForaDoEstado");
        /// <summary>
        /// BasicBO.Id raises this only after its equality check. Setting Id from 0 to 5 raises it
        /// once, and LancamentoContabilBO.OrigemChanged matches "Id" and copies 5 into IdOrigem.
        /// Setting 5 again raises nothing.
        /// </summary>
        public static readonly PropertyChangedEventArgs Id = new PropertyChangedEventArgs("Id");
        public static readonly PropertyChangedEventArgs IdAnoAgricola = new PropertyChangedEventArgs("IdAnoAgricola");
        public static readonly PropertyChangedEventArgs IdClienteFornecedor = new PropertyChangedEventArgs("IdClienteFornecedor");
        public static readonly PropertyChangedEventArgs IdConciliacaoDeSaldo = new PropertyChangedEventArgs("IdConciliacaoDeSaldo");
        public static readonly PropertyChangedEventArgs IdContaCorrente = new PropertyChangedEventArgs("IdContaCorrente");
        public static readonly PropertyChangedEventArgs IdContratoDeFinanciamento = new PropertyChangedEventArgs("IdContratoDeFinanciamento");
        public static readonly PropertyChangedEventArgs IdContratoDeVendaDeGraos = new PropertyChangedEventArgs("IdContratoDeVendaDeGraos");
        public static readonly PropertyChangedEventArgs IdEmpresa = new PropertyChangedEventArgs("IdEmpresa");
        public static readonly PropertyChangedEventArgs IdOperacao = new PropertyChangedEventArgs("IdOperacao");
        /// <summary>
        /// IdTransferencia and IsTransferencia are distinct names with separate instances.
        /// </summary>
        public static readonly PropertyChangedEventArgs IdTransferencia = new PropertyChangedEventArgs("IdTransferencia");
        public static readonly PropertyChangedEventArgs IsAdiantamentoAFornecedor = new PropertyChangedEventArgs("IsAdiantamentoAFornecedor");
        public static readonly PropertyChangedEventArgs IsAdiantamentoDeCliente = new PropertyChangedEventArgs("IsAdiantamentoDeCliente");
        public static readonly PropertyChangedEventArgs IsEntrada = new PropertyChangedEventArgs("IsEntrada");
        public static readonly PropertyChangedEventArgs IsLiberacaoDeFinanciamento = new PropertyChangedEventArgs("IsLiberacaoDeFinanciamento");
        public static readonly PropertyChangedEventArgs IsSaida = new PropertyChangedEventArgs("IsSaida");
        public static readonly PropertyChangedEventArgs IsTransferencia = new PropertyChangedEventArgs("IsTransferencia");
        public static readonly PropertyChangedEventArgs LancamentoContabil = new PropertyChangedEventArgs("LancamentoContabil");
        public static readonly PropertyChangedEventArgs Natureza = new PropertyChangedEventArgs("Natureza");
        public static readonly PropertyChangedEventArgs Nome = new PropertyChangedEventArgs("Nome");
        public static readonly PropertyChangedEventArgs NomeFavorecido = new PropertyChangedEventArgs("NomeFavorecido");
        public static readonly PropertyChangedEventArgs NumeroDoDocumento = new PropertyChangedEventArgs("NumeroDoDocumento");
        public static readonly PropertyChangedEventArgs NumeroDoDocumentoBancario = new PropertyChangedEventArgs("NumeroDoDocumentoBancario");
        public static readonly PropertyChangedEventArgs Origem = new PropertyChangedEventArgs("Origem");
        public static readonly PropertyChangedEventArgs PagamentosDeTitulos = new PropertyChangedEventArgs("PagamentosDeTitulos");
        public static readonly PropertyChangedEventArgs Sigla = new PropertyChangedEventArgs("Sigla");
        public static readonly PropertyChangedEventArgs Situacao = new PropertyChangedEventArgs("Situacao");
        public static readonly PropertyChangedEventArgs UtilizavelEmCTe = new PropertyChangedEventArgs("UtilizavelEmCTe");
        public static readonly PropertyChangedEventArgs UtilizavelEmNFSe = new PropertyChangedEventArgs("UtilizavelEmNFSe");
        /// <summary>
        /// Each instance is created once, when the class is first used. A new name needs a new
        /// static readonly field whose string matches the property exactly.
        /// </summary>
        public static readonly PropertyChangedEventArgs Valor = new PropertyChangedEventArgs("Valor");
    }
}
