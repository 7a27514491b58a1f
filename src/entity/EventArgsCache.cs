/*
 * Provides one shared PropertyChangedEventArgs per property name for BasicEntity and the
 * hand-written entities, built once when the class is first used. Unlike EntityProperty, each
 * field is named after its property with PropertyChanged appended. The string in quotes is the
 * exact name a listener compares against, so it must match the property's spelling and case.
 */
using System.ComponentModel;

namespace Domain.entity
{
    /// <summary>
    /// Cached change args used by BasicEntity and the hand-written entities; each carries its property's name.
    /// </summary>
    public static class EventArgsCache
    {
        /// <summary>
        /// Fields are in ordinal, case-sensitive order of their names. That order puts
        /// situacaoDaOrdemPropertyChanged last, after the names that begin with a capital letter.
        /// </summary>
        public static readonly PropertyChangedEventArgs CaptionPropertyChanged = new PropertyChangedEventArgs("Caption");
        public static readonly PropertyChangedEventArgs DataEHoraPropertyChanged = new PropertyChangedEventArgs("DataEHora");
        public static readonly PropertyChangedEventArgs DataPagamentoPropertyChanged = new PropertyChangedEventArgs("DataPagamento");
        public static readonly PropertyChangedEventArgs DescontoPropertyChanged = new PropertyChangedEventArgs("Desconto");
        public static readonly PropertyChangedEventArgs DescricaoDaContaCorrentePropertyChanged = new PropertyChangedEventArgs("DescricaoDaContaCorrente");
        public static readonly PropertyChangedEventArgs FormaPagamentoPropertyChanged = new PropertyChangedEventArgs("FormaPagamento");
        public static readonly PropertyChangedEventArgs HasErrorsPropertyChanged = new PropertyChangedEventArgs("HasErrors");
        public static readonly PropertyChangedEventArgs IdContaAPagarPropertyChanged = new PropertyChangedEventArgs("IdContaAPagar");
        public static readonly PropertyChangedEventArgs IdContaCorrentePropertyChanged = new PropertyChangedEventArgs("IdContaCorrente");
        public static readonly PropertyChangedEventArgs IdItemOrdemPropertyChanged = new PropertyChangedEventArgs("IdItemOrdem");
        public static readonly PropertyChangedEventArgs IdMovimentacaoFinanceiraPropertyChanged = new PropertyChangedEventArgs("IdMovimentacaoFinanceira");
        public static readonly PropertyChangedEventArgs IdNotificacaoPropertyChanged = new PropertyChangedEventArgs("IdNotificacao");
        public static readonly PropertyChangedEventArgs IdOrdemPropertyChanged = new PropertyChangedEventArgs("IdOrdem");
        /// <summary>
        /// Carries the same string, Id, as EntityProperty.Id, but it is a different instance.
        /// Either one tells a listener that Id changed.
        /// </summary>
        public static readonly PropertyChangedEventArgs IdPropertyChanged = new PropertyChangedEventArgs("Id");
        public static readonly PropertyChangedEventArgs IdUnidadeDeMedidaPropertyChanged = new PropertyChangedEventArgs("IdUnidadeDeMedida");
        public static readonly PropertyChangedEventArgs IdUsuarioPropertyChanged = new PropertyChangedEventArgs("IdUsuario");
        public static readonly PropertyChangedEventArgs NomeDaUnidadeDeMedidaPropertyChanged = new PropertyChangedEventArgs("NomeDaUnidadeDeMedida");
        public static readonly PropertyChangedEventArgs NomeDoItemPropertyChanged = new PropertyChangedEventArgs("NomeDoItem");
        public static readonly PropertyChangedEventArgs NomeDoUsuarioPropertyChanged = new PropertyChangedEventArgs("NomeDoUsuario");
        public static readonly PropertyChangedEventArgs NumeroChequePropertyChanged = new PropertyChangedEventArgs("NumeroCheque");
        public static readonly PropertyChangedEventArgs NumeroComprovantePropertyChanged = new PropertyChangedEventArgs("NumeroComprovante");
        public static readonly PropertyChangedEventArgs OperacaoPropertyChanged = new PropertyChangedEventArgs("Operacao");
        public static readonly PropertyChangedEventArgs PrecoUnitarioPropertyChanged = new PropertyChangedEventArgs("PrecoUnitario");
        public static readonly PropertyChangedEventArgs QuantidadePropertyChanged = new PropertyChangedEventArgs("Quantidade");
        public static readonly PropertyChangedEventArgs SituacaoDaMovimentacaoFinanceiraPropertyChanged = new PropertyChangedEventArgs("SituacaoDaMovimentacaoFinanceira");
        public static readonly PropertyChangedEventArgs StatePropertyChanged = new PropertyChangedEventArgs("State");
        public static readonly PropertyChangedEventArgs TimeStampPropertyChanged = new PropertyChangedEventArgs("TimeStamp");
        public static readonly PropertyChangedEventArgs TipoPropertyChanged = new PropertyChangedEventArgs("Tipo");
        /// <summary>
        /// Each Valor name stands alone. A listener is told only of the names actually raised, so a
        /// setter that changes several amounts must raise the args for each of them.
        /// </summary>
        public static readonly PropertyChangedEventArgs ValorBaixaProvisaoJurosPropertyChanged = new PropertyChangedEventArgs("ValorBaixaProvisaoJuros");
        public static readonly PropertyChangedEventArgs ValorBrutoPropertyChanged = new PropertyChangedEventArgs("ValorBruto");
        public static readonly PropertyChangedEventArgs ValorDaCompraPropertyChanged = new PropertyChangedEventArgs("ValorDaCompra");
        public static readonly PropertyChangedEventArgs ValorDaMultaPropertyChanged = new PropertyChangedEventArgs("ValorDaMulta");
        public static readonly PropertyChangedEventArgs ValorDaVariacaoCambialPropertyChanged = new PropertyChangedEventArgs("ValorDaVariacaoCambial");
        public static readonly PropertyChangedEventArgs ValorDeOutrosAcrescimosPropertyChanged = new PropertyChangedEventArgs("ValorDeOutrosAcrescimos");
        public static readonly PropertyChangedEventArgs ValorDosDescontosPropertyChanged = new PropertyChangedEventArgs("ValorDosDescontos");
        public static readonly PropertyChangedEventArgs ValorDosJurosPropertyChanged = new PropertyChangedEventArgs("ValorDosJuros");
        public static readonly PropertyChangedEventArgs ValorPagoPropertyChanged = new PropertyChangedEventArgs("ValorPago");
        public static readonly PropertyChangedEventArgs ValorPrincipalPropertyChanged = new PropertyChangedEventArgs("ValorPrincipal");
        /// <summary>
        /// The string starts with a lowercase letter. It therefore matches only a property spelled
        /// situacaoDaOrdem, and a listener watching SituacaoDaOrdem would not react to it.
        /// </summary>
        public static readonly PropertyChangedEventArgs situacaoDaOrdemPropertyChanged = new PropertyChangedEventArgs("situacaoDaOrdem");
    }
}
