// Stand-in for the caller's data layer: the application that uses this library implements
// IRepositorio over its database. This one keeps what a test or the example adds in memory and
// answers every query from it; SubmitChanges numbers new objects as a database insert would.
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.interfaces;
using Domain.Vendas;

namespace Stubs
{
    public class RepositorioEmMemoria : IRepositorio, IContasCorrentes, IContasContabeis, IClientesFornecedores,
        IConciliacoesDeSaldos, IContratosDeMutuo, ILancamentosContabeis, IMovimentacoesFinanceiras,
        ITransferenciasEntreContas, IPagamentosDeTitulos, IRecebimentosDeTitulos, IDebitosDeContasAPagar,
        ICreditosDeContasAReceber, IContasAReceber, IFaturas, IAdiantamentosAFornecedores, IContasDeAdiantamento,
        IEmpresas, IAnosAgricolas
    {
        private readonly Dictionary<int, ContaAReceberBO> poolDeContasAReceber = new Dictionary<int, ContaAReceberBO>();
        private readonly Dictionary<AnoAgricolaBO, int> anosCriados = new Dictionary<AnoAgricolaBO, int>();

        public readonly List<EmpresaBO> Empresas = new List<EmpresaBO>();
        public readonly List<ContaCorrenteBO> ContasCorrentes = new List<ContaCorrenteBO>();
        public readonly List<ContaContabilBO> ContasContabeis = new List<ContaContabilBO>();
        /// <summary>Parameter name to ledger account Id.</summary>
        public readonly Dictionary<string, int> ContasParametrizadas = new Dictionary<string, int>();
        public readonly List<ClienteFornecedorBO> ClientesFornecedores = new List<ClienteFornecedorBO>();
        public readonly List<ConciliacaoDeSaldoBO> ConciliacoesDeSaldos = new List<ConciliacaoDeSaldoBO>();
        /// <summary>Contracts by (lender company Id, borrower company Id).</summary>
        public readonly Dictionary<(int Cedente, int Favorecida), ContratoDeMutuoBO> ContratosDeMutuo = new Dictionary<(int, int), ContratoDeMutuoBO>();
        public readonly List<LancamentoContabilBO> LancamentosContabeis = new List<LancamentoContabilBO>();
        public readonly List<MovimentacaoFinanceiraBO> MovimentacoesFinanceiras = new List<MovimentacaoFinanceiraBO>();
        public readonly List<TransferenciaEntreContasBO> TransferenciasEntreContas = new List<TransferenciaEntreContasBO>();
        public readonly List<PagamentoDeTituloBO> PagamentosDeTitulos = new List<PagamentoDeTituloBO>();
        /// <summary>Title receipts with the Id of the movement that received them.</summary>
        public readonly List<(int IdMovimentacao, RecebimentoDeTituloBO Recebimento)> RecebimentosDeTitulos = new List<(int, RecebimentoDeTituloBO)>();
        public readonly List<DebitoDeContaAPagarDTO> DebitosDeContasAPagar = new List<DebitoDeContaAPagarDTO>();
        public readonly List<CreditoDeContaAReceberDTO> CreditosDeContasAReceber = new List<CreditoDeContaAReceberDTO>();
        public readonly List<ContaAReceberBO> ContasAReceber = new List<ContaAReceberBO>();
        public readonly List<FaturaBO> Faturas = new List<FaturaBO>();
        public readonly List<RetencaoDeFaturaDTO> RetencoesDeFaturas = new List<RetencaoDeFaturaDTO>();
        /// <summary>Supplier advances with the Id of the movement that paid them.</summary>
        public readonly List<(int IdMovimentacao, AdiantamentoAFornecedorBO Adiantamento)> AdiantamentosAFornecedores = new List<(int, AdiantamentoAFornecedorBO)>();
        public readonly List<ContaDeAdiantamentoBO> ContasDeAdiantamento = new List<ContaDeAdiantamentoBO>();
        /// <summary>Crop years by calendar year: here a crop year holds the dates of one calendar year.</summary>
        public readonly Dictionary<int, AnoAgricolaBO> AnosAgricolas = new Dictionary<int, AnoAgricolaBO>();

        public void SalvaLancamento(LancamentoContabilBO lancamento) => Guarda(LancamentosContabeis, lancamento);

        /// <summary>Stores the object, in place of the one held with the same Id.</summary>
        private static void Guarda<T>(List<T> lista, T objeto) where T : BasicBO
        {
            lista.RemoveAll(o => o == objeto || (o.Id != 0 && o.Id == objeto.Id));
            lista.Add(objeto);
        }

        /// <summary>Fills in the movement's entry, as the application's loader does.</summary>
        private MovimentacaoFinanceiraBO ComLancamento(MovimentacaoFinanceiraBO movimentacao)
        {
            if (movimentacao != null) movimentacao.LancamentoContabil = ((ILancamentosContabeis)this).Consulta("MovimentacaoFinanceira", movimentacao.Id);
            return movimentacao;
        }

        #region IRepositorio

        IContasCorrentes IRepositorio.ContasCorrentes => this;
        IContasContabeis IRepositorio.ContasContabeis => this;
        IClientesFornecedores IRepositorio.ClientesFornecedores => this;
        IConciliacoesDeSaldos IRepositorio.ConciliacoesDeSaldos => this;
        IContratosDeMutuo IRepositorio.ContratosDeMutuo => this;
        ILancamentosContabeis IRepositorio.LancamentosContabeis => this;
        IMovimentacoesFinanceiras IRepositorio.MovimentacoesFinanceiras => this;
        ITransferenciasEntreContas IRepositorio.TransferenciasEntreContas => this;
        IPagamentosDeTitulos IRepositorio.PagamentosDeTitulos => this;
        IRecebimentosDeTitulos IRepositorio.RecebimentosDeTitulos => this;
        IDebitosDeContasAPagar IRepositorio.DebitosDeContasAPagar => this;
        ICreditosDeContasAReceber IRepositorio.CreditosDeContasAReceber => this;
        IContasAReceber IRepositorio.ContasAReceber => this;
        IFaturas IRepositorio.Faturas => this;
        IAdiantamentosAFornecedores IRepositorio.AdiantamentosAFornecedores => this;
        IContasDeAdiantamento IRepositorio.ContasDeAdiantamento => this;
        IEmpresas IRepositorio.Empresas => this;
        IAnosAgricolas IRepositorio.AnosAgricolas => this;

        public void Associa(IEnumerable<BasicBO> objetos)
        {
            foreach (var objeto in objetos) objeto.Repositorio = this;
        }

        /// <summary>
        /// Gives every stored object and entry line still at Id 0 the next Id, after the highest one held.
        /// </summary>
        public void SubmitChanges()
        {
            var objetos = Empresas.Cast<BasicBO>().Concat(ContasCorrentes).Concat(ContasContabeis).Concat(ClientesFornecedores)
                .Concat(ConciliacoesDeSaldos).Concat(ContratosDeMutuo.Values).Concat(TransferenciasEntreContas)
                .Concat(MovimentacoesFinanceiras).Concat(LancamentosContabeis).Concat(PagamentosDeTitulos)
                .Concat(RecebimentosDeTitulos.Select(r => r.Recebimento)).Concat(ContasAReceber).Concat(Faturas)
                .Concat(AdiantamentosAFornecedores.Select(a => a.Adiantamento)).Concat(ContasDeAdiantamento).Concat(AnosAgricolas.Values);
            var partidas = LancamentosContabeis.SelectMany(l => l.Partidas).ToList();
            // New Ids here come from one counter shared by every list and by the entry lines,
            // starting after the highest Id held anywhere, or after 0 when nothing is held. With
            // highest Id 7, two new objects and one new line get 8, 9 and 10, objects first.
            var ultimoId = objetos.Select(o => o.Id).Concat(partidas.Select(p => p.Id)).DefaultIfEmpty().Max();
            foreach (var objeto in objetos.Where(o => o.Id == 0).ToList()) objeto.Id = ++ultimoId;
            foreach (var partida in partidas.Where(p => p.Id == 0)) partida.Id = ++ultimoId;
        }

        #endregion

        ContaCorrenteBO IContasCorrentes.ConsultaConta(int id) => ContasCorrentes.FirstOrDefault(c => c.Id == id);

        ContaContabilBO IContasContabeis.ConsultaConta(int id) => ContasContabeis.FirstOrDefault(c => c.Id == id);

        ContaContabilBO IContasContabeis.ConsultaContaParametrizada(string parametro) =>
            ContasParametrizadas.TryGetValue(parametro, out var id) ? ContasContabeis.FirstOrDefault(c => c.Id == id) : null;

        ClienteFornecedorBO IClientesFornecedores.Consulta(int id) => ClientesFornecedores.FirstOrDefault(c => c.Id == id);

        ConciliacaoDeSaldoBO IConciliacoesDeSaldos.ConsultaConciliacao(int id) => ConciliacoesDeSaldos.FirstOrDefault(c => c.Id == id);

        ContratoDeMutuoBO IContratosDeMutuo.ConsultaContrato(int idEmpresaCedente, int idEmpresaFavorecida) =>
            ContratosDeMutuo.TryGetValue((idEmpresaCedente, idEmpresaFavorecida), out var contrato) ? contrato : null;

        LancamentoContabilBO ILancamentosContabeis.Consulta(int id) => LancamentosContabeis.FirstOrDefault(l => l.Id == id);

        LancamentoContabilBO ILancamentosContabeis.Consulta(string origem, int idOrigem) =>
            LancamentosContabeis.FirstOrDefault(l => l.Origem == origem && l.IdOrigem == idOrigem);

        IEnumerable<LancamentoContabilBO> ILancamentosContabeis.Lista(string origem, IEnumerable<int> idsDeOrigem) =>
            LancamentosContabeis.Where(l => l.Origem == origem && idsDeOrigem.Contains(l.IdOrigem)).ToList();

        void ILancamentosContabeis.Exclui(string origem, int idOrigem) =>
            LancamentosContabeis.RemoveAll(l => l.Origem == origem && l.IdOrigem == idOrigem);

        void IMovimentacoesFinanceiras.SalvaMovimentacao(MovimentacaoFinanceiraBO movimentacao) => Guarda(MovimentacoesFinanceiras, movimentacao);

        MovimentacaoFinanceiraBO IMovimentacoesFinanceiras.ConsultaOrigemDeTransferencia(int idTransferencia) =>
            ComLancamento(MovimentacoesFinanceiras.FirstOrDefault(m => m.IdTransferencia == idTransferencia && m.IsSaida));

        MovimentacaoFinanceiraBO IMovimentacoesFinanceiras.ConsultaDestinoDeTransferencia(int idTransferencia) =>
            ComLancamento(MovimentacoesFinanceiras.FirstOrDefault(m => m.IdTransferencia == idTransferencia && m.IsEntrada));

        IEnumerable<MovimentacaoFinanceiraBO> IMovimentacoesFinanceiras.ListaPagamentosDaContaEVencimento(int idContaCorrente, DateTime dataVencimento) =>
            MovimentacoesFinanceiras.Where(m => m.IdContaCorrente == idContaCorrente && m.IsSaida && m.DataVencimento.Date == dataVencimento.Date)
                .Select(ComLancamento).ToList();

        TransferenciaEntreContasBO ITransferenciasEntreContas.Consulta(int id) => TransferenciasEntreContas.FirstOrDefault(t => t.Id == id);

        void ITransferenciasEntreContas.SalvaTransferencia(TransferenciaEntreContasBO transferencia) => Guarda(TransferenciasEntreContas, transferencia);

        IEnumerable<PagamentoDeTituloBO> IPagamentosDeTitulos.ListaPagamentosDaMovimentacao(int idMovimentacaoFinanceira) =>
            PagamentosDeTitulos.Where(p => p.IdMovimentacaoFinanceira == idMovimentacaoFinanceira).ToList();

        IEnumerable<PagamentoDeTituloBO> IPagamentosDeTitulos.ListaPagamentosDasMovimentacoes(IEnumerable<int> idsDeMovimentacoesFinanceiras) =>
            PagamentosDeTitulos.Where(p => p.IdMovimentacaoFinanceira.HasValue && idsDeMovimentacoesFinanceiras.Contains(p.IdMovimentacaoFinanceira.Value)).ToList();

        IEnumerable<RecebimentoDeTituloBO> IRecebimentosDeTitulos.ListaRecebimentosDaMovimentacao(int idMovimentacaoFinanceira) =>
            RecebimentosDeTitulos.Where(r => r.IdMovimentacao == idMovimentacaoFinanceira).Select(r => r.Recebimento).ToList();

        IEnumerable<DebitoDeContaAPagarDTO> IDebitosDeContasAPagar.ListaDebitosDeContasAPagar(IEnumerable<int> idsDeContasAPagar) =>
            DebitosDeContasAPagar.Where(d => idsDeContasAPagar.Contains(d.IdContaAPagar)).ToList();

        IEnumerable<CreditoDeContaAReceberDTO> ICreditosDeContasAReceber.ListaCreditosDeContasAReceber(IEnumerable<int> idsDeContasAReceber) =>
            CreditosDeContasAReceber.Where(c => idsDeContasAReceber.Contains(c.IdContaAReceber)).ToList();

        void IContasAReceber.CarregaPool(IEnumerable<int> ids)
        {
            foreach (var conta in ContasAReceber.Where(c => ids.Contains(c.Id))) poolDeContasAReceber[conta.Id] = conta;
        }

        ContaAReceberBO IContasAReceber.Consulta(int id) => poolDeContasAReceber.TryGetValue(id, out var conta) ? conta : null;

        /// <summary>
        /// The retentions of the invoices whose receivables the movement received.
        /// </summary>
        IEnumerable<RetencaoDeFaturaDTO> IFaturas.ListaRetencoesDeMovimentacaoFinanceira(int idMovimentacaoFinanceira)
        {
            var idsDeContasAReceber = RecebimentosDeTitulos.Where(r => r.IdMovimentacao == idMovimentacaoFinanceira).Select(r => r.Recebimento.IdContaAReceber);
            var idsDeFaturas = ContasAReceber.Where(c => idsDeContasAReceber.Contains(c.Id) && c.IdFatura.HasValue).Select(c => c.IdFatura.Value);
            return RetencoesDeFaturas.Where(r => idsDeFaturas.Contains(r.IdFatura)).ToList();
        }

        FaturaBO IFaturas.Consulta(int id) => Faturas.FirstOrDefault(f => f.Id == id);

        AdiantamentoAFornecedorBO IAdiantamentosAFornecedores.ConsultaAdiantamentoVinculadoAMovimentacaoFinanceira(int idMovimentacaoFinanceira) =>
            AdiantamentosAFornecedores.Where(a => a.IdMovimentacao == idMovimentacaoFinanceira).Select(a => a.Adiantamento).FirstOrDefault();

        IEnumerable<AdiantamentoAFornecedorBO> IAdiantamentosAFornecedores.ListaAdiantamentosVinculadosAMovimentacoesFinanceiras(IEnumerable<int> idsDeMovimentacoesFinanceiras) =>
            AdiantamentosAFornecedores.Where(a => idsDeMovimentacoesFinanceiras.Contains(a.IdMovimentacao)).Select(a => a.Adiantamento).ToList();

        ContaDeAdiantamentoBO IContasDeAdiantamento.Consulta(int id) => ContasDeAdiantamento.FirstOrDefault(c => c.Id == id);

        EmpresaBO IEmpresas.Consulta(int id) => Empresas.FirstOrDefault(e => e.Id == id);

        AnoAgricolaBO IAnosAgricolas.ConsultaOuCriaAno(DateTime data)
        {
            if (AnosAgricolas.TryGetValue(data.Year, out var ano)) return ano;
            ano = new AnoAgricolaBO();
            anosCriados[ano] = data.Year;
            return ano;
        }

        void IAnosAgricolas.SalvaAno(AnoAgricolaBO anoAgricola) => AnosAgricolas[anosCriados[anoAgricola]] = anoAgricola;

        void IAnosAgricolas.LimpaCache() => anosCriados.Clear();
    }
}
