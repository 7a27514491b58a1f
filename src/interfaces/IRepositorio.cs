/*
 * Defines the data layer the business objects read and save through: one root interface with
 * eighteen query groups as get-only properties, plus Associa and SubmitChanges. A business object
 * reaches a query through the root, as FaturaBO does with LancamentosContabeis.Consulta("Fatura",
 * Id). Because each group is a separate interface, one class can serve them all, as
 * RepositorioEmMemoria does by returning itself from every property. Single lookups take an Id or
 * a key and return one object, while the Lista methods take many Ids and return a collection.
 */
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.Vendas;

namespace Domain.interfaces
{
    /// <summary>
    /// The data layer the business objects read and save through. The application implements it
    /// and hands it in; each part holds the queries the business objects make.
    /// </summary>
    public interface IRepositorio
    {
        IContasCorrentes ContasCorrentes { get; }
        IContasContabeis ContasContabeis { get; }
        IClientesFornecedores ClientesFornecedores { get; }
        IConciliacoesDeSaldos ConciliacoesDeSaldos { get; }
        IContratosDeMutuo ContratosDeMutuo { get; }
        /// <summary>
        /// FaturaBO.LancamentoContabil reads its entry through this group. If the entry it finds
        /// has no repository, FaturaBO hands it the invoice's own repository.
        /// </summary>
        ILancamentosContabeis LancamentosContabeis { get; }
        IMovimentacoesFinanceiras MovimentacoesFinanceiras { get; }
        ITransferenciasEntreContas TransferenciasEntreContas { get; }
        IPagamentosDeTitulos PagamentosDeTitulos { get; }
        IRecebimentosDeTitulos RecebimentosDeTitulos { get; }
        IDebitosDeContasAPagar DebitosDeContasAPagar { get; }
        ICreditosDeContasAReceber CreditosDeContasAReceber { get; }
        IContasAReceber ContasAReceber { get; }
        IFaturas Faturas { get; }
        IAdiantamentosAFornecedores AdiantamentosAFornecedores { get; }
        IContasDeAdiantamento ContasDeAdiantamento { get; }
        IEmpresas Empresas { get; }
        IAnosAgricolas AnosAgricolas { get; }

        /// <summary>
        /// Gives each object this repository.
        /// </summary>
        void Associa(IEnumerable<BasicBO> objetos);

        void SubmitChanges();
    }

    public interface IContasCorrentes
    {
        ContaCorrenteBO ConsultaConta(int id);
    }

    public interface IContasContabeis
    {
        ContaContabilBO ConsultaConta(int id);
        /// <summary>
        /// Finds a ledger account by a parameter name instead of by Id. This lets callers ask for
        /// an account by its role without knowing its key.
        /// </summary>
        ContaContabilBO ConsultaContaParametrizada(string parametro);
    }

    public interface IClientesFornecedores
    {
        ClienteFornecedorBO Consulta(int id);
    }

    public interface IConciliacoesDeSaldos
    {
        ConciliacaoDeSaldoBO ConsultaConciliacao(int id);
    }

    public interface IContratosDeMutuo
    {
        /// <summary>
        /// The two company Ids form one ordered key. Swapping them looks up a different contract,
        /// the one in the other direction.
        /// </summary>
        ContratoDeMutuoBO ConsultaContrato(int idEmpresaCedente, int idEmpresaFavorecida);
    }

    public interface ILancamentosContabeis
    {
        LancamentoContabilBO Consulta(int id);
        /// <summary>
        /// An entry is keyed by the kind of record that produced it, given as a string, plus that
        /// record's Id. FaturaBO passes "Fatura" and its Id, and it treats null as "this invoice
        /// has no entry".
        /// </summary>
        LancamentoContabilBO Consulta(string origem, int idOrigem);
        /// <summary>
        /// Batch form of Consulta for many records of one origin. Records with no entry simply add
        /// nothing to the result.
        /// </summary>
        IEnumerable<LancamentoContabilBO> Lista(string origem, IEnumerable<int> idsDeOrigem);
        /// <summary>
        /// Removes the entry by the same origin and Id key that Consulta uses.
        /// </summary>
        void Exclui(string origem, int idOrigem);
    }

