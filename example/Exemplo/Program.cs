/*
 * Seeds an in-memory repository with one company, three ledger accounts, two bank accounts of that
 * company, a crop year and a parameter naming the transfer account, then runs a same-company
 * transfer of 250.00 from bank account 1 to bank account 2. After Transfere, the transfer exposes
 * two movements and two accounting entries. The code saves the transfer, then each movement, then
 * each entry, and commits them all with one SubmitChanges before printing the Ids.
 */
using System;
using Constants.VO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.interfaces;
using Stubs;

namespace Exemplo
{
    /// <summary>
    /// Does what an application does: hands its data layer to a transfer, transfers, saves and
    /// submits, then shows the two movements and their accounting entries.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var dados = new RepositorioEmMemoria();
            dados.Empresas.Add(new EmpresaBO { Id = 1, RazaoSocial = "AGROPECUÁRIA SANTA RITA LTDA" });
            dados.ContasContabeis.Add(new ContaContabilBO { Id = 11 });
            dados.ContasContabeis.Add(new ContaContabilBO { Id = 12 });
            dados.ContasContabeis.Add(new ContaContabilBO { Id = 19 });
            // The parameter points at ledger account 19, which is seeded just above.
            dados.ContasParametrizadas["CONTA_CONTABIL_TRANSFERENCIAS"] = 19;
            // Both bank accounts belong to company 1, which matches the same-company transfer type
            // used below.
            dados.ContasCorrentes.Add(new ContaCorrenteBO { Id = 1, Nome = "BANCO A C/C 1234-5", IdEmpresa = 1, IdContaContabil = 11 });
            dados.ContasCorrentes.Add(new ContaCorrenteBO { Id = 2, Nome = "BANCO B C/C 6789-0", IdEmpresa = 1, IdContaContabil = 12 });
            // The crop year is keyed by 2026, the same year as the transfer's Data.
            dados.AnosAgricolas[2026] = new AnoAgricolaBO { Id = 1 };
            IRepositorio repositorio = dados;

            var transferencia = new TransferenciaEntreContasBO
            {
                Repositorio = repositorio,
                Data = new DateTime(2026, 12, 14),
                IdTipoDeTransferencia = TipoDeTransferenciaEntreContasVO.TransferenciaMesmaEmpresa.Id,
                IdContaDeOrigem = 1,
                IdContaDeDestino = 2,
                Valor = 250.00m
            };
            // The saves below read the two movements and the two entries from the transfer, so
            // they need this call first.
            transferencia.Transfere();

            repositorio.TransferenciasEntreContas.SalvaTransferencia(transferencia);
            transferencia.MovimentacaoFinanceiraDeOrigem.Salva(false);
            transferencia.MovimentacaoFinanceiraDeDestino.Salva(false);
            dados.SalvaLancamento(transferencia.LancamentoContabilDeOrigem);
            dados.SalvaLancamento(transferencia.LancamentoContabilDeDestino);
            // The single commit comes after every save, so the printed Ids are read only once the
            // changes are submitted.
            repositorio.SubmitChanges();

            Console.WriteLine($"Transferência {transferencia.Id}");
            Mostra(transferencia.MovimentacaoFinanceiraDeOrigem, transferencia.LancamentoContabilDeOrigem);
            Mostra(transferencia.MovimentacaoFinanceiraDeDestino, transferencia.LancamentoContabilDeDestino);
        }

        private static void Mostra(MovimentacaoFinanceiraBO movimentacao, LancamentoContabilBO lancamento)
        {
            Console.WriteLine($"Movimentação {movimentacao.Id}: {movimentacao.Natureza} {movimentacao.Descricao} {movimentacao.Valor:N2} transferência {movimentacao.IdTransferencia}");
            Console.WriteLine($"  Lançamento {lancamento.Id} da movimentação {lancamento.IdOrigem}");
            // A line holds either a debit or a credit; the empty nullable side prints as an empty
            // string under N2.
            foreach (var partida in lancamento.Partidas)
                Console.WriteLine($"    conta {partida.IdContaContabil}: débito {partida.ValorDebito:N2} crédito {partida.ValorCredito:N2}");
        }
    }
}
