/*
 * Tests MovimentacaoFinanceiraBO against the Cenario store, where bank account 1 sits on ledger 11
 * and account 2 on ledger 12. The tests cover copying a DTO and saving, resetting a balance
 * implantation, moving a movement to another bank account, and relinking the partner. They also
 * cover conciliation and situation changes, and Contabiliza for client advances and for other
 * movements. Error cases compare exact messages, and where several are chained, each step removes
 * the fault hit before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using DataTransfer.DTO.LancamentoContabilDTO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Xunit;

namespace Domain.Tests
{
    public class MovimentacaoFinanceiraBOTests
    {
        [Fact]
        public void AtualizaCopiaODTOESalvaLevaONovoIdAoLancamentoEAosPagamentos()
        {
            var cenario = new Cenario();
            var pagamentos = new List<PagamentoDeTituloBO> { new PagamentoDeTituloBO(), new PagamentoDeTituloBO() };
            // The entry and both payments are attached before saving, so the test can see Salva
            // pass the new Id on to them.
            var movimentacao = new MovimentacaoFinanceiraBO(cenario.Repositorio) { LancamentoContabil = new LancamentoContabilBO(), PagamentosDeTitulos = pagamentos };
            var dto = new MovimentacaoFinanceiraDTO
            {
                CodigoDoTipoDeDocumento = 3, Data = new DateTime(2026, 12, 1), DataVencimento = new DateTime(2026, 12, 10), Descricao = "PAGAMENTO",
                IdAnoAgricola = 5, IdClienteFornecedor = 7, IdConciliacaoDeSaldo = 8, IdContaCorrente = 1, IdContratoDeFinanciamento = 9,
                IdContratoDeVendaDeGraos = 10, IdEmpresa = 1, IdOperacao = 1, IdTransferencia = 11, Natureza = "SAIDA", NomeFavorecido = "FORNECEDOR",
                NumeroDoDocumento = "NF-1", NumeroDoDocumentoBancario = "CH-1", Origem = "Contas a pagar", Situacao = "R", TimeStamp = new byte[] { 1 }, Valor = 90m
            };

            movimentacao.Atualiza(dto);
            movimentacao.Salva(true);

            // Every DTO property must exist on the BO under the same name, or GetProperty returns
            // null and the test throws.
            foreach (var propriedade in typeof(MovimentacaoFinanceiraDTO).GetProperties())
                Assert.Equal(propriedade.GetValue(dto), typeof(MovimentacaoFinanceiraBO).GetProperty(propriedade.Name).GetValue(movimentacao));
            Assert.Contains(movimentacao, cenario.Dados.MovimentacoesFinanceiras);
            Assert.NotEqual(0, movimentacao.Id);
            Assert.Equal(movimentacao.Id, movimentacao.LancamentoContabil.IdOrigem);
            Assert.All(pagamentos, p => Assert.Equal(movimentacao.Id, p.IdMovimentacaoFinanceira));
        }

        [Fact]
        public void AtualizaImplantacaoDeSaldoAcertaMovimentacaoELancamento()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("ENTRADA", 100m, 40);
            // Built but not saved yet, so the first call below finds no entry.
            var lancamento = new LancamentoContabilBO { Origem = "Implantação de saldo em c/c", IdOrigem = movimentacao.Id, Valor = 100m };
            lancamento.Debite(40, 100m);
            lancamento.Credite(41, 100m);
            var implantacao = new ImplantacaoDeSaldoEmContaCorrenteDTO { Data = new DateTime(2026, 1, 1), Natureza = "SAIDA", Valor = 700m };
            Assert.Equal("O lançamento contábil correspondente não foi encontrado!",
                Assert.Throws<Exception>(() => movimentacao.AtualizaImplantacaoDeSaldo(implantacao)).Message);
            cenario.Dados.SalvaLancamento(lancamento);

            // The saved entry is updated and returned as the same instance.
            Assert.Same(lancamento, movimentacao.AtualizaImplantacaoDeSaldo(implantacao));

            Assert.Equal(new object[] { new DateTime(2026, 1, 1), new DateTime(2026, 1, 1), "SAIDA", 700m },
                new object[] { movimentacao.Data, movimentacao.DataVencimento, movimentacao.Natureza, movimentacao.Valor });
            Assert.Equal(new DateTime(2026, 1, 1), lancamento.DataReferencia);
            Assert.Equal(700m, lancamento.Valor);
            var primeira = lancamento.Partidas[0];
            Assert.Equal(new object[] { 11, null, 700m }, new object[] { primeira.IdContaContabil, primeira.ValorDebito, primeira.ValorCredito });
        }

        [Fact]
        public void MoveParaOutraContaCorrenteLevaPartidaDoBancoEPagamentosOuRecebimentos()
        {
            var cenario = new Cenario();
            var entrada = cenario.NovaMovimentacao("ENTRADA", 100m, 40, "Contas a receber");
            var recebimento = new RecebimentoDeTituloBO { IdContaCorrente = 1 };
            // Receipts are tied to movements by the movement id in the tuple.
            cenario.Dados.RecebimentosDeTitulos.Add((entrada.Id, recebimento));
            var saida = cenario.NovaMovimentacao("SAIDA", 60m, 40, "Contas a pagar");
            var pagamento = new PagamentoDeTituloBO { IdContaCorrente = 1, IdMovimentacaoFinanceira = saida.Id };
            cenario.Dados.PagamentosDeTitulos.Add(pagamento);
            // Before the move, the navigation gives bank account 1 with ledger 11.
            Assert.Equal(11, entrada.ContaCorrente.IdContaContabil);

            var resultadoDaEntrada = entrada.MoveParaOutraContaCorrente(2);
            var resultadoDaSaida = saida.MoveParaOutraContaCorrente(2);

            // Only the bank line changes, in place: 11 becomes 12 on the debit of the entry and on
            // the credit of the exit.
            Assert.Equal(new[] { 12, 40 }, resultadoDaEntrada.Lancamento.Partidas.Select(p => p.IdContaContabil));
            Assert.Equal(new[] { 40, 12 }, resultadoDaSaida.Lancamento.Partidas.Select(p => p.IdContaContabil));
            Assert.Equal(2, entrada.IdContaCorrente);
            Assert.Equal(new[] { recebimento }, resultadoDaEntrada.Recebimentos);
            Assert.Equal(new[] { pagamento }, resultadoDaSaida.Pagamentos);
            // The linked receipt and payment are returned and also moved to account 2.
            Assert.Equal(2, recebimento.IdContaCorrente);
            Assert.Equal(2, pagamento.IdContaCorrente);
        }

        [Fact]
        public void MoveParaOutraContaCorrenteRecusaMesmaContaTransferenciaEFaltaDeLancamento()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("ENTRADA", 100m, 40);
            // The preconditions hit in turn are the same account, then a linked transfer, then a
            // missing entry. Clearing the store removes the entry that NovaMovimentacao saved.
            Assert.Equal("A movimentação já pertence à conta informada!", Assert.Throws<Exception>(() => movimentacao.MoveParaOutraContaCorrente(1)).Message);
            movimentacao.IdTransferencia = 3;
            Assert.Equal("Operação não permitida para transferências!", Assert.Throws<Exception>(() => movimentacao.MoveParaOutraContaCorrente(2)).Message);
            movimentacao.IdTransferencia = null;
            cenario.Dados.LancamentosContabeis.Clear();
            Assert.Equal("Lançamento contábil não encontrado!", Assert.Throws<Exception>(() => movimentacao.MoveParaOutraContaCorrente(2)).Message);
        }

        [Fact]
        public void VinculaClienteFornecedorTrocaParceiroEONomeNaDescricao()
        {
            var cenario = new Cenario();
            cenario.Dados.ClientesFornecedores.Add(new ClienteFornecedorBO { Id = 7, Nome = "JOÃO" });
            var maria = new ClienteFornecedorBO { Id = 8, Nome = "MARIA" };
            // Partner 7 is in the store, so its old name can be found in the description; MARIA is
            // passed directly and never stored.
            var movimentacao = new MovimentacaoFinanceiraBO(cenario.Repositorio) { IdClienteFornecedor = 7, Descricao = "PAGAMENTO A JOÃO" };

            movimentacao.VinculaClienteFornecedor(maria);

            // The old partner name in Descricao is replaced by the new one, and NomeFavorecido
            // follows.
            Assert.Equal(new object[] { 8, "MARIA", "PAGAMENTO A MARIA" },
                new object[] { movimentacao.IdClienteFornecedor, movimentacao.NomeFavorecido, movimentacao.Descricao });
            // Movements from advances, payables and receivables refuse the relink, each with its
            // own message.
            foreach (var (origem, mensagem) in new[] { ("Adiantamento", "adiantamentos"), ("Contas a pagar", "pagamentos de títulos"), ("Contas a receber", "recebimentos de títulos") })
            {
                movimentacao.Origem = origem;
                Assert.Equal($"Operação não permitida para {mensagem}!", Assert.Throws<Exception>(() => movimentacao.VinculaClienteFornecedor(maria)).Message);
            }
        }

        [Fact]
        public void SituacaoEConciliacao()
        {
            var cenario = new Cenario();
            cenario.Dados.ConciliacoesDeSaldos.Add(new ConciliacaoDeSaldoBO { Id = 4, IdContaCorrente = 1 });
            cenario.Dados.ConciliacoesDeSaldos.Add(new ConciliacaoDeSaldoBO { Id = 6, IdContaCorrente = 2 });
            var movimentacao = new MovimentacaoFinanceiraBO(cenario.Repositorio) { IdContaCorrente = 1, Situacao = "N" };

            // Linking a conciliation marks the movement R.
            movimentacao.VinculaConciliacao(4);
            Assert.Equal(new object[] { 4, "R" }, new object[] { movimentacao.IdConciliacaoDeSaldo, movimentacao.Situacao });
            // Staying at R with a bank document keeps the conciliation and records the document.
            movimentacao.AlteraSituacao("R", "DOC-9");
            Assert.Equal(new object[] { 4, "DOC-9" }, new object[] { movimentacao.IdConciliacaoDeSaldo, movimentacao.NumeroDoDocumentoBancario });
            // Moving to C drops the conciliation.
            movimentacao.AlteraSituacao("C", null);
            Assert.Equal(new object[] { null, "C" }, new object[] { movimentacao.IdConciliacaoDeSaldo, movimentacao.Situacao });

            // Id 5 is not stored and id 6 belongs to account 2; both throw and leave
            // IdConciliacaoDeSaldo null.
            Assert.Equal("Conciliação não encontrada!", Assert.Throws<Exception>(() => movimentacao.VinculaConciliacao(5)).Message);
            Assert.Equal("A conciliação informada pertence a outra conta corrente!", Assert.Throws<Exception>(() => movimentacao.VinculaConciliacao(6)).Message);
            Assert.Null(movimentacao.IdConciliacaoDeSaldo);
        }

        [Fact]
        public void ContabilizaAdiantamentoDeClienteRefazOLancamentoFixo()
        {
            var cenario = new Cenario();
            // Registers ledger 42 as the client-advance account; the next test leaves it out to
            // reach its error.
            cenario.Dados.ContasParametrizadas["CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES"] = 42;
            var movimentacao = cenario.NovaMovimentacao("ENTRADA", 300m, 40);
            movimentacao.IdOperacao = OperacaoFinanceiraVO.AdiantamentoDeCliente.Id;
            movimentacao.IdClienteFornecedor = 7;
            movimentacao.IdContratoDeVendaDeGraos = 15;

            var lancamento = movimentacao.Contabiliza(new LancamentoContabilDTO());

            // Contabiliza drops the entry that NovaMovimentacao saved and returns a new one
            // without storing it.
            Assert.Empty(cenario.Dados.LancamentosContabeis);
            Assert.Equal(new object[] { "MovimentacaoFinanceira", movimentacao.Id, 300m }, new object[] { lancamento.Origem, lancamento.IdOrigem, lancamento.Valor });
            var debito = lancamento.Debitos.Single();
            var credito = lancamento.Creditos.Single();
            Assert.Equal(new object[] { 11, 300m }, new object[] { debito.IdContaContabil, debito.ValorDebito });
            // The fixed entry debits the bank's ledger 11 and credits 42 for 300, with client 7
            // and a link to grain sale contract 15.
            Assert.Equal(new object[] { 42, 300m, 7, 15, "Contrato de venda de grãos" },
                new object[] { credito.IdContaContabil, credito.ValorCredito, credito.IdClienteFornecedor, credito.IdVinculo, credito.TipoDeVinculo });
            lancamento.Valida();
        }

        [Fact]
        public void ContabilizaAdiantamentoDeClienteRecusaFaltaDeClienteEDeConta()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("ENTRADA", 300m, 40);
            movimentacao.IdOperacao = OperacaoFinanceiraVO.AdiantamentoDeCliente.Id;
            // The client is checked before the account parameter.
            Assert.Equal("Cliente não informado!", Assert.Throws<Exception>(() => movimentacao.Contabiliza(new LancamentoContabilDTO())).Message);
            movimentacao.IdClienteFornecedor = 7;
            Assert.Equal("Conta contábil de adiantamentos de clientes não encontrada!",
                Assert.Throws<Exception>(() => movimentacao.Contabiliza(new LancamentoContabilDTO())).Message);
        }

        [Fact]
        public void ContabilizaOutraMovimentacaoUsaOLancamentoDoDTORecalculadoEValidado()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("ENTRADA", 300m, 40);
            var salvo = cenario.Dados.LancamentosContabeis.Single();
            // The DTO lines are in the ratio 1 : 2 : 1, and Contabiliza scales them to the
            // movement's 300.
            var partidas = new List<Partida>
            {
                new Partida { IdContaContabil = 11, ValorDebito = 1m },
                new Partida { IdContaContabil = 40, ValorCredito = 2m, IdClienteFornecedor = 7 },
                new Partida { IdContaContabil = 41, ValorCredito = 1m }
            };
            var dto = new LancamentoContabilDTO { DataReferencia = movimentacao.Data, Historico = "VENDA", Origem = "MovimentacaoFinanceira", Partidas = partidas };

            var novo = movimentacao.Contabiliza(dto);
            // With no Id a new entry is built; with the saved entry's Id, that stored instance is
            // updated and returned.
            dto.Id = salvo.Id;
            var carregado = movimentacao.Contabiliza(dto);

            Assert.NotSame(salvo, novo);
            Assert.Same(salvo, carregado);
            foreach (var lancamento in new[] { novo, carregado })
            {
                Assert.Equal(new object[] { "VENDA", movimentacao.Id, 300m }, new object[] { lancamento.Historico, lancamento.IdOrigem, lancamento.Valor });
                // Historico comes from the DTO, while IdOrigem and Valor come from the movement: a
                // 300 debit and credits split 2:1 into 200 and 100.
                Assert.Equal(new decimal?[] { 300m, null, null }, lancamento.Partidas.Select(p => p.ValorDebito));
                Assert.Equal(new decimal?[] { null, 200m, 100m }, lancamento.Partidas.Select(p => p.ValorCredito));
            }
            dto.Partidas.RemoveRange(1, 2);
            // With only the debit line left, the recalculated entry fails Valida on debits against
            // credits.
            Assert.Equal("O total dos débitos difere do total dos créditos!", Assert.Throws<Exception>(() => movimentacao.Contabiliza(dto)).Message);
        }
    }
}