    public interface IMovimentacoesFinanceiras
    {
        void SalvaMovimentacao(MovimentacaoFinanceiraBO movimentacao);
        MovimentacaoFinanceiraBO ConsultaOrigemDeTransferencia(int idTransferencia);
        MovimentacaoFinanceiraBO ConsultaDestinoDeTransferencia(int idTransferencia);
        /// <summary>
        /// Selects movements by current account and due date. The in-memory version keeps only
        /// outgoing movements and compares the date part alone.
        /// </summary>
        IEnumerable<MovimentacaoFinanceiraBO> ListaPagamentosDaContaEVencimento(int idContaCorrente, DateTime dataVencimento);
    }

    public interface ITransferenciasEntreContas
    {
        TransferenciaEntreContasBO Consulta(int id);
        void SalvaTransferencia(TransferenciaEntreContasBO transferencia);
    }

    public interface IPagamentosDeTitulos
    {
        IEnumerable<PagamentoDeTituloBO> ListaPagamentosDaMovimentacao(int idMovimentacaoFinanceira);
        IEnumerable<PagamentoDeTituloBO> ListaPagamentosDasMovimentacoes(IEnumerable<int> idsDeMovimentacoesFinanceiras);
    }

    public interface IRecebimentosDeTitulos
    {
        IEnumerable<RecebimentoDeTituloBO> ListaRecebimentosDaMovimentacao(int idMovimentacaoFinanceira);
    }

    public interface IDebitosDeContasAPagar
    {
        IEnumerable<DebitoDeContaAPagarDTO> ListaDebitosDeContasAPagar(IEnumerable<int> idsDeContasAPagar);
    }

    public interface ICreditosDeContasAReceber
    {
        IEnumerable<CreditoDeContaAReceberDTO> ListaCreditosDeContasAReceber(IEnumerable<int> idsDeContasAReceber);
    }

    public interface IContasAReceber
    {
        /// <summary>
        /// Loads the receivables into the pool that Consulta reads.
        /// </summary>
        void CarregaPool(IEnumerable<int> ids);
        /// <summary>
        /// Call CarregaPool with the needed Ids before Consulta. The in-memory version returns null
        /// for any receivable that was not loaded.
        /// </summary>
        ContaAReceberBO Consulta(int id);
    }

    public interface IFaturas
    {
        IEnumerable<RetencaoDeFaturaDTO> ListaRetencoesDeMovimentacaoFinanceira(int idMovimentacaoFinanceira);
        FaturaBO Consulta(int id);
    }

    public interface IAdiantamentosAFornecedores
    {
        AdiantamentoAFornecedorBO ConsultaAdiantamentoVinculadoAMovimentacaoFinanceira(int idMovimentacaoFinanceira);
        IEnumerable<AdiantamentoAFornecedorBO> ListaAdiantamentosVinculadosAMovimentacoesFinanceiras(IEnumerable<int> idsDeMovimentacoesFinanceiras);
    }

    public interface IContasDeAdiantamento
    {
        ContaDeAdiantamentoBO Consulta(int id);
    }

    public interface IEmpresas
    {
        EmpresaBO Consulta(int id);
    }

    public interface IAnosAgricolas
    {
        /// <summary>
        /// The crop year that holds the date, or a new one with Id 0.
        /// </summary>
        AnoAgricolaBO ConsultaOuCriaAno(DateTime data);
        /// <summary>
        /// A year that ConsultaOuCriaAno returned with Id 0 is new, and it is kept by passing it
        /// here.
        /// </summary>
        void SalvaAno(AnoAgricolaBO anoAgricola);
        void LimpaCache();
    }
}
