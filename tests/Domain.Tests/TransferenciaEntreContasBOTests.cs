/*
 * xUnit tests that drive TransferenciaEntreContasBO through a fresh Cenario fixture in each test.
 * Each test creates a transfer with NovaTransferencia or Transferida, then calls Transfere,
 * Atualiza or AlteraData, and checks the results. The checks cover the outgoing (SAIDA, Pagamento)
 * and incoming (ENTRADA, Recebimento) financial movements, the two accounting entries, and the
 * records held in cenario.Dados. Order matters: Transfere runs before Salva, and Carrega reloads
 * by the Id of an already transferred instance.
 */
using System;
using System.Linq;
using Constants.VO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using DataTransfer.DTO;
using Xunit;

namespace Domain.Tests
{
    public class TransferenciaEntreContasBOTests
    {
        /// <summary>
        /// Single throws unless the entry has exactly one debit and one credit partida. Both must
        /// carry valor, and Valida must not throw, so the entry also passes its own validation.
        /// </summary>
        private static void AssertPartidas(LancamentoContabilBO lancamento, int idContaDebitada, int idContaCreditada, decimal valor)
        {
            Assert.Equal(idContaDebitada, lancamento.Debitos.Single().IdContaContabil);
            Assert.Equal(idContaCreditada, lancamento.Creditos.Single().IdContaContabil);
            // Comparing both amounts as one array reports both numbers in a single failure
            // message.
            Assert.Equal(new[] { valor, valor }, new[] { lancamento.Debitos.Single().ValorDebito.Value, lancamento.Creditos.Single().ValorCredito.Value });
            lancamento.Valida();
        }

        /// <summary>
        /// Columns are: type id, origin and destination current-account ids, expected descriptions,
        /// the account debited in the origin entry and the account credited in the destination
        /// entry. In row 3 (a loan from account 1 to account 3), the origin entry debits 31 and the
        /// destination entry credits 32. Row 4 reverses the direction and swaps them.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 2, "TRANSFERÊNCIA PARA CONTA A2", "TRANSFERÊNCIA DE CONTA A1", 19, 19)]
        [InlineData(2, 1, 3, "TRANSFERÊNCIA PARA EMPRESA B - CONTA B1", "TRANSFERÊNCIA DE EMPRESA A - CONTA A1", 19, 19)]
        [InlineData(3, 1, 3, "EMPRÉSTIMO A EMPRESA B", "EMPRÉSTIMO DE EMPRESA A", 31, 32)]
        [InlineData(4, 3, 1, "DEVOLUÇÃO DE EMPRÉSTIMO TOMADO DE EMPRESA A", "DEVOLUÇÃO DE EMPRÉSTIMO CONCEDIDO A EMPRESA B", 32, 31)]
        [InlineData(5, 1, 2, "RETIRADA PARA CONTA A2", "RETIRADA DE CONTA A1", 19, 19)]
        [InlineData(6, 1, 2, "DEPÓSITO EM CONTA A2", "DEPÓSITO DE CONTA A1", 19, 19)]
        [InlineData(7, 1, 2, "DEVOLUÇÃO DE CHEQUE(S) DEPOSITADO(S)", "DEVOLUÇÃO DE CHEQUE(S) DEPOSITADO(S) NA CONTA CONTA A1", 19, 19)]
        [InlineData(8, 1, 2, "APLICAÇÃO FINANCEIRA EM CONTA A2", "APLICAÇÃO FINANCEIRA", 19, 19)]
        [InlineData(9, 1, 2, "RESGATE DE APLICAÇÃO FINANCEIRA", "RESGATE DE APLICAÇÃO FINANCEIRA CONTA A1", 19, 19)]
        [InlineData(10, 1, 2, "PGTO FATURA CONTA A2", "RECEBIDO DE CONTA A1", 19, 19)]
        public void TransfereMontaAsDuasMovimentacoesEOsDoisLancamentosDeCadaTipo(int idTipo, int idContaDeOrigem, int idContaDeDestino,
            string descricaoDeOrigem, string descricaoDeDestino, int idContaDebitadaNaOrigem, int idContaCreditadaNoDestino)
        {
            // A new Cenario per test keeps data mutated in one test away from the others.
            var cenario = new Cenario();
            var transferencia = cenario.NovaTransferencia(TipoDeTransferenciaEntreContasVO.Tipo(idTipo), idContaDeOrigem, idContaDeDestino);

            transferencia.Transfere();

            var origem = transferencia.MovimentacaoFinanceiraDeOrigem;
            var destino = transferencia.MovimentacaoFinanceiraDeDestino;
            // Neither 250 nor agricultural year 5 is passed here, so both come from what
            // NovaTransferencia sets up in the scenario.
            Assert.Equal(new object[] { "SAIDA", descricaoDeOrigem, idContaDeOrigem, OperacaoFinanceiraVO.Pagamento.Id, 250m, 5 },
                new object[] { origem.Natureza, origem.Descricao, origem.IdContaCorrente, origem.IdOperacao, origem.Valor, origem.IdAnoAgricola });
            Assert.Equal(new object[] { "ENTRADA", descricaoDeDestino, idContaDeDestino, OperacaoFinanceiraVO.Recebimento.Id, 250m, 5 },
                new object[] { destino.Natureza, destino.Descricao, destino.IdContaCorrente, destino.IdOperacao, destino.Valor, destino.IdAnoAgricola });
            var contaDeOrigem = cenario.Dados.ContasCorrentes.Single(c => c.Id == idContaDeOrigem);
            var contaDeDestino = cenario.Dados.ContasCorrentes.Single(c => c.Id == idContaDeDestino);
            // The entries mirror each other: the origin entry credits the origin account's
            // contábil, and the destination entry debits the destination account's contábil.
            AssertPartidas(transferencia.LancamentoContabilDeOrigem, idContaDebitadaNaOrigem, contaDeOrigem.IdContaContabil.Value, 250m);
            AssertPartidas(transferencia.LancamentoContabilDeDestino, contaDeDestino.IdContaContabil.Value, idContaCreditadaNoDestino, 250m);
        }

