/*
 * Builds the in-memory store that the domain tests share, and offers helpers that drive the domain
 * objects the way the application would. The constructor seeds fixed ids that the tests' expected
 * values depend on; for example, bank accounts 1, 2 and 3 sit on ledger accounts 11, 12 and 13. A
 * transfer goes through NovaTransferencia, then Transfere, then Salva, and Salva reads what
 * Transfere filled in. Carrega hands back a copy of the stored transfer. NovaMovimentacao saves a
 * movement and then an entry whose origin points at that movement, which is how the tests find the
 * entry again.
 */
using System;
using System.Linq;
using Constants.VO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.interfaces;
using Domain.service;
using Stubs;

namespace Domain.Tests
{
    /// <summary>
    /// The data an application would have: two companies, their bank accounts with ledger
    /// accounts (each tied to an IRPF account 1000 above it), the transit account, a loan contract
    /// from company 1 to company 2, and the 2026 crop year.
    /// </summary>
    internal class Cenario
    {
        /// <summary>
        /// Concrete store, so tests can seed or inspect its lists directly. Repositorio below is
        /// the same instance, seen through the interface the domain objects take.
        /// </summary>
        public readonly RepositorioEmMemoria Dados = new RepositorioEmMemoria();

        public IRepositorio Repositorio => Dados;

        public Cenario()
        {
            Dados.Empresas.Add(new EmpresaBO { Id = 1, RazaoSocial = "EMPRESA A" });
            Dados.Empresas.Add(new EmpresaBO { Id = 2, RazaoSocial = "EMPRESA B" });
            // Each id here gets IRPF account id + 1000, so ledger 11 maps to 1011 and ledger 40 to
            // 1040; the IRPF tests' expected lines rely on this offset.
            foreach (var id in new[] { 11, 12, 13, 19, 31, 32, 40, 41, 42, 43, 44, 45 })
                Dados.ContasContabeis.Add(new ContaContabilBO { Id = id, IdContaIRPF = 1000 + id });
            // The transit account 19 is among the ids above, so it too has an IRPF account (1019).
            Dados.ContasParametrizadas["CONTA_CONTABIL_TRANSFERENCIAS"] = 19;
            Dados.ContasCorrentes.Add(new ContaCorrenteBO { Id = 1, Nome = "CONTA A1", IdEmpresa = 1, IdContaContabil = 11 });
            // Only CONTA A2 has a due day (10); the card-bill scenario books its purchases on this
            // account, due on the 10th.
            Dados.ContasCorrentes.Add(new ContaCorrenteBO { Id = 2, Nome = "CONTA A2", IdEmpresa = 1, IdContaContabil = 12, DiaDeVencimento = 10 });
            Dados.ContasCorrentes.Add(new ContaCorrenteBO { Id = 3, Nome = "CONTA B1", IdEmpresa = 2, IdContaContabil = 13 });
            // Keyed by the company pair (1, 2), with separate ledger accounts for the ceding and
            // the favoured side.
            Dados.ContratosDeMutuo[(1, 2)] = new ContratoDeMutuoBO { Id = 1, Ativo = true, IdContaContabilCedente = 31, IdContaContabilFavorecido = 32 };
            // Crop year 2026, the year of every helper's dates, gets id 5.
            Dados.AnosAgricolas[2026] = new AnoAgricolaBO { Id = 5 };
        }

        /// <summary>
        /// Builds the transfer only, without executing or saving it: dated 14 Dec 2026, document
        /// DOC-1, value 250 unless one is given.
        /// </summary>
        public TransferenciaEntreContasBO NovaTransferencia(TipoDeTransferenciaEntreContasVO tipo, int idContaDeOrigem, int idContaDeDestino, decimal valor = 250m) =>
            new TransferenciaEntreContasBO
            {
                Repositorio = Repositorio,
                Data = new DateTime(2026, 12, 14),
                IdTipoDeTransferencia = tipo.Id,
                IdContaDeOrigem = idContaDeOrigem,
                IdContaDeDestino = idContaDeDestino,
                NumeroDoDocumento = "DOC-1",
                Valor = valor
            };