        [Fact]
        public void TransfereSalvaComAnoAgricolaNovoEOsIdsChegamAsMovimentacoesEAosLancamentos()
        {
            var cenario = new Cenario();
            var transferencia = cenario.NovaTransferencia(TipoDeTransferenciaEntreContasVO.TransferenciaMesmaEmpresa, 1, 2);
            // The year 2027 is read from AnosAgricolas only after Salva, and its Id must then be
            // non-zero, so saving has to register that year.
            transferencia.Data = new DateTime(2027, 3, 1);
            transferencia.Descricao = new string('X', 200);

            transferencia.Transfere();
            // Salva comes after Transfere. Afterwards the transfer Id must reach each movement's
            // IdTransferencia, and each movement Id must reach its entry's IdOrigem.
            cenario.Salva(transferencia);

            var anoNovo = cenario.Dados.AnosAgricolas[2027];
            Assert.NotEqual(0, anoNovo.Id);
            Assert.NotEqual(0, transferencia.Id);
            foreach (var (movimentacao, lancamento) in new[] {
                (transferencia.MovimentacaoFinanceiraDeOrigem, transferencia.LancamentoContabilDeOrigem),
                (transferencia.MovimentacaoFinanceiraDeDestino, transferencia.LancamentoContabilDeDestino) })
            {
                Assert.Equal(anoNovo.Id, movimentacao.IdAnoAgricola);
                Assert.Equal(transferencia.Id, movimentacao.IdTransferencia);
                Assert.NotEqual(0, movimentacao.Id);
                Assert.Equal(movimentacao.Id, lancamento.IdOrigem);
                Assert.Equal(150, movimentacao.Descricao.Length);
            }
            Assert.StartsWith("TRANSFERÊNCIA PARA CONTA A2 - XXX", transferencia.MovimentacaoFinanceiraDeOrigem.Descricao);
        }

        [Fact]
        public void TransfereRecusaTipoContaContratoETransitoriaQueFaltam()
        {
            // Assert.Throws matches the exact type Exception, so a subclass thrown by Transfere
            // would fail the test.
            string Erro(TransferenciaEntreContasBO transferencia) =>
                Assert.Throws<Exception>(() => transferencia.Transfere()).Message;

            var c = new Cenario();
            var semTipo = c.NovaTransferencia(TipoDeTransferenciaEntreContasVO.Deposito, 1, 2);
            // The type is overwritten after creation, so NovaTransferencia still receives a valid
            // type and only Transfere sees 99.
            semTipo.IdTipoDeTransferencia = 99;
            Assert.Equal("Tipo de transferência inexistente!", Erro(semTipo));

            c = new Cenario();
            // The message names the destination, so index 1 holds account 2, the destination of
            // this 1→2 deposit.
            c.Dados.ContasCorrentes[1].IdContaContabil = null;
            Assert.Equal("Conta corrente de destino não vinculada a uma conta contábil!", Erro(c.NovaTransferencia(TipoDeTransferenciaEntreContasVO.Deposito, 1, 2)));

            c = new Cenario();
            // The lookup depends on direction: 1→3 finds a contract (made inactive below), while
            // 3→1 finds none and names EMPRESA B first.
            Assert.Equal("Para esta operação é necessário um contrato de mútuo entre EMPRESA B e EMPRESA A!",
                Erro(c.NovaTransferencia(TipoDeTransferenciaEntreContasVO.Emprestimo, 3, 1)));

            c = new Cenario();
            c.Dados.ContratosDeMutuo[(1, 2)].Ativo = false;
            Assert.Equal("O contrato de mútuo entre EMPRESA A e EMPRESA B está inativo!",
                Erro(c.NovaTransferencia(TipoDeTransferenciaEntreContasVO.Emprestimo, 1, 3)));

            c = new Cenario();
            // Even a deposit within one company needs the transit account, so emptying the
            // parametrized accounts stops it.
            c.Dados.ContasParametrizadas.Clear();
            Assert.Equal("Conta transitória não parametrizada!", Erro(c.NovaTransferencia(TipoDeTransferenciaEntreContasVO.Deposito, 1, 2)));
        }