        public TransferenciaEntreContasBO Transferida(TipoDeTransferenciaEntreContasVO tipo, int idContaDeOrigem, int idContaDeDestino, decimal valor = 250m)
        {
            var transferencia = NovaTransferencia(tipo, idContaDeOrigem, idContaDeDestino, valor);
            // Transfere must run first, because Salva reads the movements and entries that it
            // fills in.
            transferencia.Transfere();
            return Salva(transferencia);
        }

        /// <summary>
        /// Saves what Transfere built and submits, as the application does.
        /// </summary>
        public TransferenciaEntreContasBO Salva(TransferenciaEntreContasBO transferencia)
        {
            // The transfer, both movements and both entries are queued, then one SubmitChanges at
            // the end commits them together.
            Repositorio.TransferenciasEntreContas.SalvaTransferencia(transferencia);
            transferencia.MovimentacaoFinanceiraDeOrigem.Salva(false);
            transferencia.MovimentacaoFinanceiraDeDestino.Salva(false);
            Dados.SalvaLancamento(transferencia.LancamentoContabilDeOrigem);
            Dados.SalvaLancamento(transferencia.LancamentoContabilDeDestino);
            Repositorio.SubmitChanges();
            return transferencia;
        }

        /// <summary>
        /// The saved transfer as a fresh load gives it: no movement or entry cached.
        /// </summary>
        public TransferenciaEntreContasBO Carrega(int idTransferencia)
        {
            TransferenciaEntreContasBO carregada = null;
            // carregada starts null and is filled through ref with a copy of the stored transfer.
            CloneObject<TransferenciaEntreContasBO>.Clone(Repositorio.TransferenciasEntreContas.Consulta(idTransferencia), ref carregada);
            return carregada;
        }

        /// <summary>
        /// A saved movement with its saved entry: the bank on one side, the other account on the
        /// other.
        /// </summary>
        public MovimentacaoFinanceiraBO NovaMovimentacao(string natureza, decimal valor, int idContaContabil, string origem = null, int idContaCorrente = 1)
        {
            var movimentacao = new MovimentacaoFinanceiraBO(Repositorio)
            {
                Data = new DateTime(2026, 12, 14), DataVencimento = new DateTime(2026, 12, 14), Descricao = "MOVIMENTAÇÃO",
                IdContaCorrente = idContaCorrente, IdEmpresa = 1, Natureza = natureza, Origem = origem, Valor = valor
            };
            // Single throws for an unknown bank account id, and .Value throws if that account has
            // no ledger account.
            var idDoBanco = Dados.ContasCorrentes.Single(c => c.Id == idContaCorrente).IdContaContabil.Value;
            // Saving first gives the movement the Id that the entry below uses as IdOrigem.
            movimentacao.Salva(true);
            var lancamento = new LancamentoContabilBO
            {
                Repositorio = Repositorio, DataReferencia = movimentacao.Data, Historico = movimentacao.Descricao, IdEmpresa = 1,
                Origem = "MovimentacaoFinanceira", IdOrigem = movimentacao.Id, Valor = valor
            };
            // ENTRADA debits the bank and credits the given account; any other nature does the
            // reverse. So NovaMovimentacao("ENTRADA", 100m, 40) gives D 11 100 then C 40 100, and
            // the tests address these lines by index.
            if (natureza == "ENTRADA") { lancamento.Debite(idDoBanco, valor); lancamento.Credite(idContaContabil, valor); }
            else { lancamento.Debite(idContaContabil, valor); lancamento.Credite(idDoBanco, valor); }
            Dados.SalvaLancamento(lancamento);
            Repositorio.SubmitChanges();
            return movimentacao;
        }
    }
}