        [Fact]
        public void AtualizaRefazMovimentacoesELancamentosMantendoSituacaoEDocumentoBancarioDoDTO()
        {
            var cenario = new Cenario();
            // Transferida yields a transferred instance whose Id Carrega uses to load the transfer
            // being edited.
            var salva = cenario.Transferida(TipoDeTransferenciaEntreContasVO.TransferenciaMesmaEmpresa, 1, 2);
            var transferencia = cenario.Carrega(salva.Id);

            // The DTO changes the type to between companies, moves the destination to account 3
            // and the value to 400. Situação and bank document numbers come only from the nested
            // movement DTOs.
            transferencia.Atualiza(new TransferenciaEntreContasDTO
            {
                Data = new DateTime(2026, 12, 20), Descricao = "AJUSTE", IdTipoDeTransferencia = TipoDeTransferenciaEntreContasVO.TransferenciaEntreEmpresas.Id,
                NumeroDoDocumento = "DOC-2", Valor = 400m,
                MovimentacaoDeOrigem = new MovimentacaoFinanceiraDTO { IdContaCorrente = 1, Situacao = "C", NumeroDoDocumentoBancario = "B-1" },
                MovimentacaoDeDestino = new MovimentacaoFinanceiraDTO { IdContaCorrente = 3, Situacao = "R", NumeroDoDocumentoBancario = "B-2" }
            });

            var origem = transferencia.MovimentacaoFinanceiraDeOrigem;
            var destino = transferencia.MovimentacaoFinanceiraDeDestino;
            // Same proves that Atualiza rewrites the existing movement object rather than creating
            // a new one.
            Assert.Same(salva.MovimentacaoFinanceiraDeOrigem, origem);
            Assert.Equal(new object[] { "C", "B-1", 400m, "TRANSFERÊNCIA PARA EMPRESA B - CONTA B1 - AJUSTE", new DateTime(2026, 12, 20) },
                new object[] { origem.Situacao, origem.NumeroDoDocumentoBancario, origem.Valor, origem.Descricao, origem.Data });
            // Destination IdEmpresa 2 follows from the new destination account 3.
            Assert.Equal(new object[] { "R", "B-2", 400m, 3, 2 }, new object[] { destino.Situacao, destino.NumeroDoDocumentoBancario, destino.Valor, destino.IdContaCorrente, destino.IdEmpresa });
            // Exactly two partidas shows that the old partidas were replaced, not appended to.
            Assert.Equal(2, transferencia.LancamentoContabilDeOrigem.Partidas.Count);
            // Following the mirror rule of the first test, 11 is credited as account 1's contábil
            // and 13 is debited as account 3's.
            AssertPartidas(transferencia.LancamentoContabilDeOrigem, 19, 11, 400m);
            AssertPartidas(transferencia.LancamentoContabilDeDestino, 13, 19, 400m);
            Assert.Equal("TRANSFERÊNCIA DE EMPRESA A - CONTA A1 - AJUSTE", transferencia.LancamentoContabilDeDestino.Historico);
        }

        [Fact]
        public void AlteraDataSalvaTransferenciaEMovimentacoesEMoveOsLancamentos()
        {
            var cenario = new Cenario();
            var salva = cenario.Transferida(TipoDeTransferenciaEntreContasVO.TransferenciaMesmaEmpresa, 1, 2);
            var transferencia = cenario.Carrega(salva.Id);
            var novaData = new DateTime(2026, 12, 28);

            transferencia.AlteraData(novaData);

            // The single stored transfer is the loaded instance itself.
            Assert.Same(transferencia, cenario.Dados.TransferenciasEntreContas.Single());
            Assert.Equal(novaData, transferencia.Data);
            // Every stored movement and every entry must carry the new date.
            Assert.All(cenario.Dados.MovimentacoesFinanceiras, m => Assert.Equal(novaData, m.Data));
            Assert.All(cenario.Dados.LancamentosContabeis, l => Assert.Equal(novaData, l.DataReferencia));
            // Two entries remain, so changing the date moves the entries instead of adding new
            // ones.
            Assert.Equal(2, cenario.Dados.LancamentosContabeis.Count);
        }
    }
}
